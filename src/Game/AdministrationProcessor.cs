/*
 * Runs one frame of input for the administration room. While a fine is owed it offers paying or
 * leaving. Otherwise it lets the player cycle through bounty ships, cash in item 236 for chits and
 * post a bounty transmission. State is read from and written to the shared GameState, ProgramState
 * and Sdars statics; the only instance state beyond the injected Input and Beeper is a Random used
 * for bounty text. Input is ignored while typing or keyLock is set.
 */
namespace Game {
    internal class AdministrationProcessor {
        /// <summary>
        /// Picks one of five bounty text variants when a bounty is posted.
        /// </summary>
        private readonly global::System.Random random;
        private Beeper beeper;
        private Input input;

        public AdministrationProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;

            random = new global::System.Random();
        }

        /// <summary>
        /// The fine menu takes priority, so the bounty menu cannot be reached until GameState.fine
        /// is zero.
        /// </summary>
        public void Process() {
            if (GameState.fine > 0) {
                ProcessFineControls();
            }
            else {
                ProcessBountiesControls();
            }
        }

        private void ProcessFineControls() {
            if ((!ProgramState.typing) && (!ProgramState.keyLock)) {
                // Action 94 sets room 5 after paying even if the fine was only partly covered, so
                // the unpaid remainder stays in GameState.fine.
                switch (Sdars.GetAction(Sdars.ADMINISTRATION_FINE_MENU)) {
                    case 94: {
                        PayFine();
                        GameState.room = 5;
                        break;
                    }

                    case 19: {
                        Leave();
                        break;
                    }
                }

                // The i key leaves whatever the menu action was.
                if (input.iKey) {
                    Leave();
                }
            }
        }

        /// <summary>
        /// Pays from cash first and then from the bank, one chit per step, stopping each pass when
        /// that source is empty. Example: fine 300, chits 120, bankChits 500 ends with chits 0,
        /// bankChits 320, fine 0.
        /// </summary>
        private void PayFine() {
            if (GameState.chits + GameState.bankChits > 0) {
                // The bound is copied because fine shrinks inside the loop; looping on i < fine
                // would stop after about half the payment.
                int amount = GameState.fine;

                for (int i = 0; i < amount; i++) {
                    if (GameState.chits <= 0) {
                        break;
                    }
                    GameState.chits--;
                    GameState.fine--;
                }

                // Re-read after the cash pass so the bank is charged only for what cash left
                // unpaid.
                amount = GameState.fine;
                for (int i = 0; i < amount; i++) {
                    if (GameState.bankChits <= 0) {
                        break;
                    }
                    GameState.bankChits--;
                    GameState.fine--;
                }
            }
            else {
                // With no money at all the player is sent to room 5 and any pathing target is
                // cleared.
                GameState.room = 5;
                GameState.roomToPathTo = 255;
                GameState.waypointToMoveTo = null;
                // While the destruction system is on, only a message is shown; otherwise a refusal
                // transmission is sent and a transition to zoom 0 starts.
                if (GameState.destructionSystemOn) {
                    ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
                } else {
                    TransmissionUtil.Send(GameState.doggos ? (byte) 31 : (byte) 26, ProgramState.language.GetText("fineNotPaid"));
                    GameUtil.Transition(GameState.zoom, 0);
                }
            }
        }

        private void Leave() {
            beeper.BeepAcknowledge();
            GameState.menuChoice = 0;
            GameState.room = 5;
        }

        private void ProcessBountiesControls() {
            if ((!ProgramState.typing) && (!ProgramState.keyLock)) {
                switch (Sdars.GetAction(Sdars.VERTICAL_MENU)) {
                    // Action 2 selects the previous ship and wraps to the last one, e.g. with 4
                    // ships index 0 becomes 3; action 3 wraps the other way. Both clear
                    // selectedOrder and set a static timer 500 ms ahead.
                    case 2: {
                        beeper.BeepMessage();
                        GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
                        GameState.selectedOrder = 0;
                        if (GameState.selectedShip > 0) {
                            GameState.selectedShip--;
                        }
                        else {
                            GameState.selectedShip = GameState.transientBountyShips.Count - 1;
                        }
                        Sdars.Reset();
                        break;
                    }

                    case 3: {
                        beeper.BeepMessage();
                        GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
                        GameState.selectedOrder = 0;
                        if (GameState.selectedShip < GameState.transientBountyShips.Count - 1) {
                            GameState.selectedShip++;
                        }
                        else {
                            GameState.selectedShip = 0;
                        }
                        Sdars.Reset();
                        break;
                    }
                }

                Ship ship = null;
                // The list may be null or empty, and then ship stays null and action 95 is not
                // offered.
                if (GameState.transientBountyShips != null && GameState.transientBountyShips.Count > 0) {
                    ship = GameState.transientBountyShips[GameState.selectedShip];
                }
                // Action 88 needs item 236 in the inventory; action 95 needs a selected ship whose
                // currentAction is 6 or 7.
                Sdars.availableActions[88] = InventoryUtil.Contains(236);
                Sdars.availableActions[95] = GameState.transientBountyShips != null && GameState.transientBountyShips.Count > 0 && ship != null && (ship.currentAction == 6 || ship.currentAction == 7);

                switch (Sdars.GetAction(Sdars.ADMINISTRATION_BOUNTIES_MENU)) {
                    case 88: {
                        // Each unit of item 236 is worth 5000 chits, so 3 units give 15000, and
                        // the plural text is used when amount is above 1.
                        int amount = InventoryUtil.GetAmount(236);
                        GameState.chits += amount * 5000;
                        InventoryUtil.Take(236, (short) amount);
                        ProgramUtil.Message(ProgramState.language.GetText(amount > 1 ? "allApologies" : "allApology", amount * 5000, amount));
                        break;
                    }
                    case 95: {
                        Transmission transmission = TransmissionUtil.GetCurrent();
                        // Posting is skipped when there is no current transmission or when its
                        // text already names this ship, so the same bounty is not sent again while
                        // its transmission is showing.
                        if (transmission != null && !transmission.text.Contains(ship.name)) {
                            int index = CosmosUtil.FindSystemIndex(ship.cosmosX, ship.cosmosZ);
                            // FindSystemIndex returning -1 means the ship's position matches no
                            // system, and nothing is posted.
                            System system = index > -1 ? GameState.systems[index] : null;
                            if (index > -1 && system != null) {
                                // random.Next(5) picks a text key from bounty0 to bounty4.
                                TransmissionUtil.Send(GameState.doggos ? (byte) 27 : (byte) 0, index, ProgramState.language.GetText("bounty" + random.Next(5), ship.name, system.name));
                                ship.markedForBounty = true;
                            }
                        }
                        break;
                    }
                }

                // These keys leave on the same frame, after any menu action has run.
                if (input.lKey || input.iKey || input.escapeKey) {
                    Leave();
                }
            }
        }
    }
}
