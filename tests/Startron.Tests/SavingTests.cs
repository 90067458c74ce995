/*
 * Checks saving during play: quick save, autosave, quitting to the menu and playing again, and a
 * round trip of the save file. Each test gets a Playing, which has already loaded a generated
 * cosmos from its own temporary directory, and the save path is built from that cosmos's name. The
 * round-trip test compares a text description of the game state taken before saving with one taken
 * after loading the file back.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // Saving while playing, and what the save keeps: quick save (F5), autosave, q to the menu and back
    // into the cosmos, and the save file itself (WriteUtil.SaveCosmos, ReadUtil.LoadCosmos), plain or obfuscated.
    [Collection("Global state")]
    public class SavingTests : IDisposable
    {
        /// <summary>
        /// The field initialiser runs before the constructor body, so GameState.cosmosName is
        /// already set when the save path is built.
        /// </summary>
        private readonly Playing game = new Playing();
        private readonly string save;

        public SavingTests()
        {
            save = game.directory + "sav/" + GameState.cosmosName + ".cms";
        }

        public void Dispose()
        {
            game.Dispose();
        }

        [Fact]
        public void F5SavesThroughTheSavingScreenAndCarriesOnPlaying()
        {
            // The save is deleted first, so File.Exists can show only that this key wrote it.
            File.Delete(save);
            game.Press(Key.F5);
            // F5 switches to the saving screen at once; TickUntil then allows up to five seconds
            // for the return to the game.
            Assert.Equal(ProgramMode.SAVING, ProgramState.mode);
            Assert.True(game.TickUntil(() => ProgramState.mode == ProgramMode.GAME));
            Assert.True(File.Exists(save));
        }

        [Fact]
        public void TheAutosaveSavesEveryIntervalUnlessItIsOff()
        {
            File.Delete(save);
            ProgramState.autosaveInterval = 9999; // off
            // The last autosave is set ten minutes back, in milliseconds.
            ProgramState.lastAutosaveUpdate = ProgramUtil.GetMillis() - 600000;
            Task before = WriteUtil.saveThread;
            game.Tick();
            // The same task object means that no new save was started.
            Assert.Same(before, WriteUtil.saveThread);

            ProgramState.autosaveInterval = 600000; // ten minutes, which have passed
            game.Tick();
            // The autosave starts a save in the background without leaving the game.
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
            WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1));
            Assert.True(File.Exists(save));
        }

        [Fact]
        public void QSavesAndGoesToTheMenuAndPlayingAgainPutsTheShipBackWhereItWas()
        {
            Entity planet = game.LandOnAPlanet();
            // The position and the flipSide checked after the reload are whatever this arrow and
            // 'f' leave.
            game.Press(Key.RIGHT_ARROW);
            game.Press('f');
            int entity = GameState.inEntity;
            (int x, int z) = (GameState.bodyPosX, GameState.bodyPosZ);

            game.Press('q');
            Assert.Equal(ProgramMode.SAVING, ProgramState.mode);
            Assert.True(game.TickUntil(() => ProgramState.mode == ProgramMode.MENU));
            Assert.Equal(ProgramState.MENU_MODE_MENU_BAR, ProgramState.menuMode);

            // These fields are overwritten so that the checks after playing again can only pass if
            // the load restored them.
            GameState.inEntity = GameState.targetEntity = -1;
            GameState.bodyPosX = GameState.bodyPosZ = 0;
            GameState.flipSide = false;
            game.Press('p');
            game.Press('p');
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
            game.Tick();
            // Zoom 500 is the body view that LandOnAPlanet waits for, and system 0 is the home
            // system.
            Assert.Equal((500, 0, entity), (GameState.zoom, GameState.inSystem, GameState.inEntity));
            Assert.Equal((x, z, true), (GameState.bodyPosX, GameState.bodyPosZ, GameState.flipSide));
            Assert.Equal(planet.name, PlayerUtil.GetCurrentEntity().name);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheSaveFileKeepsTheCosmosAndTheShip(bool obfuscated)
        {
            ProgramState.obfuscatePlayerData = obfuscated;
            InventoryUtil.Give(TileType.ROCK, 1); // "98,1", which the save writes in short
            // One sign, log line, transmission and bounty each, so each part that Describe covers
            // holds something to keep.
            CosmosUtil.AddSign("Rock bottom", 0, 2, 10, 5);
            GameState.captainsLog[0] = "Day one in Scrap";
            TransmissionUtil.Send(5, 0, "Hello, there: a transmission");
            GameState.bounties.Add(3);
            game.TickFor(100);
            string before = Describe();

            // The save task runs synchronously, on this thread, so the file is complete before it
            // is read.
            Task saving = WriteUtil.GetNewSaveThread();
            saving.RunSynchronously();
            Assert.Equal(obfuscated, !File.ReadAllText(save).Contains("chits:"));
            Assert.True(ReadUtil.LoadCosmos(GameState.cosmosName));

            Assert.Equal(before, Describe());
        }

        private static string Describe()
        {
            // Builds one text from every part of the state that the save should keep, so that the
            // states before saving and after loading can be compared as two strings.
            StringBuilder description = new StringBuilder();
            foreach (System system in GameState.systems)
            {
                // This runs over every system before any is serialised, so both descriptions are
                // taken after the same removals.
                system?.CheckForEntityRemovals();
            }
            foreach (System system in GameState.systems)
            {
                description.Append(system?.Serialise());
            }
            for (int i = 0; i < GameState.signCount; i++)
            {
                description.AppendLine(GameState.signs[i].Serialise());
            }
            for (int i = 0; i < GameState.shipCount; i++)
            {
                description.AppendLine(GameState.ships[i].Serialise());
            }
            foreach (Transmission transmission in GameState.transmissions)
            {
                description.AppendLine(transmission.Serialise());
            }
            for (int i = 0; i < 30; i++)
            {
                // Each of the 30 inventory rows is written as its two columns joined by 'x'.
                description.Append(GameState.inventory[i, 0]).Append('x').Append(GameState.inventory[i, 1]).Append(',');
            }
            description.AppendLine(string.Join(",", Flatten(GameState.crew)) + ";" + string.Join(",", GameState.addons) + ";"
                + string.Join(",", GameState.shipComponents) + ";" + string.Join(",", GameState.collectibles) + ";"
                + string.Join(",", GameState.bounties) + ";" + string.Join("/", GameState.captainsLog));
            description.AppendLine(string.Join(" ", GameState.targetZoom, GameState.perspective, GameState.room, GameState.flipSide,
                GameState.cosmosPosX, GameState.cosmosPosZ, GameState.systemPosX, GameState.systemPosZ, GameState.bodyPosX,
                GameState.bodyPosZ, GameState.inSystem, GameState.inEntity, GameState.chits, GameState.bankChits,
                GameState.visitedSystems, GameState.petroop, GameState.maxPetroop, GameState.cosmosClock, GameState.headline,
                GameState.storyPoint, GameState.fine, GameState.doggos, GameState.hasWormholed, GameState.engineColour,
                GameState.lintorSystemIndex, GameState.beebopSystemIndex, GameState.grogothSystemIndex, (int)GameState.galaxyAngle));
            return description.ToString();
        }

        private static string Flatten<T>(T[,] array)
        {
            StringBuilder flat = new StringBuilder();
            // foreach walks the 2D array row by row, and each item is followed by a comma,
            // including the last.
            foreach (T item in array)
            {
                flat.Append(item).Append(',');
            }
            return flat.ToString();
        }
    }
}
