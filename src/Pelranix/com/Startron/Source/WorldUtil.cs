// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class WorldUtil
    {
        public const byte CASPAR = 101; // GAP
        public const byte KIMIKO = 102; // GAP
    }
}
