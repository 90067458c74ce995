/*
 * Declares only constants and static readonly arrays in one internal class, with no methods and no
 * instance state, so nothing here depends on call order. It holds counts, min/max pairs,
 * distances, thresholds, coordinates, name-fragment arrays and fixed names. The arrays are the
 * only shared mutable state: their references cannot be reassigned, but any code in the assembly
 * can overwrite their elements.
 */
namespace Game
{
    internal class GenerationConstant
    {
		/// <summary>
		/// Static readonly fixes only the array reference. Writing to an element changes the value
		/// for every reader for the rest of the process, so these arrays should be treated as
		/// read-only.
		/// </summary>
		public static readonly byte[] SHIP_FACTIONS = { 0, 1, 2, 3, 5 };
		public static readonly byte[] RANDOM_YARD_CONTENTS = { 18, 133, 118, 114, 140, 46, 42, 32, 45, 96, 22, 49 };

		/// <summary>
		/// The byte-typed constants must stay within 0 to 255; any value above that needs the type
		/// widened to int first.
		/// </summary>
		public const byte MAX_COLLECTIBLE_TRIES = 128;
		public const byte MAX_COLLECTIBLE_SUB_TRIES = 128;
		public const byte MIN_CRASHED_SHIPS_TRIES = 128;
		/// <summary>
		/// 255 is the largest value a byte can hold, so this constant is already at its type's
		/// ceiling.
		/// </summary>
		public const byte MAX_CRASHED_SHIPS_TRIES = 255;
		public const byte MAX_PLANET_COLOURS = 4;
		public const byte MAX_GAS_GIANT_COLOURS = 5;

		public const int STARTING_SYSTEM_CONSTANT_ENTITIES = 2;
		public const int MAX_GENERATOR_MESSAGES = 12;
		public const int MIN_SYSTEM_DISTANCE_SQUARED = 5;
		public const int LARGE_SUPER_STRUCTURE_RANGE = 2;
		public const int SMALL_SUPER_STRUCTURE_RANGE = 1;
		public const int ACCEPTABLE_ISOLATED_SYSTEMS_PERCENTILE = 10;
		public const int UNUSUAL_SYSTEM_CHANCE = 2;
		public const int MAIN_SYSTEM_TYPES = 5;
		public const int RANDOM_SYSTEM_NAME_SUFFIXES = 4;
		/// <summary>
		/// With one entry from each array below, the longest pairing is 9 characters: "Weava" (5)
		/// plus a four-letter suffix such as "brep". That fits under this limit of 12.
		/// </summary>
		public const int MAX_SYSTEM_NAME_LENGTH = 12;
		public const int RANDOM_ADDITIONAL_COMET_CHARACTERS = 4;

		public const int CATTO_START_SCIENCE_RATING = 128;
		public const int CATTO_START_TOURISM_RATING = 50;
		public const int CATTO_START_PRODUCTION_RATING = 10;
		public const int START_DISTANCE = 80;
		public const int SEED_BODY_DISTANCE = 250;
		public const int CATTO_STATION_DISTANCE = 200;
		public const int CATTO_STATION_ANGLE = 1;
		/// <summary>
		/// The 22 prefixes and 20 suffixes give 440 distinct prefix-suffix pairings.
		/// </summary>
		public static readonly string[] SYSTEM_NAME_PREFIXES = { "Era", "Tre", "Ga", "Poli", "Una", "Weava", "Bajo", "Ya", "Iko", "Lau", "Ne", "Fu", "Ca", "To", "Curi", "Do", "The", "Ma", "Ri", "O", "Hobb", "Bwab" };
		public static readonly string[] SYSTEM_NAME_SUFFIXES = { "ton", "ta", "hox", "det", "hu", "ler", "brep", "ya", "wen", "qui", "ga", "hat", "mu", "sche", "gel", "fui", "blin", "vun", "mir", "um" };
		/// <summary>
		/// Each of the 17 titles ends in a space or a hyphen, so a name can be appended directly
		/// with no separator. New titles need the same ending.
		/// </summary>
		public static readonly string[] SHIP_TITLES = { "U.S.S. ", "S.S. ", "Flying ", "Transport ", "Warbird ", "Warship ", "Rocket ", "Starship ", "X-", "Z-", "V-", "Y-", "Millenium ", "Century ", "Stellar ", "Skyboat ", "Spaceboat " };
		/// <summary>
		/// The 14 prefixes and 13 suffixes allow 182 pairings. "wing" occurs in both arrays, so a
		/// pairing like "Wingwing" is possible.
		/// </summary>
		public static readonly string[] SHIP_NAME_PREFIXES = { "Tang", "Kra", "Nim", "Bul", "Tec", "Awe", "Cru", "Pli", "Wing", "Fal", "Zarn", "Tak", "Karn", "Uin" };
		public static readonly string[] SHIP_NAME_SUFFIXES = { "ra", "mon", "tron", "star", "gazer", "mil", "gur", "yat", "wing", "con", "flan", "bob", "lit" };
		/// <summary>
		/// The 14 prefixes and 18 suffixes allow 252 pairings.
		/// </summary>
		public static readonly string[] PLANET_NAME_PREFIXES = { "Fum", "Ra", "Ulo", "Ste", "We", "Ve", "Ear", "Boe", "De", "Xo", "Den", "Clin", "Bil", "Plon" };
		public static readonly string[] PLANET_NAME_SUFFIXES = { "ta", "th", "torp", "gre", "cur", "xe", "wen", "sel", "nir", "y", "ros", "sne", "ver", "hul", "rel", "car", "lio", "leo" };
		/// <summary>
		/// The 17 prefixes and 18 suffixes allow 306 pairings. "Boe" also appears among the planet
		/// prefixes and "wen" among the planet and system suffixes.
		/// </summary>
		public static readonly string[] COSMOS_NAME_PREFIXES = { "Ab", "Nab", "Coo", "Leo", "Fnong", "Zeru", "Boe", "Glu", "Wep", "Sna", "Gil", "Weo", "Ulti", "Mun", "Jef", "Hoo", "Mil" };
		public static readonly string[] COSMOS_NAME_SUFFIXES = { "nab", "lit", "rie", "bun", "vei", "hoot", "gix", "kurn", "oin", "tri", "gel", "kre", "ber", "zip", "loi", "wen", "wex", "ky" };
		/// <summary>
		/// Fifteen entries. "Disk" and "Disc" are separate strings, so they count as two distinct
		/// type names.
		/// </summary>
		public static readonly string[] GALAXY_TYPE_NAMES = { "Cluster", "Spiral", "Ring", "Blob", "Swirl", "Collective", "Cloud", "Disk", "Disc", "Wheel", "Splodge", "Patch", "Way", "Anomaly", "Expanse" };

		public const int MINIMUM_STARTING_ENTITIES = 6;
		/// <summary>
		/// Every MIN/MAX count pair in this block keeps MIN no greater than MAX. Examples are 0 to
		/// 8 for three kinds, 0 to 2, 2 to 12, 4 to 12 and 2 to 8. Any edit should preserve that
		/// ordering.
		/// </summary>
		public const int MIN_BLACK_HOLE_ENTITIES = 0;
		public const int MAX_BLACK_HOLE_ENTITIES = 8;
		public const int MIN_NEUTRON_ENTITIES = 0;
		public const int MAX_NEUTRON_ENTITIES = 8;
		public const int MIN_NEBULA_ENTITIES = 0;
		public const int MAX_NEBULA_ENTITIES = 8;
		public const int MIN_WORM_HOLE_ENTITIES = 0;
		public const int MAX_WORM_HOLE_ENTITIES = 2;
		public const int MIN_BINARY_ENTITIES = 2;
		public const int MAX_BINARY_ENTITIES = 12;
		public const int MIN_SUN_ENTITIES = 4;
		public const int MAX_SUN_ENTITIES = 12;
		public const int MIN_DWARF_SUN_ENTITIES = 2;
		public const int MAX_DWARF_SUN_ENTITIES = 8;
		/// <summary>
		/// Each distance range has its minimum below its maximum. The comet range, 160 to 260,
		/// reaches highest. The station range, 90 to 230, overlaps every other range here.
		/// </summary>
		public const int MIN_ENTITY_DISTANCE = 50;
		public const int MAX_ENTITY_DISTANCE = 210;
		public const int MIN_ROCKS_DISTANCE = 50;
		public const int MAX_ROCKS_DISTANCE = 130;
		public const int MIN_MOON_DISTANCE = 40;
		public const int MAX_MOON_DISTANCE = 170;
		public const int MIN_PLANET_DISTANCE = 50;
		public const int MAX_PLANET_DISTANCE = 190;
		public const int MIN_STATION_DISTANCE = 90;
		public const int MAX_STATION_DISTANCE = 230;
		public const int MIN_COMET_DISTANCE = 160;
		public const int MAX_COMET_DISTANCE = 260;
		public const int CIVILISATION_CHANCE = 10;
		public const int CRASHED_VALUABLES_CHANCE = 10;
		public const int SHIP_HULL_STRENGTH = 100;
		public const int SHIP_SHIELD_STRENGTH = 100;

		/// <summary>
		/// 36 notches of 10 each multiply to exactly 360.
		/// </summary>
		public const int ANGLE_NOTCHES = 36;
		public const int ANGLE_NOTCH_SIZE = 10;
		/// <summary>
		/// Both 5 and 20 divide 360 evenly, into 72 and 18 steps respectively.
		/// </summary>
		public const int ROCK_SPLOT_ANGLE_INCREMENT = 5;
		public const int CRATER_ANGLE_INCREMENT = 5;
		public const int GAS_GIANT_SPLOT_ANGLE_INCREMENT = 20;

		public const int WORM_MAX_TOOTH_COUNT = 4;
		public const int WORM_SKIN_STRENGTH = 100;
		public const int WHALE_CARAPACE_STRENGTH = 100;

		public const int MIN_WHALE_AGE = 25;
		public const int MAX_WHALE_AGE = 10000;
		public const int SYSTEM_DISTANCE_SPREAD = 3;
		public const int SYSTEM_VARIABILITY_SPREAD = 3;
		public const int SYSTEM_SPREAD_GENERATIONS = 4;
		public const int COSMOS_HORIZONTAL_SCALE = 4;
		public const int COSMOS_VERTICAL_SCALE = 2;
		/// <summary>
		/// These eight values rise strictly from 20 to 100. The gaps between them are 20, 10, 20,
		/// 10, 15, 15, 2 and 8. Any change must keep them ascending and the last one at 100, or the
		/// bands between them collapse or overlap.
		/// </summary>
		public const int RANDOM_ENTITY_ROCKS = 20;
		public const int RANDOM_ENTITY_MATERIAL = 30;
		public const int RANDOM_ENTITY_MOON = 50;
		public const int RANDOM_ENTITY_COMET = 60;
		public const int RANDOM_ENTITY_PLANET = 75;
		public const int RANDOM_ENTITY_GAS_GIANT = 90;
		public const int RANDOM_ENTITY_SHIP = 92;
		public const int RANDOM_ENTITY_STATION = 100;

		// Rocks
		public const int ROCKS_MINERAL_COUNT = 2;
		/// <summary>
		/// The rocks block pairs counts with radii. The circle counts run 1 to 4 for large and 4 to
		/// 32 for small, and the shard counts run 12 to 40 with a radius cap of 12.
		/// </summary>
		public const int ROCKS_SPLOT_COUNT = 10;
		public const int ROCKS_SPLOT_MAX_RADIUS = 10;
		public const int ROCKS_LAVA_CHANCE = 10;
		public const int MIN_LARGE_ROCKS_CIRCLES = 1;
		public const int MAX_LARGE_ROCKS_CIRCLES = 4;
		public const int MIN_SMALL_ROCKS_CIRCLES = 4;
		public const int MAX_SMALL_ROCKS_CIRCLES = 32;
		public const int MAX_SMALL_ROCKS_RADIUS = 12;
		public const int MIN_SHARDS_ROCKS_SHARDS = 12;
		public const int MAX_SHARDS_ROCKS_SHARDS = 40;
		public const int MAX_SHARDS_ROCKS_RADIUS = 12;
		public const int SHARDS_ROCKS_SKEW = 8;

		public const int MOON_MINERAL_COUNT = 3;
		public const int MOON_MINERAL_ABUNDANCE = 5;
		public const int MOON_MINERAL_ITERATIONS = 20;

		public const int PLANET_MINERAL_COUNT = 5;
		public const int PLANET_MINERAL_ITERATIONS = 30;

		public const int PLANET_SEED_MINERAL_COUNT = 10;

		public const int ROCKS_MINERAL_ITERATIONS = 5;
		public const int MAX_ROCKS_STRUCTURES = 4;

		public const int COMET_MINERAL_COUNT = 1;
		public const int COMET_MINERAL_ABUNDANCE = 5;
		public const int COMET_MINERAL_ITERATIONS = 15;

		public const int ATMOSPHERE_CHANCE = 3;
		public const int BARREN_PLANET_MINERAL_ABUNDANCE = 5;
		public const int WATER_WORLD_PLANET_MINERAL_ABUNDANCE = 25;
		public const int ROCKS_MINERAL_ABUNDANCE = 5;
		public const int GAS_GIANT_MINERAL_COUNT = 3;
		public const int GAS_GIANT_MINERAL_ABUNDANCE = 16;
		public const int GAS_GIANT_MINERAL_ITERATIONS = 10;
		public const int BIG_BLOB_ITERATIONS = 8;

		public const int PLANET_MIN_CITY_COUNT = 5;
		public const int PLANET_CITY_COUNT = 30;
		public const int PLANET_CITY_ITERATIONS = 50;
		public const int PLANET_CITY_DWELLING_CHANCE = 8;
		public const int PLANET_CITY_YARD_CHANCE = 25;

		/// <summary>
		/// Both rocks thresholds, 50 and 30, sit below this maximum of 250. Likewise both gas giant
		/// thresholds below, 60 and 20, sit below their maximum of 160.
		/// </summary>
		public const int ROCKS_TILE_SELECTOR_MAX = 250;
		public const int ROCKS_STRUCTURE_CHANCE = 10;
		public const int ROCKS_MINERAL_THRESHOLD = 50;
		public const int ROCKS_ICE_THRESHOLD = 30;
		public const int ROCKS_DWELLING_YARD_CHANCE = 10;

		public const int GAS_GIANT_TILE_SELECTOR_MAX = 160;
		public const int GAS_GIANT_MINERAL_THRESHOLD = 60;
		public const int GAS_GIANT_ICE_THRESHOLD = 20;

		public const int ICE_CAP_DIVISOR = 20;
		public const int WORM_THRESHOLD = 100;
		public const int WHALE_THRESHOLD = 200;

		public const int MAX_SCROLLS_COLLECTIBLE_TRIES = 1024;
		/// <summary>
		/// Crater caps differ per body: 32, 64 and 16. The crater size range runs 3 to 12.
		/// </summary>
		public const int MAX_PLANET_CRATERS = 32;
		public const int MAX_MOON_CRATERS = 64;
		public const int MAX_ROCKS_CRATERS = 16;
		public const int MIN_CRATER_SIZE = 3;
		public const int MAX_CRATER_SIZE = 12;

		public const int MIN_GEYSERS = 5;
		public const int MAX_GEYSERS = 32;
		public const int MAX_GEYSER_CRACKS = 10;
		public const int MIN_GEYSER_RADIUS = 2;
		public const int MAX_GEYSER_RADIUS = 5;
		public const int MIN_CRACK_LENGTH = 5;
		public const int MAX_CRACK_LENGTH = 100;

		public const int INVERSE_PETROOP_STATION_CHANCE = 10;

		public const int PETROOP_STATION_DISTANCE_FROM_CORNER = 4;

		public const int WATERWORLD_MOD = 6;
		public const int ICE_WORLD_MOD = 5;

		public const int MAX_FRUITING_PLANTS = 64;

		public const int MAX_VOLCANOES = 3;
		public const int MAX_VOLCANO_RADIUS = 7;

		public const int BLOB_RADIUS_VARIANCE = 5;

		/// <summary>
		/// Both funnels share Y = 24 and sit 33 apart on X, at 23 and 56.
		/// </summary>
		public const int GROG_A_ENERGY_FUNNEL_X = 23;
		public const int GROG_A_ENERGY_FUNNEL_Y = 24;
		public const int GROG_B_ENERGY_FUNNEL_X = 56;
		public const int GROG_B_ENERGY_FUNNEL_Y = 24;
		public const int PETROOP_STATION_RANGE = 2;
		public const int PIRATE_STATION_DAMAGE_CHANCE = 10;
		public const int PORT_MANTEAU_CHANCE = 100;

		public const int SANCTUARY_ROCK_CHANCE = 25;
		public const int SANCTUARY_ROCK_MOD_OFFSET = 10;

		/// <summary>
		/// The five orbs surround the centre at (32, 16). The top orb lies 8 above it on Z. The
		/// left and right orbs sit 16 to either side on the same Z. The two bottom orbs sit 8 to
		/// either side on X and 8 below on Z. The layout is mirror-symmetric about X = 32.
		/// </summary>
		public const int TOP_ORB_X = 32;
		public const int TOP_ORB_Z = 8;
		public const int LEFT_ORB_X = 16;
		public const int LEFT_ORB_Z = 16;
		public const int RIGHT_ORB_X = 48;
		public const int RIGHT_ORB_Z = 16;
		public const int BOTTOM_LEFT_ORB_X = 24;
		public const int BOTTOM_LEFT_ORB_Z = 24;
		public const int BOTTOM_RIGHT_ORB_X = 40;
		public const int BOTTOM_RIGHT_ORB_Z = 24;
		public const int SANCTUARY_CENTRE_X = 32;
		public const int SANCTUARY_CENTRE_Z = 16;
		public const int ROCKS_BELT_SEPARATION = 15;
		public const int ASTEROIDS_NAME_MOD = 3;

		/// <summary>
		/// These rise strictly from 5 to 100, giving gaps of 5, 10, 15, 10, 20 and 40. They must
		/// stay ascending and end at 100, like the entity values above.
		/// </summary>
		public const int RANDOM_SYSTEM_WORMHOLE = 5;
		public const int RANDOM_SYSTEM_BLACK_HOLE = 15;
		public const int RANDOM_SYSTEM_NEBULA = 30;
		public const int RANDOM_SYSTEM_NEUTRON = 40;
		public const int RANDOM_SYSTEM_BINARY = 60;
		public const int RANDOM_SYSTEM_NORMAL = 100;

		public const int NEAR_POLE_ICE_CHANCE = 4;
		public const int COMET_ICE_CHANCE = 4;

		/// <summary>
		/// Land counts run 5 to 40 and blob radii 2 to 10, with each minimum below its maximum.
		/// </summary>
		public const int MIN_WATER_WORLD_LANDS = 5;
		public const int MAX_WATER_WORLD_LANDS = 40;
		public const int MAX_LAND_BLOBS = 30;
		public const int MIN_LAND_BLOB_RADIUS = 2;
		public const int MAX_LAND_BLOB_RADIUS = 10;
		public const int TREE_CHANCE = 10;
		public const int GRASS_CHANCE = 10;
		public const int ISLAND_SOIL_CHANCE = 3;
		public const int BEACH_WIDTH = 2;
		public const int PLAINS_WIDTH = 4;

		public const int MINERAL_SPLOT_CHANCE = 2;
		public const int GAS_GIANT_MINERAL_CHANCE = 4;

		public const int CHANGE_MINERAL_TICKS = 50;

		/// <summary>
		/// The four type codes run 0 to 3. MAX_ROCKS_TYPES equals that count of four, and
		/// MIN_ROCKS_TYPES is 1.
		/// </summary>
		public const int ROCKS_TYPE_SQUARE = 0;
		public const int ROCKS_TYPE_LARGE = 1;
		public const int ROCKS_TYPE_SMALL = 2;
		public const int ROCKS_TYPE_SHARDS = 3;
		public const int MIN_ROCKS_TYPES = 1;
		public const int MAX_ROCKS_TYPES = 4;

		public const int WHALE_CHANCE = 100;

		/// <summary>
		/// Cloud seed counts grow by body kind: 4, 16, 32 and 128.
		/// </summary>
		public const int RANDOM_MOON_CLOUD_SEEDS = 16;
		public const int RANDOM_PLANET_CLOUD_SEEDS = 32;
		public const int RANDOM_GAS_GIANT_CLOUD_SEEDS = 128;
		public const int RANDOM_COMET_CLOUD_SEEDS = 4;
		public const int RANDOM_CLOUD_ITERATIONS = 32;

		public const int MAX_RANDOM_NAME_ATTEMPTS = 9999;

		public const string CATTO_SYSTEM_NAME = "Cattus";
		public const string CATTO_BODY_NAME = "Cattus Prime";
		public const string CATTO_SEED_BODY_NAME = "Cattus Ultima";
		public const string CATTO_STATION_NAME = "Space Dock 1";
		public const string DOGGO_SYSTEM_NAME = "Doggus";
		public const string DOGGO_BODY_NAME = "Doggus Prime";
		public const string DOGGO_SEED_BODY_NAME = "Doggus Ultima";
		public const string LINTOR_SYSTEM_NAME = "Lintor";
		public const string LINTOR_BODY_NAME = "Lintor Prime";
		public const string BEEP_BOP_SYSTEM_NAME = "10011001";
		public const string BEEP_BOP_BODY_NAME = "Beep bop";
		public const string GROGOTH_SYSTEM_NAME = "Grogoth";
		/// <summary>
		/// These literals contain non-ASCII characters (α and ß). The source file's encoding must
		/// preserve them, or the names will change.
		/// </summary>
		public const string GROGOTH_BODY_A_NAME = "Grog α";
		public const string GROGOTH_BODY_B_NAME = "Grog ß";
		public const string EASTER_EGG_BODY_NAME = "East Eregg";
		public const string WESTEROS_BODY_NAME = "West Eros";
	}
}
