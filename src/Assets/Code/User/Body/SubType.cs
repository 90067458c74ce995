// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class SubType
    {
        public const byte NONE = 101; // GAP
    }
}
