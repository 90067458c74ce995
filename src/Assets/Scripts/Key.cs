// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal enum Key
    {
        BACKTICK_UNITY,
        DOWN_ARROW,
        ESCAPE,
        F1,
        F10,
        F11,
        F12,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        KEY_9_UNITY,
        LEFT_ARROW,
        RETURN_UNITY,
        RIGHT_ARROW,
        UP_ARROW,
    }
}
