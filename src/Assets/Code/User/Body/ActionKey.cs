// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class ActionKey
    {
        public const int BEAM_DOWN = 101; // GAP
        public const int BEAM_UP = 102; // GAP
        public const int BUILD = 103; // GAP
        public const int BUILD_MENU = 104; // GAP
        public const int BUY = 105; // GAP
        public const int CHANGE_BUILD = 106; // GAP
        public const int CHARGE_ENERGY_FUNNEL = 107; // GAP
        public const int CTRL_DOWN = 108; // GAP
        public const int CTRL_UP = 109; // GAP
        public const int DECONSTRUCT = 110; // GAP
        public const int DOWN = 111; // GAP
        public const int EXIT = 112; // GAP
        public const int EXTRACT = 113; // GAP
        public const int FIRE_ENERGY_FUNNEL = 114; // GAP
        public const int FLIP = 115; // GAP
        public const int INSTALL = 116; // GAP
        public const int INTERFACE = 117; // GAP
        public const int LEFT = 118; // GAP
        public const int MINE = 119; // GAP
        public const int PLACE_SIGN = 120; // GAP
        public const int RIGHT = 121; // GAP
        public const int SHOW_MAP = 122; // GAP
        public const int SPECIFIC_ENTITY = 123; // GAP
        public const int SPECIFIC_SYSTEM = 124; // GAP
        public const int TOGGLE = 125; // GAP
        public const int TOGGLE_BUILD_MENU = 126; // GAP
        public const int UP = 127; // GAP
        public const int ZOOM_OUT = 128; // GAP
    }
}
