namespace Game
{
    // Bounds of the option values the main menu steps through, and the menu's own timings (MenuProcessor)
    internal static class GameConstant
    {
        // The ship's heading is a direction index: twelve directions in a system, four elsewhere (as GameProcessor turns it)
        public const byte ANGLE_DEGREES_30 = 30;
        public const byte ANGLE_DEGREES_90 = 90;

        // The menu planet's orbit angle is in tenths of a degree, as a system's entities (System.Tick wraps them at 3600)
        public const int ANGLE_MAX = 3600;

        // ProgramState.renderMode3d: 0 normal, 1 anti-aliased, 2 chunky (WriteUtil, LanguageUtil.GetDetail3dName)
        public const int RENDER_MODE_WIREFRAME = 0;
        public const int RENDER_MODE_TRIANGLE = 2;

        // ProgramState.transitionCinematicsMode: 0 off, 1 doors, 2 zoom (WriteUtil)
        public const int TRANSITION_CINEMATICS_MODE_OFF = 0;
        public const int TRANSITION_CINEMATICS_MODE_BOTH = 2;

        // Waves on the menu planet's lithrogen: milliseconds between wave steps and spawn tries every 100 ms
        // (the same as on a body in the game, BodyProcessor)
        public const long WAVE_PASSING_TIME = 250;
        public const int WAVE_SPAWN_COUNT = 4;

        // A menu window opens from this scale, growing by 0.1 every 20 ms to full size (MenuProcessor.ProcessWindowScaling)
        public const float WINDOW_SCALE_MIN = 0.1f;
    }
}
