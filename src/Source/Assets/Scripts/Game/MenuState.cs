namespace Game
{
    // Timing of the main menu's animations (MenuProcessor)
    internal static class MenuState
    {
        // Milliseconds without a key press before the menu shows how to use it
        public const long MENU_HELPER_DISPLAY_DELAY = 10000;

        // Tenths of a degree the menu planet moves along its orbit every 30 ms (a full orbit takes about a minute)
        public const int MENU_PLANET_SPIN_SPEED = 2;
    }
}
