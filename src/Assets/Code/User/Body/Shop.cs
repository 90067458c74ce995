// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Shop
    {
        public const byte TILE = 101; // GAP
    }
}
