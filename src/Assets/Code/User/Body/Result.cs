// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Result
    {
        public const byte HAPPINESS = 101; // GAP
        public const byte HEALTH = 102; // GAP
    }
}
