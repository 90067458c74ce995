/*
 * Renders a one-face 3D map and a filled 2D circle into the shared character screen buffer, then
 * counts cells to check what was drawn. Each check starts from ClearScreen, which resets the
 * buffer to the full screen size in black. The wall test renders three times against the same
 * static camera and map state, changing one thing each time: the camera's distance, then the order
 * of the face's two nodes.
 */
using Xunit;

namespace Game.Tests
{
    public class SpaceDraw3dTests
    {
        /// <summary>
        /// Resets the shared static buffer so no cell from an earlier render or test is counted;
        /// the width and height also bound the loop in CountWallCells.
        /// </summary>
        private static void ClearScreen()
        {
            ProgramState.screenWidth = Graphics2D.CHARACTERS_WIDE;
            ProgramState.screenHeight = Graphics2D.CHARACTERS_HIGH;
            ProgramState.wipeColour = Colour.BLACK;
            Graphics2D.ClearScreenBuffer();
        }

        /// <summary>
        /// Counts the solid light-grey cells in one column; every texel of the wall texture is
        /// light grey, so only wall cells match.
        /// </summary>
        private static int CountWallCells(int column)
        {
            int count = 0;
            for (int y = 0; y < ProgramState.screenHeight; y++)
            {
                if (Graphics2D.screen[column, y].Character == '█' && Graphics2D.screen[column, y].FrontColour == Colour.LIGHT_GREY)
                {
                    count++;
                }
            }
            return count;
        }

        [Fact]
        public void AWallStraightAheadFillsTheMiddleColumnAndGrowsAsTheCameraNears()
        {
            // Texture slot 1 is filled entirely with light grey so any wall pixel can be
            // recognised by colour alone, whatever texel it samples.
            short[,] grey = new short[32, 32];
            for (int x = 0; x < 32; x++)
            {
                for (int y = 0; y < 32; y++)
                {
                    grey[x, y] = Colour.LIGHT_GREY;
                }
            }
            Resource.wallTextures = new Texture[Constant3d.MAX_wallTextures];
            Resource.wallTextures[1] = new Texture(grey);

            // One tile's south face, 3 node units ahead of a camera at the origin looking along +z
            Map3D map = new Map3D(8, 8, true, true);
            map.floorTiles = new byte[4, 4];
            map.ceilingTiles = new byte[4, 4];
            map.AddNode(-1, 3, 0, 2);
            map.AddNode(1, 3, 0, 2);
            map.AddFace(0, 1, 1);

            // Fog is turned off so distance cannot darken the wall away from light grey and drop
            // cells from the count.
            ProgramState.fogOn3d = false;
            ProgramState.renderMode3d = Constant3d.RENDER_MODE_3D_NORMAL;
            GameState.camera3dX = GameState.camera3dY = GameState.camera3dZ = GameState.camera3dAngleY = 0;
            GameState.fov = 67.08161217501922;
            GameState.fovOverlap = 77.08161217501922;
            // With an 80-wide view, column 40 is the middle, straight ahead of the camera, and
            // column 5 lies well to the side of a 2-unit-wide wall.
            Graphics3D.SetUp(80, 40, 0, 0);

            ClearScreen();
            Graphics3D.Render3D(map, false, 0, 0);
            int far = CountWallCells(40);
            // The far wall covers between 15 and 25 of the 40 rows; the nearer render must then
            // cover strictly more than this count.
            Assert.InRange(far, 15, 25);
            Assert.Equal(0, CountWallCells(5));

            GameState.camera3dZ = 4; // a node unit nearer
            ClearScreen();
            Graphics3D.Render3D(map, false, 0, 0);
            Assert.True(CountWallCells(40) > far);

            // Seen from behind, a wall is not there
            map.Reset();
            map.AddNode(1, 3, 0, 2);
            map.AddNode(-1, 3, 0, 2);
            map.AddFace(0, 1, 1);
            ClearScreen();
            Graphics3D.Render3D(map, false, 0, 0);
            Assert.Equal(0, CountWallCells(40));
        }

        [Fact]
        public void AFilledCircleStaysInsideItsRoundRadiusAndIsClippedAtTheScreenEdge()
        {
            ClearScreen();
            SpaceDrawUtil.DrawFilledCircle(Colour.RED, 2, 2, 6);

            for (int x = 0; x < 20; x++)
            {
                for (int y = 0; y < 12; y++)
                {
                    bool drawn = Graphics2D.screen[x, y].Character == '█' && Graphics2D.screen[x, y].FrontColour == Colour.RED;
                    int dx = x - 2;
                    int dy = y - 2;
                    // A cell is drawn exactly when it lies inside radius plus a half, with
                    // vertical distance counted double: at (8, 2), dx = 6 gives 36 <= 42.25, so
                    // drawn; at (2, 6), dy = 4 gives 4 * 16 = 64, so not drawn.
                    Assert.Equal(dx * dx + 4 * dy * dy <= 6.5 * 6.5, drawn);
                }
            }
            // The centre at (2, 2) lies near the corner, so the part at negative coordinates is
            // dropped while (0, 0) itself, at 4 + 4 * 4 = 20, is still filled.
            Assert.Equal('█', Graphics2D.screen[0, 0].Character);
        }
    }
}
