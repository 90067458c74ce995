// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static partial class Constant
    {
        public const string ACTION_INTERFACE_COLOUR = "ACTION_INTERFACE_COLOUR"; // GAP
        public const string AUTOSAVE_INTERVAL = "AUTOSAVE_INTERVAL"; // GAP
        public const string BEEPER_ON = "BEEPER_ON"; // GAP
        public const string BEEPER_VOLUME = "BEEPER_VOLUME"; // GAP
        public const byte COLLECTIBLE_CYBEROYSTER = 105; // GAP
        public const int CREW_FIRSTNAME = 110; // GAP
        public const int CREW_SPECIES = 111; // GAP
        public const int CREW_SURNAME = 112; // GAP
        public const byte CUTSCENE_DESTRUCT_SHIP = 106; // GAP
        public const byte DAMAGE_MISUSE = 107; // GAP
        public const byte DAMAGE_RADIATION = 108; // GAP
        public const byte DAMAGE_USE = 109; // GAP
        public const string DRAW_BACKGROUND_ENTITIES = "DRAW_BACKGROUND_ENTITIES"; // GAP
        public const byte EMPTY_SECTION_SHIP_COMPONENTS = 110; // GAP
        public const int ENERGY_FUNNEL_SIZE = 113; // GAP
        public const int ENTITY_MAXIMUM = 120; // GAP
        public const int FACTION_ALIEN = 122; // GAP
        public const int FACTION_ARACHNID = 123; // GAP
        public const int FACTION_KESTREL = 124; // GAP
        public const int FACTION_NAKRIAN = 125; // GAP
        public const int FACTION_NINIAN = 126; // GAP
        public const short FADE_MAX = 107; // GAP
        public const string FOG_3D = "FOG_3D"; // GAP
        public const string FORCE_QWERTY = "FORCE_QWERTY"; // GAP
        public const string FULL_SCREEN = "FULL_SCREEN"; // GAP
        public const int GENERAL_MAX = 127; // GAP
        public const int HALF_TILE_DEPTH = 128; // GAP
        public const string HIGHLIGHT_CHARACTER_MODE = "HIGHLIGHT_CHARACTER_MODE"; // GAP
        public const byte INTERFACE_DEFAULT = 119; // GAP
        public const string LANGUAGE = "LANGUAGE"; // GAP
        public const byte LARGE_PLAIN = 121; // GAP
        public const byte LIGHT_FROM_ABOVE = 122; // GAP
        public const byte LIGHT_FROM_BELOW = 123; // GAP
        public const byte LIGHT_FROM_LEFT = 124; // GAP
        public const byte LIGHT_FROM_RIGHT = 125; // GAP
        public const int MAP_GRID_DEPTH = 129; // GAP
        public const int MAP_GRID_LENGTH = 130; // GAP
        public const int MAXIMUM_PETROOP_STORAGE = 131; // GAP
        public const int METADATA_NULL = 134; // GAP
        public const int MIRROR_OFFSET_GOOBER_X = 135; // GAP
        public const int MIRROR_OFFSET_SENTINEL_X = 136; // GAP
        public const int MIRROR_OFFSET_TRADER_X = 137; // GAP
        public const string MUSIC_MODE = "MUSIC_MODE"; // GAP
        public const string MUSIC_VOLUME = "MUSIC_VOLUME"; // GAP
        public const string NEUTRAL_INTERFACE_COLOUR = "NEUTRAL_INTERFACE_COLOUR"; // GAP
        public const byte NONE = 126; // GAP
        public const short NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE = 108; // GAP
        public const int ORDER_FAFF = 139; // GAP
        public const int ORDER_JETTISON = 140; // GAP
        public const int ORDER_LOAD = 141; // GAP
        public const int ORDER_UNLOAD = 142; // GAP
        public const int PARTICLE_ACCELERATOR_SIZE = 143; // GAP
        public const byte PERSPECTIVE_STANDARD = 128; // GAP
        public const string PLAYER_DATA_OBFUSCATED = "PLAYER_DATA_OBFUSCATED"; // GAP
        public const int QUARTER_TILE_DEPTH = 147; // GAP
        public const string REFRESH_LINUX_TERMINAL_ON_DRAW = "REFRESH_LINUX_TERMINAL_ON_DRAW"; // GAP
        public const string RENDER_MODE_3D = "RENDER_MODE_3D"; // GAP
        public const byte ROOM_BRIDGE = 13;
        public const byte ROOM_EXTERNAL = 8;
        public const byte ROOM_NONE = 5;
        public const long SECONDS_IN_A_YEAR = 101; // GAP
        public const int SHIP_FACTORY_SIZE = 151; // GAP
        public const int SHIP_MAXIMUM = 152; // GAP
        public const string SIMPLE_3D_ENTITIES = "SIMPLE_3D_ENTITIES"; // GAP
        public const byte SYSTEM_FLAG_OTHER3 = 132; // GAP
        public const int TELEPORTER_CARRIER_SIZE = 156; // GAP
        public const int TERRAFORMER_SIZE = 157; // GAP
        public const int TEX_WALL_ENGINEROOM = 158; // GAP
        public const int TEX_WALL_REACTOR = 159; // GAP
        public const int TILE_DEPTH = 160; // GAP
        public const int TILE_WIDTH = 161; // GAP
        public const string TRANSITION_CINEMATICS = "TRANSITION_CINEMATICS"; // GAP
        public const string UI_ANIMATION = "UI_ANIMATION"; // GAP
        public const int VERSE_PORTAL_SIZE = 162; // GAP
        public static readonly ShopItem[] ADDONS_MENU; // GAP
        public static readonly short[] AIR_BACK_COLOURS; // GAP
        public static readonly char[] AIR_CHARACTERS; // GAP
        public static readonly short[] AIR_FRONT_COLOURS; // GAP
        public static readonly ShopItem[] BAR_MENU; // GAP
        public static readonly Dictionary<byte, short[,]> BUILDING_IMAGES; // GAP
        public static readonly BuildTemplate[] BUILD_MENU; // GAP
        public static readonly int[] CARGO_TEXTURES; // GAP
        public static readonly Dictionary<short, char> CENTRE_CHARACTERS; // GAP
        public static readonly HashSet<string> CLASSIFIED_DATABASE_PAGES; // GAP
        public static readonly short[] CRASHED_SHIP_COLOURS; // GAP
        public static readonly byte[][] CREW_ACTION_MAP; // GAP
        public static readonly byte[,] DATABASE_AUTOMATION_AIR; // GAP
        public static readonly byte[,] DATABASE_AUTOMATION_GROUND; // GAP
        public static readonly byte[,] DATABASE_ENERGY_FUNNEL_AIR; // GAP
        public static readonly byte[,] DATABASE_ENERGY_FUNNEL_GROUND; // GAP
        public static readonly byte[,] DATABASE_PETROOP_STATION_AIR; // GAP
        public static readonly byte[,] DATABASE_PETROOP_STATION_GROUND; // GAP
        public static readonly BuildTemplate[] DESTROY_TEMPLATES; // GAP
        public static readonly Dictionary<short, char> ENTITY_CHARACTERS; // GAP
        public static readonly short[] FIREWORK_COLOURS; // GAP
        public static readonly short[] FLAG_COLOURS; // GAP
        public static readonly short[] GROUND_BACK_COLOURS; // GAP
        public static readonly char[] GROUND_CHARACTERS; // GAP
        public static readonly short[] GROUND_FRONT_COLOURS; // GAP
        public static readonly byte[,] INITIAL_CARGO_BAY; // GAP
        public static readonly string[] LINUX_OPTIONS; // GAP
        public static readonly int[,] MATERIAL_LOOT_TABLE; // GAP
        public static readonly int[,] OLD_PARTS_LOOT_TABLE; // GAP
        public static readonly ShopItem[] PARTS_MENU; // GAP
        public static readonly ShopItem[] PIRATE_MENU; // GAP
        public static readonly BuildTemplate PLAN_BUILD_TEMPLATE; // GAP
        public static readonly string[] RANDOM_ADJECTIVES; // GAP
        public static readonly byte[] RANDOM_CENTRES; // GAP
        public static readonly string[] RANDOM_ENTITIES; // GAP
        public static readonly char[] RANDOM_GALAXY_CHARACTERS; // GAP
        public static readonly short[] RANDOM_GALAXY_COLOURS; // GAP
        public static readonly string[] RANDOM_SCRAP_STRINGS; // GAP
        public static readonly short[] RANDOM_TILES; // GAP
        public static readonly bool[,] RD_LOGO; // GAP
        public static readonly int[] RECRUIT_ORACOTS; // GAP
        public static readonly BuildTemplate[] REPAIR_MENU; // GAP
        public static readonly short[] SANCTUARY_COLOUR_WINDING; // GAP
        public static readonly byte[] SANCTUARY_ORB_WINDING; // GAP
        public static readonly ShopItem[] SCRAP_MENU; // GAP
        public static readonly ShopItem[] SHIP_FACTORY_MENU; // GAP
        public static readonly char[] SKY_CHARACTERS; // GAP
        public static readonly short[] SKY_FRONT_COLOURS; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_AIR; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_ORB_AIR; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_ORB_GROUND; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_AIR; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_SHIP_FACTORY_GROUND; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_AIR; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_TERRAFORMER_GROUND; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_AIR; // GAP
        public static readonly byte[,] SUPER_STRUCTURE_VERSE_PORTAL_GROUND; // GAP
        public static readonly byte[] SYSTEM_CENTRE_DECAY_RESULT; // GAP
        public static readonly byte[] TOURISM_GIFTS; // GAP
        public static readonly string[] UNITY_OPTIONS; // GAP
        public static readonly string[] WINDOWS_OPTIONS; // GAP
        public static readonly WorkOrder[] WORK_TYPES; // GAP
    }
}
