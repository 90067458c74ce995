// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class MenuState
    {
        public const long MENU_HELPER_DISPLAY_DELAY = 101; // GAP
        public const int MENU_PLANET_SPIN_SPEED = 101; // GAP
    }
}
