// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Util
    {
        public const int COMPONENT_MINING_LASER = 101; // GAP
        public const int COMPONENT_TELEPOPPER = 102; // GAP
    }
}
