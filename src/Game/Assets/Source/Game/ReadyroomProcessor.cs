/*
 * Handles one frame of input in the ready room, where GameState.lookingAtCollectible selects one
 * of 16 collectible slots laid out as two rows of eight. General controls leave the room or go to
 * the bridge. The cursor step wraps the selection in both directions, and the context step offers
 * info only for collectibles that are in GameState.collectibles.
 */
using UnityEngine;

namespace Game
{
    class ReadyroomProcessor
    {
        private Beeper beeper;
        private Input input;

        public ReadyroomProcessor(Input input, Beeper beeper)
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
                // M is this room's keyboard shortcut to the bridge, refused while the destruction
                // system is on.
                if (input.mKey)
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
        /// As in the quarters, cursor movement ignores typing and keyLock, and only the first
        /// matching direction is applied.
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
        /// With only two rows, up and down both just switch rows: 3 becomes 11 and 11 becomes 3.
        /// MoveSelectorDown gives the same result.
        /// </summary>
        private void MoveSelectorUp()
        {
            beeper.BeepAcknowledge();
            if (GameState.lookingAtCollectible < 8)
            {
                GameState.lookingAtCollectible += 8;
            }
            else
            {
                GameState.lookingAtCollectible -= 8;
            }
        }

        private void MoveSelectorDown()
        {
            beeper.BeepAcknowledge();
            if (GameState.lookingAtCollectible >= 8)
            {
                GameState.lookingAtCollectible -= 8;
            }
            else
            {
                GameState.lookingAtCollectible += 8;
            }
        }

        /// <summary>
        /// Wraps within the current row. For example, 8 (left end of the second row) becomes 15,
        /// and MoveSelectorRight turns 15 back into 8.
        /// </summary>
        private void MoveSelectorLeft()
        {
            beeper.BeepAcknowledge();
            if (GameState.lookingAtCollectible % 8 == 0)
            {
                GameState.lookingAtCollectible += 7;
            }
            else
            {
                GameState.lookingAtCollectible--;
            }
        }

        private void MoveSelectorRight()
        {
            beeper.BeepAcknowledge();
            if (GameState.lookingAtCollectible % 8 == 7)
            {
                GameState.lookingAtCollectible -= 7;
            }
            else
            {
                GameState.lookingAtCollectible++;
            }
        }

        private void ProcessContextControls()
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                if (input.GetAnyKey())
                {
                    GameState.showInfoForTile = -1;
                }
                // Slot n corresponds to tile id TileType.COLLECTIBLE + n. Info is offered only if
                // that id is in the collected set.
                Sdars.availableActions[Sdars.ACTION_INFO] = AttributeUtil.Contains(GameState.collectibles, (byte)(TileType.COLLECTIBLE + GameState.lookingAtCollectible));
                switch(Sdars.GetAction(Sdars.READYROOM_CONTEXT_MENU)) {
                    case Sdars.ACTION_INFO:
                        beeper.BeepAcknowledge();
                        GameState.showInfoForTile = (short)(TileType.COLLECTIBLE + GameState.lookingAtCollectible);
                        break;
                }
            }
        }

        private void Leave()
        {
            beeper.BeepAcknowledge();
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_NONE;
        }
    }
}
