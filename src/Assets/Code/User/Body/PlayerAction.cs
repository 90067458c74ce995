// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class PlayerAction
    {
        public const int BEAM_DOWN = 101; // GAP
        public const int BEAM_UP = 102; // GAP
        public const int BUILD = 103; // GAP
        public const int DECONSTRUCT = 104; // GAP
        public const int INSTALL_ADD_ON = 105; // GAP
        public const int MINE = 106; // GAP
        public const int MOVE = 107; // GAP
    }
}
