// GAP-SCAFFOLD: section F members owned by helper Ids; merge into Constant.cs or repoint callers
namespace Game
{
    internal static partial class Constant
    {
        public const byte AIR_HOLO_ADDON = 104; // GAP
        public const short COLOUR_BLACK = 101; // GAP
        public const short COLOUR_CYAN = 102; // GAP
        public const short COLOUR_DARK_GREEN = 103; // GAP
        public const short COLOUR_MAGENTA = 104; // GAP
        public const short COLOUR_RED = 105; // GAP
        public const short COLOUR_YELLOW_FLASH = 106; // GAP
        public const byte ENTITY_DESERTSHIP = 111; // GAP
        public const byte ENTITY_GOOBER = 112; // GAP
        public const byte ENTITY_SENTINEL = 113; // GAP
        public const byte ENTITY_TRADER = 114; // GAP
        public const byte ENTITY_TRADERJR = 115; // GAP
        public const byte ENTITY_TYPE_SPORES = 116; // GAP
        public const byte ENTITY_TYPE_STATION = 117; // GAP
        public const byte ENTITY_TYPE_WATER_WORLD = 118; // GAP
        public const byte ITEM_PETROOP_EGG = 120; // GAP
        public const byte TILE_AIR = 133; // GAP
        public const byte TILE_AIR_PLANNED_HIVE = 134; // GAP
        public const byte TILE_GROUND_FITADDON_BLUE_BEACON = 135; // GAP
        public const byte TILE_GROUND_FITADDON_GREEN_BEACON = 136; // GAP
        public const byte TILE_GROUND_FITADDON_PINK_BEACON = 137; // GAP
        public const byte TILE_GROUND_GRID = 138; // GAP
        public const byte TILE_GROUND_GRID_SPORES = 139; // GAP
        public const byte TILE_GROUND_LAVA = 140; // GAP
        public const byte TILE_GROUND_MAGMA = 141; // GAP
        public const byte TILE_GROUND_PLANNED_HIVE = 142; // GAP
        public const byte TILE_HIGH_CLOUD_MIDDLE = 143; // GAP
        public const byte TILE_HIGH_CLOUD_START = 144; // GAP
    }
}
