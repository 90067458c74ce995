// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Dir
    {
        public const byte E = 101; // GAP
        public const byte N = 102; // GAP
        public const byte S = 103; // GAP
        public const byte W = 104; // GAP
    }
}
