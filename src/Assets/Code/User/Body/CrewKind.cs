// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class CrewKind
    {
        public const byte ADMIRAL = 101; // GAP
        public const byte CAPTAIN = 102; // GAP
    }
}
