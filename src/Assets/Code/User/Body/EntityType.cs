// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class EntityType
    {
        public const byte BRIDGE = 101; // GAP
        public const byte CARGO_SHIP = 102; // GAP
        public const byte HIVE = 103; // GAP
        public const byte PLANET_CITY = 104; // GAP
        public const byte ROUND_SHIP = 105; // GAP
        public const byte SHIP = 106; // GAP
        public const byte STATION = 107; // GAP
        public const byte VERSE_PORTAL = 108; // GAP
    }
}
