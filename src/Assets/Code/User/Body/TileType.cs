/*
 * Gives names to the byte tile ids the code refers to by constant. The set is sparse, with
 * unlisted values between the named ones. Ids from COLLECTIBLE upward count as collectibles. The
 * sky-layer ids are declared after COLLECTIBLE, but their values lie below it, so the order in the
 * source is not numeric order.
 */
namespace Game
{
    // Tile ids: what the ground, air and sky layers of an entity map hold, and what the cargo bay holds.
    // Each id is the key under which the language names the tile (DefaultLanguage: tile.Add(id, name)).
    internal static class TileType
    {
        /// <summary>
        /// Zero is a byte's default, so a zero-initialised byte array reads as SPACE in every cell.
        /// </summary>
        public const byte SPACE = 0;
        public const byte LITHROGEN = 1;
        public const byte RANIUM_ORE = 4;
        public const byte OXORINE_GAS = 15;
        public const byte PLASNON = 16;
        public const byte POLLUTED_OXORINE_GAS = 17;
        public const byte ORACOT_FRUIT = 18;
        public const byte DRENG_FRUIT = 19;
        public const byte MOLTEN_ROCK = 20;
        public const byte BUBBLE_FRUIT = 21;
        public const byte SALAD = 22;
        public const byte LITHROGEN_CANISTER = 32;
        public const byte POWDERED_RANIUM = 35;
        public const byte IRD_BAR = 38;
        public const byte CRATER_EDGE = 93;
        public const byte GARDEN = 94;
        public const byte ORGANICS = 96;
        public const byte WORKER = 97;
        public const byte ROCK = 98;
        public const byte SOIL = 99;
        public const byte GRASS = 100;
        public const byte TREE = 101;
        public const byte ICE = 102;
        public const byte DOCK = 104;
        public const byte MINE = 105;
        public const byte EXTRACTOR = 106;
        public const byte REFINERY = 107;
        public const byte FACTORY = 108;
        public const byte YARD = 109;
        public const byte INCINERATOR = 112;
        public const byte PICKER = 113;
        /// <summary>
        /// Seed, sprout and mature plant take three consecutive ids here, as do the puff, dreng and
        /// bubble plants below.
        /// </summary>
        public const byte ORACOT_SEED = 114;
        public const byte ORACOT_SPROUT = 115;
        public const byte MATURE_ORACOT_PLANT = 116;
        public const byte NURSERY = 117;
        public const byte PUFF_PLANT_SEED = 118;
        public const byte PUFF_SPROUT = 119;
        public const byte MATURE_PUFF_PLANT = 120;
        public const byte BIOSPHERE = 122;
        public const byte HOTEL = 123;
        public const byte RESONATING_CRYSTAL = 125;
        public const byte PETROOP_PUMP = 126;
        public const byte POWER = 127;
        public const byte JUICE = 128;
        public const byte FLUFF = 129;
        public const byte HARD_PLATING = 130;
        public const byte ENRICHED_RANIUM = 131;
        public const byte CRAYONS = 133;
        public const byte VALUABLES = 137;
        public const byte FUEL = 138;
        public const byte GLASS = 139;
        public const byte POISON = 140;
        public const byte PLASNON_CANISTER = 142;
        public const byte STIFF_FIBRES = 143;
        public const byte EXTERIOR_MANIPULATOR = 145;
        /// <summary>
        /// The three trail colours take consecutive ids, 147 to 149.
        /// </summary>
        public const byte PINK_THRUSTER_TRAILS = 147;
        public const byte CYAN_THRUSTER_TRAILS = 148;
        public const byte MINT_THRUSTER_TRAILS = 149;
        public const byte INTERFERENCE_COMPENSATOR = 151;
        public const byte FUEL_INJECTOR = 152;
        public const byte DRENG_SEED = 154;
        public const byte DRENG_SPROUT = 155;
        public const byte MATURE_DRENG_PLANT = 156;
        public const byte HEAT_PUMP = 157;
        public const byte BUBBLE_SEED = 158;
        public const byte BUBBLE_SPROUT = 159;
        public const byte MATURE_BUBBLE_PLANT = 160;
        public const byte ROAD = 192;
        public const byte CONDUIT = 196;
        public const byte TYTOPOP = 204;
        public const byte TYTOPOP_HIVE = 205;
        public const byte GREY_ORB = 206;
        public const byte YELLOW_ORB = 210;
        public const byte SANCTUARY = 211;
        public const byte VERSE_PORTAL = 212;
        public const byte PARTICLE_ACCELERATOR = 213;
        public const byte SHIP_FACTORY = 214;
        public const byte TERRAFORMER = 215;
        /// <summary>
        /// The plain and charged funnel are adjacent ids, 216 and 217.
        /// </summary>
        public const byte ENERGY_FUNNEL = 216;
        public const byte ENERGY_FUNNEL_CHARGED = 217;
        public const byte PART_OF_LARGER_STRUCTURE = 218;
        public const byte PIGELUS = 233;
        public const byte GEYSER = 234;
        public const byte CRASHED_SHIP = 235;
        public const byte STATION_KIT = 237;
        public const byte PLANET_SEED = 238;
        /// <summary>
        /// PLAN, at 239, is the highest id below the collectible range.
        /// </summary>
        public const byte PLAN = 239;

        // Collectibles are the tiles from here up.
        public const byte COLLECTIBLE = 240;

        // Sky layer.
        public const byte BIRD = 193;
        /// <summary>
        /// The two cloud ids are consecutive, 197 and 198, and LIGHTNING follows at 199.
        /// </summary>
        public const byte HIGH_CLOUD_START = 197;
        public const byte HIGH_CLOUD_MIDDLE = 198;
        public const byte LIGHTNING = 199;
    }
}
