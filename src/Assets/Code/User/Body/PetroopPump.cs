// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class PetroopPump
    {
        public const byte NOT_WORKING = 101; // GAP
        public const byte WORKING = 102; // GAP
    }
}
