using System;
using System.Threading;

namespace Game
{
    // Start and end of the program. Main is the console programs (Windows console, Linux terminal);
    // Unity's TerminalHandler calls StartFromUnity and Stop.
    internal static class Program
    {
        // Screen size in characters (Graphics2D's screen buffer)
        private const short SCREEN_WIDTH = Graphics2D.CHARACTERS_WIDE;
        private const short SCREEN_HEIGHT = Graphics2D.CHARACTERS_HIGH;

        // Width of the screen in tiles of a body's surface (one character per tile)
        public const int SCREEN_TILE_WIDTH = Graphics2D.CHARACTERS_WIDE;

        public static Input input;
        public static Beeper beeper;

        public static void Main(string[] args)
        {
            ProgramState.isUnity = false;
            ProgramState.isWindows = OperatingSystem.IsWindows();

            if (ProgramState.isWindows)
            {
                WindowsConsole.SetupProgram();
            }
            else
            {
                LinuxConsole.SetupProgram();
            }

            LoadSettings();

            if (ProgramState.isWindows)
            {
                WindowsConsole.SetupConsole(ProgramState.language.GetText("title"), SCREEN_WIDTH, SCREEN_HEIGHT, ProgramState.windowX, ProgramState.windowY);
            }
            else
            {
                LinuxConsole.SetupConsole(SCREEN_WIDTH, SCREEN_HEIGHT);
            }

            Renderer renderer = SetupGame();
            ProgramState.processingHandler.Start();
            renderer.Start(); // until the mode is QUIT
            ProgramState.processingHandler.Join();

            if (!ProgramState.isWindows)
            {
                LinuxConsole.End();
            }
        }

        public static void StartFromUnity()
        {
            ProgramState.isUnity = true;
            ProgramState.isWindows = true; // the Unity build is the Windows build (MenuProcessor's choice of options)

            UnityConsole.SetupProgram();
            LoadSettings();
            ProgramState.lastMusicMode = ProgramState.musicMode; // the music is on from the start: track 0, the intro's
            UnityConsole.SetupConsole(SCREEN_WIDTH, SCREEN_HEIGHT);

            // TerminalHandler runs the processing each frame; the drawing runs on its own thread
            Renderer renderer = SetupGame();
            Thread renderThread = new Thread(renderer.Start);
            renderThread.IsBackground = true;
            renderThread.Start();
        }

        public static void Stop()
        {
            ProgramState.mode = ProgramMode.QUIT;
        }

        // Defaults, then languages (the config file's messages need a language), then the config file
        private static void LoadSettings()
        {
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadLanguages();
            ReadUtil.LoadConfig();
        }

        private static Renderer SetupGame()
        {
            Renderer renderer = new Renderer();
            ProgramState.menuButtonPosition = ProgramState.screenHeight; // the menu buttons rise from below the screen
            GameState.anyCosmosExists = ReadUtil.GetAnyCosmos(); // also makes the sav/ directory

            input = new Input();
            beeper = new Beeper();
            ProgramState.processingHandler = new Processor(input, beeper);
            return renderer;
        }
    }
}
