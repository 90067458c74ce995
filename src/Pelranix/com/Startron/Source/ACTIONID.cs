// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class ACTIONID
    {
        public const int COOK = 101; // GAP
    }
}
