// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class MetalMine
    {
        public const byte MINE = 101; // GAP
    }
}
