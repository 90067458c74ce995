/*
 * Tests of how key presses become actions: picking an action from an Sdars menu, and picking up
 * cargo in the cargo bay. Each test feeds its keys through Press and reads the result from shared
 * static state (Sdars, GameState, ProgramState), which it sets up itself first.
 */
using Xunit;

namespace Game.Tests
{
    public class ActionTests
    {
        /// <summary>
        /// Clears the typing and key-lock flags, then feeds the key to a new Input in its upper
        /// case and as given, and makes that Input the one Sdars reads. Processors are handed the
        /// same Input.
        /// </summary>
        private static Input Press(char key)
        {
            ProgramState.typing = false;
            ProgramState.keyLock = false;
            Input input = new Input();
            input.Feed(char.ToUpper(key), key);
            Sdars.input = input;
            return input;
        }

        [Fact]
        public void MenuButtonsAnswerTheirKeysOnlyWhileTheirModeAllows()
        {
            Sdars.Reset();
            Sdars.availableActions[Sdars.ACTION_PIRATE_SHOP] = false;
            Sdars.availableActions[Sdars.ACTION_BACK] = false;
            Sdars.availableActions[Sdars.ACTION_JOHN] = false;

            // With the pirate shop, back and John actions switched off, the space bar picks the
            // bar shop.
            Press(' ');
            Assert.Equal(Sdars.ACTION_BAR_SHOP, Sdars.GetAction(Sdars.INTERIOR_STATION_MENU));
            Assert.Equal(-1, Sdars.GetAction(Sdars.ROOM_GENERAL_MENU)); // the divider is no button
            Press('j');
            Assert.Equal(Sdars.ACTION_JOHN, Sdars.GetAction(Sdars.INTERIOR_STATION_MENU)); // hidden, always on
            Press('l');
            Assert.Equal(-1, Sdars.GetAction(Sdars.INTERIOR_STATION_MENU)); // undocking is dynamic
            // T answers nothing while the pirate shop is off. After switching it on, the same
            // press of T returns ACTION_PIRATE_SHOP.
            Press('t');
            Assert.Equal(-1, Sdars.GetAction(Sdars.INTERIOR_STATION_MENU));
            Sdars.availableActions[Sdars.ACTION_PIRATE_SHOP] = true;
            Assert.Equal(Sdars.ACTION_PIRATE_SHOP, Sdars.GetAction(Sdars.INTERIOR_STATION_MENU));
        }

        [Fact]
        public void CargoIsMovedOnlyWithACrewMemberWhoCanDoIt()
        {
            ProgramState.language = new DefaultLanguage();
            Sdars.Reset();
            GameState.systems = new System[0];
            GameState.zoom = 100;
            GameState.inventory = new short[30, 4];
            GameState.inventory[0, 0] = 1;
            GameState.inventory[0, 1] = 3;
            // Slot 0 is chosen and holds cargo. pickedUpCargo -1 stands for nothing picked up.
            GameState.cargoChoice = 0;
            GameState.pickedUpCargo = -1;
            GameState.crew = new byte[6, 2];
            CrewUtil.Add(1, 6); // a passenger

            new CargoBayProcessor(Press('m'), new Beeper()).Process();
            Assert.Equal(-1, GameState.pickedUpCargo);
            Assert.Equal(ProgramState.language.GetText("warnNoQualification"), ProgramState.warning);

            CrewUtil.GiveStartCrew(); // commander, ensign, engineer
            // With the start crew aboard, the same press of M picks up slot 0.
            new CargoBayProcessor(Press('m'), new Beeper()).Process();
            Assert.Equal(0, GameState.pickedUpCargo);
            Assert.Equal(2, ActionUtil.GetCrewMemberWhoCanPerform(ActionUtil.ACTION_REPAIR)); // maintenance needs the engineer
            ProgramState.keyLock = false; // moving cargo locks the keys until the next tick
        }
    }
}
