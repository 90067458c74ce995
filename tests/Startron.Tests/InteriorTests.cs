using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // One cosmos generated through the main menu ('g' twice) into a temporary directory, for all the interior tests
    public class GeneratedCosmos : IDisposable
    {
        public readonly string directory;

        public GeneratedCosmos()
        {
            directory = Path.Combine(Path.GetTempPath(), "startron-interior-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(directory + "sav/");
            ProgramState.resourcePath = directory;
            ProgramState.isUnity = false;
            ProgramState.isWindows = false;
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadLanguages();
            if (Resource.database == null)
            {
                Resource.Load(); // as the Renderer does at start-up
                Constant.BUILDING_IMAGES.Clear(); // filled by Resource.Load, which must find it empty if run again
            }
            WriteUtil.generationThread = new Task(CosmosGenerator.Start);
            WriteUtil.saveThread = new Task(() => { });
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.typing = false;
            ProgramState.keyLock = false;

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
            WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1));
        }

        public void Dispose()
        {
            ProgramState.resourcePath = "";
            Directory.Delete(directory, true);
        }
    }

    // The jobs inside the ship and the stations, each played with keys fed into Program.input and processed by the
    // processing handler, on the generated cosmos loaded through the main menu ('p' twice) afresh for each test.
    [Collection("Global state")]
    public class InteriorTests : IClassFixture<GeneratedCosmos>, IDisposable
    {
        private readonly Processor processor;

        public InteriorTests(GeneratedCosmos cosmos)
        {
            ProgramState.resourcePath = cosmos.directory;
            ProgramState.isUnity = false;
            ProgramState.isWindows = false;
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadLanguages();
            ProgramState.transitionCinematicsMode = 0;
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.typing = false;
            ProgramState.keyLock = false;
            ProgramState.warning = null;
            ProgramState.message = null;
            WriteUtil.saveThread = Task.CompletedTask;

            Program.input = new Input();
            Program.beeper = new Beeper();
            processor = new Processor(Program.input, Program.beeper);
            Press('p', 'p');
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
        }

        public void Dispose()
        {
            ProgramState.resourcePath = "";
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.typing = false;
            ProgramState.warning = null;
            ProgramState.message = null;
            GameState.perspective = 0;
            GameState.room = 5;
            GameState.conversation = null;
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            InitialisationUtil.ResetSettings();
            InitialisationUtil.SwitchLanguage("en-gb");
        }

        // Each key as the front ends feed it (letters by their upper-case code), one processing tick per key
        private void Press(params char[] keys)
        {
            foreach (char key in keys)
            {
                switch (key)
                {
                    case '↑': Program.input.Feed((int)Key.UP_ARROW, '☺'); break;
                    case '↓': Program.input.Feed((int)Key.DOWN_ARROW, '☺'); break;
                    case '←': Program.input.Feed((int)Key.LEFT_ARROW, '☺'); break;
                    case '→': Program.input.Feed((int)Key.RIGHT_ARROW, '☺'); break;
                    case '\r': Program.input.Feed((int)Key.ENTER, '\r'); break;
                    case '\u001b': Program.input.Feed((int)Key.ESCAPE, '☺'); break;
                    case '\b': Program.input.Feed((int)Key.BACKSPACE, '\b'); break;
                    default: Program.input.Feed(char.ToUpper(key), key); break;
                }
                processor.ProcessFromUnity();
            }
        }

        // Keys held with Ctrl (Unity's TerminalHandler sets input.ctrl before feeding them)
        private void PressWithCtrl(char key)
        {
            Program.input.ctrl = true;
            Press(key);
        }

        private void Type(string text)
        {
            foreach (char character in text)
            {
                Program.input.Feed(char.ToUpper(character), character);
            }
            processor.ProcessFromUnity();
        }

        [Fact]
        public void TheOverviewLeadsIntoTheShipAndEveryRoomIsWalkedToAndLeft()
        {
            Assert.Equal(0, GameState.perspective);
            Press('b');
            Assert.Equal(1, GameState.perspective);
            Assert.Equal(13, GameState.room);

            Console.Error.WriteLine("DBG typing=" + ProgramState.typing + " keyLock=" + ProgramState.keyLock + " lastRoom=" + GameState.lastRoom + " persp=" + GameState.perspective + " mode=" + ProgramState.mode + " trans=" + ProgramState.transitionStage);
            Press('l');
            Console.Error.WriteLine("DBG typing=" + ProgramState.typing + " keyLock=" + ProgramState.keyLock + " lastRoom=" + GameState.lastRoom + " persp=" + GameState.perspective + " mode=" + ProgramState.mode + " last=" + Sdars.lastAction);
            Assert.Equal(5, GameState.room);
            foreach ((char key, byte room) in new (char, byte)[] { ('b', 13), ('m', 17), ('c', 14), ('e', 15), ('u', 16), ('o', 0) })
            {
                Press(key, key); // once to walk there, again to go there at once
                Assert.Equal(room, GameState.room);
                Press('l');
                Assert.Equal(5, GameState.room);
                Assert.Equal(1, GameState.perspective);
            }

            foreach ((char key, byte room) in new (char, byte)[] { ('c', 14), ('e', 15) })
            {
                Press('l'); // undock from the ship's own corridor: back to the overview
                Assert.Equal(0, GameState.perspective);
                Press(key);
                Assert.Equal(1, GameState.perspective);
                Assert.Equal(room, GameState.room);
                Press(key); // the room's own letter goes back to the overview
                Assert.Equal(0, GameState.perspective);
                Press('b');
                Press('l');
            }
        }
    }
}
