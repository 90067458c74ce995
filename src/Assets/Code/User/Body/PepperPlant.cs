// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class PepperPlant
    {
        public const byte GROWN = 101; // GAP
        public const byte PLANTED = 102; // GAP
        public const byte READY = 103; // GAP
    }
}
