/*
 * An immutable slot of a system index, an entity index and an x, z position; ChangeX and ChangeZ
 * return shifted copies instead of modifying it.
 */
namespace Game
{
    // One slot of GameState.activeTiles: a tile that is processed every tick; (-1, -1, -1, -1) is a free slot
    internal readonly struct ActiveTile
    {
        public int SystemIndex { get; }
        public int EntityIndex { get; }
        public int X { get; }
        public int Z { get; }

        public ActiveTile(int systemIndex, int entityIndex, int x, int z)
        {
            SystemIndex = systemIndex;
            EntityIndex = entityIndex;
            X = x;
            Z = z;
        }

        /// <summary>
        /// Only X moves; e.g. (2, 5, 10, 7) with deltaX -1 gives (2, 5, 9, 7).
        /// </summary>
        public static ActiveTile ChangeX(ActiveTile activeTile, int deltaX)
        {
            return new ActiveTile(activeTile.SystemIndex, activeTile.EntityIndex, activeTile.X + deltaX, activeTile.Z);
        }

        public static ActiveTile ChangeZ(ActiveTile activeTile, int deltaZ)
        {
            return new ActiveTile(activeTile.SystemIndex, activeTile.EntityIndex, activeTile.X, activeTile.Z + deltaZ);
        }
    }
}
