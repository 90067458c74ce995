/*
 * Runs the bank room menu: it moves chits between GameState.chits and GameState.bankChits in steps
 * of GameState.bankTransactionSize, changes that step size, or leaves. Each call acts on at most
 * one BANK_MENU action and does nothing while typing or keyLock is set.
 */
namespace Game {
    internal class BankProcessor {
        private Beeper beeper;
        private Input input;
        private global::System.Random random;

        public BankProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;

            random = new global::System.Random();
        }

        public void Process() {
            if ((!ProgramState.typing) && (!ProgramState.keyLock)) {
                switch (Sdars.GetAction(Sdars.BANK_MENU)) {
                    case 90: {
                        IncreaseBankTransactionSize();
                        break;
                    }
                    case 91: {
                        DecreaseBankTransactionSize();
                        break;
                    }
                    case 92: {
                        Withdraw();
                        break;
                    }
                    case 93: {
                        Deposit();
                        break;
                    }
                    case 19: {
                        Leave();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Steps the size up the ladder 1, 10, 100, 1000, 10000 and holds at 10000. Any value off
        /// the ladder, such as 0 or 500, becomes 10.
        /// </summary>
        private void IncreaseBankTransactionSize() {
            switch (GameState.bankTransactionSize) {
                case 1: {
                    GameState.bankTransactionSize = 10;
                    break;
                }
                case 10: {
                    GameState.bankTransactionSize = 100;
                    break;
                }
                case 100: {
                    GameState.bankTransactionSize = 1000;
                    break;
                }
                case 1000: {
                    GameState.bankTransactionSize = 10000;
                    break;
                }
                case 10000: {
                    break;
                }
                default: {
                    GameState.bankTransactionSize = 10;
                    break;
                }
            }
        }

        /// <summary>
        /// Steps down the same ladder with a floor of 1. Any value off the ladder, such as 500,
        /// becomes 1.
        /// </summary>
        private void DecreaseBankTransactionSize() {
            switch (GameState.bankTransactionSize) {
                case 1: {
                    GameState.bankTransactionSize = 1;
                    break;
                }
                case 10: {
                    GameState.bankTransactionSize = 1;
                    break;
                }
                case 100: {
                    GameState.bankTransactionSize = 10;
                    break;
                }
                case 1000: {
                    GameState.bankTransactionSize = 100;
                    break;
                }
                case 10000: {
                    GameState.bankTransactionSize = 1000;
                    break;
                }
                default: {
                    GameState.bankTransactionSize = 1;
                    break;
                }
            }
        }
        
        /// <summary>
        /// A withdrawal larger than the balance empties the bank instead of failing. For example, a
        /// size of 1000 with 250 in the bank moves 250. The sum of chits and bankChits never
        /// changes.
        /// </summary>
        private void Withdraw() {
            if (GameState.bankChits >= GameState.bankTransactionSize) {
                GameState.bankChits -= GameState.bankTransactionSize;
                GameState.chits += GameState.bankTransactionSize;
            }
            else {
                GameState.chits += GameState.bankChits;
                GameState.bankChits = 0;
            }
        }

        /// <summary>
        /// Mirrors Withdraw: at most what is on hand is deposited, so a size of 100 with 40 chits
        /// moves 40.
        /// </summary>
        private void Deposit() {
            if (GameState.chits >= GameState.bankTransactionSize) {
                GameState.bankChits += GameState.bankTransactionSize;
                GameState.chits -= GameState.bankTransactionSize;
            }
            else {
                GameState.bankChits += GameState.chits;
                GameState.chits = 0;
            }
        }

        /// <summary>
        /// Resets the menu cursor to 0 before returning to room 5.
        /// </summary>
        private void Leave() {
            beeper.BeepAcknowledge();
            GameState.menuChoice = 0;
            GameState.room = 5;
        }
    }
}
