// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Graphics3D
    {
        public static void Render3D(Map3D map, bool p1, int wallFogRange, int floorFogRange) => throw new global::System.NotImplementedException(); // GAP
        public static void SetUp(int width, int height, int offsetX, int offsetY) => throw new global::System.NotImplementedException(); // GAP
    }
}
