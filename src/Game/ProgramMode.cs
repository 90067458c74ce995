namespace Game
{
    // Values of ProgramState.mode: which processor and renderer are active.
    // The game also writes some of them as bare numbers (GameProcessor: 1, 4, 5; BodyProcessor: 6;
    // TerminalHandler: 2, 4), so the numbers must stay as they are.
    internal static class ProgramMode
    {
        /// <summary>
        /// QUIT ends Renderer.Start's loop; the numbers are also written as bare values elsewhere.
        /// </summary>
        public const int QUIT = 0;
        public const int SAVING = 1;
        public const int SPLASH_SCREEN = 2;
        public const int INTRO = 3;
        public const int MENU = 4;
        public const int GAME = 5;
        public const int CUTSCENE = 6;
        public const int TUTORIAL = 7;
    }
}
