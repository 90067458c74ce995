using System.Collections.Generic;

namespace Game
{
    // The game's constants: option names, ids and sizes, and the data tables (menus, shops, loot, structures, looks)
    internal static class Constant
    {
        // Degrees to radians.
        public const double TO_RADIANS = global::System.Math.PI / 180d;

        // Ship components: indices into GameState.shipComponents (true = damaged), in the order engineering lists them.
        public const int COMPONENT_COSMOS_DRIVE = 0;
        public const int COMPONENT_SYSTEM_DRIVE = 1;
        public const int COMPONENT_COMMUNICATIONS = 2;
        public const int COMPONENT_TELEPOP_DRIVE = 3;
        public const int COMPONENT_MINING_LASER = 4;

        // What another ship is doing now (Ship.currentAction, set in Ship.Process).
        public const byte ACTION_COSMIC_JOURNEY = 5;
        public const byte ACTION_SYSTEM_JOURNEY = 6;
        public const byte ACTION_ORBIT = 7;

        // An empty add-on slot in GameState.addons.
        public const byte NOTHING = 0;

        // ****** Options: the names in the option lists are the case labels of MenuProcessor's options switch and the
        // language keys of their labels (the explanation is the same key + "Handhold") ******

        public const string LANGUAGE = "language";
        public const string FORCE_QWERTY = "forceQwerty";
        public const string AUTOSAVE_INTERVAL = "autosave";
        public const string PLAYER_DATA_OBFUSCATED = "playerDataObfuscated";
        public const string TRANSITION_CINEMATICS = "transitionCinematicsMode";
        public const string UI_ANIMATION = "uiAnimation";
        public const string DRAW_BACKGROUND_ENTITIES = "drawBackgroundEntities";
        public const string BEEPER_ON = "beeper";
        public const string REFRESH_LINUX_TERMINAL_ON_DRAW = "refreshLinuxWindowOnDraw";
        public const string MUSIC_MODE = "musicMode";
        public const string BEEPER_VOLUME = "beeperVolume";
        public const string MUSIC_VOLUME = "musicVolume";
        public const string NEUTRAL_INTERFACE_COLOUR = "neutralInterfaceColour";
        public const string ACTION_INTERFACE_COLOUR = "actionInterfaceColour";
        public const string HIGHLIGHT_CHARACTER_MODE = "highlightCharacterMode";
        public const string RENDER_MODE_3D = "renderMode";
        public const string FOG_3D = "fog";
        public const string SIMPLE_3D_ENTITIES = "simple3dEntities";
        public const string FULL_SCREEN = "fullScreen";

        // The Linux terminal rings its bell and has the refresh option; only Unity plays music, sets the beep volume
        // and has a full screen mode
        public static readonly string[] LINUX_OPTIONS = {
            LANGUAGE, FORCE_QWERTY, AUTOSAVE_INTERVAL, PLAYER_DATA_OBFUSCATED, TRANSITION_CINEMATICS, UI_ANIMATION,
            DRAW_BACKGROUND_ENTITIES, BEEPER_ON, REFRESH_LINUX_TERMINAL_ON_DRAW, NEUTRAL_INTERFACE_COLOUR,
            ACTION_INTERFACE_COLOUR, HIGHLIGHT_CHARACTER_MODE, RENDER_MODE_3D, FOG_3D, SIMPLE_3D_ENTITIES
        };

        public static readonly string[] WINDOWS_OPTIONS = {
            LANGUAGE, FORCE_QWERTY, AUTOSAVE_INTERVAL, PLAYER_DATA_OBFUSCATED, TRANSITION_CINEMATICS, UI_ANIMATION,
            DRAW_BACKGROUND_ENTITIES, BEEPER_ON, NEUTRAL_INTERFACE_COLOUR, ACTION_INTERFACE_COLOUR,
            HIGHLIGHT_CHARACTER_MODE, RENDER_MODE_3D, FOG_3D, SIMPLE_3D_ENTITIES
        };

        public static readonly string[] UNITY_OPTIONS = {
            LANGUAGE, FORCE_QWERTY, AUTOSAVE_INTERVAL, PLAYER_DATA_OBFUSCATED, TRANSITION_CINEMATICS, UI_ANIMATION,
            DRAW_BACKGROUND_ENTITIES, BEEPER_ON, MUSIC_MODE, BEEPER_VOLUME, MUSIC_VOLUME, NEUTRAL_INTERFACE_COLOUR,
            ACTION_INTERFACE_COLOUR, HIGHLIGHT_CHARACTER_MODE, RENDER_MODE_3D, FOG_3D, SIMPLE_3D_ENTITIES, FULL_SCREEN
        };

        // ****** Ship, crew and fleet ******

        // GameState.crew[i, CREW_SPECIES] is the species (0 = empty seat), GameState.crew[i, CREW_SURNAME] the position
        // (CrewUtil.Add, CrewUtil.GetName(species, position))
        public const int CREW_SPECIES = 0;
        public const int CREW_SURNAME = 1;
        public const byte NONE = 0;

        // The actions (language "action" ids) each crew position (GameState.crew[i, 1]) can perform (ActionUtil)
        public static readonly byte[][] CREW_ACTION_MAP = {
            new byte[] { },                                                                 // 0 none
            new byte[] { 1, 2, 3, 7, 8, 9, 15, 18, 19, 20, 21 },                            // 1 commander
            new byte[] { 1, 2, 3, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 20, 21 },    // 2 lieutenant commander
            new byte[] { 2, 3, 7, 8, 9, 10, 12, 13, 14, 15, 17, 18, 20, 21 },               // 3 lieutenant
            new byte[] { 3, 7, 8, 16, 18, 20, 21 },                                         // 4 crewman
            new byte[] { 3, 9, 10, 14, 15, 16 },                                            // 5 ensign
            new byte[] { },                                                                 // 6 passenger
            new byte[] { 4, 5, 6 },                                                         // 7 engineer
            new byte[] { },                                                                 // 8 doctor
            new byte[] { },                                                                 // 9 waster
            new byte[] { 1, 2, 3, 7, 8, 9, 12, 13, 14, 15, 17, 18, 19, 20, 21 },            // 10 pirate lord
            new byte[] { 2, 3, 4, 7, 8, 9, 10, 12, 13, 14, 16, 17, 18, 20, 21 },            // 11 pirate
            new byte[] { },                                                                 // 12 (unused)
            new byte[] { 22 }                                                               // 13 cook
        };

        // Oracots a recruit of each crew position asks for (BarProcessor)
        public static readonly int[] RECRUIT_ORACOTS = { 0, 0, 40, 30, 15, 10, 5, 25, 20, 1, 50, 20, 0, 15 };

        // Ship.faction: the generated ships' factions are 0-3 and 5 (pirates, GenerationConstant.SHIP_FACTIONS);
        // 4 is the player's fleet (the bridge and Ship talk to faction 4 only)
        public const int FACTION_KESTREL = 0;
        public const int FACTION_ARACHNID = 1;
        public const int FACTION_NAKRIAN = 2;
        public const int FACTION_ALIEN = 3;
        public const int FACTION_NINIAN = 4;
        public const int FACTION_PIRATE = 5;

        // Order types, order[4] (Ship.ExecuteCurrentOrder: 1 pick up, 2 deliver, 3 clear cargo; the bridge cycles 0-4)
        public const int ORDER_LOAD = 1;
        public const int ORDER_UNLOAD = 2;
        public const int ORDER_JETTISON = 3;
        public const int ORDER_FAFF = 4;

        // Size of GameState.ships (CosmosGenerator, ReadUtil)
        public const int SHIP_MAXIMUM = 1024;

        // Damage types of ShipUtil.AddRandomDamage (EventsProcessor: 0 wear, 2 radiation; ramming: 1)
        public const byte DAMAGE_USE = 0;
        public const byte DAMAGE_MISUSE = 1;
        public const byte DAMAGE_RADIATION = 2;

        // Engineering lists the 5 ship components first, then the 8 addon slots
        public const byte EMPTY_SECTION_SHIP_COMPONENTS = 5;

        // Petroop storage: the most a ship holds, and the hard plating one more unit of storage takes
        // (EngineeringRenderer shows the upgrade below 25, costing 10)
        public const int MAXIMUM_PETROOP_STORAGE = 25;
        public const short NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE = 10;

        // What repairing each ship component takes (EngineeringProcessor; the order of GameState.shipComponents)
        public static readonly BuildTemplate[] REPAIR_MENU = {
            new BuildTemplate(0, new byte[,] { { 135, 2 }, { 134, 2 } }),   // cosmos drive: conductor, plating
            new BuildTemplate(0, new byte[,] { { 135, 1 }, { 134, 2 } }),   // system drive: conductor, plating
            new BuildTemplate(0, new byte[,] { { 135, 2 }, { 136, 1 } }),   // communications: conductor, sunlight cup
            new BuildTemplate(0, new byte[,] { { 135, 2 }, { 143, 1 } }),   // telepopper: conductor, stiff fibres
            new BuildTemplate(0, new byte[,] { { 139, 2 }, { 135, 1 } })    // mining laser: glass, conductor
        };

        // What a new cosmos' Zipship carries: what the first mining colony needs besides the few things the story
        // sends the player to the station for (6 glass, 4 crayons, 3 ird bars, 1 stiff fibres, 1 juice)
        public static readonly byte[,] INITIAL_CARGO_BAY = {
            { 97, 10 },     // workers
            { 132, 12 },    // support
            { 134, 2 },     // plating
            { 141, 2 },     // soft plating
            { 136, 2 },     // sunlight cups
            { 135, 13 },    // conductors
            { 33, 12 },     // condensed calcygen
            { 18, 10 },     // oracot fruit
            { 138, 10 }     // fuel
        };

        // Things ships leave on entities with a high tourism rating (Ship.ExecuteCurrentOrder)
        public static readonly byte[] TOURISM_GIFTS = { 18, 22, 66, 128, 133, 137 };

        // ****** Rooms, views and modes ******

        // GameState.room: 13 the bridge (where a new ship starts and Transition's rooms go back to), 8 the pirate shop
        // (trading there makes the news), 5 walking about (where every room is left to)
        public const byte ROOM_BRIDGE = 13;
        public const byte ROOM_EXTERNAL = 8;
        public const byte ROOM_NONE = 5;

        // GameState.perspective 0: the views from outside (cosmos, system, body)
        public const byte PERSPECTIVE_STANDARD = 0;

        // GameState.bridgeInterface: 0 stats, 1 actions, 2 local ships
        public const byte INTERFACE_DEFAULT = 0;

        // Resource.cutscenes: 0 is the ship blowing up
        public const byte CUTSCENE_DESTRUCT_SHIP = 0;

        // A new game starts at (LENGTH / 2 + 1, DEPTH / 2): the ship's docking spot (21, 32), as TwiddleUtil puts it
        public const int MAP_GRID_LENGTH = 40;
        public const int MAP_GRID_DEPTH = 64;

        // Wall textures that flash while the self-destruct counts down (InteriorUtil.UpdateInteriorCountdownReadout)
        public const int TEX_WALL_REACTOR = 12;
        public const int TEX_WALL_ENGINEROOM = 16;

        // The ship's tile on a body relative to the body position: multiples of these by entity type, as
        // EntityUtil.UpdateTransientPosition places it; flipped entities add the offset to reach their other side
        public const int TILE_WIDTH = 32;
        public const int TILE_DEPTH = 32;
        public const int HALF_TILE_DEPTH = TILE_DEPTH / 2;
        public const int QUARTER_TILE_DEPTH = TILE_DEPTH / 4;
        public const int MIRROR_OFFSET_TRADER_X = 2 * TILE_WIDTH;
        public const int MIRROR_OFFSET_SENTINEL_X = 4 * TILE_WIDTH;
        public const int MIRROR_OFFSET_GOOBER_X = TILE_WIDTH;

        // The intro's fade image: 0 is black, FADE_MAX lets the picture through
        public const short FADE_MAX = Colour.TRANSPARENT;

        // Which side of a body the star lights (BodyRenderer)
        public const byte LIGHT_FROM_ABOVE = 0;
        public const byte LIGHT_FROM_BELOW = 1;
        public const byte LIGHT_FROM_LEFT = 2;
        public const byte LIGHT_FROM_RIGHT = 3;

        // ****** The cosmos ******

        // GameState.cosmosClock ticks once a second; the bank pays interest once a year
        public const long SECONDS_IN_A_YEAR = 3600;

        // The most entities a system holds (the generator makes up to 12)
        public const int ENTITY_MAXIMUM = 16;

        // Flags cycle 0 (none) to 7 (EntityUtil.Flag)
        public const byte SYSTEM_FLAG_OTHER3 = 7;
        public static readonly short[] FLAG_COLOURS = {
            Colour.BLACK, Colour.RED, Colour.GOLD, Colour.MINT, Colour.CYAN, Colour.PINK, Colour.PURPLE, Colour.WHITE
        };

        // Ticks of a ship's exhaust particle
        public const int GENERAL_MAX = 50;

        // CosmosGenerator.GenerateRocksMap type 1: large rocks with wide plains
        public const byte LARGE_PLAIN = 1;

        // What a system centre (language "centre" ids 1-52) becomes when an energy funnel drains it: stars cool down,
        // pulsing stars collapse, a binary keeps its darker star
        public static readonly byte[] SYSTEM_CENTRE_DECAY_RESULT = {
            0,
            1, 1, 3, 1, 4, 4, 7, 1,                     // 1-8: black hole ... black dwarf
            8, 9, 8, 11, 10, 12, 13, 14,                // 9-16: brown dwarf ... blue giant
            1, 1, 1, 1, 1, 1, 1, 1,                     // 17-24: black hole binaries
            8, 8, 8, 8, 8, 8, 8,                        // 25-31: black dwarf binaries
            9, 9, 9, 9, 9, 9,                           // 32-37: brown dwarf binaries
            10, 10, 10, 10, 10,                         // 38-42: red dwarf binaries
            11, 11, 11, 11,                             // 43-46: white dwarf binaries
            12, 12, 12,                                 // 47-49: yellow main sequence binaries
            13, 13,                                     // 50-51: red main sequence binaries
            14                                          // 52: blue main sequence binary
        };

        // How each system centre shows on the maps (the symbols of the database page "Systems")
        public static readonly Dictionary<short, char> CENTRE_CHARACTERS = CentreCharacters();

        // How each entity type shows in lists and the energy funnel's aim
        public static readonly Dictionary<short, char> ENTITY_CHARACTERS = new Dictionary<short, char> {
            [Entity.TYPE_ROCKS] = '*',
            [Entity.TYPE_MINOR_PLANET] = 'o',
            [Entity.TYPE_PLANET] = 'O',
            [Entity.TYPE_GAS_GIANT] = 'Θ',
            [Entity.TYPE_MATERIALS] = '#',
            [Entity.TYPE_SHIP] = '►',
            [Entity.TYPE_SPACE_STATION] = '■',
            [Entity.TYPE_ARGUS_ARRAY] = '╬',
            [Entity.TYPE_NIFRED_NOTE] = '♪',
            [Entity.TYPE_WRECK] = '◄',
            [Entity.TYPE_COMET] = '°',
            [Entity.TYPE_SPORES] = '░'
        };

        // The galaxy's background stars (CosmosRenderer takes index % 7 and index % 10)
        public static readonly short[] RANDOM_GALAXY_COLOURS = {
            Colour.BLUE, Colour.PURPLE, Colour.MAGENTA, Colour.CYAN, Colour.TEAL, Colour.PINK, Colour.WHITE
        };
        public static readonly char[] RANDOM_GALAXY_CHARACTERS = { '·', '∙', '.', '°', '*', '+', '·', '∙', '\'', '`' };

        public static readonly short[] FIREWORK_COLOURS = {
            Colour.RED, Colour.GOLD, Colour.PINK, Colour.CYAN, Colour.MINT, Colour.MAGENTA, Colour.WHITE
        };

        // ****** Words for the bar's patrons and wrecks (LanguageUtil) ******

        public static readonly string[] RANDOM_ADJECTIVES = {
            "wibbly", "strong", "small", "large", "elegant", "majestic", "ancient", "new", "cool", "old", "nearby",
            "graceful", "colourful", "captivating", "dying", "shiny"
        };
        public static readonly string[] RANDOM_ENTITIES = { "minorPlanet", "planet", "ship", "worm", "whale", "bug", "star" };
        public static readonly byte[] RANDOM_CENTRES = { 1, 3, 4, 5, 6, 7, 9, 10, 11, 15, 16 };
        public static readonly short[] RANDOM_TILES = { 18, 19, 21, 22, 47, 66, 101, 128, 133, 137, 144, 206, 233, 247 };

        // Scribbles on wreckage seen from the bridge
        public static readonly string[] RANDOM_SCRAP_STRINGS = {
            "SOS", "FRAGILE", "THIS WAY UP", "KEEP DRY", "NO STEP", "DANGER", "EXIT", "HULL 7", "DECK B",
            "OUT OF ORDER", "LOST?", "42"
        };

        // ****** The database ******

        // Pages under the power restriction act (CAT05); a spy in a pirate port can read them
        public static readonly HashSet<string> CLASSIFIED_DATABASE_PAGES = new HashSet<string> {
            "Grog", "███ticle accelerator PA404218", "Terraformer TF231760", "Verse port█l VP299046", "Energy funnel EF3702█9"
        };

        // Blueprints of the database pages, [row, column]: ground below, air above; 254 any ground, 255 nothing
        public static readonly byte[,] DATABASE_AUTOMATION_GROUND = {
            { 254, 196, 254, 192, 254 },
            { 255, 196, 109, 192, 255 },
            { 255, 196, 254, 192, 255 },
            { 255, 255, 109, 255, 255 },
            { 255, 255, 109, 255, 255 }
        };
        public static readonly byte[,] DATABASE_AUTOMATION_AIR = {
            { 110, 255, 105, 255, 103 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 107, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 255, 255, 255 }
        };

        // As CosmosGenerator builds them: a plated pad with a dwelling, a wall and two pumps
        public static readonly byte[,] DATABASE_PETROOP_STATION_GROUND = {
            { 255, 134, 134, 134, 255 },
            { 134, 134, 134, 134, 134 },
            { 134, 134, 134, 134, 134 },
            { 134, 134, 134, 134, 134 },
            { 255, 134, 134, 134, 255 }
        };
        public static readonly byte[,] DATABASE_PETROOP_STATION_AIR = {
            { 255, 255, 255, 255, 255 },
            { 255, 121, 255, 255, 255 },
            { 255, 95, 95, 95, 255 },
            { 255, 126, 255, 126, 255 },
            { 255, 255, 255, 255, 255 }
        };

        // The energy funnel's blueprint lacks the resonant injector (the page's correction says where it goes); the
        // chamber and the injector stand on plain ground, as every building does
        public static readonly byte[,] DATABASE_ENERGY_FUNNEL_GROUND = {
            { 254, 254, 254, 254, 254 },
            { 254, 196, 196, 254, 254 },
            { 254, 196, 254, 196, 254 },
            { 254, 196, 196, 196, 254 },
            { 254, 254, 254, 254, 254 }
        };
        public static readonly byte[,] DATABASE_ENERGY_FUNNEL_AIR = {
            { 110, 110, 110, 110, 110 },
            { 110, 255, 255, 255, 110 },
            { 110, 255, 111, 255, 110 },
            { 110, 255, 255, 255, 110 },
            { 110, 110, 110, 110, 110 }
        };

        // ****** Super structures: the tiles TileUtil.FindSuperStructure looks for, [row, column] from the top left
        // corner; 254 any ground (rock or soil), 255 anything passable; built from the parts the database pages list ******

        // 12 conduits, 4 resonant injectors (crystals), 1 lab
        public const int VERSE_PORTAL_SIZE = 5;
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_GROUND = {
            { 254, 255, 196, 255, 254 },
            { 255, 196, 196, 196, 255 },
            { 196, 196, 254, 196, 196 },
            { 255, 196, 196, 196, 255 },
            { 254, 255, 196, 255, 254 }
        };
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_AIR = {
            { 125, 255, 255, 255, 125 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 124, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 125, 255, 255, 255, 125 }
        };

        // 14 walls, 1 extractor (the north exhaust port), 1 resonant injector
        public const int PARTICLE_ACCELERATOR_SIZE = 5;
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND = {
            { 254, 254, 254, 254, 254 },
            { 254, 255, 255, 255, 254 },
            { 254, 255, 255, 255, 254 },
            { 254, 255, 255, 255, 254 },
            { 254, 254, 254, 254, 254 }
        };
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR = {
            { 95, 95, 106, 95, 95 },
            { 95, 255, 255, 255, 95 },
            { 95, 255, 255, 255, 95 },
            { 95, 255, 255, 255, 95 },
            { 95, 95, 125, 95, 95 }
        };

        // 4 walls, 4 factories, 1 yard
        public const int SHIP_FACTORY_SIZE = 3;
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_GROUND = {
            { 254, 254, 254 },
            { 254, 109, 254 },
            { 254, 254, 254 }
        };
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_AIR = {
            { 95, 108, 95 },
            { 108, 255, 108 },
            { 95, 108, 95 }
        };

        // 4 biospheres, 8 yards, 1 garden
        public const int TERRAFORMER_SIZE = 5;
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_GROUND = {
            { 255, 255, 254, 255, 255 },
            { 255, 109, 109, 109, 255 },
            { 254, 109, 254, 109, 254 },
            { 255, 109, 109, 109, 255 },
            { 255, 255, 254, 255, 255 }
        };
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_AIR = {
            { 255, 255, 122, 255, 255 },
            { 255, 255, 255, 255, 255 },
            { 122, 255, 94, 255, 122 },
            { 255, 255, 255, 255, 255 },
            { 255, 255, 122, 255, 255 }
        };

        // 16 sunlight absorbers, 7 conduits, 1 explosion chamber in their middle, and a resonant injector in the north
        // east corner of the conduit square
        public const int ENERGY_FUNNEL_SIZE = 5;
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND = DATABASE_ENERGY_FUNNEL_GROUND;
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_AIR = {
            { 110, 110, 110, 110, 110 },
            { 110, 255, 255, 125, 110 },
            { 110, 255, 111, 255, 110 },
            { 110, 255, 255, 255, 110 },
            { 110, 110, 110, 110, 110 }
        };

        // 25 walls make a grey orb (the crash logs' clue)
        public const int TELEPORTER_CARRIER_SIZE = 5;
        public static readonly byte[,] SUPER_STRUCTURE_ORB_GROUND = {
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 },
            { 254, 254, 254, 254, 254 }
        };
        public static readonly byte[,] SUPER_STRUCTURE_ORB_AIR = {
            { 95, 95, 95, 95, 95 },
            { 95, 95, 95, 95, 95 },
            { 95, 95, 95, 95, 95 },
            { 95, 95, 95, 95, 95 },
            { 95, 95, 95, 95, 95 }
        };

        // The sanctuary wants its five orbs in this order, starting at the cosmos name's length (TileUtil); the
        // bridge hints at it with the orbs' colours in the same order
        public static readonly byte[] SANCTUARY_ORB_WINDING = { 207, 209, 206, 210, 208 };
        public static readonly short[] SANCTUARY_COLOUR_WINDING = { Colour.BLUE, Colour.RED, Colour.LIGHT_GREY, Colour.GOLD, Colour.WHITE };

        // ****** Building ******

        // The build menu: tile and the cargo it takes (BodyProcessor); a cargo tile is placed rather than built.
        // Tile ids are the language's: 109 yard, 192 road, 196 conduit, 105 mine, 106 extractor, 107 refinery,
        // 108 factory, 103 dwelling, 110 sunlight absorber, 157 heat pump, 111 explosion chamber, 95 wall, 94 garden,
        // 122 biosphere, 123 hotel, 124 laboratory, 125 resonating crystal, 112 incinerator, 113 picker, 117 nursery,
        // 161 seed tray, 114/118/154/158 seeds, 126 petroop pump; resources 33 condensed calcygen, 38 ird bar,
        // 96 organics, 128 juice, 130 hard plating, 131 enriched ranium, 132 support, 133 crayons, 134 plating,
        // 135 conductor, 136 sunlight cup, 139 glass, 141 soft plating, 143 stiff fibres, 144 gemstone
        public static readonly BuildTemplate[] BUILD_MENU = {
            new BuildTemplate(109, new byte[,] { { 132, 1 } }),
            new BuildTemplate(192, new byte[,] { { 33, 1 } }),
            new BuildTemplate(196, new byte[,] { { 135, 1 } }),
            new BuildTemplate(105, new byte[,] { { 38, 2 }, { 139, 2 }, { 143, 1 }, { 132, 2 } }),
            new BuildTemplate(106, new byte[,] { { 38, 2 }, { 139, 1 }, { 132, 2 } }),
            new BuildTemplate(107, new byte[,] { { 38, 1 }, { 139, 2 }, { 132, 2 }, { 134, 2 } }),
            new BuildTemplate(108, new byte[,] { { 38, 2 }, { 134, 2 }, { 132, 2 }, { 135, 2 } }),
            new BuildTemplate(103, new byte[,] { { 141, 2 }, { 133, 4 }, { 128, 1 } }),
            new BuildTemplate(110, new byte[,] { { 136, 2 }, { 139, 2 }, { 135, 1 } }),
            new BuildTemplate(157, new byte[,] { { 134, 2 }, { 135, 2 } }),
            new BuildTemplate(111, new byte[,] { { 131, 1 }, { 130, 2 }, { 135, 1 } }),
            new BuildTemplate(95, new byte[,] { { 134, 1 } }),
            new BuildTemplate(94, new byte[,] { { 96, 2 } }),
            new BuildTemplate(122, new byte[,] { { 139, 4 }, { 96, 2 } }),
            new BuildTemplate(123, new byte[,] { { 141, 2 }, { 139, 2 }, { 128, 1 } }),
            new BuildTemplate(124, new byte[,] { { 139, 2 }, { 135, 1 }, { 136, 1 } }),
            new BuildTemplate(125, new byte[,] { { 144, 2 } }),
            new BuildTemplate(112, new byte[,] { { 130, 2 }, { 135, 1 } }),
            new BuildTemplate(113, new byte[,] { { 143, 2 }, { 135, 1 } }),
            new BuildTemplate(117, new byte[,] { { 141, 2 }, { 133, 1 }, { 135, 1 } }),
            new BuildTemplate(161, new byte[,] { { 161, 1 } }),
            new BuildTemplate(114, new byte[,] { { 114, 1 } }),
            new BuildTemplate(118, new byte[,] { { 118, 1 } }),
            new BuildTemplate(154, new byte[,] { { 154, 1 } }),
            new BuildTemplate(158, new byte[,] { { 158, 1 } }),
            new BuildTemplate(126, new byte[,] { { 126, 1 } })
        };

        // What destroying a tile that is not in the build menu gives back: the switched versions of buildings
        // (86-92), an occupied dwelling (121), and super structures (their parts' cargo)
        public static readonly BuildTemplate[] DESTROY_TEMPLATES = {
            new BuildTemplate(121, new byte[,] { { 141, 2 }, { 133, 4 }, { 128, 1 } }),
            new BuildTemplate(89, new byte[,] { { 38, 2 }, { 139, 2 }, { 143, 1 }, { 132, 2 } }),
            new BuildTemplate(90, new byte[,] { { 38, 2 }, { 139, 1 }, { 132, 2 } }),
            new BuildTemplate(91, new byte[,] { { 38, 1 }, { 139, 2 }, { 132, 2 }, { 134, 2 } }),
            new BuildTemplate(92, new byte[,] { { 38, 2 }, { 134, 2 }, { 132, 2 }, { 135, 2 } }),
            new BuildTemplate(88, new byte[,] { { 130, 2 }, { 135, 1 } }),
            new BuildTemplate(87, new byte[,] { { 143, 2 }, { 135, 1 } }),
            new BuildTemplate(86, new byte[,] { { 141, 2 }, { 133, 1 }, { 135, 1 } }),
            new BuildTemplate(TileType.VERSE_PORTAL, new byte[,] { { 135, 13 }, { 144, 8 }, { 139, 2 }, { 136, 1 } }),
            new BuildTemplate(TileType.PARTICLE_ACCELERATOR, new byte[,] { { 134, 14 }, { 38, 2 }, { 139, 1 }, { 132, 2 }, { 144, 2 } }),
            new BuildTemplate(TileType.SHIP_FACTORY, new byte[,] { { 134, 12 }, { 38, 8 }, { 132, 9 }, { 135, 8 } }),
            new BuildTemplate(TileType.TERRAFORMER, new byte[,] { { 139, 16 }, { 96, 10 }, { 132, 8 } }),
            new BuildTemplate(TileType.ENERGY_FUNNEL, new byte[,] { { 136, 32 }, { 139, 32 }, { 135, 24 }, { 131, 1 }, { 130, 2 }, { 144, 2 } }),
            new BuildTemplate(TileType.ENERGY_FUNNEL_CHARGED, new byte[,] { { 136, 32 }, { 139, 32 }, { 135, 24 }, { 131, 1 }, { 130, 2 }, { 144, 2 } })
        };

        // A plan marks a tile to build on later and costs nothing
        public static readonly BuildTemplate PLAN_BUILD_TEMPLATE = new BuildTemplate(TileType.PLAN, new byte[0, 2]);

        // Pictures of buildings, filled by Resource.Load
        public static readonly Dictionary<byte, short[,]> BUILDING_IMAGES = new Dictionary<byte, short[,]>();

        // ****** Shops: item, buying price, selling price (METADATA_NULL: not bought or not sold there) ******

        public const int METADATA_NULL = -1;

        // Room 3: buys ores and bars, sells what buildings are made of
        public static readonly ShopItem[] PARTS_MENU = {
            new ShopItem(2, METADATA_NULL, 2),          // calcygen
            new ShopItem(3, METADATA_NULL, 3),          // potanium
            new ShopItem(4, METADATA_NULL, 8),          // ranium
            new ShopItem(5, METADATA_NULL, 4),          // chronc
            new ShopItem(6, METADATA_NULL, 3),          // cobron
            new ShopItem(7, METADATA_NULL, 4),          // ird
            new ShopItem(8, METADATA_NULL, 6),          // nipper
            new ShopItem(9, METADATA_NULL, 7),          // subalt
            new ShopItem(10, METADATA_NULL, 15),        // gomium
            new ShopItem(12, METADATA_NULL, 6),         // silitz
            new ShopItem(13, METADATA_NULL, 3),         // susnic
            new ShopItem(14, METADATA_NULL, 5),         // letin
            new ShopItem(33, 20, 8),                    // condensed calcygen
            new ShopItem(36, 30, 12),                   // chronc bar
            new ShopItem(38, 30, 12),                   // ird bar
            new ShopItem(39, 40, 16),                   // nipper bar
            new ShopItem(40, 45, 18),                   // subalt bar
            new ShopItem(41, METADATA_NULL, 40),        // gomium bar
            new ShopItem(132, 60, 25),                  // support
            new ShopItem(134, 60, 25),                  // plating
            new ShopItem(135, 50, 20),                  // conductor
            new ShopItem(136, 80, 30),                  // sunlight cup
            new ShopItem(139, 40, 15),                  // glass
            new ShopItem(141, 60, 25),                  // soft plating
            new ShopItem(143, 90, 35)                   // stiff fibres
        };

        // Room 4: addons (engineering hardening and the long range scanner are made in factories, so only bought)
        public static readonly ShopItem[] ADDONS_MENU = {
            new ShopItem(145, 5000, 2500),              // exterior manipulator
            new ShopItem(146, 8000, 4000),              // integrity field emitter
            new ShopItem(147, 1000, 500),               // pink thruster trails
            new ShopItem(148, 1000, 500),               // cyan thruster trails
            new ShopItem(149, 1000, 500),               // mint thruster trails
            new ShopItem(150, 6000, 3000),              // zoom drive
            new ShopItem(151, 4000, 2000),              // interference compensator
            new ShopItem(152, 4000, 2000),              // fuel injector
            new ShopItem(153, 6000, 3000),              // zipp engine
            new ShopItem(162, METADATA_NULL, 3000),     // engineering hardening
            new ShopItem(163, METADATA_NULL, 3000)      // long range scanner
        };

        // Room 6, Bob's Scrapyard
        public static readonly ShopItem[] SCRAP_MENU = {
            new ShopItem(49, 25, 10),                   // old parts
            new ShopItem(133, 20, 8),                   // crayons
            new ShopItem(130, 70, 30),                  // hard plating
            new ShopItem(161, 30, 12),                  // seed tray
            new ShopItem(129, 10, 3),                   // fluff
            new ShopItem(140, 25, 10),                  // poison
            new ShopItem(48, METADATA_NULL, 1),         // pollution canister
            new ShopItem(237, 25000, 10000)             // station kit
        };

        // Room 8, the pirates: they pay well for crayons, and have an orb
        public static readonly ShopItem[] PIRATE_MENU = {
            new ShopItem(209, 30000, 10000),            // red orb
            new ShopItem(133, METADATA_NULL, 60),       // crayons
            new ShopItem(131, 500, 200),                // enriched ranium
            new ShopItem(137, METADATA_NULL, 250),      // valuables
            new ShopItem(4, METADATA_NULL, 20),         // ranium
            new ShopItem(138, 50, 20),                  // fuel
            new ShopItem(66, 100, 40)                   // firework
        };

        // Room 1, the bar
        public static readonly ShopItem[] BAR_MENU = {
            new ShopItem(128, 15, 5),                   // juice
            new ShopItem(22, 25, 10),                   // salad
            new ShopItem(18, 12, 4),                    // oracot fruit
            new ShopItem(19, 20, 8),                    // dreng fruit
            new ShopItem(21, 15, 5)                     // bubble fruit
        };

        // A ship factory commissions ships (bought) and fits addons from the cargo bay (METADATA_NULL: installed)
        public static readonly ShopItem[] SHIP_FACTORY_MENU = {
            new ShopItem(262, 20000, METADATA_NULL),    // commission ship
            new ShopItem(145, METADATA_NULL, METADATA_NULL),
            new ShopItem(146, METADATA_NULL, METADATA_NULL),
            new ShopItem(147, METADATA_NULL, METADATA_NULL),
            new ShopItem(148, METADATA_NULL, METADATA_NULL),
            new ShopItem(149, METADATA_NULL, METADATA_NULL),
            new ShopItem(150, METADATA_NULL, METADATA_NULL),
            new ShopItem(151, METADATA_NULL, METADATA_NULL),
            new ShopItem(152, METADATA_NULL, METADATA_NULL),
            new ShopItem(153, METADATA_NULL, METADATA_NULL),
            new ShopItem(162, METADATA_NULL, METADATA_NULL),
            new ShopItem(163, METADATA_NULL, METADATA_NULL)
        };

        // Jobs asked for in bars: resource, quantity, species asking, reward, rating raised (0 science, 1 tourism,
        // 2 production), language key of the request
        public static readonly WorkOrder[] WORK_TYPES = {
            new WorkOrder(40, 10, 3, 1500, 0, "workScience"),           // subalt bars
            new WorkOrder(137, 5, 2, 2500, 1, "workTourism"),           // valuables
            new WorkOrder(36, 20, 1, 1200, 2, "workProduction"),        // chronc bars
            new WorkOrder(144, 3, 4, 2000, 0, "workPhilosotropics"),    // gemstones
            new WorkOrder(96, 15, 3, 900, 0, "workBiotronics"),         // organics
            new WorkOrder(128, 10, 2, 1000, 1, "workNeutrihol"),        // juice
            new WorkOrder(135, 8, 4, 1400, 2, "workHeurodynamics"),     // conductors
            new WorkOrder(22, 6, 1, 800, 1, "workSalads")               // salads
        };

        // ****** Loot ******

        // Old parts in a factory: product, and the roll (of 100) below which it comes out
        public static readonly int[,] OLD_PARTS_LOOT_TABLE = {
            { 132, 25 },    // support
            { 134, 50 },    // plating
            { 135, 70 },    // conductor
            { 133, 85 },    // crayons
            { 136, 95 },    // sunlight cup
            { 137, 100 }    // valuables
        };

        // Ramming rocks apart: material, most of it per roll, and the roll (of 100) below which it comes
        public static readonly int[,] MATERIAL_LOOT_TABLE = {
            { 5, 4, 30 },   // chronc
            { 7, 4, 55 },   // ird
            { 3, 3, 70 },   // potanium
            { 8, 3, 85 },   // nipper
            { 9, 2, 95 },   // subalt
            { 10, 1, 100 }  // gomium
        };

        // ****** How tiles are drawn ******

        // Background colours 17 (the body's soil colour) and 18 (flashing) that TileDrawUtil replaces
        private const short SOIL = 17;
        private const short FLASHING = 18;

        // Tile tables reach the sky's particles (256-261) and the commissioned ship (262)
        private const int TILE_TABLE_SIZE = 263;

        // Ground tiles: character, front colour, back colour
        private static readonly (int tile, char character, short front, short back)[] GROUND_LOOKS = {
            (1, '≈', Colour.CYAN, Colour.BLUE),             // lithrogen
            (2, 'α', Colour.WHITE, SOIL),                   // calcygen
            (3, '»', Colour.LIGHT_GREY, SOIL),              // potanium
            (4, '#', Colour.MINT, SOIL),                    // ranium
            (5, '#', Colour.CYAN, SOIL),                    // chronc
            (6, '≡', Colour.DARK_GREY, SOIL),               // cobron
            (7, '■', Colour.LIGHT_GREY, SOIL),              // ird
            (8, '•', Colour.PINK, SOIL),                    // nipper
            (9, '■', Colour.BLUE, SOIL),                    // subalt
            (10, '•', Colour.GOLD, SOIL),                   // gomium
            (11, '▒', Colour.TEAL, SOIL),                   // nitygen
            (12, '♦', Colour.WHITE, SOIL),                  // silitz
            (13, '#', Colour.GREEN, SOIL),                  // susnic
            (14, '•', Colour.TEAL, SOIL),                   // letin
            (15, ' ', Colour.WHITE, SOIL),                  // oxorine
            (16, '█', Colour.MAGENTA, SOIL),                // plasnon
            (17, '▒', Colour.GREEN, SOIL),                  // polluted oxorine
            (20, '≈', Colour.GOLD, Colour.RED),             // molten rock
            (93, '∩', Colour.DARK_GREY, SOIL),              // crater edge
            (98, ' ', Colour.DARK_GREY, SOIL),              // rock
            (99, '·', Colour.GOLD, SOIL),                   // soil
            (100, '"', Colour.MINT, Colour.GREEN),          // grass
            (101, '♣', Colour.MINT, Colour.GREEN),          // tree
            (102, '░', Colour.WHITE, Colour.CYAN),          // ice
            (104, '▒', Colour.LIGHT_GREY, Colour.DARK_GREY), // dock
            (109, '▒', Colour.LIGHT_GREY, SOIL),            // yard
            (110, '≡', Colour.CYAN, Colour.WHITE),          // sunlight absorber
            (126, 'Φ', Colour.MAGENTA, SOIL),               // petroop pump
            (130, '▓', Colour.DARK_GREY, SOIL),             // hard plating
            (134, '░', Colour.LIGHT_GREY, Colour.DARK_GREY), // plating
            (139, '░', Colour.CYAN, SOIL),                  // glass
            (161, '≡', Colour.GOLD, SOIL),                  // seed tray
            (192, '╬', Colour.WHITE, SOIL),                 // road
            (196, '┼', Colour.GOLD, SOIL),                  // conduit
            (205, 'Θ', Colour.GOLD, SOIL),                  // tytopop hive
            (218, '·', Colour.DARK_GREY, SOIL),             // part of larger structure
            (234, 'Θ', Colour.CYAN, FLASHING)               // geyser
        };

        // Air tiles (and the sky's particles): character, front colour, back colour
        private static readonly (int tile, char character, short front, short back)[] AIR_LOOKS = {
            (0, ' ', Colour.WHITE, Colour.TRANSPARENT),     // space
            (4, '#', Colour.MINT, Colour.TRANSPARENT),      // ranium ore
            (15, ' ', Colour.WHITE, Colour.TRANSPARENT),    // oxorine
            (16, '█', Colour.MAGENTA, Colour.TRANSPARENT),  // plasnon
            (17, '░', Colour.GREEN, Colour.TRANSPARENT),    // polluted oxorine
            (18, '•', Colour.GOLD, Colour.TRANSPARENT),     // oracot fruit
            (19, '•', Colour.PURPLE, Colour.TRANSPARENT),   // dreng fruit
            (21, 'o', Colour.CYAN, Colour.TRANSPARENT),     // bubble fruit
            (22, '%', Colour.MINT, Colour.TRANSPARENT),     // salad
            (32, '■', Colour.CYAN, Colour.TRANSPARENT),     // lithrogen canister
            (33, 'α', Colour.WHITE, Colour.TRANSPARENT),    // condensed calcygen
            (34, '#', Colour.LIGHT_GREY, Colour.TRANSPARENT), // potanium lattice
            (35, '░', Colour.MINT, Colour.TRANSPARENT),     // powdered ranium
            (36, '=', Colour.CYAN, Colour.TRANSPARENT),     // chronc bar
            (37, '≡', Colour.DARK_GREY, Colour.TRANSPARENT), // refined cobron
            (38, '=', Colour.LIGHT_GREY, Colour.TRANSPARENT), // ird bar
            (39, '=', Colour.PINK, Colour.TRANSPARENT),     // nipper bar
            (40, '=', Colour.BLUE, Colour.TRANSPARENT),     // subalt bar
            (41, '=', Colour.GOLD, Colour.TRANSPARENT),     // gomium bar
            (42, '■', Colour.TEAL, Colour.TRANSPARENT),     // nitygen canister
            (43, '∙', Colour.WHITE, Colour.TRANSPARENT),    // silitz pellets
            (44, '%', Colour.GREEN, Colour.TRANSPARENT),    // refined susnic
            (45, '|', Colour.TEAL, Colour.TRANSPARENT),     // letin rod
            (46, '■', Colour.WHITE, Colour.TRANSPARENT),    // oxorine canister
            (47, '*', Colour.GOLD, Colour.TRANSPARENT),     // meteor
            (48, '■', Colour.GREEN, Colour.TRANSPARENT),    // pollution canister
            (49, '&', Colour.LIGHT_GREY, Colour.TRANSPARENT), // old parts
            (64, '▒', Colour.LIGHT_GREY, Colour.TRANSPARENT), // silird
            (65, '▓', Colour.BEIGE, Colour.TRANSPARENT),    // calron
            (66, '↑', Colour.PINK, Colour.TRANSPARENT),     // firework
            (67, '░', Colour.CYAN, Colour.TRANSPARENT),     // chrosnic
            (68, '░', Colour.GOLD, Colour.TRANSPARENT),     // potron
            (69, '░', Colour.MINT, Colour.TRANSPARENT),     // rantin
            (70, '░', Colour.PURPLE, Colour.TRANSPARENT),   // lemium
            (86, '♥', Colour.DARK_GREY, Colour.TRANSPARENT), // nursery (switched)
            (87, 'τ', Colour.DARK_GREY, Colour.TRANSPARENT), // picker (switched)
            (88, '▲', Colour.DARK_GREY, Colour.TRANSPARENT), // incinerator (switched)
            (89, '¥', Colour.DARK_GREY, Colour.TRANSPARENT), // mine (switched)
            (90, 'Ω', Colour.DARK_GREY, Colour.TRANSPARENT), // extractor (switched)
            (91, 'π', Colour.DARK_GREY, Colour.TRANSPARENT), // refinery (switched)
            (92, 'Σ', Colour.DARK_GREY, Colour.TRANSPARENT), // factory (switched)
            (94, '♠', Colour.MINT, Colour.TRANSPARENT),     // garden
            (95, '█', Colour.LIGHT_GREY, Colour.TRANSPARENT), // wall
            (96, '%', Colour.GREEN, Colour.TRANSPARENT),    // organics
            (97, '☺', Colour.WHITE, Colour.TRANSPARENT),    // worker
            (102, '░', Colour.WHITE, Colour.CYAN),          // ice
            (103, '⌂', Colour.LIGHT_GREY, Colour.TRANSPARENT), // dwelling
            (105, '¥', Colour.WHITE, Colour.TRANSPARENT),   // mine
            (106, 'Ω', Colour.WHITE, Colour.TRANSPARENT),   // extractor
            (107, 'π', Colour.WHITE, Colour.TRANSPARENT),   // refinery
            (108, 'Σ', Colour.WHITE, Colour.TRANSPARENT),   // factory
            (109, '▒', Colour.LIGHT_GREY, Colour.TRANSPARENT), // yard
            (110, '≡', Colour.CYAN, Colour.WHITE),          // sunlight absorber
            (111, '☼', Colour.RED, Colour.TRANSPARENT),     // explosion chamber
            (112, '▲', Colour.RED, Colour.TRANSPARENT),     // incinerator
            (113, 'τ', Colour.WHITE, Colour.TRANSPARENT),   // picker
            (114, '·', Colour.GOLD, Colour.TRANSPARENT),    // oracot seed
            (115, ',', Colour.GREEN, Colour.TRANSPARENT),   // oracot sprout
            (116, '♣', Colour.GOLD, Colour.TRANSPARENT),    // mature oracot plant
            (117, '♥', Colour.PINK, Colour.TRANSPARENT),    // nursery
            (118, '·', Colour.WHITE, Colour.TRANSPARENT),   // puff plant seed
            (119, ',', Colour.GREEN, Colour.TRANSPARENT),   // puff sprout
            (120, '♣', Colour.WHITE, Colour.TRANSPARENT),   // mature puff plant
            (121, '⌂', Colour.GOLD, Colour.TRANSPARENT),    // occupied dwelling
            (122, '○', Colour.MINT, Colour.TRANSPARENT),    // biosphere
            (123, 'H', Colour.BEIGE, Colour.TRANSPARENT),   // hotel
            (124, 'Γ', Colour.CYAN, Colour.TRANSPARENT),    // laboratory
            (125, '♦', Colour.MAGENTA, Colour.TRANSPARENT), // resonating crystal
            (126, 'Φ', Colour.MAGENTA, Colour.TRANSPARENT), // petroop pump
            (127, 'Z', Colour.GOLD, Colour.TRANSPARENT),    // power
            (128, '!', Colour.GOLD, Colour.TRANSPARENT),    // juice
            (129, '≈', Colour.WHITE, Colour.TRANSPARENT),   // fluff
            (130, '▓', Colour.DARK_GREY, Colour.TRANSPARENT), // hard plating
            (131, '○', Colour.MINT, Colour.TRANSPARENT),    // enriched ranium
            (132, '#', Colour.BEIGE, Colour.TRANSPARENT),   // support
            (133, '/', Colour.PINK, Colour.TRANSPARENT),    // crayons
            (134, '▒', Colour.LIGHT_GREY, Colour.TRANSPARENT), // plating
            (135, '~', Colour.GOLD, Colour.TRANSPARENT),    // conductor
            (136, 'u', Colour.CYAN, Colour.TRANSPARENT),    // sunlight cup
            (137, '$', Colour.GOLD, Colour.TRANSPARENT),    // valuables
            (138, 'ƒ', Colour.RED, Colour.TRANSPARENT),     // fuel
            (139, '░', Colour.CYAN, Colour.TRANSPARENT),    // glass
            (140, '!', Colour.GREEN, Colour.TRANSPARENT),   // poison
            (141, '▒', Colour.PINK, Colour.TRANSPARENT),    // soft plating
            (142, '■', Colour.PURPLE, Colour.TRANSPARENT),  // plasnon canister
            (143, '≡', Colour.LIGHT_GREY, Colour.TRANSPARENT), // stiff fibres
            (144, '♦', Colour.CYAN, Colour.TRANSPARENT),    // gemstone
            (145, '+', Colour.LIGHT_GREY, Colour.TRANSPARENT), // exterior manipulator
            (146, '+', Colour.CYAN, Colour.TRANSPARENT),    // integrity field emitter
            (147, '+', Colour.PINK, Colour.TRANSPARENT),    // pink thruster trails
            (148, '+', Colour.CYAN, Colour.TRANSPARENT),    // cyan thruster trails
            (149, '+', Colour.MINT, Colour.TRANSPARENT),    // mint thruster trails
            (150, '+', Colour.GOLD, Colour.TRANSPARENT),    // zoom drive
            (151, '+', Colour.TEAL, Colour.TRANSPARENT),    // interference compensator
            (152, '+', Colour.RED, Colour.TRANSPARENT),     // fuel injector
            (153, '+', Colour.BLUE, Colour.TRANSPARENT),    // zipp engine
            (154, '·', Colour.PURPLE, Colour.TRANSPARENT),  // dreng seed
            (155, ',', Colour.GREEN, Colour.TRANSPARENT),   // dreng sprout
            (156, '♣', Colour.PURPLE, Colour.TRANSPARENT),  // mature dreng plant
            (157, '≈', Colour.RED, Colour.TRANSPARENT),     // heat pump
            (158, '·', Colour.CYAN, Colour.TRANSPARENT),    // bubble seed
            (159, ',', Colour.GREEN, Colour.TRANSPARENT),   // bubble sprout
            (160, '♣', Colour.CYAN, Colour.TRANSPARENT),    // mature bubble plant
            (161, '≡', Colour.GOLD, Colour.TRANSPARENT),    // seed tray
            (162, '+', Colour.DARK_GREY, Colour.TRANSPARENT), // engineering hardening
            (163, '+', Colour.WHITE, Colour.TRANSPARENT),   // long range scanner
            (164, '+', Colour.MAGENTA, Colour.TRANSPARENT), // unlimited petroop
            (165, '+', Colour.PURPLE, Colour.TRANSPARENT),  // unlimited wormholes
            (192, '╬', Colour.WHITE, Colour.TRANSPARENT),   // road
            (196, '┼', Colour.GOLD, Colour.TRANSPARENT),    // conduit
            (204, '☻', Colour.GOLD, Colour.TRANSPARENT),    // tytopop
            (206, 'o', Colour.LIGHT_GREY, Colour.TRANSPARENT), // grey orb
            (207, 'o', Colour.BLUE, Colour.TRANSPARENT),    // blue orb
            (208, 'o', Colour.WHITE, Colour.TRANSPARENT),   // white orb
            (209, 'o', Colour.RED, Colour.TRANSPARENT),     // red orb
            (210, 'o', Colour.GOLD, Colour.TRANSPARENT),    // yellow orb
            (211, '☼', Colour.MAGENTA, Colour.TRANSPARENT), // sanctuary
            (212, 'Θ', Colour.MAGENTA, Colour.TRANSPARENT), // verse portal
            (213, '◘', Colour.CYAN, Colour.TRANSPARENT),    // particle accelerator
            (214, 'Σ', Colour.GOLD, Colour.TRANSPARENT),    // ship factory
            (215, '♠', Colour.GREEN, Colour.TRANSPARENT),   // terraformer
            (216, '▼', Colour.GOLD, Colour.TRANSPARENT),    // energy funnel
            (217, '▼', Colour.WHITE, Colour.TRANSPARENT),   // energy funnel (charged)
            (218, '·', Colour.DARK_GREY, Colour.TRANSPARENT), // part of larger structure
            (233, 'Ö', Colour.PINK, Colour.TRANSPARENT),    // pigelus
            (235, '◄', Colour.DARK_GREY, Colour.TRANSPARENT), // crashed ship
            (236, '=', Colour.WHITE, Colour.TRANSPARENT),   // apology
            (237, '■', Colour.LIGHT_GREY, Colour.TRANSPARENT), // station kit
            (238, 'o', Colour.GREEN, Colour.TRANSPARENT),   // planet seed
            (239, '?', Colour.WHITE, Colour.TRANSPARENT),   // plan
            (240, '*', Colour.MAGENTA, Colour.TRANSPARENT), // collectibles...
            (241, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (242, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (243, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (244, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (245, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (246, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (247, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (248, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (249, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (250, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (251, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (252, '*', Colour.MAGENTA, Colour.TRANSPARENT),
            (253, '*', Colour.MAGENTA, Colour.TRANSPARENT), // ...collectibles
            (256, '·', Colour.DARK_GREY, Colour.TRANSPARENT), // dust
            (257, '∙', Colour.LIGHT_GREY, Colour.TRANSPARENT), // dust
            (258, '*', Colour.RED, Colour.TRANSPARENT),     // red star's flare
            (259, '*', Colour.WHITE, Colour.TRANSPARENT),   // white star's flare
            (260, '*', Colour.GOLD, Colour.TRANSPARENT),    // yellow star's flare
            (261, '*', Colour.CYAN, Colour.TRANSPARENT),    // blue star's flare
            (262, '►', Colour.WHITE, Colour.TRANSPARENT)    // commissioned ship
        };

        // Sky tiles: character, front colour (clouds take their colours from the body when drawn in BodyRenderer)
        private static readonly (int tile, char character, short front, short back)[] SKY_LOOKS = {
            (193, 'v', Colour.WHITE, Colour.TRANSPARENT),       // bird
            (194, '~', Colour.MINT, Colour.TRANSPARENT),        // aurora
            (195, '░', Colour.WHITE, Colour.TRANSPARENT),       // low cloud
            (196, '▒', Colour.WHITE, Colour.TRANSPARENT),       // low cloud
            (197, '░', Colour.WHITE, Colour.TRANSPARENT),       // high cloud
            (198, '▒', Colour.WHITE, Colour.TRANSPARENT),       // high cloud
            (199, '/', Colour.GOLD, Colour.TRANSPARENT),        // lightning
            (200, '·', Colour.DARK_GREY, Colour.TRANSPARENT),   // ash cloud, thinning from 203 to 200
            (201, '░', Colour.DARK_GREY, Colour.TRANSPARENT),
            (202, '▒', Colour.DARK_GREY, Colour.TRANSPARENT),
            (203, '▓', Colour.DARK_GREY, Colour.TRANSPARENT)
        };

        public static readonly char[] GROUND_CHARACTERS = CharacterTable(GROUND_LOOKS, ' ');
        public static readonly short[] GROUND_FRONT_COLOURS = ColourTable(GROUND_LOOKS, true, Colour.WHITE);
        public static readonly short[] GROUND_BACK_COLOURS = ColourTable(GROUND_LOOKS, false, SOIL);
        public static readonly char[] AIR_CHARACTERS = CharacterTable(AIR_LOOKS, '?');
        public static readonly short[] AIR_FRONT_COLOURS = ColourTable(AIR_LOOKS, true, Colour.WHITE);
        public static readonly short[] AIR_BACK_COLOURS = ColourTable(AIR_LOOKS, false, Colour.TRANSPARENT);
        public static readonly char[] SKY_CHARACTERS = CharacterTable(SKY_LOOKS, ' ');
        public static readonly short[] SKY_FRONT_COLOURS = ColourTable(SKY_LOOKS, true, Colour.WHITE);

        // The colours of a crashed ship's wreckage, by position
        public static readonly short[] CRASHED_SHIP_COLOURS = { Colour.DARK_GREY, Colour.LIGHT_GREY, Colour.DARK_GREY, Colour.RED };

        // The racks of the 3D cargo bay show a wall texture by the kind of cargo held in the slot (InteriorUtil):
        // 43 raw, 44 processed, 45 empty, 46 valuable, 47 addon, 48 anything else, 72 workers
        public static readonly int[] CARGO_TEXTURES = CargoTextures();

        // The studio's initials that the splash screen draws, 7 rows of 14
        private const bool X = true, _ = false;
        public static readonly bool[,] RD_LOGO = {
            { X, X, X, X, X, _, _, _, X, X, X, X, X, _ },
            { X, X, _, _, X, X, _, _, X, X, _, _, X, X },
            { X, X, _, _, X, X, _, _, X, X, _, _, X, X },
            { X, X, X, X, X, _, _, _, X, X, _, _, X, X },
            { X, X, _, X, X, _, _, _, X, X, _, _, X, X },
            { X, X, _, _, X, X, _, _, X, X, _, _, X, X },
            { X, X, _, _, X, X, _, _, X, X, X, X, X, _ }
        };

        private static char[] CharacterTable((int tile, char character, short front, short back)[] looks, char otherwise)
        {
            char[] table = new char[TILE_TABLE_SIZE];

            for (int i = 0; i < TILE_TABLE_SIZE; i++)
            {
                table[i] = otherwise;
            }

            foreach (var look in looks)
            {
                table[look.tile] = look.character;
            }

            return table;
        }

        private static short[] ColourTable((int tile, char character, short front, short back)[] looks, bool front, short otherwise)
        {
            short[] table = new short[TILE_TABLE_SIZE];

            for (int i = 0; i < TILE_TABLE_SIZE; i++)
            {
                table[i] = otherwise;
            }

            foreach (var look in looks)
            {
                table[look.tile] = front ? look.front : look.back;
            }

            return table;
        }

        private static Dictionary<short, char> CentreCharacters()
        {
            Dictionary<short, char> characters = new Dictionary<short, char> {
                [1] = '•',      // black hole
                [2] = '○',      // white hole
                [3] = 'Θ',      // worm hole
                [4] = 'Φ',      // neutron star
                [5] = 'Φ',      // pulsar
                [6] = 'Φ',      // magnetar
                [7] = '§',      // nebula
                [8] = '•'       // black dwarf
            };

            for (short centre = 9; centre <= 16; centre++)
            {
                characters[centre] = '☼';   // stars
            }

            for (short centre = 17; centre <= 52; centre++)
            {
                characters[centre] = '∞';   // binaries
            }

            return characters;
        }

        private static int[] CargoTextures()
        {
            int[] textures = new int[TILE_TABLE_SIZE];

            for (int item = 0; item < TILE_TABLE_SIZE; item++)
            {
                if (item == 0)
                {
                    textures[item] = 45;
                }
                else if (item == 97)
                {
                    textures[item] = 72;
                }
                else if (item == 10 || item == 41 || item == 137 || item == 144 || (item >= 206 && item <= 210) || (item >= 240 && item <= 253))
                {
                    textures[item] = 46;
                }
                else if (TileUtil.IsAddon((short)item))
                {
                    textures[item] = 47;
                }
                else if (item <= 22)
                {
                    textures[item] = 43;
                }
                else if ((item >= 32 && item <= 70) || (item >= 128 && item <= 144))
                {
                    textures[item] = 44;
                }
                else
                {
                    textures[item] = 48;
                }
            }

            return textures;
        }
    }
}
