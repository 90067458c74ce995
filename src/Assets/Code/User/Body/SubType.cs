namespace Game
{
    // Entity sub-type (Entity.subType) of entities that have none.
    internal static class SubType
    {
        public const byte NONE = 0;
    }
}
