using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // The game's drawing (mode GAME) on a cosmos generated and loaded through the main menu as a player does it:
    // each view GameRenderer dispatches to draws a frame without throwing.
    [Collection("Global state")]
    public class TmpDumpTests : IDisposable
    {
        private readonly string directory;

        public TmpDumpTests()
        {
            directory = Path.Combine(Path.GetTempPath(), "startron-game-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(directory + "sav/");
            ProgramState.resourcePath = directory;
            ProgramState.isUnity = false;
            ProgramState.isWindows = false;
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadLanguages();
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.typing = false;
            ProgramState.keyLock = false;
            ProgramState.savingTick = 0;
            WriteUtil.generationThread = new Task(CosmosGenerator.Start);
            WriteUtil.saveThread = new Task(() => { });
            ProgramState.screenWidth = Graphics2D.CHARACTERS_WIDE;
            ProgramState.screenHeight = Graphics2D.CHARACTERS_HIGH;
            new Renderer(); // as at start-up: the screen's middle, the stars, the resources
        }

        public void Dispose()
        {
            ProgramState.resourcePath = "";
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.warning = null;
            ProgramState.message = null;
            GameState.perspective = 0;
            GameState.room = 5;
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
                input.Clear();
            }
            WriteUtil.generationThread.Wait();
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


        private static void Dump(GameRenderer r, string name)
        {
            ProgramState.wipeColour = 0;
            Graphics2D.ClearScreenBuffer();
            r.Draw();
            var sb = new global::System.Text.StringBuilder();
            for (int y = 0; y < 64; y++) { for (int x = 0; x < 128; x++) { var c = Graphics2D.screen[x, y]; sb.Append(c.Character == ' ' && c.BackColour != 0 ? '#' : c.Character); } sb.Append('\n'); }
            File.WriteAllText("/tmp/gr/" + name + ".txt", sb.ToString());
        }

        [Fact]
        public void DumpAll()
        {
            GenerateAndLoadCosmos();
            GameRenderer r = new GameRenderer();
            ProgramState.transitionCinematicsMode = 0;
            System system = PlayerUtil.GetCurrentSystem();
            ProgramState.uiAnimation = false; Dump(r, "start");
            GameState.inEntity = Array.FindIndex(system.entities, entity => entity != null && entity.type >= 1 && entity.type <= 4);
            foreach (int zoom in new int[] { 1, 100, 500 }) { GameUtil.Transition(zoom, 0); Dump(r, "zoom" + zoom); }
            GameState.zoom = 30; Dump(r, "zoom30");
            GameState.zoom = 300; Dump(r, "zoom300");
            GameUtil.Transition(500, 0);
            GameState.transmissionsOpen = true; Dump(r, "zoom500tx"); GameState.transmissionsOpen = false;
            GameUtil.Transition(GameState.zoom, 1, 5); Dump(r, "walk");
            GameState.conversation = new Transmission(3, "Hello there<br/>second line"); Dump(r, "walkconv"); GameState.conversation = null;
            GameUtil.Transition(GameState.zoom, 1, 13); Dump(r, "bridge");
            GameState.captainsLogOpen = true; ProgramState.typedString = "typing here"; GameState.captainsLog[3] = "an old line"; Dump(r, "log"); GameState.captainsLogOpen = false;
            foreach (byte room in new byte[] { 0, 1, 3, 4, 6, 8, 7, 9, 10, 11, 12, 14, 15, 16, 17 }) { if (room == 9) MiniGameUtil.ResetSpacejack(); if (room == 11) MiniGameUtil.ResetMazeBase(); if (room == 7) MiniGameUtil.ResetRockBlaster(); if (room == 12) InteriorUtil.SetUp3dInterior(); GameState.room = room; GameState.currentMenu = GameUtil.GetRoomMenu(room); Dump(r, "room" + room); }
            GameState.room = 1; GameState.conversation = new Transmission(3, "Hello there<br/>second line"); GameState.conversationCanBeRecruited = true; GameState.jobIndex = 0; Dump(r, "barconv"); GameState.conversation = null;
            GameState.room = 12; GameState.fine = 500; Dump(r, "adminfine"); GameState.fine = 0;
            ProgramState.transitionStage = 1; ProgramState.transitionDoor = 20; Dump(r, "doors"); ProgramState.transitionStage = 0;
        }
    }
}
