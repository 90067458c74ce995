/*
 * Drives the Captain's Log, a set of text lines (indices 0 to 15) edited through the shared
 * ProgramState.typedString buffer. The toggle key opens the log by loading the current line into
 * the buffer. It closes the log by saving the buffer back, or by handing the buffer to the command
 * parser if the text starts with "/". While the log is open, up, down and enter move between
 * lines. Each move first writes the buffer into the line being left and then loads the new one, so
 * the buffer and GameState.captainsLogLine must refer to the same entry.
 */
namespace Game
{
    class CaptainsLogProcessor
    {
        // Processes the handling of Captain's Logs and sets any appropriate flags

        private Input input;

        public CaptainsLogProcessor(Input input)
        {
            this.input = input;
        }

        public void Process()
        {
            if (input.gravKey) // Open/close Captain's Log
            {
                // Any sign placement or system, ship or page search is cancelled whenever the log
                // is toggled, in either direction.
                Sdars.lastAction = 27;
                GameState.placingSign = false;
                GameState.searchingForSystem = false;
                GameState.searchingForShip = false;
                GameState.searchingForPage = false;

                if (GameState.captainsLogOpen)
                {
                    // Save edited line or parse command

                    if (ProgramState.typedString.StartsWith("/"))
                    {
                        CommandUtil.ParseCommand(ProgramState.typedString);
                    }
                    else
                    {
                        // A command is never stored, so closing the log after typing one leaves
                        // the stored line as it was.
                        GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
                    }
                }
                else
                {
                    // Opening the log closes the transmissions view; opening transmissions does
                    // not close the log.
                    GameState.transmissionsOpen = false;

                    // Load line in memory
                    ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
                }

                // The toggle comes after the save or load above, so which branch ran depended on
                // the state before this key press.
                GameState.captainsLogOpen = !GameState.captainsLogOpen;
                ProgramState.typing = GameState.captainsLogOpen;
            }

            if (GameState.captainsLogOpen)
            {
                // Cap typed string to within safe range
                if (ProgramState.typedString.Length >= 48)
                {
                    // Runs on every frame the log is open, including the frame it opens. A
                    // 50-character string is cut to its first 47 characters, and strings of 47 or
                    // fewer are kept whole.
                    ProgramState.typedString = ProgramState.typedString.Substring(0, 47);
                }

                // While keyLock is set, all cursor movement is suppressed, but the length cap
                // above still applies.
                if (!ProgramState.keyLock)
                {
                    if (input.upKey && GameState.captainsLogLine > 0) // Move cursor up
                    {
                        MoveCursorUp();
                    }

                    if (input.downKey || input.enterKey) // Move cursor down
                    {
                        if (GameState.captainsLogLine < 15)
                        {
                            MoveCursorDown();
                        }
                        else // Reset cursor to top
                        {
                            ResetCursor();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each cursor helper saves the buffer before changing the index. Swapping these steps
        /// would write the text into the destination line and lose the edit.
        /// </summary>
        private void MoveCursorUp()
        {
            GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
            GameState.captainsLogLine--;
            ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
        }

        private void MoveCursorDown()
        {
            GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
            GameState.captainsLogLine++;
            ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
        }

        private void ResetCursor()
        {
            GameState.captainsLog[GameState.captainsLogLine] = ProgramState.typedString;
            GameState.captainsLogLine = 0;
            ProgramState.typedString = GameState.captainsLog[GameState.captainsLogLine];
        }
    }
}
