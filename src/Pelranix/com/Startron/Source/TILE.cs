// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class TILE
    {
        public const byte COSMOS_MELASTIC = 101; // GAP
        public const short GENERAL_APT = 101; // GAP
        public const byte GENERAL_DB = 102; // GAP
        public const byte MANUFAC_DB = 103; // GAP
        public const byte MOTHERLODE_RAW = 104; // GAP
        public const byte MOTHERSHIP_RAW = 105; // GAP
        public const byte PETROIDE = 106; // GAP
        public const short RADIATION_SHIELDING = 102; // GAP
        public const short SOLAR_RADIATOR = 103; // GAP
        public const short SOLAR_RECEPTOR = 104; // GAP
        public const byte TREECETERIA_SHROOM = 107; // GAP
        public const short WARP_COMPS = 105; // GAP
    }
}
