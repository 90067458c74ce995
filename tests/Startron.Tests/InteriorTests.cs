/*
 * Plays the ship and station interiors end to end. The GeneratedCosmos fixture creates and saves
 * one cosmos through MenuProcessor for the whole class. Each InteriorTests instance loads that
 * cosmos with 'p','p' into GAME mode before its test. Press feeds keys into Program.input and then
 * ticks Processor.ProcessFromUnity five times, 15 ms apart, so timed walks and transitions
 * advance; Wait ticks with no key. Tests assert on the GameState and ProgramState statics, so
 * Dispose resets mode, menus, screen size, languages and settings. FlyToShips and Dock set
 * position fields directly before pressing keys.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // One cosmos generated through the main menu ('g' twice) into a temporary directory, for all the interior tests
    public class GeneratedCosmos : IDisposable
    {
        /// <summary>
        /// Where the cosmos lies; every test reopens it through StartUp.In, and the fixture's
        /// Dispose deletes it recursively.
        /// </summary>
        public readonly string directory;

        public GeneratedCosmos()
        {
            directory = StartUp.InTemporaryDirectory("interior");
            Constant.BUILDING_IMAGES.Clear(); // filled by Resource.Load, which must find it empty
            Resource.Load(); // as the Renderer does at start-up; other tests leave textures of their own

            Input input = new Input();
            Sdars.input = input;
            MenuProcessor menuProcessor = new MenuProcessor(input, new Beeper());
            // Each 'g' is fed, processed once and cleared, so it is read only once.
            foreach (char key in "gg")
            {
                input.Feed(char.ToUpper(key), key);
                menuProcessor.Process();
                input.Clear();
            }
            // Generation and saving run as tasks. Waiting up to a minute for each makes sure the
            // files exist before any test loads them; if either task takes longer, Wait returns
            // false and the fixture fails.
            Assert.True(WriteUtil.generationThread.Wait(TimeSpan.FromMinutes(1)));
            Assert.True(WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1)));
        }

        public void Dispose()
        {
            // Reset to an empty path before the directory is removed.
            ProgramState.resourcePath = "";
            Directory.Delete(directory, true);
        }
    }

    // The jobs inside the ship and the stations, each played with keys fed into Program.input and processed by the
    // processing handler, on the generated cosmos loaded through the main menu ('p' twice) afresh for each test.
    [Collection("Global state")]
    public class InteriorTests : IClassFixture<GeneratedCosmos>, IDisposable
    {
        /// <summary>
        /// The handler that every Press, Wait and Type drives, built on the Program.input and
        /// Program.beeper the constructor creates.
        /// </summary>
        private readonly Processor processor;

        public InteriorTests(GeneratedCosmos cosmos)
        {
            // xUnit builds a new instance for each test, so every test loads the saved cosmos
            // again through 'p','p'.
            StartUp.In(cosmos.directory);
            ProgramState.warning = null;
            ProgramState.message = null;
            // A completed task, so any wait on saveThread returns at once.
            WriteUtil.saveThread = Task.CompletedTask;
            ProgramState.screenWidth = Graphics2D.CHARACTERS_WIDE; // as the front ends set it up at start-up
            ProgramState.screenHeight = Graphics2D.CHARACTERS_HIGH;
            // The midpoints and their halves follow from the size by integer division; for
            // example, a width of 81 would give 40 and 20.
            ProgramState.midScreenX = (short)(ProgramState.screenWidth / 2);
            ProgramState.midScreenY = (short)(ProgramState.screenHeight / 2);
            ProgramState.halfMidScreenX = (short)(ProgramState.midScreenX / 2);
            ProgramState.halfMidScreenY = (short)(ProgramState.midScreenY / 2);

            Program.input = new Input();
            Program.beeper = new Beeper();
            processor = new Processor(Program.input, Program.beeper);
            Press('p', 'p');
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
        }

        public void Dispose()
        {
            ProgramState.resourcePath = "";
            // The menu bar, with no typing, warning or message, so the next test's constructor
            // starts from the menu as this one did.
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.typing = false;
            ProgramState.warning = null;
            ProgramState.message = null;
            // The overview perspective and room 5, the values the tests start from.
            GameState.perspective = 0;
            GameState.room = 5;
            GameState.conversation = null;
            ProgramState.screenWidth = ProgramState.screenHeight = 0;
            ProgramState.midScreenX = ProgramState.midScreenY = ProgramState.halfMidScreenX = ProgramState.halfMidScreenY = 0;
            // The languages are cleared, the settings reset and en-gb switched to again, so Text
            // reads the same strings in every test.
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            InitialisationUtil.ResetSettings();
            InitialisationUtil.SwitchLanguage("en-gb");
        }

        // Each key as the front ends feed it (letters by their upper-case code) at a player's pace: the key's
        // processing tick, then the ticks of the next few tenths of a second (the walk's timers run every 50 ms)
        private void Press(params char[] keys)
        {
            foreach (char key in keys)
            {
                switch (key)
                {
                    // Arrows and Escape go by their Key code with '☺' as the character, while
                    // Enter, Backspace, plus and minus keep their own characters.
                    case '↑': Program.input.Feed((int)Key.UP_ARROW, '☺'); break;
                    case '↓': Program.input.Feed((int)Key.DOWN_ARROW, '☺'); break;
                    case '←': Program.input.Feed((int)Key.LEFT_ARROW, '☺'); break;
                    case '→': Program.input.Feed((int)Key.RIGHT_ARROW, '☺'); break;
                    case '\r': Program.input.Feed((int)Key.ENTER, '\r'); break;
                    case '\u001b': Program.input.Feed((int)Key.ESCAPE, '☺'); break;
                    case '\b': Program.input.Feed((int)Key.BACKSPACE, '\b'); break;
                    case '+': Program.input.Feed((int)Key.PLUS, '+'); break;
                    case '-': Program.input.Feed((int)Key.MINUS, '-'); break;
                    // Letters by their upper-case code; digits and the space have no upper case
                    // and pass unchanged.
                    default: Program.input.Feed(char.ToUpper(key), key); break;
                }
                // Five ticks, each followed by 15 ms of sleep, so every key takes at least 75 ms
                // of clock time.
                for (int tick = 0; tick < 5; tick++)
                {
                    processor.ProcessFromUnity();
                    Thread.Sleep(15); // the console's processing loop ticks every 15 ms
                }
            }
        }

        // No key for a while
        private void Wait(int millis)
        {
            // With millis of 0 or less, no tick runs.
            long end = ProgramUtil.GetMillis() + millis;
            while (ProgramUtil.GetMillis() < end)
            {
                processor.ProcessFromUnity();
                Thread.Sleep(15);
            }
        }

        // Keys held with Ctrl (Unity's TerminalHandler sets input.ctrl before feeding them)
        private void PressWithCtrl(char key)
        {
            // Set before Press, so the key's ticks see Ctrl held.
            Program.input.ctrl = true;
            Press(key);
        }

        private void Type(string text)
        {
            foreach (char character in text)
            {
                // Unlike Press, all characters are queued first and then processed in a single
                // tick, so the text arrives at once while ProgramState.typing is on.
                Program.input.Feed(char.ToUpper(character), character);
            }
            processor.ProcessFromUnity();
        }

        // A frame as GameRenderer draws it
        private static ColouredChar[,] Drawn(GameRenderer renderer)
        {
            // The buffer is cleared first, so cells the renderer leaves untouched are the same in
            // every frame compared.
            Graphics2D.ClearScreenBuffer();
            renderer.Draw();
            return (ColouredChar[,])Graphics2D.screen.Clone();
        }

        // Whether the colour is the clear one darkened by one step or more
        private static bool IsDarkerThan(short colour, short clear)
        {
            // Walks the darkening chain, stopping when Darken returns its input. If Darken maps A
            // to B, B to C and C to C, then IsDarkerThan(C, A) checks B, then finds C and returns
            // true. IsDarkerThan(A, A) returns false, because the chain starts one step darker.
            for (short darker = Colour.Darken(clear); darker != clear; clear = darker, darker = Colour.Darken(darker))
            {
                if (darker == colour)
                {
                    return true;
                }
            }
            return false;
        }

        private static string Text(string key)
        {
            // Read from the current language, which Dispose sets back to en-gb.
            return ProgramState.language.GetText(key);
        }

        // Flies the ship (as a set-up) to the body view of the first entity of a system where other ships are
        private Ship FlyToShips()
        {
            // System 0 is skipped. The first ship found at a system's cosmos coordinates whose
            // faction is neither Ninian nor 5 is chosen, together with that system.
            for (int index = 1; index < GameState.systemCount; index++)
            {
                System system = GameState.systems[index];
                if (system == null || system.entities.Length == 0 || system.entities[0] == null)
                {
                    continue;
                }
                foreach (Ship ship in GameState.ships)
                {
                    if (ship != null && ship.faction != Constant.FACTION_NINIAN && ship.faction != 5 && ship.cosmosX == system.x && ship.cosmosZ == system.z)
                    {
                        // Puts the player over entity 0 of that system and moves the cosmos
                        // position onto it; the bridge test then expects the ship in
                        // transientSystemShips.
                        GameState.inSystem = index;
                        GameState.inEntity = GameState.targetEntity = 0;
                        GameState.cosmosPosX = system.x;
                        GameState.cosmosPosZ = system.z;
                        return ship;
                    }
                }
            }
            // Assert.Fail throws, so the return after it is never reached.
            Assert.Fail("no system with ships");
            return null;
        }

        // Flies the ship (as a set-up) above the docking port of a station and docks ('i'): the station's corridor
        private void Dock(int systemIndex, int entityIndex)
        {
            System system = GameState.systems[systemIndex];
            Entity station = system.entities[entityIndex];
            GameState.inSystem = systemIndex;
            GameState.inEntity = GameState.targetEntity = entityIndex;
            GameState.cosmosPosX = system.x;
            GameState.cosmosPosZ = system.z;
            // Scans the whole editable map; if several tiles are DOCK, the last one in x-then-z
            // order sets the position.
            for (int x = 0; x < station.GetWidth(); x++)
            {
                for (int z = 0; z < station.GetEditableDepth(); z++)
                {
                    if (station.GetGround(x, z) == TileType.DOCK)
                    {
                        GameState.bodyPosX = x - 16; // the ship lies at (16, 8) from the view's corner on a station
                        GameState.bodyPosZ = z - 8;
                    }
                }
            }
            // 'i' docks from the body view; the corridor is room 5 in perspective 1, and the
            // station must allow docking.
            Press('i');
            Assert.Equal(1, GameState.perspective);
            Assert.Equal(5, GameState.room);
            Assert.True(EntityUtil.CanDockAt(station));
        }

        private void DockAtSpaceDock()
        {
            Dock(0, 1); // Space Dock 1, beside the home planet
        }

        [Fact]
        public void TheOverviewLeadsIntoTheShipAndEveryRoomIsWalkedToAndLeft()
        {
            // The constructor leaves the overview, perspective 0.
            Assert.Equal(0, GameState.perspective);
            Press('b'); // with the transition cinematics "zoom", the default, straight into the room
            Assert.Equal(1, GameState.perspective);
            Assert.Equal(13, GameState.room);

            Press('l');
            Assert.Equal(5, GameState.room);
            Press('↓'); // a step back from the bridge's screen, and forward onto it again
            Assert.Equal(3, GameState.player3dX);
            // Wait lets each step finish before the next key. Stepping forward reaches x 2 while
            // still in the corridor, and after another 600 ms the room turns to 13.
            Wait(600);
            Press('↑');
            Assert.Equal(2, GameState.player3dX);
            Assert.Equal(5, GameState.room);
            Wait(600);
            Assert.Equal(13, GameState.room);
            // 'l' leaves the bridge again, and the left arrow turns the player to direction 5.
            Press('l', '←');
            Assert.Equal(5, GameState.player3dDirection);
            // Every room's key from the corridor, with 'l' back to the corridor in the
            // first-person perspective after each.
            foreach ((char key, byte room) in new (char, byte)[] { ('m', 17), ('c', 14), ('e', 15), ('u', 16), ('o', 0), ('b', 13) })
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
                // 'b' then 'l' returns to the corridor, so the next pass leaves from it again.
                Press('b');
                Press('l');
            }
        }

        [Fact]
        public void WithTheDoorsTheTransitionClosesThemOverTheOverviewAndOpensThemInTheRoom()
        {
            ProgramState.transitionCinematicsMode = 1; // "doors"
            Press('b');
            // Just after 'b', a door is closing and the view is still the overview.
            Assert.True(ProgramState.transitionDoor > 0);
            Assert.Equal(0, GameState.perspective);

            // 1.5 s lets the doors close and open again; afterwards the stage and the door are
            // both 0 and the bridge is entered.
            Wait(1500);
            Assert.Equal((0, 0), (ProgramState.transitionStage, ProgramState.transitionDoor));
            Assert.Equal((1, 13), (GameState.perspective, GameState.room));
        }

        [Fact]
        public void TheRenderModeAndTheFogChangeWhatTheWalkDraws()
        {
            DockAtSpaceDock();
            for (int turn = 0; turn < 4; turn++) // to look down the station's corridor
            {
                Press('→');
                Wait(400);
            }
            GameRenderer renderer = new GameRenderer();
            ColouredChar[,] normal = Drawn(renderer); // normal, with fog: the default options
            Assert.Equal(normal, Drawn(renderer)); // the same frame each time it is drawn

            ProgramState.fogOn3d = false;
            ColouredChar[,] clear = Drawn(renderer);
            // Cast flattens both frames in the same row-major order, so cells are paired by
            // position and only the pairs that differ are kept. Fog must change some cells, and
            // every changed foreground must be a darker step of the unfogged colour.
            var fogged = normal.Cast<ColouredChar>().Zip(clear.Cast<ColouredChar>()).Where(cells => !cells.First.Equals(cells.Second)).ToList();
            Assert.NotEmpty(fogged);
            Assert.All(fogged, cells => Assert.True(IsDarkerThan(cells.First.FrontColour, cells.Second.FrontColour))); // the distance darkened
            // Fog is turned back on, so the render-mode checks below compare against the fogged
            // normal frame.
            ProgramState.fogOn3d = true;

            ProgramState.renderMode3d = Constant3d.RENDER_MODE_3D_CHUNKY;
            Assert.NotEqual(normal, Drawn(renderer));
            ProgramState.renderMode3d = Constant3d.RENDER_MODE_3D_ANTI_ALIASED;
            // The normal frame holds no '▒', while the anti-aliased one holds at least one.
            Assert.DoesNotContain(normal.Cast<ColouredChar>(), cell => cell.Character == '▒');
            Assert.Contains(Drawn(renderer).Cast<ColouredChar>(), cell => cell.Character == '▒'); // two colours in a cell
        }

        [Fact]
        public void TheBridgeSwitchesTabsActsAndCountsDownToSelfDestructUntilAborted()
        {
            Press('b'); // above Cattus Prime, a planet
            Assert.Equal(0, GameState.bridgeInterface);
            // 't' cycles the bridge interface through three values: three presses come back to 0.
            Press('t', 't', 't');
            Assert.Equal(0, GameState.bridgeInterface);
            Press('t');
            Assert.Equal(1, GameState.bridgeInterface);

            Press('n');
            Assert.Equal(Text("scanPlanet"), GameState.leftBridgeChat);
            Press('j');
            Assert.Equal(Text("jamLargeObject"), GameState.leftBridgeChat);
            Press('f');
            Assert.Equal(Text("futonsFired"), GameState.rightBridgeChat);
            Press('h', 'k', 'e');
            Assert.True(GameState.shields);
            Assert.True(GameState.parkingOrbit);
            Assert.False(GameState.dampeners);
            Press('d');
            Assert.True(GameState.destructionSystemOn);
            // While the destruct system is on, 'v' stays on the bridge and sets a message.
            Press('v');
            Assert.Equal(1, GameState.perspective);
            Assert.Equal(Text("cannotLeaveDestructOn"), ProgramState.message);
            // 'd','e','a' leaves the countdown at 0; only the 'd' after them starts it.
            Press('d', 'e', 'a');
            Assert.Equal(0, GameState.destructionCountdown);
            Press('d');
            // The range allows one step of countdown between the press and the check.
            Assert.InRange(GameState.destructionCountdown, 29, 30);
            Press('o');
            Assert.False(GameState.destructionSystemOn);
            Assert.Equal(0, GameState.destructionCountdown);

            GameState.bodyAvailable = true; // the ship is close to the planet, as the system view finds
            Press('s');
            Assert.Equal(Text("evadeLargeObject"), GameState.rightBridgeChat);
            Press('p'); // the commander, ensign and engineer cannot ram
            Assert.Equal(Text("warnNoQualification"), ProgramState.warning);
            Press('v');
            Assert.Equal(0, GameState.perspective);
        }

        [Fact]
        public void OnTheBridgeAShipIsHailedBoughtAndGivenOrders()
        {
            GameState.cosmosClock = 10; // ten seconds into the game the first transmission comes
            Ship ship = FlyToShips();
            Press('b', 't', 't');
            Assert.Equal(2, GameState.bridgeInterface);
            Assert.NotNull(TransmissionUtil.GetCurrent());
            // The selection starts at 0; one down arrow per index reaches the chosen ship.
            int shipIndex = GameState.transientSystemShips.IndexOf(ship);
            for (int i = 0; i < shipIndex; i++)
            {
                Press('↓');
            }
            Assert.Equal(shipIndex, GameState.selectedShip);

            Press('h');
            Assert.Equal(Text("hailedTransmission"), GameState.leftBridgeChat);
            Assert.Contains(ship.name, TransmissionUtil.GetCurrent().text);

            // With too few chits, 'u' warns and the ship keeps its faction.
            Press('u');
            Assert.Equal(Text("noFunds"), ProgramState.warning);
            Assert.NotEqual(Constant.FACTION_NINIAN, ship.faction);
            // 40000 chits are enough. The chits left afterwards show the price was 30000, 25000 or
            // 20000.
            GameState.chits = 40000;
            Press('u');
            Assert.Equal(Constant.FACTION_NINIAN, ship.faction);
            Assert.Contains(GameState.chits, new int[] { 10000, 15000, 20000 });

            while (ship.orders.Count > 0) // the orders it had as somebody else's ship
            {
                Press('d');
            }
            // 'n','c','n' leaves two orders with the second selected. The first holds the system,
            // entity 0, the player's tile and a final 1; the second ends in 0.
            Press('n', 'c', 'n');
            Assert.Equal(2, ship.orders.Count);
            Assert.Equal(1, GameState.selectedOrder);
            Assert.Equal(new int[] { GameState.inSystem, 0, GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 1 }, ship.orders[0]);
            Assert.Equal(0, ship.orders[1][4]);
            PressWithCtrl('↑');
            Assert.Equal(0, GameState.selectedOrder);
            Press('d');
            Assert.Single(ship.orders);
            Assert.Equal(0, ship.orders[0][4]);
            Press('m', 'a');
            Assert.False(ship.warnings);
            Assert.False(ship.active);
        }

        [Fact]
        public void CargoIsSelectedInspectedMovedJettisonedAndAnAddonFittedBesideAShipFactory()
        {
            // 'c' from the overview enters the cargo room, 14, with bay 0 chosen.
            Press('c');
            Assert.Equal(14, GameState.room);
            Assert.Equal(0, GameState.cargoChoice);
            // Right, down, left and up come back to bay 0, and up from bay 0 gives 25.
            Press('→', '↓', '←', '↑');
            Assert.Equal(0, GameState.cargoChoice);
            Press('↑');
            Assert.Equal(25, GameState.cargoChoice);
            Press('↓', 'i');
            // inventory[bay, 0] holds a bay's tile and inventory[bay, 1] its amount, as the
            // jettison checks below use.
            short first = GameState.inventory[0, 0], second = GameState.inventory[1, 0];
            Assert.Equal(first, GameState.showInfoForTile);
            Press('k');
            Assert.Equal(first, GameState.trackCargo);

            Press('m', '→', 'p'); // pick up the first bay's cargo and put it down in the second
            Assert.Equal(-1, GameState.pickedUpCargo);
            Assert.Equal(second, GameState.inventory[0, 0]);
            Assert.Equal(first, GameState.inventory[1, 0]);

            Assert.Equal(TileType.WORKER, first);
            Press('j'); // workers are only let off at a station
            Assert.Equal(Text("jettisonLifeForms"), ProgramState.warning);
            Assert.Equal(TileType.WORKER, GameState.inventory[1, 0]);
            // Back to bay 0, which now holds the former second bay's cargo. One 'j' drops one
            // unit, and Ctrl+'j' empties the bay.
            Press('←');
            short amount = GameState.inventory[0, 1];
            Press('j');
            Assert.Equal(amount - 1, GameState.inventory[0, 1]);
            PressWithCtrl('j');
            Assert.Equal(0, GameState.inventory[0, 0]);

            // the pink thruster trails bought at a station are fitted beside a ship factory built on the planet below
            InventoryUtil.Give(TileType.PINK_THRUSTER_TRAILS);
            Assert.Equal(TileType.PINK_THRUSTER_TRAILS, GameState.inventory[0, 0]);
            // With no ship factory beside the player, nothing is fitted and the bay keeps the
            // trails.
            Press('f');
            Assert.Equal(TileType.PINK_THRUSTER_TRAILS, GameState.inventory[0, 0]);
            // A factory in the air layer at x + 1 of the player's tile; 'f' then fits the trails,
            // sets the engine colour and empties the bay.
            PlayerUtil.GetCurrentEntity().SetAir(GameState.transientPlayerTileX + 1, GameState.transientPlayerTileZ, TileType.SHIP_FACTORY);
            Press('f');
            Assert.Equal(Colour.PINK, GameState.engineColour);
            Assert.Equal(0, GameState.inventory[0, 0]);
        }

        [Fact]
        public void EngineeringRepairsUpgradesTogglesConversionAndShowsAndRemovesAnAddon()
        {
            GameState.addons[0] = TileType.EXTERIOR_MANIPULATOR; // fitted earlier
            GameState.shipComponents[Constant.COMPONENT_SYSTEM_DRIVE] = true; // worn
            Press('e');
            Assert.Equal(15, GameState.room);
            int conductors = InventoryUtil.GetAmount(135);
            Press('↓', 'p'); // a conductor and two platings
            Assert.False(GameState.shipComponents[Constant.COMPONENT_SYSTEM_DRIVE]);
            Assert.Equal(conductors - 1, InventoryUtil.GetAmount(135));
            Assert.Equal(0, InventoryUtil.GetAmount(134));

            // The cosmos drive is marked worn with nothing left to repair it, so up then space
            // leaves it worn and warns.
            GameState.shipComponents[Constant.COMPONENT_COSMOS_DRIVE] = true;
            Press('↑', ' ');
            Assert.True(GameState.shipComponents[Constant.COMPONENT_COSMOS_DRIVE]);
            Assert.Equal(Text("warnRepairInsufficient"), ProgramState.warning);

            int maxPetroop = GameState.maxPetroop;
            // A first 'g' without plating leaves the storage as it was. Once
            // NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE hard platings are given, 'g' raises it by one
            // and none of them are left.
            Press('g');
            Assert.Equal(maxPetroop, GameState.maxPetroop);
            InventoryUtil.Give(TileType.HARD_PLATING, Constant.NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE);
            Press('g');
            Assert.Equal(maxPetroop + 1, GameState.maxPetroop);
            Assert.Equal(0, InventoryUtil.GetAmount(TileType.HARD_PLATING));

            // Conversion is on in the generated cosmos, and 'f' turns it off.
            Assert.True(GameState.convertFuelToPetroop);
            Press('f');
            Assert.False(GameState.convertFuelToPetroop);

            // Five downs reach the section EMPTY_SECTION_SHIP_COMPONENTS, where the fitted addon
            // is shown.
            Press('↓', '↓', '↓', '↓', '↓', 'i');
            Assert.Equal(Constant.EMPTY_SECTION_SHIP_COMPONENTS, GameState.componentChoice);
            Assert.Equal(TileType.EXTERIOR_MANIPULATOR, GameState.showInfoForTile);
            Press('m'); // only at a ship factory
            Assert.Equal(TileType.EXTERIOR_MANIPULATOR, GameState.addons[0]);
            // This time the factory is put at z - 1 of the player's tile.
            PlayerUtil.GetCurrentEntity().SetAir(GameState.transientPlayerTileX, GameState.transientPlayerTileZ - 1, TileType.SHIP_FACTORY);
            Press('m');
            Assert.Equal(0, GameState.addons[0]);
        }

        [Fact]
        public void TheQuartersShowACrewMembersDutiesAndDismissAnyoneButTheCommander()
        {
            // From the bridge, 'l' to the corridor, then the quarters' key twice.
            Press('b', 'l', 'u', 'u');
            Assert.Equal(16, GameState.room);
            Press('i'); // the commander's seat
            Assert.Equal(1, GameState.showInfoForCrew);
            // 'm' on the commander leaves the surname value 1 in place, because the commander is
            // never dismissed.
            Press('m');
            Assert.Equal(1, GameState.crew[0, Constant.CREW_SURNAME]);
            Press('→', 'i');
            Assert.Equal(5, GameState.showInfoForCrew); // the ensign
            // For the ensign, 'm' dismisses: the seat's species becomes 0 and the info closes to
            // -1.
            Press('m');
            Assert.Equal(0, GameState.crew[1, Constant.CREW_SPECIES]);
            Assert.Equal(-1, GameState.showInfoForCrew);
            Press('↑', 'i'); // an empty seat
            Assert.Equal(3, GameState.selectedCrewMember);
            Assert.Equal(-1, GameState.showInfoForCrew);
            // 'u', the quarters' own letter, goes back to the overview.
            Press('u');
            Assert.Equal(0, GameState.perspective);
        }

        [Fact]
        public void TheReadyRoomShelfShowsTheCollectiblesFound()
        {
            // Adds collectible 9 to those found, so the shelf can show it.
            AttributeUtil.Add(GameState.collectibles, (byte)(TileType.COLLECTIBLE + 9));
            Press('b', 'l', 'm', 'm');
            Assert.Equal(17, GameState.room);
            Press('i');
            Assert.Equal(-1, GameState.showInfoForTile);
            Press('←', '↑');
            Assert.Equal(15, GameState.lookingAtCollectible);
            Press('→', '→');
            Assert.Equal(9, GameState.lookingAtCollectible);
            // With a found collectible in view, 'i' shows its tile, COLLECTIBLE + 9.
            Press('i');
            Assert.Equal(TileType.COLLECTIBLE + 9, GameState.showInfoForTile);
            // 'm', the ready room's own letter, returns to the overview.
            Press('m');
            Assert.Equal(0, GameState.perspective);
        }

        [Fact]
        public void TheDatabaseIsBrowsedFollowedByItsLinksAndSearched()
        {
            Press('b', 'l', 'o', 'o');
            Assert.Equal(0, GameState.room);
            GameState.databaseIntroSequence = 220; // its intro has played
            DatabasePage root = Resource.database;
            Assert.Same(root, GameState.currentDatabasePage);
            // navigation is the index of the highlighted child page, as pages[navigation] below
            // shows.
            Press('↓');
            Assert.Equal(1, root.navigation);
            Press('↑', '→', '→'); // open the list, then the first page, the cosmos
            Assert.Equal("Cosmos", GameState.currentDatabasePage.key);
            Assert.Equal("Pirates", GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].key);
            Press('→'); // a short page without pages below: its text, with its links
            Assert.True(GameState.databaseCursoring);
            Press('1'); // "Pirates roam the cosmos..."
            // Following the link ends cursoring and returns to the opened root, with Cosmos
            // highlighted.
            Assert.False(GameState.databaseCursoring);
            Assert.Same(root, GameState.currentDatabasePage);
            Assert.Equal("Cosmos", root.pages[root.navigation].key);
            Assert.True(root.open);

            // 'h' starts a search. Type queues the text and Enter runs it, landing on the Life
            // page with Beeboops highlighted.
            Press('h');
            Assert.True(ProgramState.typing);
            Type("beeboo");
            Press('\r');
            Assert.False(ProgramState.typing);
            Assert.Equal("Life", GameState.currentDatabasePage.key);
            Assert.Equal("Beeboops", GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].key);
            // Left returns to Cosmos, the page open before the search.
            Press('←');
            Assert.Equal("Cosmos", GameState.currentDatabasePage.key);

            // Leaving the database room puts the root back as the current page.
            Press('l');
            Assert.Equal(5, GameState.room);
            Assert.Same(root, GameState.currentDatabasePage);
        }

        [Fact]
        public void AtTheBarDrinksAreTradedPatronsTalkJoinTheCrewAndGiveWork()
        {
            // After docking, the space key twice enters the bar, room 1, with its menu.
            DockAtSpaceDock();
            Press(' ', ' ');
            Assert.Equal(1, GameState.room);
            Assert.Same(Constant.BAR_MENU, GameState.currentMenu);

            // A juice costs 15, and backspace sells it back for 10, so the chits end 10 lower and
            // the juice count is as before.
            int chits = GameState.chits;
            int juice = InventoryUtil.GetAmount(128);
            Press(' '); // a juice
            Assert.Equal(chits - 15, GameState.chits);
            Assert.Equal(juice + 1, InventoryUtil.GetAmount(128));
            Press('\b');
            Assert.Equal(chits - 10, GameState.chits);
            Assert.Equal(juice, InventoryUtil.GetAmount(128));
            Press('↓', '↓'); // oracot fruit
            int oracots = InventoryUtil.GetAmount(18);
            // Ctrl+space buys as many oracot fruit as the chits allow at 12 each. For example, if
            // chits - 10 is 1000, 83 are bought and 4 chits remain, below 12.
            PressWithCtrl(' ');
            Assert.True(GameState.chits < 12);
            Assert.Equal(oracots + (chits - 10) / 12, InventoryUtil.GetAmount(18));

            Press('t');
            Assert.NotNull(GameState.conversation);
            // Talks up to 200 times until a patron can be recruited.
            for (int talk = 0; talk < 200 && !GameState.conversationCanBeRecruited; talk++)
            {
                Press('t');
            }
            Assert.True(GameState.conversationCanBeRecruited);
            oracots = InventoryUtil.GetAmount(18);
            // Kept to check the new crew member in seat 3, paid for with RECRUIT_ORACOTS[position]
            // oracot fruit.
            byte species = GameState.conversationRecruitSpecies, position = GameState.conversationRecruitPosition;
            Press('e');
            Assert.Null(GameState.conversation);
            Assert.Equal(oracots - Constant.RECRUIT_ORACOTS[position], InventoryUtil.GetAmount(18));
            Assert.Equal(species, GameState.crew[3, Constant.CREW_SPECIES]);
            Assert.Equal(position, GameState.crew[3, Constant.CREW_SURNAME]);

            Press('o'); // work
            int job = GameState.jobIndex;
            WorkOrder work = Constant.WORK_TYPES[job];
            Assert.NotNull(GameState.conversation);
            // Handing in without the resource warns. Once the quantity is given, 'h' pays the
            // reward, takes all of the resource and ends the conversation.
            Press('h');
            Assert.Equal(Text("cannotHandIn"), ProgramState.warning);
            InventoryUtil.Give(work.Resource, work.Quantity); // gathered elsewhere
            chits = GameState.chits;
            Press('h');
            Assert.Equal(chits + work.Reward, GameState.chits);
            Assert.Equal(0, InventoryUtil.GetAmount(work.Resource));
            Assert.Null(GameState.conversation);
            Press('o');
            Assert.Equal((job + 1) % Constant.WORK_TYPES.Length, GameState.jobIndex); // the station wants the next work

            // The first 'l' only ends the conversation; the second leaves the bar for the
            // corridor.
            Press('l');
            Assert.Null(GameState.conversation);
            Assert.Equal(1, GameState.room);
            Press('l');
            Assert.Equal(5, GameState.room);
            Press('l', 'l'); // to the airlock
            Assert.Equal(1, GameState.perspective);
            Press('l'); // and out
            Assert.Equal(0, GameState.perspective);
        }

        [Fact]
        public void TheShopsBuyAndSellOneOrAllAndThePirateShopGivesItsCollectible()
        {
            DockAtSpaceDock();
            // The scrap shop is room 6 with SCRAP_MENU, and up from the first choice gives the
            // last, a station kit.
            Press('y', 'y');
            Assert.Equal(6, GameState.room);
            Assert.Same(Constant.SCRAP_MENU, GameState.currentMenu);
            Press('↑'); // a station kit
            Assert.Equal(Constant.SCRAP_MENU.Length - 1, GameState.menuChoice);
            int chits = GameState.chits;
            // Space buys the selected item; without enough chits it warns and nothing is spent.
            Press(' ');
            Assert.Equal(Text("noFunds"), ProgramState.warning);
            Press('↑', ' '); // pollution canisters are only bought
            Assert.Equal(Text("shopWontSell"), ProgramState.warning);
            Assert.Equal(chits, GameState.chits);
            Press('l');
            Assert.Equal(5, GameState.room);

            Press('p', 'p'); // the parts shop: this station has no addons shop
            Assert.Equal(3, GameState.room);
            Press('↑', '↑'); // soft plating
            Assert.Equal(141, GameState.currentMenu[GameState.menuChoice].ItemId);
            int softPlating = InventoryUtil.GetAmount(141);
            // Ctrl+backspace sells all soft plating at 25 each; for example, 3 platings add 75
            // chits.
            PressWithCtrl('\b');
            Assert.Equal(chits + softPlating * 25, GameState.chits);
            Assert.Equal(0, InventoryUtil.GetAmount(141));
            // Space buys a glass at 40, '+' another at 40, and '-' sells one back at 15: 65 chits
            // spent, one glass held.
            Press('↑', ' ', '+', '-'); // glass
            Assert.Equal(chits + softPlating * 25 - 40 - 40 + 15, GameState.chits);
            Assert.Equal(1, InventoryUtil.GetAmount(139));
            Press('i');
            Assert.Equal(139, GameState.showInfoForTile);
            Press('l', 'l', 'l', 'l'); // out of the shop, to the airlock and out
            Assert.Equal(0, GameState.perspective);

            // The first system with a pirate port, and that port's entity index, for Dock.
            int piratePort = Array.FindIndex(GameState.systems, system => system != null && Array.Exists(system.entities, entity => EntityUtil.IsPiratePort(system, entity)));
            Assert.True(piratePort > -1);
            Dock(piratePort, Array.FindIndex(GameState.systems[piratePort].entities, entity => EntityUtil.IsPiratePort(GameState.systems[piratePort], entity)));
            // The collectible is not found yet; entering the pirate shop with 't' twice adds it.
            Assert.False(AttributeUtil.Contains(GameState.collectibles, 253));
            Press('t', 't');
            Assert.Equal(8, GameState.room);
            Assert.True(AttributeUtil.Contains(GameState.collectibles, 253));
            Assert.Same(Constant.PIRATE_MENU, GameState.currentMenu);
            Press('↓', '↓', '↓', '↓', '↓', ' '); // fuel
            // Buying at a pirate port sets a headline naming the port.
            Assert.Equal(Text("eventPirate") + PlayerUtil.GetCurrentEntity().name, GameState.headline);
        }

        [Fact]
        public void TheBankTakesAndGivesChitsAndAFineIsPaidFromBothBeforeUndockingOrTheShipIsSentAway()
        {
            DockAtSpaceDock();
            // 'k' twice enters the bank, room 10.
            Press('k', 'k');
            Assert.Equal(10, GameState.room);
            // Four downs give a transaction size of 1, and three ups give 1000, ten times per
            // step. The right arrow then moves 1000 from chits to the bank: 5000 and 0 become 4000
            // and 1000.
            Press('↓', '↓', '↓', '↓');
            Assert.Equal(1, GameState.bankTransactionSize);
            Press('↑', '↑', '↑', '→');
            Assert.Equal(1000, GameState.bankTransactionSize);
            Assert.Equal(4000, GameState.chits);
            Assert.Equal(1000, GameState.bankChits);
            // Two more ups stop at 10000. Depositing moves all 4000 chits, so the bank holds 5000;
            // at size 1000, three lefts withdraw 3000.
            Press('↑', '↑', '→'); // more than there is: all of it
            Assert.Equal(10000, GameState.bankTransactionSize);
            Assert.Equal(0, GameState.chits);
            Assert.Equal(5000, GameState.bankChits);
            Press('↓', '←', '←', '←');
            Assert.Equal(3000, GameState.chits);
            Assert.Equal(2000, GameState.bankChits);
            // Escape leaves the bank for the corridor.
            Press('\u001b');
            Assert.Equal(5, GameState.room);

            GameState.fine = 8000; // for zapping a drengelus
            Press('l', 'l'); // undocking leads to the administration first
            Assert.Equal(12, GameState.room);
            // 'p' pays from chits and bank together: 3000 + 2000 = 5000 off 8000 leaves a fine of
            // 3000.
            Press('p');
            Assert.Equal(5, GameState.room);
            Assert.Equal(0, GameState.chits);
            Assert.Equal(0, GameState.bankChits);
            Assert.Equal(3000, GameState.fine);
            Press('i', 'p'); // back in from its door, with nothing left to pay with
            // Undocking with the fine unpaid sends the ship back to the overview with a
            // transmission, and the fine stays.
            Assert.Equal(0, GameState.perspective);
            Assert.Equal(Text("fineNotPaid"), TransmissionUtil.GetCurrent().text);
            Assert.Equal(3000, GameState.fine);
        }

        [Fact]
        public void ABountyIsMarkedItsPirateHailedForAnApologyAndTheApologyHandedIn()
        {
            if (GameState.bounties.Count == 0) // a bounty is posted on a pirate every minute
            {
                // Without a posted bounty, the first ship of faction 5 gets one.
                GameState.bounties.Add(Array.FindIndex(GameState.ships, ship => ship != null && ship.faction == 5));
            }
            Ship pirate = GameState.ships[GameState.bounties[0]];
            pirate.currentAction = Constant.ACTION_ORBIT; // where it lies, about a body
            pirate.active = false;
            DockAtSpaceDock();
            // 'i' twice enters the administration, room 12, where the pirate must be the selected
            // bounty ship.
            Press('i', 'i');
            Assert.Equal(12, GameState.room);
            Assert.Same(pirate, GameState.transientBountyShips[GameState.selectedShip]);
            // 'm' marks the pirate, and a transmission names it.
            Press('m');
            Assert.True(pirate.markedForBounty);
            Assert.Contains(pirate.name, TransmissionUtil.GetCurrent().text);
            Press('l', 'l', 'l', 'l');
            Assert.Equal(0, GameState.perspective);

            int systemIndex = CosmosUtil.FindSystemIndex(pirate.cosmosX, pirate.cosmosZ); // fly to it
            GameState.inSystem = systemIndex;
            GameState.inEntity = Array.FindIndex(GameState.systems[systemIndex].entities, entity => entity != null && entity.GetMap() != null); // a body to be over
            GameState.cosmosPosX = pirate.cosmosX;
            GameState.cosmosPosZ = pirate.cosmosZ;
            // On the bridge, interface 2 lists the system's ships, and down arrows move the
            // selection to the pirate.
            Press('b', 't', 't');
            while (GameState.transientSystemShips[GameState.selectedShip] != pirate)
            {
                Press('↓');
            }
            // Hailing the marked pirate gives one of item 236, removes its bounty and changes its
            // faction from 5.
            Press('h');
            Assert.Equal(1, InventoryUtil.GetAmount(236));
            Assert.DoesNotContain(pirate.transientIndex, GameState.bounties);
            Assert.NotEqual(5, pirate.faction);
            Press('b');

            DockAtSpaceDock();
            int chits = GameState.chits;
            // Back in the administration, 'h' hands item 236 in for 5000 chits.
            Press('i', 'i', 'h');
            Assert.Equal(chits + 5000, GameState.chits);
            Assert.Equal(0, InventoryUtil.GetAmount(236));
        }
    }
}
