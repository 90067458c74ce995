// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class StoryPoint
    {
        public const byte ALL_DESTROYED = 101; // GAP
        public const byte GROGOTH_A_DESTROYED = 102; // GAP
        public const byte GROGOTH_ENERGY_FUNNELS = 103; // GAP
        public const byte GROGOTH_OPEN_ESCAPE = 104; // GAP
    }
}
