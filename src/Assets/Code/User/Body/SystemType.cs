namespace Game
{
    // Star-system types (System.type): the centre of the system, named by the language's centre names.
    internal static class SystemType
    {
        public const byte TYPE_WORMHOLE = 3;
        public const byte TYPE_NEBULA = 7;
        public const byte TYPE_ORANGE = 9;
        public const byte TYPE_PINK = 10;
        public const byte TYPE_GREEN = 12;
    }
}
