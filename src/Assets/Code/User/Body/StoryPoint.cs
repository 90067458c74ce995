namespace Game
{
    // Values of GameState.storyPoint in the Grogoth part of the story.
    internal static class StoryPoint
    {
        public const byte GROGOTH_OPEN_ESCAPE = 9;
        public const byte GROGOTH_ENERGY_FUNNELS = 10;
        public const byte GROGOTH_A_DESTROYED = 11;
        public const byte ALL_DESTROYED = 12;
    }
}
