// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Program
    {
        public const int SCREEN_TILE_WIDTH = 101; // GAP
        public static void Main(string[] args) => throw new global::System.NotImplementedException(); // GAP
        public static Beeper beeper; // GAP
        public static Input input; // GAP
        public static void StartFromUnity() => throw new global::System.NotImplementedException(); // GAP
        public static void Stop() => throw new global::System.NotImplementedException(); // GAP
    }
}
