// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class SdarsDrawUtil
    {
        public static void DrawMenu(SdarsButton[] menu, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawMenu(SdarsButton[] menu, int x, int y, bool drawToRight) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawMenu(SdarsButton[] menu, int x, int y, bool rightToLeft, bool bottomUp, bool alwaysReset) => throw new global::System.NotImplementedException(); // GAP
    }
}
