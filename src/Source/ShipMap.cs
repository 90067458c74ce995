// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class ShipMap
    {
        public static readonly byte[,] CEILING_TEXTURES; // GAP
        public static readonly byte[,] FLOOR_TEXTURES; // GAP
        public static readonly int[,] QUARTERS_MAP; // GAP
        public static readonly short[,] WALLS; // GAP
        public static readonly byte[,] WALL_TEXTURES; // GAP
        public static readonly Waypoint[] WAYPOINTS; // GAP
    }
}
