// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class ImageDrawUtil
    {
        public static void BufferImage(short[,] buffer, short[,] image, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawCharacterFrame(byte frame, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawImage(short[,] image, int x, int y) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawScene(string[] scene) => throw new global::System.NotImplementedException(); // GAP
        public static void DrawScene(string[] scene, short colour) => throw new global::System.NotImplementedException(); // GAP
        public static void WipeBuffer(short[,] buffer, short colour) => throw new global::System.NotImplementedException(); // GAP
    }
}
