// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class Terraformer
    {
        public const byte BLANK = 101; // GAP
        public const byte FROZEN_BLANK = 102; // GAP
        public const byte FROZEN_LAKE = 103; // GAP
        public const byte FROZEN_ROCK = 104; // GAP
        public const byte FROZEN_SEA = 105; // GAP
        public const byte LAKE = 106; // GAP
        public const byte POLLUTED_BLANK = 107; // GAP
        public const byte POLLUTED_LAKE = 108; // GAP
        public const byte POLLUTED_ROCK = 109; // GAP
        public const byte POLLUTED_SEA = 110; // GAP
        public const byte PROCESSING_POLLUTED = 111; // GAP
        public const byte PROCESSING_ROCK = 112; // GAP
        public const byte ROCK = 113; // GAP
        public const byte SEA = 114; // GAP
        public const byte WORKING = 115; // GAP
    }
}
