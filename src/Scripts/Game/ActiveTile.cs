// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal readonly struct ActiveTile
    {
        public int SystemIndex { get; } // GAP
        public int EntityIndex { get; } // GAP
        public int X { get; } // GAP
        public int Z { get; } // GAP
        public ActiveTile(int systemIndex, int entityIndex, int x, int z) => throw new global::System.NotImplementedException(); // GAP
        public static ActiveTile ChangeX(ActiveTile activeTile, int deltaX) => throw new global::System.NotImplementedException(); // GAP
        public static ActiveTile ChangeZ(ActiveTile activeTile, int deltaZ) => throw new global::System.NotImplementedException(); // GAP
    }
}
