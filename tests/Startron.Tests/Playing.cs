using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // A game played as a player plays it: keys are fed into Input as the Linux front end feeds them, and after each key
    // the processing handler (Processor) runs one tick, which dispatches to MenuProcessor or GameProcessor by the mode
    // and clears the keys. The cosmos is generated once per test run through the main menu ('g' twice, as MenuProcessor
    // makes one); each Playing copies its save into a temporary directory of its own and plays it from the menu
    // ('p' twice), so the game starts on the home planet's surface with the saves going to that directory.
    internal sealed class Playing : IDisposable
    {
        /// <summary>
        /// These are static, so the cosmos is generated once and shared by every Playing in the
        /// run.
        /// </summary>
        private static string generatedSave;
        private static string generatedName;

        public readonly string directory;
        public readonly Input input;
        public readonly Processor processor;

        public Playing()
        {
            directory = StartUp.InTemporaryDirectory("playing");
            ProgramState.typedString = "";
            ProgramState.warning = null;
            ProgramState.message = null;
            Constant.BUILDING_IMAGES.Clear(); // filled by Resource.Load, which must find it empty
            Resource.Load(); // as the Renderer does at start-up

            input = new Input();
            processor = new Processor(input, new Beeper());

            if (generatedSave == null)
            {
                Generate();
            }
            // Each test plays a copy, so its saves never change the shared file.
            File.Copy(generatedSave, directory + "sav/" + generatedName + ".cms");

            Press('p');
            Press('p');
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
        }

        // Generates until the home system has a neighbour and a planet besides the home planet (index 2 on), which the
        // tests land on, and the cosmos has two wormholes besides.
        // The save is kept in a directory of its own until the test run ends.
        private void Generate()
        {
            // The path ends in "/" because paths are built by appending, as in directory + "sav/".
            string generatingIn = Path.Combine(Path.GetTempPath(), "startron-cosmos-" + Guid.NewGuid().ToString("N")) + "/";
            // The directory is kept until the process ends, because later tests copy from it.
            AppDomain.CurrentDomain.ProcessExit += (sender, arguments) => Directory.Delete(generatingIn, true);
            for (int attempt = 0; generatedSave == null; attempt++)
            {
                // Each attempt gets a directory of its own, so an earlier attempt's save is never
                // listed beside the new one.
                ProgramState.resourcePath = generatingIn + attempt + "/";
                ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
                ProgramState.savingTick = 0; // a player waits for the menu to count it down after a generation
                // Each attempt gets fresh tasks; the menu's 'g' starts the generation task held
                // here.
                WriteUtil.generationThread = new Task(CosmosGenerator.Start);
                WriteUtil.saveThread = new Task(() => { });
                Press('g');
                Task generation = WriteUtil.generationThread;
                Press('g');
                // Waiting on a task that was never started would block forever, so the second 'g'
                // must have started it.
                Assert.NotEqual(TaskStatus.Created, generation.Status);
                generation.Wait();
                Assert.True(WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1)));

                // The cosmos is kept if there is a planet from index 2 on, a neighbour in some
                // direction (four -1s sum to -4), and more than one system of type 3.
                if (Array.FindIndex(HomeSystem.entities, 2, entity => entity != null && (entity.type == Entity.TYPE_PLANET || entity.type == Entity.TYPE_MINOR_PLANET)) > -1
                    && HomeSystem.n + HomeSystem.e + HomeSystem.s + HomeSystem.w > -4
                    && Array.FindAll(GameState.systems, system => system != null && system.type == 3).Length > 1)
                {
                    generatedName = GameState.cosmosName;
                    generatedSave = ProgramState.resourcePath + "sav/" + generatedName + ".cms";
                }
            }
            // Saves from here on go to this test's directory, and the menu is left as a fresh
            // start would find it.
            ProgramState.resourcePath = directory;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.savingTick = 0;
        }

        public void Dispose()
        {
            // A task still in the Created state never finishes, so waiting on it would hang.
            if (WriteUtil.saveThread.Status != TaskStatus.Created)
            {
                WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1)); // a save that the test started
            }
            ProgramState.resourcePath = "";
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.typing = false;
            ProgramState.typedString = "";
            ProgramState.keyLock = false;
            ProgramState.warning = null;
            ProgramState.message = null;
            ProgramState.messageTick = 0;
            ProgramState.savingTick = 0;
            ProgramState.transitionStage = 0;
            GameState.perspective = 0;
            GameState.room = 5;
            GameState.userInterface = 0;
            GameState.panningView = false;
            GameState.captainsLogOpen = false; // loading a cosmos leaves the log as it was
            GameState.captainsLogLine = 0;
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            InitialisationUtil.ResetSettings();
            InitialisationUtil.SwitchLanguage("en-gb");
            Directory.Delete(directory, true);
        }

        public static System HomeSystem => GameState.systems[0];

        // From the home planet's surface out to the system view, the home system's first other planet chosen ('s') and
        // gone to ('g'), the ship put in its orbit (the flight is SpaceTests'), and in to its surface ('i')
        public Entity LandOnAPlanet()
        {
            Press('o');
            Assert.True(TickUntil(() => GameState.zoom == 100));
            int index = Array.FindIndex(HomeSystem.entities, 2, entity => entity.type == Entity.TYPE_PLANET || entity.type == Entity.TYPE_MINOR_PLANET);
            Entity planet = HomeSystem.entities[index];
            // Each 's' moves the target on to the next entity.
            while (GameState.targetEntity != index)
            {
                Press('s');
            }
            Press('g');
            // The ship is put at the planet directly instead of being flown there.
            GameState.systemRealX = GameState.systemPosX = planet.x;
            GameState.systemRealZ = GameState.systemPosZ = planet.z;
            Assert.True(TickUntil(() => GameState.bodyAvailable));
            Press('i');
            Assert.True(TickUntil(() => GameState.zoom == 500));
            Tick(); // the body view finds the ship's tile
            Assert.Same(planet, PlayerUtil.GetCurrentEntity());
            return planet;
        }

        // Puts the tiles under the ship (as built or found there) and ticks, so the game sees them
        public (int x, int z) Under(byte ground, byte air)
        {
            Entity entity = PlayerUtil.GetCurrentEntity();
            int x = GameState.transientPlayerTileX;
            int z = GameState.transientPlayerTileZ;
            entity.SetGroundRaw(x, z, ground);
            entity.SetAirRaw(x, z, air);
            // The tick lets the game see the new tiles before the caller checks anything.
            Tick();
            return (x, z);
        }

        // One tick of the processing handler (a frame in Unity)
        public void Tick()
        {
            processor.ProcessFromUnity();
        }

        // Ticks until the condition holds (the game's timers run on the clock), at most five seconds by default
        public bool TickUntil(Func<bool> condition, int millis = 5000)
        {
            long end = ProgramUtil.GetMillis() + millis;
            while (!condition() && ProgramUtil.GetMillis() < end)
            {
                Tick();
                // The short sleep lets the clock move on, which the game's timers need.
                Thread.Sleep(2);
            }
            // The last check is returned, so false means the time ran out.
            return condition();
        }

        public void TickFor(int millis)
        {
            // The condition never holds, so this always ticks for the whole time.
            TickUntil(() => false, millis);
        }

        // A letter, digit or space as typed: upper-case code, typed character
        public void Press(char key)
        {
            input.Feed(char.ToUpper(key), char.ToLower(key));
            Tick();
        }

        // A key without a character: arrows, Enter, Escape, F5, keypad + and -
        public void Press(Key key)
        {
            // Enter, + and - carry the characters they type as well as their codes.
            input.Feed((int)key, key == Key.ENTER ? '\r' : key == Key.PLUS ? '+' : key == Key.MINUS ? '-' : '☺');
            Tick();
        }

        public void PressWithCtrl(Key arrow)
        {
            input.ctrl = true;
            Press(arrow);
        }

        // Characters typed into a dialog in one tick (they go into ProgramState.typedString)
        public void Type(string text)
        {
            foreach (char character in text)
            {
                // The case is kept here, unlike Press, which always types lower case.
                input.Feed(char.ToUpper(character), character);
            }
            // The whole string is processed in a single tick.
            Tick();
        }
    }
}
