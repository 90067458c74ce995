/*
 * Holds, as public static fields, the state that every part of the program reads and writes
 * outside the game world. Nothing here enforces an order of access or checks any value. The
 * defaults set here are the splash screen as the mode, "en-gb" as the language name, the UI shown,
 * music track 0 with no last track, and an empty typed string. All other fields start at their
 * type's zero value.
 */
using System.Collections.Generic;

namespace Game
{
    // State of the program around the game itself: the screen, the mode, the options kept in startron.cfg,
    // the language, the message line, typing and saving.
    internal static class ProgramState
    {
        // Values of menuMode
        public const int MENU_MODE_MENU_BAR = 0;
        /// <summary>
        /// These are plain ints. menuMode can therefore hold any value, and its default of 0 is
        /// MENU_MODE_MENU_BAR.
        /// </summary>
        public const int MENU_MODE_CHOOSE_COSMOS = 1;
        public const int MENU_MODE_GENERATE = 2;
        public const int MENU_MODE_CREDITS = 3;
        public const int MENU_MODE_OPTIONS = 4;
        public const int MENU_MODE_CONFIRM_DELETE = 5;

        // Front end
        public static bool isUnity;
        public static bool isWindows;
        public static string resourcePath;
        public static Processor processingHandler;

        // Screen (in characters)
        public static short screenWidth;
        public static short screenHeight;
        /// <summary>
        /// The mid, half-mid and double sizes are not worked out here from screenWidth and
        /// screenHeight. Whatever sets the screen size must set them too, or anything placed by
        /// them uses stale values.
        /// </summary>
        public static short midScreenX;
        public static short midScreenY;
        public static short halfMidScreenX;
        public static short halfMidScreenY;
        public static short doubleScreenX;
        public static short doubleScreenY;
        public static short wipeColour;

        // Modes (ProgramMode)
        public static int mode = ProgramMode.SPLASH_SCREEN;
        /// <summary>
        /// This is a byte, while mode is an int, so it can only hold ProgramMode values from 0 to
        /// 255.
        /// </summary>
        public static byte transitionToMode;
        public static int menuMode;

        // Options (startron.cfg)
        public static bool forceQwerty;
        public static byte musicMode;
        public static bool refreshLinuxTerminalOnDraw;
        public static int autosaveInterval;
        public static int windowX;
        public static int windowY;
        public static bool obfuscatePlayerData;
        public static int transitionCinematicsMode;
        public static bool uiAnimation;
        public static bool drawBackgroundEntities;
        public static bool beeperOn;
        public static byte beeperVolume;
        public static byte musicVolume;
        public static short neutralInterfaceColour;
        public static short actionInterfaceColour;
        public static bool highlightCharacterMode;
        public static bool fogOn3d;
        public static int renderMode3d;
        public static bool simple3dEntities;
        public static bool fullScreen;
        /// <summary>
        /// optionsChoice and optionsModified sit with the options but are not values read from the
        /// file.
        /// </summary>
        public static byte optionsChoice;
        public static bool optionsModified;

        // Language
        public static Language language;
        public static DefaultLanguage defaultLanguage;
        /// <summary>
        /// This name is the key form used for the languages dictionary below.
        /// </summary>
        public static string languageName = "en-gb";
        public static byte languageSelector;
        /// <summary>
        /// Maps a language name to its loaded Language. availableLanguages lists names separately,
        /// so the two collections are kept in step by whoever fills them.
        /// </summary>
        public static Dictionary<string, Language> languages = new Dictionary<string, Language>();
        public static List<string> availableLanguages = new List<string>();

        // Music (played by Unity only; track 0 is the intro's)
        public static int musicTrack = 0;
        /// <summary>
        /// Starts at -1, which no track from 0 up equals, so it differs from musicTrack until it is
        /// first set.
        /// </summary>
        public static int lastMusicTrack = -1;
        public static byte lastMusicMode;

        // User interface
        public static bool showUi = true;
        /// <summary>
        /// Starts true, so the interface is drawn from the first frame unless something turns it
        /// off.
        /// </summary>
        public static bool showDebug;
        public static bool flash;
        public static bool keyLock;
        public static bool loading;
        public static int loadingSpinner;
        public static int spinner;
        public static int creditsSplashPosition;
        public static float menuTitlePosition;
        public static float menuButtonPosition;
        public static float menuZoom;
        public static int menuStarsX;
        public static int transitionStage;
        public static int transitionDoor;

        // Message or warning line (ProgramUtil.Message/Warn), shown for messageTick ticks
        public static string message;
        public static string warning;
        public static int messageTick;
        public static short messageQuantity;
        public static byte lastMessageResource;

        // Typing (signs, searches, the captain's log)
        public static bool typing;
        /// <summary>
        /// Starts as "" rather than null, so text can be appended to it or measured before any
        /// typing has happened.
        /// </summary>
        public static string typedString = "";

        // Saving
        public static short savingTick;
        public static long lastAutosaveUpdate;

        // Depth of the recursive flood fills
        public static int recursion;
    }
}
