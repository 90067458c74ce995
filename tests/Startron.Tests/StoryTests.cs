/*
 * Plays a freshly generated game from the start through the log, transmissions, story and clock
 * events, driving it with keys and ticks and reading the results from the static GameState and
 * ProgramState. Several tests jump the cosmos clock or the story point forward by setting them
 * directly, then tick until the event they wait for happens, with an upper bound on the number of
 * ticks. A new Playing is built for each test and disposed after it.
 */
using System;
using Xunit;

namespace Game.Tests
{
    // What happens while playing: the captain's log and the commands typed into it, the transmissions,
    // the story's transmissions (StoryProcessor) and the events of the cosmos clock (EventsProcessor), which ticks once
    // a second, on a generated cosmos played from the start.
    [Collection("Global state")]
    public class StoryTests : IDisposable
    {
        private readonly Playing game = new Playing();

        public void Dispose()
        {
            game.Dispose();
        }

        [Fact]
        public void TheCaptainsLogIsWrittenLineByLineAndKeptWhenClosedAndOpenedAgain()
        {
            // The backquote opens and closes the log; while open, keys are typed into the current
            // line held in typedString.
            game.Press('`');
            Assert.True(GameState.captainsLogOpen);
            game.Type("Landed");
            // Down and Enter both move on to the next line, so the second line is entered with
            // Down and the third is reached with Enter.
            game.Press(Key.DOWN_ARROW);
            game.Type("Found rock");
            game.Press(Key.ENTER); // the third line
            // Up goes back to the second line and loads its text for editing, so the typing that
            // follows is appended to it.
            game.Press(Key.UP_ARROW);
            Assert.Equal("Found rock", ProgramState.typedString);
            game.Type(" and ice");
            game.Press('`');
            Assert.False(GameState.captainsLogOpen);
            Assert.False(ProgramState.typing);

            game.Press('`'); // on the line it was closed on
            Assert.Equal("Found rock and ice", ProgramState.typedString);
            game.Press(Key.UP_ARROW);
            Assert.Equal("Landed", ProgramState.typedString);
            // Three lines exist: the first, the edited second and the empty third reached with
            // Enter.
            Assert.Equal(new string[] { "Landed", "Found rock and ice", "" }, GameState.captainsLog[0..3]);
        }

        [Fact]
        public void ACommandTypedIntoTheLogRunsOnClosingItAndABadOneIsWarnedOf()
        {
            int rock = InventoryUtil.GetAmount(TileType.ROCK);
            game.Press('`');
            // A line starting with '/' is run as a command when the log closes; here it gives 5 of
            // the rock tile.
            game.Type("/give " + TileType.ROCK + " 5");
            game.Press('`');
            Assert.Equal(rock + 5, InventoryUtil.GetAmount(TileType.ROCK));
            game.Press('`');
            Assert.Equal("", ProgramState.typedString); // the log's line: the command was not written into it
            game.Type("/give abc");
            game.Press('`');
            // A command whose arguments do not parse runs nothing and sets the invalid-command
            // warning.
            Assert.Equal(ProgramState.language.GetText("errorInvalidCommand"), ProgramState.warning);
        }

        [Fact]
        public void RShowsTheTransmissionsAndCtrlUpAndDownPageThroughThemRoundAndRound()
        {
            foreach (string text in new string[] { "One", "Two", "Three" })
            {
                TransmissionUtil.Send(0, text); // received earlier
            }
            game.Press('r');
            Assert.True(GameState.transmissionsOpen);
            // Opening the transmissions shows the newest one and marks it seen.
            Assert.Equal("Three", TransmissionUtil.GetCurrent().text); // the latest
            Assert.True(TransmissionUtil.GetCurrent().seen);

            // Trace: from Three, Ctrl+Down wraps round to One; from One, Ctrl+Up wraps back to
            // Three, and once more reaches Two.
            game.PressWithCtrl(Key.DOWN_ARROW);
            Assert.Equal("One", TransmissionUtil.GetCurrent().text);
            game.PressWithCtrl(Key.UP_ARROW);
            Assert.Equal("Three", TransmissionUtil.GetCurrent().text);
            game.PressWithCtrl(Key.UP_ARROW);
            Assert.Equal("Two", TransmissionUtil.GetCurrent().text);

            game.Press('r');
            Assert.False(GameState.transmissionsOpen);
        }

        [Fact]
        public void TheStorySendsTheShipForSuppliesThenAsksForAMineAndShowsWhereItStands()
        {
            // The first story transmission comes when the clock reaches ten, so starting at nine
            // it arrives within a few ticks.
            GameState.cosmosClock = 9;
            Assert.True(game.TickUntil(() => GameState.transmissions.Count == 1, 3000));
            Assert.Contains("'Space Dock 1'", TransmissionUtil.GetCurrent().text);

            // The supplies must be in the inventory when the story point is 1, so a single tick
            // then moves the story to 2.
            GameState.storyPoint = 1; // docked at Space Dock 1
            InventoryUtil.Give(TileType.GLASS, 6);
            InventoryUtil.Give(TileType.CRAYONS, 4);
            InventoryUtil.Give(TileType.IRD_BAR, 3);
            InventoryUtil.Give(TileType.STIFF_FIBRES, 1);
            InventoryUtil.Give(TileType.JUICE, 1);
            game.Tick();
            Assert.Equal(2, GameState.storyPoint);
            Assert.Equal(ProgramState.language.GetText("story1"), TransmissionUtil.GetCurrent().text);

            Entity planet = game.LandOnAPlanet();
            (int x, int z) = game.Under(TileType.ROCK, planet.GetClearTile());
            BuildTemplate mine = Array.Find(Constant.BUILD_MENU, template => template.tile == TileType.MINE);
            // Each row of the template's resources holds a tile and its amount, so giving every
            // row pays the full cost of one mine.
            for (int i = 0; i < mine.resources.GetLength(0); i++)
            {
                InventoryUtil.Give(mine.resources[i, 0], mine.resources[i, 1]);
            }
            game.Press('u');
            // Ctrl+Down moves the build choice on until it reaches the mine's template.
            while (Constant.BUILD_MENU[GameState.buildChoice] != mine)
            {
                game.PressWithCtrl(Key.DOWN_ARROW);
            }
            game.Press(' ');
            Assert.Equal(TileType.MINE, planet.GetAirRaw(x, z));
            game.Tick();
            Assert.Equal(3, GameState.storyPoint);
            Transmission transmission = TransmissionUtil.GetCurrent();
            Assert.Equal(ProgramState.language.GetText("story2"), transmission.text);
            // The story's second transmission points at the new mine: home system 0, the current
            // entity and the mine's tile.
            Assert.Equal((0, GameState.inEntity, x, z), (transmission.systemIndex, transmission.entityIndex, transmission.bodyX, transmission.bodyY));
        }

        [Fact]
        public void TheCosmosClockTurnsFuelIntoPetroopAndWearsTheShipOut()
        {
            GameState.petroop = GameState.maxPetroop - 1;
            // Setting both values lets a full petroop be reached from fuel within the tick limit.
            GameState.fuelConversionTicks = 99; // converting fuel (as a new ship does) for a hundred ticks
            InventoryUtil.Give(TileType.FUEL, 5);
            int fuel = InventoryUtil.GetAmount(TileType.FUEL);
            Assert.True(game.TickUntil(() => GameState.petroop == GameState.maxPetroop, 3000));
            // All five pieces of fuel given are used up in reaching full petroop.
            Assert.Equal(fuel - 5, InventoryUtil.GetAmount(TileType.FUEL));

            Assert.DoesNotContain(true, GameState.shipComponents);
            // Starting one below a multiple of 5000, the next clock tick brings wear, which
            // damages one ship component.
            GameState.cosmosClock = 4999; // wear and tear every 5000
            Assert.True(game.TickUntil(() => Array.IndexOf(GameState.shipComponents, true) > -1, 3000));
            // The damaged component's index picks its name, and the warning text key is built from
            // that name.
            string component = new string[] { "CosmosDrive", "SystemDrive", "Communications", "Telepopper", "MiningLaser" }[Array.IndexOf(GameState.shipComponents, true)];
            Assert.Equal(ProgramState.language.GetText("damagedUse" + component), ProgramState.warning);
        }
    }
}
