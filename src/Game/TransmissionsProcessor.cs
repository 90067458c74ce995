/*
 * Lets the player toggle the transmissions view. While it is open, the player can page through
 * received transmissions with wrap-around, and whichever one is shown is marked as seen. Opening
 * the view in a system with interference posts a note if the interference compensator add-on is
 * fitted, or a warning if not.
 */
namespace Game
{
    class TransmissionsProcessor
    {
        // Processes transmission viewing

        private Input input;

        public TransmissionsProcessor(Input input)
        {
            this.input = input;
        }

        public void Process()
        {
            if (input.rKey) // Open/close transmissions
            {
                Sdars.lastAction = 28;
                ToggleTransmissions();
            }

            if (GameState.transmissionsOpen)
            {
                Transmission message = TransmissionUtil.GetCurrent();

                if (message != null)
                {
                    // The shown transmission is marked on every call, so one reached by paging is
                    // marked on the next call.
                    message.seen = true;

                    if (input.ctrlUpKey) // Previous message
                    {
                        if (GameState.viewingTransmission > 0)
                        {
                            GameState.viewingTransmission--;
                        }
                        else
                        {
                            // Paging wraps both ways: with 3 transmissions, previous from 0 goes
                            // to 2, and next from 2 goes back to 0.
                            GameState.viewingTransmission = GameState.transmissions.Count - 1;
                        }

                        GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
                    }
                    else if (input.ctrlDownKey) // Next message
                    {
                        if (GameState.viewingTransmission < GameState.transmissions.Count - 1)
                        {
                            GameState.viewingTransmission++;
                        }
                        else
                        {
                            GameState.viewingTransmission = 0;
                        }

                        GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
                    }
                }
            }
        }

        private void ToggleTransmissions()
        {
            // Unlike opening the Captain's Log, opening transmissions does not change
            // captainsLogOpen.
            GameState.transmissionsOpen = !GameState.transmissionsOpen;

            // Interference warning
            if (GameState.transmissionsOpen && SystemUtil.HasInterference(GameState.systems[GameState.inSystem]))
            {
                if (AttributeUtil.Contains(GameState.addons, TileType.INTERFERENCE_COMPENSATOR))
                {
                    ProgramUtil.Message(ProgramState.language.GetText("interferenceNeutralised"));
                }
                else
                {
                    ProgramUtil.Warn(ProgramState.language.GetText("interference"));
                }
            }
        }
    }
}
