/*
 * Covers two pieces of static game data. Each TileType constant's name must match the name the
 * default language gives that tile. A newly generated MazeBase level must hold its points, a key
 * for each locked door and one goal, all reachable from the start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Game.MazeBase;
using Xunit;

namespace Game.Tests
{
    public class IdsTests
    {
        [Fact]
        public void EachTileIdIsTheKeyTheLanguageNamesThatTileUnder()
        {
            // Ids with no name of their own: the charged funnel shares "Energy funnel", the rest are
            // the first collectible and sky tiles.
            string[] unnamed = { "ENERGY_FUNNEL_CHARGED", "COLLECTIBLE", "BIRD", "HIGH_CLOUD_START", "HIGH_CLOUD_MIDDLE", "LIGHTNING" };
            Language language = new DefaultLanguage();

            // The cast unboxes each field's value straight to byte, so every TileType field not
            // excluded must be a byte, or the test throws InvalidCastException.
            foreach (FieldInfo field in typeof(TileType).GetFields().Where(f => !unnamed.Contains(f.Name)))
            {
                string shown = language.GetTileName((byte)field.GetValue(null));
                // Keeps letters and spaces, upper-cases, and turns spaces into underscores, so
                // "Energy funnel" becomes ENERGY_FUNNEL.
                string name = new string(shown.Where(c => char.IsLetter(c) || c == ' ').ToArray()).ToUpper().Replace(' ', '_');
                Assert.Equal(field.Name, name);
            }
        }

        [Fact]
        public void ANewMazeIsPlayableWithItsPointsAndAKeyForEveryLockedDoor()
        {
            Resource.wallTextures = new Texture[91];
            for (int i = 0; i < Resource.wallTextures.Length; i++)
            {
                Resource.wallTextures[i] = new Texture(new short[32, 32]);
            }
            MazeBaseGameState.level = 0;

            MazeBaseGenerationUtil.CreateNewMap();

            Entity3D[] entities = MazeBaseGameState.map.entities.Where(e => e != null).ToArray();
            // The keys are counted against the locked doors among the wall tiles, one key for each
            // door.
            int lockedDoors = MazeBaseGameState.map.wallTiles.Cast<short>().Count(t => t == MazeBaseConstant.TILE_LOCKED_DOOR);
            Assert.Equal(MazeBaseConstant.STATE_GAME, MazeBaseGameState.state);
            Assert.Equal(MazeBaseConstant.POINTS_PER_LEVEL[0], entities.Count(e => e.type == MazeBaseConstant.ENT_POINT));
            Assert.Equal(lockedDoors, entities.Count(e => e.type == MazeBaseConstant.ENT_KEY));
            Assert.Equal(1, MazeBaseGameState.map.wallTiles.Cast<short>().Count(t => t == MazeBaseConstant.TILE_GOAL));

            // From the start, through open tiles and the doors the keys open, every key and a tile beside the goal
            // (from which the sword reaches it) can be walked to
            short[,] walls = MazeBaseGameState.map.wallTiles;
            // Breadth-first flood from (10, 10) over the 20 by 20 map. Locked doors count as open,
            // since the keys open them.
            bool[,] reached = new bool[20, 20];
            Queue<(int x, int z)> queue = new Queue<(int x, int z)>();
            queue.Enqueue((10, 10));
            reached[10, 10] = true;
            while (queue.Count > 0)
            {
                (int x, int z) = queue.Dequeue();
                foreach ((int nextX, int nextZ) in new[] { (x + 1, z), (x - 1, z), (x, z + 1), (x, z - 1) })
                {
                    if (!reached[nextX, nextZ] && (MiniGameUtil.TileIsPassable(nextX, nextZ) || walls[nextX, nextZ] == MazeBaseConstant.TILE_LOCKED_DOOR))
                    {
                        reached[nextX, nextZ] = true;
                        queue.Enqueue((nextX, nextZ));
                    }
                }
            }
            Assert.All(entities.Where(e => e.type == MazeBaseConstant.ENT_KEY), key => Assert.True(reached[key.tileX, key.tileZ]));
            // The index runs column first: i = 45 is tile (45 / 20, 45 % 20) = (2, 5). The goal
            // only has to have a reached neighbour.
            int goal = Enumerable.Range(0, 400).First(i => walls[i / 20, i % 20] == MazeBaseConstant.TILE_GOAL);
            Assert.True(reached[goal / 20 - 1, goal % 20] || reached[goal / 20 + 1, goal % 20] || reached[goal / 20, goal % 20 - 1] || reached[goal / 20, goal % 20 + 1]);
        }
    }
}
