// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Libc
    {
        public static void setlocale(int category, string locale) => throw new global::System.NotImplementedException(); // GAP
    }
}
