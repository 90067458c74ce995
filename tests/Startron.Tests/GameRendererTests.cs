/*
 * Drives the program from its menu to a playable cosmos, then checks that GameRenderer puts
 * something on screen at three overview zooms, while walking and on the bridge. The constructor
 * sets the screen to its full character size and loads resources into a new temporary directory.
 * Dispose puts the shared static state back and deletes that directory. Each test must call
 * GenerateAndLoadCosmos before drawing: the menu keys start generation and save on WriteUtil's
 * tasks, which are awaited before 'p' loads the result.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // The game's drawing (mode GAME) on a cosmos generated and loaded through the main menu as a player does it:
    // each view GameRenderer dispatches to draws a frame without throwing.
    [Collection("Global state")]
    public class GameRendererTests : IDisposable
    {
        private readonly string directory;

        public GameRendererTests()
        {
            directory = StartUp.InTemporaryDirectory("game");
            // The mid and half-mid values are worked out from width and height, so they must be
            // set after them; each is an integer half of the one before, so midScreenX is
            // CHARACTERS_WIDE / 2 and halfMidScreenX half of that again.
            ProgramState.screenWidth = Graphics2D.CHARACTERS_WIDE;
            ProgramState.screenHeight = Graphics2D.CHARACTERS_HIGH;
            ProgramState.midScreenX = (short)(ProgramState.screenWidth / 2);
            ProgramState.midScreenY = (short)(ProgramState.screenHeight / 2);
            ProgramState.halfMidScreenX = (short)(ProgramState.midScreenX / 2);
            ProgramState.halfMidScreenY = (short)(ProgramState.midScreenY / 2);
            Constant.BUILDING_IMAGES.Clear(); // filled by Resource.Load, which must find it empty
            Resource.Load(); // as the Renderer does at start-up; other tests leave textures of their own
        }

        public void Dispose()
        {
            // Clears the languages and switches to en-gb after resetting settings, so the next
            // test starts from the defaults; the directory, with the cosmos generated into it, is
            // deleted recursively last.
            ProgramState.resourcePath = "";
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.warning = null;
            ProgramState.message = null;
            GameState.perspective = 0;
            GameState.room = 5;
            ProgramState.screenWidth = ProgramState.screenHeight = 0;
            ProgramState.midScreenX = ProgramState.midScreenY = ProgramState.halfMidScreenX = ProgramState.halfMidScreenY = 0;
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            InitialisationUtil.ResetSettings();
            InitialisationUtil.SwitchLanguage("en-gb");
            Directory.Delete(directory, true);
        }

        // Generate ('g' twice), then play it ('p' twice), as MenuTests drives the menu
        private void GenerateAndLoadCosmos()
        {
            Input input = new Input();
            Sdars.input = input;
            MenuProcessor menuProcessor = new MenuProcessor(input, new Beeper());
            foreach (char key in "gg")
            {
                input.Feed(char.ToUpper(key), key);
                menuProcessor.Process();
                // Clearing after each Process keeps a key from being seen again on the next press.
                input.Clear();
            }
            // Task.Wait returns false when the minute runs out, so a generation or save that never
            // finishes fails the test instead of hanging it.
            Assert.True(WriteUtil.generationThread.Wait(TimeSpan.FromMinutes(1)));
            Assert.True(WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1)));
            foreach (char key in "pp")
            {
                input.Feed(char.ToUpper(key), key);
                menuProcessor.Process();
                input.Clear();
            }
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
        }

        private static int DrawnCells(GameRenderer gameRenderer)
        {
            // With wipe colour 0 and a freshly cleared buffer, only cells that Draw wrote count: a
            // frame whose only change is one space on a non-zero background returns 1.
            ProgramState.wipeColour = 0;
            Graphics2D.ClearScreenBuffer();
            gameRenderer.Draw();
            int drawn = 0;
            foreach (ColouredChar cell in Graphics2D.screen)
            {
                if (cell.Character != ' ' || cell.BackColour != 0)
                {
                    drawn++;
                }
            }
            return drawn;
        }

        [Fact]
        public void EveryOverviewZoomAndTheWalkAndBridgeAreDrawn()
        {
            GenerateAndLoadCosmos();
            GameRenderer gameRenderer = new GameRenderer();
            ProgramState.transitionCinematicsMode = 0;

            System system = PlayerUtil.GetCurrentSystem();
            // FindIndex returns -1 when the current system has no entity of type 1 to 4, which the
            // next assert rejects.
            GameState.inEntity = Array.FindIndex(system.entities, entity => entity != null && entity.type >= 1 && entity.type <= 4);
            Assert.True(GameState.inEntity > -1);
            foreach (int zoom in new int[] { 1, 100, 500 })
            {
                // The zoom is named in the failure message, so a blank frame shows which of the
                // three zooms failed.
                GameUtil.Transition(zoom, 0);
                Assert.True(DrawnCells(gameRenderer) > 0, "zoom " + zoom);
            }

            // Keeps the current zoom and changes only the last two arguments; Dispose puts
            // GameState.room back to 5.
            GameUtil.Transition(GameState.zoom, 1, 5);
            Assert.True(DrawnCells(gameRenderer) > 0, "walking");

            GameUtil.Transition(GameState.zoom, 1, 13);
            Assert.True(DrawnCells(gameRenderer) > 0, "bridge");
        }
    }
}
