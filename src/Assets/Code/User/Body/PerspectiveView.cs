// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class PerspectiveView
    {
        public const byte BODY = 101; // GAP
        public const byte ENTERING = 102; // GAP
    }
}
