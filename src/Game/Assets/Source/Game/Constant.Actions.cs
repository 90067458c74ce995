// GAP-SCAFFOLD: section F members owned by helper Actions; merge into Constant.cs or repoint callers
namespace Game
{
    internal static partial class Constant
    {
        public const int ACTION_ADD = 101; // GAP
        public const byte ACTION_COSMIC_JOURNEY = 101; // GAP
        public const byte ACTION_ORBIT = 102; // GAP
        public const int ACTION_REMOVE = 102; // GAP
        public const int ACTION_REPAIR = 103; // GAP
        public const byte ACTION_SYSTEM_JOURNEY = 103; // GAP
        public const int ACTION_UPGRADE = 104; // GAP
        public const int COMPONENT_COMMUNICATIONS = 105; // GAP
        public const int COMPONENT_COSMOS_DRIVE = 106; // GAP
        public const int COMPONENT_MINING_LASER = 107; // GAP
        public const int COMPONENT_SYSTEM_DRIVE = 108; // GAP
        public const int COMPONENT_TELEPOP_DRIVE = 109; // GAP
        public const int ENGINEERING_GO_BRIDGE = 114; // GAP
        public const int ENGINEERING_INFO = 115; // GAP
        public const int ENGINEERING_REMOVE_COMPONENT = 116; // GAP
        public const int ENGINEERING_REPAIR = 117; // GAP
        public const int ENGINEERING_TOGGLE_CONVERT = 118; // GAP
        public const int ENGINEERING_UPGRADE_STORAGE = 119; // GAP
        public const int EXIT = 121; // GAP
        public const int MENU_DOWN = 132; // GAP
        public const int MENU_UP = 133; // GAP
        public const byte NOTHING = 127; // GAP
        public const int QUARTERS_DETAILS = 144; // GAP
        public const int QUARTERS_DISMISS = 145; // GAP
        public const int QUARTERS_GO_BRIDGE = 146; // GAP
        public const int READYROOM_DETAILS = 148; // GAP
        public const int READYROOM_GO_BRIDGE = 149; // GAP
        public const int SHOP_BUY = 153; // GAP
        public const int SHOP_LEAVE = 154; // GAP
        public const int SHOP_SELL = 155; // GAP
        public const double TO_RADIANS = 0.017453292519943295; // GAP
        public const int WARES_MENU_INFO = 163; // GAP
    }
}
