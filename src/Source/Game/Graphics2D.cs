// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Graphics2D
    {
        public const int CHARACTERS_HIGH = 101; // GAP
        public const int CHARACTERS_WIDE = 102; // GAP
        public const int DATABASE_LINES_PER_PAGE = 103; // GAP
        public const int PLANET_ANGLE_SQUARED = 104; // GAP
        public const int PLANET_SIZE = 105; // GAP
        public static ColouredChar[,] screen; // GAP
        public static void ClearScreenBuffer() => throw new global::System.NotImplementedException(); // GAP
        public static void Render() => throw new global::System.NotImplementedException(); // GAP
        public static void RefreshDatabaseFade() => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCharacter(char character, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCharacter(short colour, char character, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCharacter(short frontColour, short backColour, char character, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCharacterRaw(short colour, char character, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawShadowCharacter(char character, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void SetBackground(short colour, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void SetForeground(short colour, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawText(string text, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawText(string text, int x, int y, char highlight) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCentreText(string text, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCentreText(string text, int x, int y, char highlight) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawRightText(string text, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawColouredText(string text, short colour, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawColouredRightText(string text, short colour, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawColouredRightText(string text, short frontColour, short backColour, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawMultilineText(string text, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawTextVertically(string text, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawBox(short colour, int fromX, int fromY, int toX, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawRoundedBox(short colour, int fromX, int fromY, int toX, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawLine(short colour, int fromX, int fromY, int toX, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawLine(short colour, int fromX, int fromY, int toX, int toY, byte direction) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawThickLine(short colour, int fromX, int fromY, int toX, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawDoubleLineExclusive(short colour, int fromX, int fromY, int toX, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawDiagonalLine(char character, short colour, int fromX, int fromY, int toX, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawHorizontalLine(char character, short colour, int fromX, int y, int toX) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawHorizontalLine(char character, short frontColour, short backColour, int fromX, int y, int toX) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawVerticalLine(char character, short colour, int x, int fromY, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawVerticalLine(char character, short frontColour, short backColour, int x, int fromY, int toY) => throw new global::System.NotImplementedException(); // GAP
        public static void Draw3dPlanet(byte[,][] rles, int x, int y, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static char GetArrow4(byte direction) => throw new global::System.NotImplementedException(); // GAP
        public static char GetArrow8(byte direction) => throw new global::System.NotImplementedException(); // GAP
        public static char GetArrow12(byte direction) => throw new global::System.NotImplementedException(); // GAP
        public static char GetArrowDirection(int angle) => throw new global::System.NotImplementedException(); // GAP
    }
}
