namespace Game
{
    // Planet sub-types (Entity.subType) the terraformer cycles through: the soil colour is subType % 5,
    // each group of five is one kind of planet and the fifth of a group cannot be changed.
    internal static class Terraformer
    {
        public const byte BLANK = 0;
        public const byte SEA = 1;
        public const byte LAKE = 2;
        public const byte ROCK = 3;
        public const byte PROCESSING_ROCK = 4;
        public const byte POLLUTED_BLANK = 5;
        public const byte POLLUTED_SEA = 6;
        public const byte POLLUTED_LAKE = 7;
        public const byte POLLUTED_ROCK = 8;
        public const byte PROCESSING_POLLUTED = 9;
        public const byte FROZEN_BLANK = 10;
        public const byte FROZEN_SEA = 11;
        public const byte FROZEN_LAKE = 12;
        public const byte FROZEN_ROCK = 13;
    }
}
