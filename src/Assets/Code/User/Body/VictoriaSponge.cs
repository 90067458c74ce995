// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class VictoriaSponge
    {
        public const byte GROWN_CUT = 101; // GAP
        public const byte GROWN_UNCUT = 102; // GAP
        public const byte PLANTED = 103; // GAP
    }
}
