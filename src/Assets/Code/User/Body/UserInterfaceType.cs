namespace Game
{
    // Values of GameState.userInterface on a body.
    internal static class UserInterfaceType
    {
        public const byte MAIN_VIEW = 0;
    }
}
