// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class SystemType
    {
        public const byte TYPE_GREEN = 101; // GAP
        public const byte TYPE_ORANGE = 102; // GAP
        public const byte TYPE_PINK = 103; // GAP
    }
}
