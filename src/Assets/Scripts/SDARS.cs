/*
 * Holds the shared tables and state for keyboard-driven button menus: numeric action ids, layout
 * sizes, one SdarsButton array per screen or context, and a table of which actions are currently
 * allowed. Each SdarsButton entry pairs an action id with a string name, a hotkey character and,
 * for some entries, one of the two-bit visibility values declared here. A caller passes the array
 * for the current screen to GetAction, which scans it in order, skips entries that
 * SdarsButton.ButtonAvailable rejects, and compares each hotkey with the pressed keys held in the
 * static input field. GetMenuWidth sizes a menu from SdarsButton.GetWidth, while Reset and Tick
 * drive a counter that climbs to MAX_TICKS.
 */
using UnityEngine;

namespace Game {
    /// <summary>
    /// Every member is static or const, so all menu arrays, availableActions, ticks, lastAction and
    /// input are shared program-wide, and a change made through one caller is seen by every other
    /// caller.
    /// </summary>
    class Sdars {
        /// <summary>
        /// These three pairs are plain booleans, so BIG, RIGHT and TOP all hold the same value
        /// true, and SMALL, LEFT and BOTTOM all hold false. A bool parameter that receives one of
        /// them cannot tell which pair the caller meant.
        /// </summary>
        public const bool BIG = true;
        public const bool SMALL = false;

        public const bool RIGHT = true;
        public const bool LEFT = false;

        public const bool TOP = true;
        public const bool BOTTOM = false;

        /// <summary>
        /// Two-bit values that can be passed as the fourth SdarsButton constructor argument.
        /// HIDDEN_DYNAMIC_ON is 0b11, which is DYNAMIC_ON (0b01) and HIDDEN_ON (0b10) combined, so
        /// a mask test for either low bit or high bit also matches it. ALWAYS_ON is 0b00, with
        /// neither bit set.
        /// </summary>
        public const byte ALWAYS_ON = 0b00;
        public const byte DYNAMIC_ON = 0b01;
        public const byte HIDDEN_ON = 0b10;
        public const byte HIDDEN_DYNAMIC_ON = 0b11;

        /// <summary>
        /// Upper limit for ticks. Tick stops incrementing once ticks reaches 128, and both Reset
        /// and Tick jump straight to 128 when ProgramState.uiAnimation is false.
        /// </summary>
        public const short MAX_TICKS = 128;

        /// <summary>
        /// The range is the button height plus the gap after it: 2 + 1 = 3 for a big button.
        /// Stepping through n big buttons therefore covers 3 * n units, for example 12 units for
        /// four buttons.
        /// </summary>
        public const short BIG_BUTTON_HEIGHT = 2;
        public const short BIG_BUTTON_SEPARATION = 1;
        public const short BIG_BUTTON_RANGE = BIG_BUTTON_HEIGHT + BIG_BUTTON_SEPARATION;

        /// <summary>
        /// Small buttons have no gap, so their range is 1 + 0 = 1, and four small buttons cover 4
        /// units.
        /// </summary>
        public const short SMALL_BUTTON_HEIGHT = 1;
        public const short SMALL_BUTTON_SEPARATION = 0;
        public const short SMALL_BUTTON_RANGE = SMALL_BUTTON_HEIGHT + SMALL_BUTTON_SEPARATION;

        /// <summary>
        /// Id 0 is given to separator entries built with only an id. No ACTION_ constant uses 0, so
        /// a divider id can never be mistaken for an action id.
        /// </summary>
        public const short DIVIDER = 0;
        /// <summary>
        /// Action ids run without gaps from 1 to 114. Each id is also an index into
        /// availableActions, so a new id must stay below MAX_ACTIONS, or MAX_ACTIONS must be raised
        /// to match.
        /// </summary>
        public const short ACTION_CURSOR_CONFIRM = 1;
        public const short ACTION_CURSOR_UP = 2;
        public const short ACTION_CURSOR_DOWN = 3;
        public const short ACTION_CURSOR_LEFT = 4;
        public const short ACTION_CURSOR_RIGHT = 5;
        public const short ACTION_CTRL_CURSOR_UP = 6;
        public const short ACTION_CTRL_CURSOR_DOWN = 7;
        public const short ACTION_CTRL_CURSOR_LEFT = 8;
        public const short ACTION_CTRL_CURSOR_RIGHT = 9;
        public const short ACTION_QUIT = 10;
        public const short ACTION_CREDITS = 11;
        public const short ACTION_OPTIONS = 12;
        public const short ACTION_TUTORIAL = 13;
        public const short ACTION_GENERATION = 14;
        public const short ACTION_PLAY = 15;
        public const short ACTION_X = 16;
        public const short ACTION_DISCORD = 17;
        public const short ACTION_WEBSITE = 18;
        public const short ACTION_BACK = 19;
        public const short ACTION_DELETE = 20;
        public const short ACTION_GENERATE = 21;
        public const short ACTION_RANDOMISE = 22;
        public const short ACTION_CATTOS = 23;
        public const short ACTION_DOGGOS = 24;
        public const short ACTION_ZOOM_OUT = 25;
        public const short ACTION_ZOOM_IN = 26;
        public const short ACTION_LOG = 27;
        public const short ACTION_TRANSMISSIONS = 28;
        public const short ACTION_FLAG = 29;
        public const short ACTION_WORMHOLE = 30;
        public const short ACTION_INFO = 31;
        public const short ACTION_BRIDGE = 32;
        public const short ACTION_CARGO_BAY = 33;
        public const short ACTION_ENGINEERING = 34;
        public const short ACTION_READYROOM = 35;
        public const short ACTION_QUARTERS = 36;
        public const short ACTION_DATABASE = 37;
        public const short ACTION_JOHN = 38;
        public const short ACTION_OVERVIEW = 39;
        public const short ACTION_STATS = 40;
        public const short ACTION_ACTIONS = 41;
        public const short ACTION_LOCAL_SHIPS = 42;

        public const short ACTION_JAM = 43;
        public const short ACTION_SCAN = 44;
        public const short ACTION_LONG_RANGE_SCAN = 45;
        public const short ACTION_BEAM_IN = 46;
        public const short ACTION_BEAM_OUT = 47;
        public const short ACTION_GRAB = 48;
        public const short ACTION_RAM = 49;
        public const short ACTION_BACK_AWAY = 50;
        public const short ACTION_EVADE = 51;
        public const short ACTION_FIRE = 52;
        public const short ACTION_ZAP = 53;
        public const short ACTION_SHIELDS_TOGGLE = 54;
        public const short ACTION_PARKING_ORBIT_TOGGLE = 55;
        public const short ACTION_INERTIAL_DAMPENERS_TOGGLE = 56;
        public const short ACTION_NEW_ORDER = 57;
        public const short ACTION_ORDER_HERE = 58;
        public const short ACTION_ORDER_TYPE = 59;
        public const short ACTION_WARN_ORDERS = 60;
        public const short ACTION_ORDERS_ACTIVE = 61;
        public const short ACTION_HAIL = 62;
        public const short ACTION_TRACK = 63;
        public const short ACTION_FILL_YARD = 64;
        public const short ACTION_FIT_ADDON = 65;
        public const short ACTION_MOVE_CARGO = 66;
        public const short ACTION_PLACE_CARGO = 67;
        public const short ACTION_JETTISON = 68;
        public const short ACTION_UPGRADE_PETROOP_STORAGE = 69;
        public const short ACTION_CONVERT_FUEL_TOGGLE = 70;
        public const short ACTION_REPAIR_COMPONENT = 71;
        public const short ACTION_REMOVE_ADDON = 72;
        public const short ACTION_DISMISS_CREW = 73;
        public const short ACTION_BAR_SHOP = 74;
        public const short ACTION_PARTS_SHOP = 75;
        public const short ACTION_ADDONS_SHOP = 76;
        public const short ACTION_SCRAP_SHOP = 77;
        public const short ACTION_BANK = 78;
        public const short ACTION_ADMINISTRATION = 79;
        public const short ACTION_PIRATE_SHOP = 80;
        public const short ACTION_BUY = 81;
        public const short ACTION_SELL = 82;
        public const short ACTION_INSTALL = 83;
        public const short ACTION_TALK = 84;
        public const short ACTION_SPACEJACK = 85;
        public const short ACTION_WORK = 86;
        public const short ACTION_ARCADE = 87;
        public const short ACTION_HAND_IN = 88;
        public const short ACTION_RECRUIT = 89;
        public const short ACTION_INCREASE = 90;
        public const short ACTION_DECREASE = 91;
        public const short ACTION_WITHDRAW = 92;
        public const short ACTION_DEPOSIT = 93;
        public const short ACTION_PAY_FINE = 94;
        public const short ACTION_MARK = 95;
        public const short ACTION_PLACE_SIGN = 96;
        public const short ACTION_PLACE_PLAN = 97;
        public const short ACTION_TOGGLE = 98;
        public const short ACTION_FLIP = 99;
        public const short ACTION_DECONSTRUCT = 100;
        public const short ACTION_COLLECT = 101;
        public const short ACTION_MINE = 102;
        public const short ACTION_BUILD = 103;
        public const short ACTION_BUILD_MENU_TOGGLE = 104;
        public const short ACTION_INTERFACE = 105;
        public const short ACTION_GO = 106;
        public const short ACTION_SEARCH = 107;
        public const short ACTION_PAN = 108;
        public const short ACTION_DONT_PAN = 109;
        public const short ACTION_CHARGE = 110;
        public const short ACTION_PURGE = 111;
        public const short ACTION_MAGIC = 112;
        public const short ACTION_DESTRUCT = 113;
        public const short ACTION_CONTINUE = 114;

        /// <summary>
        /// Equals the highest action id, 114, plus one. It sizes availableActions so that every id
        /// from 0 to 114 is a valid index, and Reset's loop uses it as its bound.
        /// </summary>
        public const short MAX_ACTIONS = 115;

        /// <summary>
        /// Counter kept in the range 0 to MAX_TICKS. Reset sets it, and each Tick call raises it by
        /// one until it reaches MAX_TICKS.
        /// </summary>
        public static int ticks;
        /// <summary>
        /// LONG_TICK works out to 30 + 70 = 100. Both values stay below MAX_TICKS (128), so ticks
        /// can reach either of them before it stops counting.
        /// </summary>
        public const int TICK = 30;
        public const int LONG_TICK = TICK + 70;

        /// <summary>
        /// Holds the id of the most recent button matched by GetAction. It keeps its old value when
        /// GetAction returns -1, so it still holds the last real action after frames with no press.
        /// </summary>
        public static int lastAction;

        /// <summary>
        /// The order of entries in each array is the order GetAction checks them, so when two
        /// available entries share a hotkey, the one listed first wins. Each entry gives an action
        /// id, a string name and a hotkey character.
        /// </summary>
        public static readonly SdarsButton[] MAIN_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_PLAY, "sdarsPlay", 'p'),
            new SdarsButton(ACTION_GENERATE, "sdarsGenerate", 'g'),
            new SdarsButton(ACTION_TUTORIAL, "sdarsTutorial", 't'),
            new SdarsButton(ACTION_OPTIONS, "sdarsOptions", 'o'),
            new SdarsButton(ACTION_CREDITS, "sdarsCredits", 'c'),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q'),
            new SdarsButton(ACTION_DISCORD, "sdarsDiscord", 'd')
        };

        /// <summary>
        /// A menu with a single button: the 's' key yields ACTION_WEBSITE.
        /// </summary>
        public static readonly SdarsButton[] CREDITS_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_WEBSITE, "sdarsWebsite", 's')
        };

        /// <summary>
        /// The Log button uses '`', which GetAction matches against input.gravKey rather than a
        /// letter key.
        /// </summary>
        public static readonly SdarsButton[] EXTERIOR_GENERAL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_LOG, "sdarsLog", '`'),
            new SdarsButton(ACTION_TRANSMISSIONS, "sdarsTransmissions", 'r'),
            new SdarsButton(ACTION_BRIDGE, "sdarsBridge", 'b'),
            new SdarsButton(ACTION_CARGO_BAY, "sdarsCargoBay", 'c'),
            new SdarsButton(ACTION_ENGINEERING, "sdarsEngineering", 'e'),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        /// <summary>
        /// The uppercase 'X' on the Back entry is a special hotkey. GetAction matches it on the L
        /// key or Escape, not on the x key, which only lowercase 'x' would use. Only the Back entry
        /// and the hidden John entry here carry a visibility value.
        /// </summary>
        public static readonly SdarsButton[] INTERIOR_SHIP_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BRIDGE, "sdarsBridge", 'b'),
            new SdarsButton(ACTION_READYROOM, "sdarsReadyroom", 'm'),
            new SdarsButton(ACTION_CARGO_BAY, "sdarsCargoBay", 'c'),
            new SdarsButton(ACTION_ENGINEERING, "sdarsEngineering", 'e'),
            new SdarsButton(ACTION_QUARTERS, "sdarsQuarters", 'u'),
            new SdarsButton(ACTION_DATABASE, "sdarsDatabase", 'o'),
            new SdarsButton(ACTION_JOHN, "sdarsUnused", 'j', HIDDEN_ON),
            new SdarsButton(ACTION_LOG, "sdarsLog", '`'),
            new SdarsButton(ACTION_TRANSMISSIONS, "sdarsTransmissions", 'r'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X', DYNAMIC_ON),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        /// <summary>
        /// The Bar entry uses ' ', so Space or Enter selects it. The pirate shop entry is marked
        /// HIDDEN_DYNAMIC_ON and the parts, addons and administration entries DYNAMIC_ON, so
        /// whether they respond depends on SdarsButton.ButtonAvailable.
        /// </summary>
        public static readonly SdarsButton[] INTERIOR_STATION_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BRIDGE, "sdarsBridge", 'b'),
            new SdarsButton(ACTION_READYROOM, "sdarsReadyroom", 'm'),
            new SdarsButton(ACTION_CARGO_BAY, "sdarsCargoBay", 'c'),
            new SdarsButton(ACTION_ENGINEERING, "sdarsEngineering", 'e'),
            new SdarsButton(ACTION_QUARTERS, "sdarsQuarters", 'u'),
            new SdarsButton(ACTION_DATABASE, "sdarsDatabase", 'o'),
            new SdarsButton(ACTION_JOHN, "sdarsUnused", 'j', HIDDEN_ON),
            new SdarsButton(ACTION_BAR_SHOP, "sdarsBarShop", ' '),
            new SdarsButton(ACTION_PARTS_SHOP, "sdarsPartsShop", 'p', DYNAMIC_ON),
            new SdarsButton(ACTION_ADDONS_SHOP, "sdarsAddonsShop", 'n', DYNAMIC_ON),
            new SdarsButton(ACTION_SCRAP_SHOP, "sdarsScrapShop", 'y'),
            new SdarsButton(ACTION_BANK, "sdarsBank", 'k'),
            new SdarsButton(ACTION_ADMINISTRATION, "sdarsAdministration", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_PIRATE_SHOP, "sdarsUnused", 't', HIDDEN_DYNAMIC_ON),
            new SdarsButton(ACTION_LOG, "sdarsLog", '`'),
            new SdarsButton(ACTION_TRANSMISSIONS, "sdarsTransmissions", 'r'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X', DYNAMIC_ON),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        /// <summary>
        /// The DIVIDER entry is built with only an id. GetAction still visits it but returns an id
        /// only when a hotkey matches, and this array's Back entry has no visibility argument,
        /// unlike the interior menus.
        /// </summary>
        public static readonly SdarsButton[] ROOM_GENERAL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_OVERVIEW, "sdarsOverview", 'v', DYNAMIC_ON),
            new SdarsButton(DIVIDER),
            new SdarsButton(ACTION_LOG, "sdarsLog", '`'),
            new SdarsButton(ACTION_TRANSMISSIONS, "sdarsTransmissions", 'r'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X'),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        /// <summary>
        /// 'p' gives ACTION_PAN here but ACTION_DONT_PAN in COSMOS_PANNING_CONTEXT_MENU, so the
        /// same key yields a different id depending on which array is passed. Likewise 'h' gives
        /// ACTION_WORMHOLE here and ACTION_SEARCH there.
        /// </summary>
        public static readonly SdarsButton[] COSMOS_NOT_PANNING_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_ZOOM_IN, "sdarsZoomIn", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_WORMHOLE, "sdarsWormhole", 'h', DYNAMIC_ON),
            new SdarsButton(ACTION_PAN, "sdarsPan", 'p'),
            new SdarsButton(ACTION_FLAG, "sdarsFlagSystem", 'f', DYNAMIC_ON)
        };

        /// <summary>
        /// Holds no zoom entry, so while this array is the one passed to GetAction, the 'i' key
        /// returns nothing from it.
        /// </summary>
        public static readonly SdarsButton[] COSMOS_PANNING_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_SEARCH, "sdarsSearchSystems", 'h'),
            new SdarsButton(ACTION_DONT_PAN, "sdarsDontPan", 'p'),
            new SdarsButton(ACTION_FLAG, "sdarsFlagSystem", 'f', DYNAMIC_ON)
        };

        /// <summary>
        /// Differs from SYSTEM_PANNING_CONTEXT_MENU only at the fourth entry, where 'p' gives
        /// ACTION_PAN instead of ACTION_DONT_PAN. Index positions of the other five entries are the
        /// same in both arrays.
        /// </summary>
        public static readonly SdarsButton[] SYSTEM_NOT_PANNING_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_GO, "sdarsGo", 'g', DYNAMIC_ON),
            new SdarsButton(ACTION_WORMHOLE, "sdarsWormhole", 'h', DYNAMIC_ON),
            new SdarsButton(ACTION_FLAG, "sdarsFlagEntity", 'f', DYNAMIC_ON),
            new SdarsButton(ACTION_PAN, "sdarsPan", 'p'),
            new SdarsButton(ACTION_ZOOM_IN, "sdarsZoomIn", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] SYSTEM_PANNING_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_GO, "sdarsGo", 'g', DYNAMIC_ON),
            new SdarsButton(ACTION_WORMHOLE, "sdarsWormhole", 'h', DYNAMIC_ON),
            new SdarsButton(ACTION_FLAG, "sdarsFlagEntity", 'f', DYNAMIC_ON),
            new SdarsButton(ACTION_DONT_PAN, "sdarsDontPan", 'p'),
            new SdarsButton(ACTION_ZOOM_IN, "sdarsZoomIn", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        /// <summary>
        /// Several entries share a hotkey, so scan order decides the result. Pressing 'i' returns
        /// ACTION_INFO if it is available and ACTION_INTERFACE only if INFO is not; Space or Enter
        /// returns ACTION_BEAM_IN before ACTION_BUILD in the same way. Reordering these entries
        /// changes which action a key triggers.
        /// </summary>
        public static readonly SdarsButton[] BODY_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_TRACK, "sdarsTrackRecipe", 'k', DYNAMIC_ON),
            new SdarsButton(ACTION_PLACE_SIGN, "sdarsPlaceSign", 'n'),
            new SdarsButton(ACTION_PLACE_PLAN, "sdarsPlacePlan", 'p', DYNAMIC_ON),
            new SdarsButton(ACTION_INFO, "sdarsTileInfo", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_INTERFACE, "sdarsInterface", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_TOGGLE, "sdarsToggle", 'g', DYNAMIC_ON),
            new SdarsButton(ACTION_FLIP, "sdarsFlip", 'f', DYNAMIC_ON),
            new SdarsButton(ACTION_BEAM_IN, "sdarsBeamUp", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BEAM_OUT, "sdarsBeamTracked", 'v', DYNAMIC_ON),
            new SdarsButton(ACTION_BUILD, "sdarsBuild", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BUILD_MENU_TOGGLE, "sdarsBuildMenuToggle", 'u', DYNAMIC_ON),
            new SdarsButton(ACTION_DECONSTRUCT, "sdarsDeconstruct", 't', DYNAMIC_ON),
            new SdarsButton(ACTION_COLLECT, "sdarsCollect", 'l', DYNAMIC_ON),
            new SdarsButton(ACTION_MINE, "sdarsMine", 'm', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o')
        };

        /// <summary>
        /// The three bridge context menus each bind 't' to a different id (ACTIONS, LOCAL_SHIPS,
        /// STATS), so one key steps to another view depending on which array is current.
        /// </summary>
        public static readonly SdarsButton[] BRIDGE_STATS_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_ACTIONS, "sdarsActions", 't', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] BRIDGE_ACTIONS_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_LOCAL_SHIPS, "sdarsLocalShips", 't', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] BRIDGE_LOCAL_SHIPS_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_SEARCH, "sdarsSearchShips", 'e'),
            new SdarsButton(ACTION_STATS, "sdarsStats", 't', DYNAMIC_ON)
        };

        /// <summary>
        /// Two DIVIDER entries split this menu into three groups. The 'w' and 's' hotkeys of Back
        /// Away and Evade are the same keys GetAction also accepts for the '↑' and '↓' arrows in
        /// other arrays.
        /// </summary>
        public static readonly SdarsButton[] BRIDGE_ACTIONS_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_JAM, "sdarsJam", 'j'),
            new SdarsButton(ACTION_SCAN, "sdarsScan", 'n'),
            new SdarsButton(ACTION_LONG_RANGE_SCAN, "sdarsLongRangeScan", 'o', DYNAMIC_ON),
            new SdarsButton(ACTION_BEAM_IN, "sdarsBeamIn", 'i'),
            new SdarsButton(ACTION_RAM, "sdarsRam", 'p', DYNAMIC_ON),
            new SdarsButton(ACTION_BACK_AWAY, "sdarsBackAway", 'w', DYNAMIC_ON),
            new SdarsButton(ACTION_EVADE, "sdarsEvade", 's', DYNAMIC_ON),
            new SdarsButton(ACTION_FIRE, "sdarsFire", 'f'),
            new SdarsButton(ACTION_ZAP, "sdarsZap", 'z', DYNAMIC_ON),
            new SdarsButton(ACTION_GRAB, "sdarsGrab", 'g', DYNAMIC_ON),
            new SdarsButton(DIVIDER),
            new SdarsButton(ACTION_SHIELDS_TOGGLE, "sdarsShieldsToggle", 'h'),
            new SdarsButton(ACTION_PARKING_ORBIT_TOGGLE, "sdarsParkingOrbitToggle", 'k'),
            new SdarsButton(ACTION_INERTIAL_DAMPENERS_TOGGLE, "sdarsInertialDampenersToggle", 'e'),
            new SdarsButton(DIVIDER),
            new SdarsButton(ACTION_DESTRUCT, "sdarsDestruct", 'd')
        };

        /// <summary>
        /// The friend left and right arrays use distinct letters (n, h, m and d, c, a), so both can
        /// be checked in one frame without the same key matching in each.
        /// </summary>
        public static readonly SdarsButton[] BRIDGE_FLEET_MANAGEMENT_FRIEND_LEFT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_NEW_ORDER, "sdarsNewOrder", 'n', DYNAMIC_ON),
            new SdarsButton(ACTION_ORDER_HERE, "sdarsOrderHere", 'h', DYNAMIC_ON),
            new SdarsButton(ACTION_WARN_ORDERS, "sdarsWarnOrders", 'm')
        };

        public static readonly SdarsButton[] BRIDGE_FLEET_MANAGEMENT_FRIEND_RIGHT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_DELETE, "sdarsOrderDelete", 'd'),
            new SdarsButton(ACTION_ORDER_TYPE, "sdarsOrderType", 'c'),
            new SdarsButton(ACTION_ORDERS_ACTIVE, "sdarsOrdersActive", 'a')
        };

        /// <summary>
        /// Shown for ships that are not friends. Both entries are DYNAMIC_ON, so each can be
        /// filtered out by SdarsButton.ButtonAvailable.
        /// </summary>
        public static readonly SdarsButton[] BRIDGE_FLEET_MANAGEMENT_NON_FRIEND_LEFT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_HAIL, "sdarsHail", 'h', DYNAMIC_ON),
            new SdarsButton(ACTION_BUY, "sdarsBuyShip", 'u', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] READYROOM_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_INFO, "sdarsInfo", 'i', DYNAMIC_ON),
        };

        /// <summary>
        /// ACTION_FILL_YARD and ACTION_FIT_ADDON both use 'f'. Pressing f returns FILL_YARD
        /// whenever it is available, and FIT_ADDON only when it is not.
        /// </summary>
        public static readonly SdarsButton[] CARGO_BAY_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_TRACK, "sdarsTrackCargo", 'k', DYNAMIC_ON),
            new SdarsButton(ACTION_INFO, "sdarsInfo", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_FILL_YARD, "sdarsFillYard", 'f', DYNAMIC_ON),
            new SdarsButton(ACTION_FIT_ADDON, "sdarsFitAddon", 'f', DYNAMIC_ON),
            new SdarsButton(ACTION_BEAM_OUT, "sdarsBeamDown", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_MOVE_CARGO, "sdarsMoveCargo", 'm', DYNAMIC_ON),
            new SdarsButton(ACTION_PLACE_CARGO, "sdarsPlaceCargo", 'p', DYNAMIC_ON),
            new SdarsButton(ACTION_JETTISON, "sdarsJettison", 'j', DYNAMIC_ON),
        };

        /// <summary>
        /// Every entry except the fuel conversion toggle is DYNAMIC_ON. The toggle has no
        /// visibility argument.
        /// </summary>
        public static readonly SdarsButton[] ENGINEERING_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_INFO, "sdarsInfo", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_REPAIR_COMPONENT, "sdarsRepairComponent", 'p', DYNAMIC_ON),
            new SdarsButton(ACTION_REMOVE_ADDON, "sdarsRemoveAddon", 'm', DYNAMIC_ON),
            new SdarsButton(ACTION_UPGRADE_PETROOP_STORAGE, "sdarsUpgradePetroopStorage", 'g', DYNAMIC_ON),
            new SdarsButton(ACTION_CONVERT_FUEL_TOGGLE, "sdarsConvertFuelToggle", 'f')
        };

        public static readonly SdarsButton[] QUARTERS_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_INFO, "sdarsInfo", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_DISMISS_CREW, "sdarsDismissCrew", 'm', DYNAMIC_ON)
        };

        /// <summary>
        /// The same Log, Transmissions, Back and Quit tail found at the end of the interior menus,
        /// without the room buttons.
        /// </summary>
        public static readonly SdarsButton[] SHOP_GENERAL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_LOG, "sdarsLog", '`'),
            new SdarsButton(ACTION_TRANSMISSIONS, "sdarsTransmissions", 'r'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X'),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        public static readonly SdarsButton[] SHOP_LEFT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_INFO, "sdarsInfo", 'i')
        };

        /// <summary>
        /// '≤' is the hotkey GetAction matches to Backspace, so Space or Enter buys and Backspace
        /// sells.
        /// </summary>
        public static readonly SdarsButton[] SHOP_RIGHT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BUY, "sdarsBuy", ' '),
            new SdarsButton(ACTION_SELL, "sdarsSell", '≤')
        };

        public static readonly SdarsButton[] SHOP_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        /// <summary>
        /// 'o' triggers ACTION_WORK here, and 'X' leaves through L or Escape.
        /// </summary>
        public static readonly SdarsButton[] BAR_CONTEXT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_ARCADE, "sdarsArcade", 'a', DYNAMIC_ON),
            new SdarsButton(ACTION_TALK, "sdarsTalk", 't'),
            new SdarsButton(ACTION_SPACEJACK, "sdarsSpacejack", 'p'),
            new SdarsButton(ACTION_WORK, "sdarsWork", 'o'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        /// <summary>
        /// Arrow hotkeys also accept WASD in GetAction: Up or W increases, Down or S decreases,
        /// Left or A withdraws, and Right or D deposits.
        /// </summary>
        public static readonly SdarsButton[] BANK_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_INCREASE, "sdarsIncrease", '↑'),
            new SdarsButton(ACTION_DECREASE, "sdarsDecrease", '↓'),
            new SdarsButton(ACTION_WITHDRAW, "sdarsWithdraw", '←'),
            new SdarsButton(ACTION_DEPOSIT, "sdarsDeposit", '→'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        public static readonly SdarsButton[] DATABASE_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_SEARCH, "sdarsSearchPage", 'h', DYNAMIC_ON)
        };

        /// <summary>
        /// Fine payment uses 'p', with the usual 'X' exit. The bounties array below uses 'h' and
        /// 'm', so neither array's keys collide with the other's.
        /// </summary>
        public static readonly SdarsButton[] ADMINISTRATION_FINE_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_PAY_FINE, "sdarsPayFine", 'p'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        public static readonly SdarsButton[] ADMINISTRATION_BOUNTIES_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_HAND_IN, "sdarsHandInAll", 'h', DYNAMIC_ON),
            new SdarsButton(ACTION_MARK, "sdarsMark", 'm', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] TERRAFORMER_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        /// <summary>
        /// The energy funnel arrays form a set of states: uncharged offers Charge on 'f', and the
        /// charged arrays offer zoom, search or purge on their own keys.
        /// </summary>
        public static readonly SdarsButton[] ENERGY_FUNNEL_UNCHARGED_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CHARGE, "sdarsCharge", 'f', DYNAMIC_ON),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        public static readonly SdarsButton[] ENERGY_FUNNEL_CHARGED_COSMOS_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_ZOOM_IN, "sdarsZoomIn", 'i'),
            new SdarsButton(ACTION_SEARCH, "sdarsSearchSystems", 'h'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        public static readonly SdarsButton[] ENERGY_FUNNEL_CHARGED_SYSTEM_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_PURGE, "sdarsPurge", 'p', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        /// <summary>
        /// The cosmos aim array moves in four directions, while the system aim array below offers
        /// only up and down. Each direction also accepts WASD through GetAction's arrow matching.
        /// </summary>
        public static readonly SdarsButton[] ENERGY_FUNNEL_CHARGED_COSMOS_AIM_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CURSOR_UP, "sdarsUnused", '↑', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_DOWN, "sdarsUnused", '↓', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_LEFT, "sdarsUnused", '←', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_RIGHT, "sdarsUnused", '→', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] ENERGY_FUNNEL_CHARGED_SYSTEM_AIM_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CURSOR_UP, "sdarsUnused", '↑', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_DOWN, "sdarsUnused", '↓', DYNAMIC_ON)
        };

        /// <summary>
        /// Install and Buy both use ' ', so Space or Enter returns ACTION_INSTALL when it is
        /// available and ACTION_BUY only otherwise.
        /// </summary>
        public static readonly SdarsButton[] SHIP_FACTORY_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_INSTALL, "sdarsInstall", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BUY, "sdarsBuy", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_INFO, "sdarsInfo", 'i'),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };

        public static readonly SdarsButton[] PETROOP_PUMP_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BUY, "sdarsBuy", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X')
        };


        /// <summary>
        /// These generic cursor arrays reuse ids 2 to 5. With WASD folded into the arrow keys,
        /// pressing W here returns ACTION_CURSOR_UP.
        /// </summary>
        public static readonly SdarsButton[] VERTICAL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CURSOR_UP, "sdarsUnused", '↑', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_DOWN, "sdarsUnused", '↓', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] CARDINAL_MOVEMENT_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CURSOR_UP, "sdarsUnused", '↑', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_DOWN, "sdarsUnused", '↓', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_LEFT, "sdarsUnused", '←', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_RIGHT, "sdarsUnused", '→', DYNAMIC_ON)
        };

        /// <summary>
        /// '▲' and '▼' match only input.ctrlUpKey and ctrlDownKey. Unlike the plain arrows, they
        /// have no letter-key alternative.
        /// </summary>
        public static readonly SdarsButton[] CTRL_VERTICAL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CTRL_CURSOR_UP, "sdarsUnused", '▲', DYNAMIC_ON),
            new SdarsButton(ACTION_CTRL_CURSOR_DOWN, "sdarsUnused", '▼', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] HORIZONTAL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CURSOR_LEFT, "sdarsUnused", '←', DYNAMIC_ON),
            new SdarsButton(ACTION_CURSOR_RIGHT, "sdarsUnused", '→', DYNAMIC_ON)
        };

        /// <summary>
        /// The tutorial arrays hold subsets of the bindings used in the full menus with the same
        /// hotkeys: ZOOM_OUT stays 'o', BUILD stays ' ', COLLECT stays 'l' and CARGO_BAY stays 'c'.
        /// </summary>
        public static readonly SdarsButton[] TUTORIAL_GENERAL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        public static readonly SdarsButton[] TUTORIAL_CONTINUE_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CONTINUE, "sdarsContinue", 'c')
        };

        public static readonly SdarsButton[] TUTORIAL_MINOR_PLANET_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o')
        };

        public static readonly SdarsButton[] TUTORIAL_GO_TO_ENTITY_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_GO, "sdarsGo", 'g')
        };

        public static readonly SdarsButton[] TUTORIAL_ZOOM_IN_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_GO, "sdarsGo", 'g', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_IN, "sdarsZoomIn", 'i')
        };

        public static readonly SdarsButton[] TUTORIAL_ZOOM_OUT_FROM_PLANET_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] TUTORIAL_OPEN_BUILD_MENU_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BUILD_MENU_TOGGLE, "sdarsBuildMenuToggle", 'u'),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] TUTORIAL_BUILD_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BUILD, "sdarsBuild", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BUILD_MENU_TOGGLE, "sdarsBuildMenuToggle", 'u', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] TUTORIAL_DESTROY_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BUILD, "sdarsBuild", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BUILD_MENU_TOGGLE, "sdarsBuildMenuToggle", 'u', DYNAMIC_ON),
            new SdarsButton(ACTION_DECONSTRUCT, "sdarsDeconstruct", 't', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] TUTORIAL_GENERAL_CARGO_BAY_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CARGO_BAY, "sdarsCargoBay", 'c', DYNAMIC_ON),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        public static readonly SdarsButton[] TUTORIAL_CARGO_BAY_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BEAM_OUT, "sdarsBeamDown", ' ', DYNAMIC_ON)
        };

        /// <summary>
        /// BEAM_IN and BUILD share ' ' here, so Space or Enter returns BEAM_IN whenever it is
        /// available, ahead of BUILD.
        /// </summary>
        public static readonly SdarsButton[] TUTORIAL_COLLECT_ORE_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_BEAM_IN, "sdarsBeamUp", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BUILD, "sdarsBuild", ' ', DYNAMIC_ON),
            new SdarsButton(ACTION_BUILD_MENU_TOGGLE, "sdarsBuildMenuToggle", 'u', DYNAMIC_ON),
            new SdarsButton(ACTION_DECONSTRUCT, "sdarsDeconstruct", 't', DYNAMIC_ON),
            new SdarsButton(ACTION_COLLECT, "sdarsCollect", 'l', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] TUTORIAL_DOCK_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_INTERFACE, "sdarsInterface", 'i', DYNAMIC_ON),
            new SdarsButton(ACTION_ZOOM_OUT, "sdarsZoomOut", 'o', DYNAMIC_ON)
        };

        public static readonly SdarsButton[] TUTORIAL_STATION_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CARGO_BAY, "sdarsCargoBay", 'c', DYNAMIC_ON),
            new SdarsButton(ACTION_SCRAP_SHOP, "sdarsScrapShop", 'y', DYNAMIC_ON),
            new SdarsButton(DIVIDER),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X', DYNAMIC_ON),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        public static readonly SdarsButton[] TUTORIAL_SELL_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_SELL, "sdarsSell", '≤', DYNAMIC_ON)
        };

        /// <summary>
        /// Holds the same entries as TUTORIAL_STATION_MENU but is a separate array object, so
        /// editing one does not change the other.
        /// </summary>
        public static readonly SdarsButton[] TUTORIAL_LEAVE_STATION_MENU = new SdarsButton[] {
            new SdarsButton(ACTION_CARGO_BAY, "sdarsCargoBay", 'c', DYNAMIC_ON),
            new SdarsButton(ACTION_SCRAP_SHOP, "sdarsScrapShop", 'y', DYNAMIC_ON),
            new SdarsButton(DIVIDER),
            new SdarsButton(ACTION_BACK, "sdarsLeave", 'X', DYNAMIC_ON),
            new SdarsButton(ACTION_QUIT, "sdarsQuit", 'q')
        };

        /// <summary>
        /// One flag per action id, indexed by the ACTION_ constants, with length MAX_ACTIONS (115).
        /// Reset sets every entry to true. The array is public, static and not readonly, so any
        /// code can write it or replace it.
        /// </summary>
        public static bool[] availableActions = new bool[MAX_ACTIONS];

        /// <summary>
        /// Key state read by GetAction. It must be assigned before GetAction reaches an available
        /// button, because the match reads input's fields, and a null input would throw there.
        /// </summary>
        public static Input input;

        /// <summary>
        /// Prepares the menu state for a new screen by setting the tick counter and allowing every
        /// action again.
        /// </summary>
        public static void Reset() {
            // With UI animation on, the counter restarts from 0 so it can climb back toward
            // MAX_TICKS. With animation off, it jumps straight to the limit (128).
            if (ProgramState.uiAnimation) {
                ticks = 0;
            } else {
                ticks = MAX_TICKS;
            }

            // Runs MAX_ACTIONS times, so all 115 entries, including index 0 used by DIVIDER,
            // become true. Any action disabled before the call is enabled again.
            for (int i = 0; i < MAX_ACTIONS; i++) {
                Sdars.availableActions[i] = true;
            }
        }

        /// <summary>
        /// Meant to be called repeatedly. With animation on it adds one per call and stops at
        /// MAX_TICKS, so from 0 it takes 128 calls to reach 128. With animation off it snaps to
        /// MAX_TICKS at once.
        /// </summary>
        public static void Tick() {
            if (ProgramState.uiAnimation) {
                if (ticks < MAX_TICKS) ticks++;
            } else {
                ticks = MAX_TICKS;
            }
        }

        /// <summary>
        /// Returns the id of the first entry in menu that is available and whose hotkey is pressed,
        /// or -1 if none matches. An empty array returns -1, and a null array throws when foreach
        /// starts.
        /// </summary>
        public static int GetAction(SdarsButton[] menu) {
            // Scans in array order and returns on the first hit, so later entries with the same
            // hotkey are reached only when earlier ones are unavailable or not pressed.
            foreach (SdarsButton butt in menu) {
                // Entries rejected by SdarsButton.ButtonAvailable are skipped before any key test,
                // so their hotkeys cannot fire and cannot block later entries.
                if (SdarsButton.ButtonAvailable(butt)) {
                    // Lowercase letters map to their own key. The arrows also accept W, S, A and
                    // D, so a 'w' entry and a '↑' entry both fire on W. '▲▼◄►' need the ctrl keys,
                    // '`' is the grave key, '≤' is Backspace, and ' ' is Space or Enter. Uppercase
                    // 'X' fires on L or Escape, which means an 'l' entry and an 'X' entry in one
                    // array both match L. A hotkey outside this list never matches.
                    if (
                        (butt.Key == 'a' && input.aKey) ||
                        (butt.Key == 'b' && input.bKey) ||
                        (butt.Key == 'c' && input.cKey) ||
                        (butt.Key == 'd' && input.dKey) ||
                        (butt.Key == 'e' && input.eKey) ||
                        (butt.Key == 'f' && input.fKey) ||
                        (butt.Key == 'g' && input.gKey) ||
                        (butt.Key == 'h' && input.hKey) ||
                        (butt.Key == 'i' && input.iKey) ||
                        (butt.Key == 'j' && input.jKey) ||
                        (butt.Key == 'k' && input.kKey) ||
                        (butt.Key == 'l' && input.lKey) ||
                        (butt.Key == 'm' && input.mKey) ||
                        (butt.Key == 'n' && input.nKey) ||
                        (butt.Key == 'o' && input.oKey) ||
                        (butt.Key == 'p' && input.pKey) ||
                        (butt.Key == 'q' && input.qKey) ||
                        (butt.Key == 'r' && input.rKey) ||
                        (butt.Key == 's' && input.sKey) ||
                        (butt.Key == 't' && input.tKey) ||
                        (butt.Key == 'u' && input.uKey) ||
                        (butt.Key == 'v' && input.vKey) ||
                        (butt.Key == 'w' && input.wKey) ||
                        (butt.Key == 'x' && input.xKey) ||
                        (butt.Key == 'y' && input.yKey) ||
                        (butt.Key == 'z' && input.zKey) ||

                        (butt.Key == '↑' && (input.upKey || input.wKey)) ||
                        (butt.Key == '↓' && (input.downKey || input.sKey)) ||
                        (butt.Key == '←' && (input.leftKey || input.aKey)) ||
                        (butt.Key == '→' && (input.rightKey || input.dKey)) ||
                        (butt.Key == '▲' && (input.ctrlUpKey)) ||
                        (butt.Key == '▼' && (input.ctrlDownKey)) ||
                        (butt.Key == '◄' && (input.ctrlLeftKey)) ||
                        (butt.Key == '►' && (input.ctrlRightKey)) ||
                        (butt.Key == '`' && (input.gravKey)) ||
                        (butt.Key == '≤' && (input.backSpaceKey)) ||
                        (butt.Key == ' ' && (input.spaceKey || input.enterKey)) ||

                        (butt.Key == 'X' && (input.lKey || input.escapeKey))
                    ) {
                        // Records the hit before returning so that code reading lastAction later
                        // sees the most recent matched id.
                        lastAction = butt.Id;
                        return butt.Id;
                    }
                }
            }

            // No available entry matched. -1 lies outside the id range 0 to 114, so callers can
            // test for it without clashing with a real action, and lastAction stays unchanged.
            return -1;
        }

        /// <summary>
        /// Returns the widest entry as reported by SdarsButton.GetWidth, with a floor of 1. For
        /// example, widths 3, 7 and 5 give 7.
        /// </summary>
        public static int GetMenuWidth(SdarsButton[] menu) {
            // Starting at 1 means an empty array, or one where every GetWidth result is 0 or
            // below, still gives a width of 1 rather than 0.
            int width = 1;
            for (int i = 0; i < menu.Length; i++) {
                int currentWidth = SdarsButton.GetWidth(menu[i]);
                if (currentWidth > width) {
                    width = currentWidth;
                }
            }

            // Only a strictly larger width replaces the current value, so ties keep the earlier
            // value. The result is at least 1 and at most the largest GetWidth result in the
            // array.
            return width;
        }
    }
}
