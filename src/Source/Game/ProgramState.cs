// GAP-SCAFFOLD: generated from gaps.md; to be replaced by the real class
using System.Collections;
using System.Collections.Generic;

namespace Game
{
    internal static class ProgramState
    {
        public const int MENU_MODE_CHOOSE_COSMOS = 101; // GAP
        public const int MENU_MODE_CONFIRM_DELETE = 102; // GAP
        public const int MENU_MODE_CREDITS = 103; // GAP
        public const int MENU_MODE_GENERATE = 104; // GAP
        public const int MENU_MODE_MENU_BAR = 105; // GAP
        public const int MENU_MODE_OPTIONS = 106; // GAP
        public const int MODE_GAME = 107; // GAP
        public const int MODE_MENU = 108; // GAP
        public const int MODE_QUIT = 109; // GAP
        public const int MODE_TUTORIAL = 110; // GAP
        public static short actionInterfaceColour; // GAP
        public static int autosaveInterval; // GAP
        public static List<string> availableLanguages; // GAP
        public static bool beeperOn; // GAP
        public static byte beeperVolume; // GAP
        public static int creditsSplashPosition; // GAP
        public static DefaultLanguage defaultLanguage; // GAP
        public static short doubleScreenX; // GAP
        public static short doubleScreenY; // GAP
        public static bool drawBackgroundEntities; // GAP
        public static bool flash; // GAP
        public static bool fogOn3d; // GAP
        public static bool forceQwerty; // GAP
        public static bool fullScreen; // GAP
        public static short halfMidScreenX; // GAP
        public static short halfMidScreenY; // GAP
        public static bool highlightCharacterMode; // GAP
        public static bool isUnity; // GAP
        public static bool isWindows; // GAP
        public static bool keyLock; // GAP
        public static Language language; // GAP
        public static string languageName; // GAP
        public static byte languageSelector; // GAP
        public static Dictionary<string, Language> languages; // GAP
        public static long lastAutosaveUpdate; // GAP
        public static byte lastMessageResource; // GAP
        public static byte lastMusicMode; // GAP
        public static int lastMusicTrack; // GAP
        public static bool loading; // GAP
        public static int loadingSpinner; // GAP
        public static float menuButtonPosition; // GAP
        public static int menuMode; // GAP
        public static int menuStarsX; // GAP
        public static float menuTitlePosition; // GAP
        public static float menuZoom; // GAP
        public static string message; // GAP
        public static short messageQuantity; // GAP
        public static int messageTick; // GAP
        public static short midScreenX; // GAP
        public static short midScreenY; // GAP
        public static int mode; // GAP
        public static byte musicMode; // GAP
        public static int musicTrack; // GAP
        public static byte musicVolume; // GAP
        public static short neutralInterfaceColour; // GAP
        public static bool obfuscatePlayerData; // GAP
        public static byte optionsChoice; // GAP
        public static bool optionsModified; // GAP
        public static Processor processingHandler; // GAP
        public static int recursion; // GAP
        public static bool refreshLinuxTerminalOnDraw; // GAP
        public static int renderMode3d; // GAP
        public static string resourcePath; // GAP
        public static short savingTick; // GAP
        public static short screenHeight; // GAP
        public static short screenWidth; // GAP
        public static bool showDebug; // GAP
        public static bool showUi; // GAP
        public static bool simple3dEntities; // GAP
        public static int spinner; // GAP
        public static int transitionCinematicsMode; // GAP
        public static int transitionDoor; // GAP
        public static int transitionStage; // GAP
        public static byte transitionToMode; // GAP
        public static string typedString; // GAP
        public static bool typing; // GAP
        public static bool uiAnimation; // GAP
        public static string warning; // GAP
        public static int windowX; // GAP
        public static int windowY; // GAP
        public static short wipeColour; // GAP
    }
}
