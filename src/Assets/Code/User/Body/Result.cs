namespace Game
{
    // Rating kinds for EntityUtil.ModifyRating: 0 science, 1 tourism (2 is production).
    internal static class Result
    {
        public const byte HAPPINESS = 0;
        public const byte HEALTH = 1;
    }
}
