// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class ProgramMode
    {
        public const int CUTSCENE = 6; // GAP
        public const int GAME = 101; // GAP
        public const int INTRO = 102; // GAP
        public const int MENU = 4; // GAP
        public const int QUIT = 103; // GAP
        public const int SAVING = 104; // GAP
        public const int SPLASH_SCREEN = 105; // GAP
        public const int TUTORIAL = 106; // GAP
    }
}
