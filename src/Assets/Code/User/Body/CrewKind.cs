namespace Game
{
    // Crew positions (GameState.crew[i, 1], see CrewUtil.GetPosition) that can commission a ship.
    internal static class CrewKind
    {
        public const byte CAPTAIN = 2;
        public const byte ADMIRAL = 10;
    }
}
