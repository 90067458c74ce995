// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class SpaceDrawUtil
    {
        public static void ClearDetailBuffer() => throw new global::System.NotImplementedException(); // GAP
        public static void SetSystemSpaceColour(byte spaceColour) => throw new global::System.NotImplementedException(); // GAP
        public static short GetGasGiantColour(byte subType) => throw new global::System.NotImplementedException(); // GAP
        public static short GetGeneralSoilColour(byte subType) => throw new global::System.NotImplementedException(); // GAP
        public static short GetPlanetSoilColour(byte subType) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawBackground(System system, Entity entity, bool systemLit) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawSystemStars(System system) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawGalaxy(int x, int y, int radius, float angle) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCentre(byte systemType, int x, int y, bool lit, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawOrbit(short colour, int centreX, int centreY, int radiusX, float radiusZ) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawAtmosphere(short colour, int x, int y, int radiusX, int radiusY) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawGasGiantBackground(short frontColour, short backColour, int x, int y, int radius, float bandOffset, int angle) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCircle(short colour, int x, int y, int radius) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCircle(short colour, int x, int y, int radius, char character) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCircle(short frontColour, short backColour, int x, int y, int radius, char character) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawFilledCircle(short colour, int x, int y, int radius) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawPieSlice(short colour, int x, int y, int radius, int fromAngle, int toAngle) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawSphere(short frontColour, short backColour, int x, int y, int radius, int angle, int p6) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawEgg(short frontColour, short backColour, int x, int y, int radius, int angle) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawPlanet(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool p6, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawMoon(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool p6, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawComet(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool p6, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawGasGiant(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool p6, int index, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawGuttelus(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawDrengelus(Entity entity, int x, int y, bool isWaving, bool isTargeted) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawEntityAsCharacter(Entity entity, int x, int y, bool isWaving, bool isTargeted) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawSpores(int x, int y, bool isWaving, bool isTargeted, int index, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawScaledFlatEntity(Entity entity, int x, int y, bool hasLightSource, float scale) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawScaledRoundEntity(Entity entity, int x, int y, bool hasLightSource, float scale) => throw new global::System.NotImplementedException(); // GAP
    }
}
