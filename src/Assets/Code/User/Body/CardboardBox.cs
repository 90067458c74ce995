// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class CardboardBox
    {
        public const byte CLOSED = 101; // GAP
        public const byte OPEN = 102; // GAP
    }
}
