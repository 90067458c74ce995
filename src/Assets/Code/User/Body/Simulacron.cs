// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Simulacron
    {
        public const int MAX_CHANCE = 101; // GAP
    }
}
