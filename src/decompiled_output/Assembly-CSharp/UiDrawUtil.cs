// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class UiDrawUtil
    {
        public static void DrawButton(string text, short colour, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawButton(string text, short colour, int x, int y, int variant) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawButton(string text, short colour, int x, int y, int variant, char highlight) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawMultilineButton(string text, short colour, int x, int y, int variant) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCountdownClock(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawLoadingSpinner(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawSpinner(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawPanMarker(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawSearchDialog(string title, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawShop(string title, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawTileInfo(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawTileInfo(int x, int y, short colour) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawTrafficLight(bool on, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawTransmissions(int x, int y) => throw new global::System.NotImplementedException(); // GAP
    }
}
