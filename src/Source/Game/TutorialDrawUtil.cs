// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class TutorialDrawUtil
    {
        public static void DrawBox(int fromX, int fromY, int toX, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawMinorPlanet(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawPlanet(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawStation(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawSun(int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void IndicateTile(int x, int y) => throw new global::System.NotImplementedException(); // GAP
    }
}
