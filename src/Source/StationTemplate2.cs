// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class StationTemplate2
    {
        public static readonly byte[,] BROKEN_CABLES; // GAP
        public static readonly byte[,] BROKEN_LIGHTS; // GAP
        public static readonly byte[,] CEILING_TEXTURES; // GAP
        public static readonly byte[,] FLOOR_TEXTURES; // GAP
        public static readonly byte[,] NPCS; // GAP
        public static readonly byte[,] SCRATCHED_CEILING_WINDOWS; // GAP
        public static readonly byte[,] SCRATCHED_DOORS; // GAP
        public static readonly byte[,] SCRATCHED_WALL_WINDOWS; // GAP
        public static readonly short[,] WALLS; // GAP
        public static readonly byte[,] WALL_TEXTURES; // GAP
        public static readonly Waypoint[] WAYPOINTS; // GAP
    }
}
