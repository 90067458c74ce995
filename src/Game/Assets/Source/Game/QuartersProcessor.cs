/*
 * Handles one frame of input in the crew quarters. ProcessGeneralControls leaves the room or goes
 * to the bridge, ProcessCursorControls moves GameState.selectedCrewMember around a two-column
 * grid, and ProcessContextControls offers crew info and dismissal for the selected slot. The
 * room's steps communicate only through GameState and Sdars.availableActions.
 */
using UnityEngine;

namespace Game
{
    class QuartersProcessor
    {
        private Beeper beeper;
        private Input input;

        public QuartersProcessor(Input input, Beeper beeper)
        {
            this.input  = input;
            this.beeper = beeper;
        }

        public void Process()
        {
            ProcessGeneralControls();
            ProcessCursorControls();
            ProcessContextControls();
        }

        private void ProcessGeneralControls()
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                Sdars.availableActions[Sdars.ACTION_OVERVIEW] = !GameState.destructionSystemOn;

                switch (Sdars.GetAction(Sdars.ROOM_GENERAL_MENU))
                {
                    case Sdars.ACTION_BACK:
                        Leave();
                        break;
                    case Sdars.ACTION_OVERVIEW:
                        GameUtil.Transition(GameState.zoom, 0, Constant.ROOM_BRIDGE);
                        break;
                }
                if (input.vKey && GameState.destructionSystemOn)
                {
                    ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
                }
                // U is this room's keyboard shortcut to the bridge, refused while the destruction
                // system is on.
                if (input.uKey)
                {
                    if (GameState.destructionSystemOn)
                    {
                        ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
                    }
                    else
                    {
                        GameUtil.Transition(GameState.zoom, 0, Constant.ROOM_BRIDGE);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other two steps, cursor movement is not guarded by typing or keyLock. At most
        /// one direction is applied per frame, in the order up, down, left, right.
        /// </summary>
        private void ProcessCursorControls()
        {
            if (input.upKey || input.wKey)
            {
                MoveSelectorUp();
            }
            else if (input.downKey || input.sKey)
            {
                MoveSelectorDown();
            }
            else if (input.leftKey || input.aKey)
            {
                MoveSelectorLeft();
            }
            else if (input.rightKey || input.dKey)
            {
                MoveSelectorRight();
            }
        }

        /// <summary>
        /// Slots form three rows of two: even indices are the left column, odd the right, and
        /// adding 2 moves up one row. For example, 3 goes to 5, while 4 and 5 stay put because the
        /// test is &lt; 4. None of the moves wrap.
        /// </summary>
        private void MoveSelectorUp()
        {
            beeper.BeepAcknowledge();
            if (GameState.selectedCrewMember < 4)
            {
                GameState.selectedCrewMember += 2;
            }
        }

        private void MoveSelectorDown()
        {
            beeper.BeepAcknowledge();
            if (GameState.selectedCrewMember >= 2)
            {
                GameState.selectedCrewMember -= 2;
            }
        }

        private void MoveSelectorLeft()
        {
            beeper.BeepAcknowledge();
            if (GameState.selectedCrewMember % 2 == 1)
            {
                GameState.selectedCrewMember--;
            }
        }

        private void MoveSelectorRight()
        {
            beeper.BeepAcknowledge();
            if (GameState.selectedCrewMember % 2 == 0)
            {
                GameState.selectedCrewMember++;
            }
        }

        /// <summary>
        /// Clears any shown crew info on a keypress, then rebuilds the action flags for the
        /// selected slot before reading the menu choice.
        /// </summary>
        private void ProcessContextControls()
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                if (input.GetAnyKey())
                {
                    GameState.showInfoForCrew = - 1;
                }
                // Slot 0 can never be dismissed. Other slots can be dismissed, and any slot can
                // show info, only when its species is above NONE.
                Sdars.availableActions[Sdars.ACTION_DISMISS_CREW] = GameState.selectedCrewMember > 0 && GameState.crew[GameState.selectedCrewMember, Constant.CREW_SPECIES] > Constant.NONE;
                Sdars.availableActions[Sdars.ACTION_INFO] = GameState.crew[GameState.selectedCrewMember, Constant.CREW_SPECIES] > Constant.NONE;
                switch (Sdars.GetAction(Sdars.QUARTERS_CONTEXT_MENU))
                {
                    case Sdars.ACTION_INFO:
                        beeper.BeepAcknowledge();
                        // The crew member's surname value is what marks whose info is shown.
                        GameState.showInfoForCrew = GameState.crew[GameState.selectedCrewMember, Constant.CREW_SURNAME];
                        break;
                    case Sdars.ACTION_DISMISS_CREW:
                        beeper.BeepAcknowledge();
                        // The name is read before CrewUtil.Remove, while the row still holds the
                        // crew member. The quarters interior is refreshed afterwards to match the
                        // new crew.
                        ProgramUtil.Message(ProgramState.language.GetText("dismissed", CrewUtil.GetName(GameState.crew[GameState.selectedCrewMember, Constant.CREW_SPECIES], GameState.crew[GameState.selectedCrewMember, Constant.CREW_SURNAME])));
                        CrewUtil.Remove(GameState.selectedCrewMember);
                        InteriorUtil.UpdateInteriorQuarters();
                        GameState.showInfoForCrew = -1;
                        break;
                }
            }
        }

        /// <summary>
        /// Refreshes the quarters interior on the way out before clearing the room and menu
        /// selection.
        /// </summary>
        private void Leave()
        {
            beeper.BeepAcknowledge();
            InteriorUtil.UpdateInteriorQuarters();
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_NONE;
        }
    }
}
