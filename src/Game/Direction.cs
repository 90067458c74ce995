namespace Game
{
    /// <summary>
    /// Only OMNI is named here; the 0-7 facings have no constants in this class.
    /// </summary>
    internal static class Direction
    {
        // A waypoint facing any way: directions are 0-7 (n, ne, e ... nw); InteriorUtil.PutPlayerOnWaypoint keeps the player's facing for 8.
        public const byte OMNI = 8;
    }
}
