// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static partial class GameConstant
    {
        public const byte ANGLE_DEGREES_30 = 101; // GAP
        public const byte ANGLE_DEGREES_90 = 102; // GAP
        public const int ANGLE_MAX = 360; // GAP
        public const int RENDER_MODE_TRIANGLE = 2; // GAP
        public const int RENDER_MODE_WIREFRAME = 0; // GAP
        public const int TRANSITION_CINEMATICS_MODE_BOTH = 2; // GAP
        public const int TRANSITION_CINEMATICS_MODE_OFF = 0; // GAP
        public const long WAVE_PASSING_TIME = 101; // GAP
        public const int WAVE_SPAWN_COUNT = 101; // GAP
        public const float WINDOW_SCALE_MIN = 0; // GAP
    }
}
