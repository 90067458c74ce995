/*
 * Runs the Spacejack card game one frame per Process call, unless input is key-locked. A mode
 * machine walks through deal, the player's draw, AI draws, betting turns and reveal, and
 * afterwards every card is eased toward its destination. All round state lives in the static
 * SpacejackGameState; this class keeps only timers, the AI hands' ace-aware totals and a count of
 * bets. Halt raises a pause flag that skips the mode machine until the timer at the end of Process
 * clears it about a second later, which paces dealing decisions and AI turns. Within this class,
 * DealCard is the only path that adds cards, Bet the only one that grows the pot and
 * CheckBetsMatch the only one that ends betting.
 */
using System;

namespace Game.Spacejack
{
    class SpacejackProcessor
    {
        /// <summary>
        /// Number of Bet calls since the last reset. CheckBetsMatch forces the reveal once it
        /// reaches 4, and the END, DEAL, DRAW and OTHER_PLAYERS_DRAW modes zero it every frame.
        /// </summary>
        private int betCount;
        /// <summary>
        /// Ace-aware totals for each AI hand. They are assigned only in OTHER_PLAYERS_DRAW and then
        /// read unchanged by BET and REVEAL, so they stay null until that mode has run.
        /// </summary>
        private int[] leftTotals;
        private int[] topTotals;
        private int[] rightTotals;

        /// <summary>
        /// Millisecond stamps from ProgramUtil.GetMillis, one per periodic task in Process. Each
        /// task runs once the current time reaches its stamp plus its interval, and then re-stamps.
        /// </summary>
        private long lastDealUpdate;
        private long lastVerticalMoveUpdate;
        private long lastHorizontalMoveUpdate;
        private long lastFidgetUpdate;
        private long lastHaltUpdate;

        /// <summary>
        /// Used both for picking card numbers and for sizing AI raises.
        /// </summary>
        private readonly Random random;
        private Beeper beeper;
        private Input input;

        public SpacejackProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;

            random = new Random();
        }

        /// <summary>
        /// Does one frame of work per call. Every timed step compares the current time with a
        /// stored stamp instead of waiting, so frequent calls are needed for smooth dealing and
        /// movement.
        /// </summary>
        public void Process()
        {
            // While ProgramState.keyLock is set nothing advances, not even card movement or the
            // halt timer.
            if (!ProgramState.keyLock)
            {
                long currentTime = ProgramUtil.GetMillis();

                // When halted, only the mode machine is skipped. Card movement, fidgeting and the
                // halt timer below still run, so cards keep sliding during a pause.
                if (!SpacejackGameState.halt)
                {
                    // Process the game
                    switch (SpacejackGameState.mode)
                    {
                        case SpacejackConstant.END:
                            #region END

                            // Either the h or d key starts a new round: ResetSpacejack is called,
                            // then the mode switches to DEAL.
                            if (input.hKey || input.dKey)
                            {
                                MiniGameUtil.ResetSpacejack();
                                SpacejackGameState.mode = SpacejackConstant.DEAL;
                            }

                            betCount = 0;

                            #endregion
                            break;
                        case SpacejackConstant.DEAL:
                            #region DEAL

                            // Deals one card every 250 ms. dealCounter values 1–8 go bottom, left,
                            // top, right twice, so each seat gets two cards and only the bottom
                            // player's are face up.
                            if (currentTime >= lastDealUpdate + 250)
                            {
                                SpacejackGameState.dealCounter++;

                                switch (SpacejackGameState.dealCounter)
                                {
                                    case 1:
                                    case 5:
                                        DealCard(SpacejackConstant.BOTTOM_PLAYER, true);
                                        break;
                                    case 2:
                                    case 6:
                                        DealCard(SpacejackConstant.LEFT_PLAYER, false);
                                        break;
                                    case 3:
                                    case 7:
                                        DealCard(SpacejackConstant.TOP_PLAYER, false);
                                        break;
                                    case 4:
                                    case 8:
                                        // On the eighth deal the mode switches to DRAW first, but
                                        // the right player's card is still dealt in this same
                                        // call.
                                        if (SpacejackGameState.dealCounter == 8)
                                        {
                                            SpacejackGameState.mode = SpacejackConstant.DRAW;
                                        }

                                        DealCard(SpacejackConstant.RIGHT_PLAYER, false);
                                        break;
                                }

                                // Stamped only when a deal happened, so deals are at least 250 ms
                                // apart whatever the frame rate.
                                lastDealUpdate = currentTime;
                            }

                            betCount = 0;

                            #endregion
                            break;
                        case SpacejackConstant.DRAW:
                            #region DRAW

                            // Each frame in which h or d reads as pressed deals one face-up card
                            // to the bottom hand, stopping once it holds MAX_HAND (5) cards.
                            if (input.hKey || input.dKey)
                            {
                                if (SpacejackGameState.playerBottomLastCard < SpacejackConstant.MAX_HAND)
                                {
                                    DealCard(SpacejackConstant.BOTTOM_PLAYER, true);
                                }
                            }

                            // b ends the player's drawing. The halt gives a one-second pause
                            // before the AI seats act, because OTHER_PLAYERS_DRAW only runs
                            // unhalted.
                            if (input.bKey)
                            {
                                Halt(currentTime);
                                SpacejackGameState.mode = SpacejackConstant.OTHER_PLAYERS_DRAW;
                            }

                            betCount = 0;

                            #endregion
                            break;
                        case SpacejackConstant.OTHER_PLAYERS_DRAW:
                            #region OTHER_PLAYERS_DRAW

                            // Each AI seat draws while GetClosestTotal(totals, 21) plus its draw
                            // comfort zone is below 14. The loop runs up to MAX_HAND times in one
                            // frame and recomputes totals before each check, so a seat can take
                            // several cards before its Halt takes effect. For left (zone 3) that
                            // means drawing while the closest total is 10 or less.
                            if (!SpacejackGameState.halt)
                            {
                                for (int i = 0; i < SpacejackConstant.MAX_HAND; i++)
                                {
                                    // Left
                                    leftTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerLeftHand);

                                    if (MiniGameUtil.GetClosestTotal(leftTotals, SpacejackConstant.GOAL_VALUE) + SpacejackConstant.LEFT_DRAW_COMFORT_ZONE < 14)
                                    {
                                        Halt(currentTime);
                                        DealCard(SpacejackConstant.LEFT_PLAYER, true);
                                    }
                                }
                            }

                            // Reached in the same frame only if the left seat did not draw. With
                            // zone 2, the top seat draws while its closest total is 11 or less.
                            if (!SpacejackGameState.halt)
                            {
                                for (int i = 0; i < SpacejackConstant.MAX_HAND; i++)
                                {
                                    // Top
                                    topTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerTopHand);

                                    if (MiniGameUtil.GetClosestTotal(topTotals, SpacejackConstant.GOAL_VALUE) + SpacejackConstant.TOP_DRAW_COMFORT_ZONE < 14)
                                    {
                                        Halt(currentTime);
                                        DealCard(SpacejackConstant.TOP_PLAYER, true);
                                    }
                                }
                            }

                            // Reached only if neither seat before it drew this frame. With zone 1,
                            // the right seat draws while its closest total is 12 or less.
                            if (!SpacejackGameState.halt)
                            {
                                for (int i = 0; i < SpacejackConstant.MAX_HAND; i++)
                                {
                                    // Right
                                    rightTotals = MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerRightHand);

                                    if (MiniGameUtil.GetClosestTotal(rightTotals, SpacejackConstant.GOAL_VALUE) + SpacejackConstant.RIGHT_DRAW_COMFORT_ZONE < 14)
                                    {
                                        Halt(currentTime);
                                        DealCard(SpacejackConstant.RIGHT_PLAYER, true);
                                    }
                                }
                            }

                            // Only a frame in which no seat drew gets here, so the three totals
                            // just computed match the final hands that BET and REVEAL will read.
                            // The bottom player's bet starts at the current lastHighestBet.
                            if (!SpacejackGameState.halt)
                            {
                                SpacejackGameState.playerBottomBet = SpacejackGameState.lastHighestBet;
                                SpacejackGameState.mode = SpacejackConstant.BET;
                            }

                            betCount = 0;

                            #endregion
                            break;
                        case SpacejackConstant.BET:
                            #region BET

                            // One seat acts per frame, rotating bottom, left, top, right. Every AI
                            // turn ends in Halt, so AI seats act about a second apart, and the
                            // bottom player's turn waits for input.
                            switch (SpacejackGameState.playerBetting)
                            {
                                case SpacejackConstant.BOTTOM_PLAYER:
                                    #region BOTTOM_PLAYER

                                    // A folded bottom player's turn passes straight to left
                                    // without a pause.
                                    if (SpacejackGameState.playerBottomFold)
                                    {
                                        SpacejackGameState.playerBetting = SpacejackConstant.LEFT_PLAYER;
                                        // This break leaves the seat switch, skipping the input
                                        // checks below.
                                        break;
                                    }

                                    // Keeps the bottom bet at least the highest bet so far, so a
                                    // new turn starts from a call after an AI raise.
                                    if (SpacejackGameState.playerBottomBet < SpacejackGameState.lastHighestBet)
                                    {
                                        SpacejackGameState.playerBottomBet = SpacejackGameState.lastHighestBet;
                                    }

                                    // i, up or w raise the bet by one per frame, up to HIGHEST_BET
                                    // (10000).
                                    if (input.iKey || input.upKey || input.wKey)
                                    {
                                        if (SpacejackGameState.playerBottomBet < SpacejackConstant.HIGHEST_BET)
                                        {
                                            SpacejackGameState.playerBottomBet++;
                                        }
                                    }

                                    // o, down or s lower the bet by one per frame, but never below
                                    // lastHighestBet.
                                    if (input.oKey || input.downKey || input.sKey)
                                    {
                                        if (SpacejackGameState.playerBottomBet > SpacejackGameState.lastHighestBet)
                                        {
                                            SpacejackGameState.playerBottomBet--;
                                        }
                                    }

                                    // Placing is refused with a warning if the bet exceeds the
                                    // player's chits. Otherwise the whole bet goes into the pot
                                    // through Bet, which also makes it the new lastHighestBet, and
                                    // is taken from chits.
                                    if (input.pKey || input.spaceKey)
                                    {
                                        if (SpacejackGameState.playerBottomBet > GameState.chits)
                                        {
                                            ProgramUtil.Warn(ProgramState.language.GetText("noFunds"));
                                        }
                                        else
                                        {
                                            Halt(currentTime);
                                            Bet(SpacejackGameState.playerBottomBet);
                                            GameState.chits -= SpacejackGameState.playerBottomBet;
                                            SpacejackGameState.playerBetting = SpacejackConstant.LEFT_PLAYER;
                                            CheckBetsMatch();
                                        }
                                    }

                                    // f or Backspace folds for the rest of the round. Every clause
                                    // in CheckBetsMatch also accepts playerBottomFold, so this
                                    // fold always moves the round to REVEAL.
                                    if (input.fKey || input.backSpaceKey)
                                    {
                                        Halt(currentTime);
                                        SpacejackGameState.playerBottomFold = true;
                                        SpacejackGameState.playerBetting = SpacejackConstant.LEFT_PLAYER;
                                        CheckBetsMatch();
                                    }

                                    #endregion
                                    break;
                                case SpacejackConstant.LEFT_PLAYER:
                                    #region LEFT_PLAYER

                                    // An already folded seat skips its decision but still halts
                                    // and passes the turn.
                                    if (!SpacejackGameState.playerLeftFold)
                                    {
                                        // If GetLowestTotal exceeds 21, the seat folds and every
                                        // card in its hand is turned face up.
                                        if (MiniGameUtil.GetLowestTotal(leftTotals) > SpacejackConstant.GOAL_VALUE)
                                        {
                                            SpacejackGameState.playerLeftFold = true;

                                            foreach (Card card in SpacejackGameState.playerLeftHand)
                                            {
                                                if (card != null)
                                                {
                                                    card.shown = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Bets only when the closest total exceeds 17 (21
                                            // minus zone 4) and otherwise folds. With a closest
                                            // total of 20, maxBetOffset is 6: random.Next(6)
                                            // returns 0 one time in six and the seat just calls
                                            // lastHighestBet; otherwise it raises by 6 × (1 +
                                            // Next(6)), that is 6 to 36.
                                            int goalDiff = MiniGameUtil.GetClosestTotal(leftTotals, SpacejackConstant.GOAL_VALUE);

                                            if (goalDiff > SpacejackConstant.GOAL_VALUE - SpacejackConstant.LEFT_BET_COMFORT_ZONE)
                                            {
                                                int maxBetOffset = goalDiff - 14;

                                                if (random.Next(maxBetOffset) == 0)
                                                {
                                                    SpacejackGameState.playerLeftBet = SpacejackGameState.lastHighestBet;
                                                }
                                                else
                                                {
                                                    SpacejackGameState.playerLeftBet = SpacejackGameState.lastHighestBet + (maxBetOffset * (1 + random.Next(maxBetOffset)));
                                                }

                                                Bet(SpacejackGameState.playerLeftBet);
                                            }
                                            else
                                            {
                                                SpacejackGameState.playerLeftFold = true;
                                            }
                                        }

                                        // Checked after every turn of a seat that had not yet
                                        // folded, so an AI call that matches the bottom bet can
                                        // end betting.
                                        CheckBetsMatch();
                                    }

                                    // Halt runs whether or not the seat acted, so even a folded
                                    // seat costs one pause.
                                    Halt(currentTime);
                                    SpacejackGameState.playerBetting = SpacejackConstant.TOP_PLAYER;

                                    #endregion
                                    break;
                                case SpacejackConstant.TOP_PLAYER:
                                    #region TOP_PLAYER

                                    if (!SpacejackGameState.playerTopFold)
                                    {
                                        if (MiniGameUtil.GetLowestTotal(topTotals) > SpacejackConstant.GOAL_VALUE)
                                        {
                                            SpacejackGameState.playerTopFold = true;

                                            foreach (Card card in SpacejackGameState.playerTopHand)
                                            {
                                                if (card != null)
                                                {
                                                    card.shown = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            int goalDiff = MiniGameUtil.GetClosestTotal(topTotals, SpacejackConstant.GOAL_VALUE);

                                            // Same rule as the left seat, but zone 5 requires a
                                            // closest total above 16, so maxBetOffset is at least
                                            // 3. A total of 17 gives offset 3: a call one time in
                                            // three, otherwise a raise of 3, 6 or 9.
                                            if (goalDiff > SpacejackConstant.GOAL_VALUE - SpacejackConstant.TOP_BET_COMFORT_ZONE)
                                            {
                                                int maxBetOffset = goalDiff - 14;

                                                if (random.Next(maxBetOffset) == 0)
                                                {
                                                    SpacejackGameState.playerTopBet = SpacejackGameState.lastHighestBet;
                                                }
                                                else
                                                {
                                                    SpacejackGameState.playerTopBet = SpacejackGameState.lastHighestBet + (maxBetOffset * (1 + random.Next(maxBetOffset)));
                                                }

                                                Bet(SpacejackGameState.playerTopBet);
                                            }
                                            else
                                            {
                                                SpacejackGameState.playerTopFold = true;
                                            }
                                        }

                                        CheckBetsMatch();
                                    }

                                    Halt(currentTime);
                                    SpacejackGameState.playerBetting = SpacejackConstant.RIGHT_PLAYER;

                                    #endregion
                                    break;
                                case SpacejackConstant.RIGHT_PLAYER:
                                    #region RIGHT_PLAYER

                                    // Mirrors the left and top seats using rightTotals and zone 6.
                                    if (!SpacejackGameState.playerRightFold)
                                    {
                                        if (MiniGameUtil.GetLowestTotal(rightTotals) > SpacejackConstant.GOAL_VALUE)
                                        {
                                            SpacejackGameState.playerRightFold = true;

                                            foreach (Card card in SpacejackGameState.playerRightHand)
                                            {
                                                if (card != null)
                                                {
                                                    card.shown = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            int goalDiff = MiniGameUtil.GetClosestTotal(rightTotals, SpacejackConstant.GOAL_VALUE);

                                            // Zone 6 lets this seat bet with a closest total above
                                            // 15, so maxBetOffset can be as small as 2. A total of
                                            // 16 gives a call half the time, otherwise a raise of
                                            // 2 or 4.
                                            if (goalDiff > SpacejackConstant.GOAL_VALUE - SpacejackConstant.RIGHT_BET_COMFORT_ZONE)
                                            {
                                                int maxBetOffset = goalDiff - 14;

                                                if (random.Next(maxBetOffset) == 0)
                                                {
                                                    SpacejackGameState.playerRightBet = SpacejackGameState.lastHighestBet;
                                                }
                                                else
                                                {
                                                    SpacejackGameState.playerRightBet = SpacejackGameState.lastHighestBet + (maxBetOffset * (1 + random.Next(maxBetOffset)));
                                                }

                                                Bet(SpacejackGameState.playerRightBet);
                                            }
                                            else
                                            {
                                                SpacejackGameState.playerRightFold = true;
                                            }
                                        }

                                        CheckBetsMatch();
                                    }

                                    Halt(currentTime);
                                    // The turn returns to the bottom player, whose bet is lifted
                                    // to the new lastHighestBet before input is read.
                                    SpacejackGameState.playerBetting = SpacejackConstant.BOTTOM_PLAYER;

                                    #endregion
                                    break;
                            }

                            #endregion
                            break;
                        case SpacejackConstant.REVEAL:
                            #region REVEAL

                            // Each seat's score is its closest total to 21, or 0 if folded. The
                            // bottom hand is totalled fresh here, while the AI seats reuse the
                            // totals stored during OTHER_PLAYERS_DRAW.
                            int i1 = MiniGameUtil.GetClosestTotal(MiniGameUtil.GetTotalsWithAces(SpacejackGameState.playerBottomHand), SpacejackConstant.GOAL_VALUE);

                            if (SpacejackGameState.playerBottomFold)
                            {
                                i1 = 0;
                            }

                            int i2 = MiniGameUtil.GetClosestTotal(leftTotals, SpacejackConstant.GOAL_VALUE);

                            if (SpacejackGameState.playerLeftFold)
                            {
                                i2 = 0;
                            }

                            int i3 = MiniGameUtil.GetClosestTotal(topTotals, SpacejackConstant.GOAL_VALUE);

                            if (SpacejackGameState.playerTopFold)
                            {
                                i3 = 0;
                            }

                            int i4 = MiniGameUtil.GetClosestTotal(rightTotals, SpacejackConstant.GOAL_VALUE);

                            if (SpacejackGameState.playerRightFold)
                            {
                                i4 = 0;
                            }

                            // Reset every unhalted frame and found again, so the winner is
                            // recomputed each frame until the player leaves REVEAL.
                            SpacejackGameState.playerWon = SpacejackConstant.NO_PLAYER;

                            // A seat wins only with a score strictly above all three others, so a
                            // tie at the top, or every seat folding, leaves NO_PLAYER. Because
                            // this block runs every frame, a bottom win moves one chit from pot to
                            // player per frame until the pot is empty.
                            if (!SpacejackGameState.playerBottomFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && i1 > i2 && i1 > i3 && i1 > i4)
                            {
                                if (SpacejackGameState.pot > 0)
                                {
                                    SpacejackGameState.pot--;
                                    GameState.chits++;
                                }

                                SpacejackGameState.playerWon = SpacejackConstant.BOTTOM_PLAYER;
                            }

                            // AI wins only drain the pot, one chit per frame; nothing is credited
                            // anywhere.
                            if (!SpacejackGameState.playerLeftFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && i2 > i1 && i2 > i3 && i2 > i4)
                            {
                                if (SpacejackGameState.pot > 0)
                                {
                                    SpacejackGameState.pot--;
                                }

                                SpacejackGameState.playerWon = SpacejackConstant.LEFT_PLAYER;
                            }

                            if (!SpacejackGameState.playerTopFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && i3 > i1 && i3 > i2 && i3 > i4)
                            {
                                if (SpacejackGameState.pot > 0)
                                {
                                    SpacejackGameState.pot--;
                                }

                                SpacejackGameState.playerWon = SpacejackConstant.TOP_PLAYER;
                            }

                            if (!SpacejackGameState.playerRightFold && SpacejackGameState.playerWon == SpacejackConstant.NO_PLAYER && i4 > i1 && i4 > i2 && i4 > i3)
                            {
                                if (SpacejackGameState.pot > 0)
                                {
                                    SpacejackGameState.pot--;
                                }

                                SpacejackGameState.playerWon = SpacejackConstant.RIGHT_PLAYER;
                            }

                            // Uses lastPot, the pot snapshot taken when betting ended, since pot
                            // itself is being drained; a win from a pot of 5000 or more sets the
                            // headline.
                            if (SpacejackGameState.playerWon != SpacejackConstant.NO_PLAYER && SpacejackGameState.lastPot >= 5000)
                            {
                                GameState.headline = ProgramState.language.GetText("eventGamble");
                            }

                            // p or Space hides every card, clears its sideways flag and sends it
                            // back toward (midScreenX, 24), then returns to END.
                            if (input.pKey || input.spaceKey)
                            {
                                foreach (Card card in SpacejackGameState.cards)
                                {
                                    if (card != null)
                                    {
                                        card.shown = false;
                                        card.sideways = false;
                                        card.destinationX = ProgramState.midScreenX;
                                        card.destinationY = 24;
                                    }
                                }

                                SpacejackGameState.mode = SpacejackConstant.END;
                            }

                            #endregion
                            break;
                    }
                }

                // Cards step one unit toward their destination per tick: vertically every 20 ms
                // and horizontally every 7 ms, so horizontal moves run nearly three times faster.
                if (currentTime >= lastVerticalMoveUpdate + 20)
                {
                    foreach (Card card in SpacejackGameState.cards)
                    {
                        if (card != null)
                        {
                            if (card.destinationY < card.y)
                            {
                                card.y--;
                            }
                            if (card.destinationY > card.y)
                            {
                                card.y++;
                            }
                        }
                    }

                    lastVerticalMoveUpdate = currentTime;
                }

                if (currentTime >= lastHorizontalMoveUpdate + 7)
                {
                    foreach (Card card in SpacejackGameState.cards)
                    {
                        if (card != null)
                        {
                            if (card.destinationX < card.x)
                            {
                                card.x--;
                            }
                            if (card.destinationX > card.x)
                            {
                                card.x++;
                            }
                        }
                    }

                    lastHorizontalMoveUpdate = currentTime;
                }

                // Every 5 seconds, each AI seat calls Fidget once for every card with face 0, 13,
                // 26 or 39 in its hand.
                if (currentTime >= lastFidgetUpdate + 5000)
                {
                    foreach (Card card in SpacejackGameState.playerLeftHand)
                    {
                        if (card != null)
                        {
                            if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) // Aces
                            {
                                MiniGameUtil.Fidget(SpacejackConstant.LEFT_PLAYER);
                            }
                        }
                    }

                    foreach (Card card in SpacejackGameState.playerTopHand)
                    {
                        if (card != null)
                        {
                            if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) // Aces
                            {
                                MiniGameUtil.Fidget(SpacejackConstant.TOP_PLAYER);
                            }
                        }
                    }

                    foreach (Card card in SpacejackGameState.playerRightHand)
                    {
                        if (card != null)
                        {
                            if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) // Aces
                            {
                                MiniGameUtil.Fidget(SpacejackConstant.RIGHT_PLAYER);
                            }
                        }
                    }

                    lastFidgetUpdate = currentTime;
                }

                // halt clears at the first frame at least 1000 ms after the latest stamp. Halt
                // re-stamps when called, so each new Halt restarts the full wait; when not halted
                // the stamp still advances every second.
                if (currentTime >= lastHaltUpdate + 1000)
                {
                    SpacejackGameState.halt = false;
                    lastHaltUpdate = currentTime;
                }
            }
        }

        /// <summary>
        /// Ends betting when each AI seat has folded or matches the bottom player's bet, when the
        /// bottom player has folded, or once four bets have been placed. For example, bottom 10,
        /// left 10, top folded and right 10 ends it. On ending, the pot is snapshotted into lastPot
        /// and betCount is zeroed.
        /// </summary>
        private void CheckBetsMatch()
        {
            if (((SpacejackGameState.playerBottomBet == SpacejackGameState.playerLeftBet || SpacejackGameState.playerLeftFold || SpacejackGameState.playerBottomFold) &&
                (SpacejackGameState.playerBottomBet == SpacejackGameState.playerTopBet || SpacejackGameState.playerTopFold || SpacejackGameState.playerBottomFold) &&
                (SpacejackGameState.playerBottomBet == SpacejackGameState.playerRightBet || SpacejackGameState.playerRightFold || SpacejackGameState.playerBottomFold)) || betCount >= 4)
            {
                SpacejackGameState.mode = SpacejackConstant.REVEAL;
                SpacejackGameState.lastPot = SpacejackGameState.pot;
                betCount = 0;
            }
        }

        /// <summary>
        /// Sets the pause flag and restarts its timer; only Process clears it again.
        /// </summary>
        private void Halt(long currentTime)
        {
            SpacejackGameState.halt = true;
            lastHaltUpdate = currentTime;
        }

        /// <summary>
        /// Shifts the seat's earlier cards with MoveHand, then fills the next slot in cards if it
        /// is empty. The new Card gets a fresh random face, the shown flag and fixed per-seat
        /// coordinates, and is stored in both cards and the seat's hand.
        /// </summary>
        private void DealCard(byte player, bool shown)
        {
            // Runs before the new card is placed, so only cards already in the hand are shifted.
            MoveHand(player);

            switch (player)
            {
                case SpacejackConstant.BOTTOM_PLAYER:
                    // If this slot is already filled, no card is made, but lastCard still advances
                    // below.
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null)
                    {
                        Card card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.midScreenX - 20, 36, false);

                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerBottomHand[SpacejackGameState.playerBottomLastCard] = card;
                        SpacejackGameState.playerBottomLastCard++;
                    }
                    break;
                case SpacejackConstant.LEFT_PLAYER:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null)
                    {
                        Card card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, 17, 13, true);

                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerLeftHand[SpacejackGameState.playerLeftLastCard] = card;
                        SpacejackGameState.playerLeftLastCard++;

                        if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) // Aces
                        {
                            MiniGameUtil.Fidget(SpacejackConstant.LEFT_PLAYER);
                        }
                    }
                    break;
                case SpacejackConstant.TOP_PLAYER:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null)
                    {
                        Card card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.midScreenX + 20, 13, false);

                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerTopHand[SpacejackGameState.playerTopLastCard] = card;
                        SpacejackGameState.playerTopLastCard++;

                        if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) // Aces
                        {
                            MiniGameUtil.Fidget(SpacejackConstant.TOP_PLAYER);
                        }
                    }
                    break;
                case SpacejackConstant.RIGHT_PLAYER:
                    if (SpacejackGameState.cards[SpacejackGameState.lastCard] == null)
                    {
                        Card card = new Card(GetRandomCard(), shown, ProgramState.midScreenX, 24, ProgramState.screenWidth - 17, 35, true);

                        SpacejackGameState.cards[SpacejackGameState.lastCard] = card;
                        SpacejackGameState.playerRightHand[SpacejackGameState.playerRightLastCard] = card;
                        SpacejackGameState.playerRightLastCard++;

                        if (card.face == 0 || card.face == 13 || card.face == 26 || card.face == 39) // Aces
                        {
                            MiniGameUtil.Fidget(SpacejackConstant.RIGHT_PLAYER);
                        }
                    }
                    break;
            }

            // Advances on every call, whether or not a card was placed.
            SpacejackGameState.lastCard++;
        }

        /// <summary>
        /// Shifts the destinations of a seat's existing cards so the hand spreads as it grows.
        /// Bottom cards move right by 11, top cards left by 11, left cards down by 6 and right
        /// cards up by 6.
        /// </summary>
        private void MoveHand(byte player)
        {
            switch (player)
            {
                case SpacejackConstant.BOTTOM_PLAYER:
                    foreach (Card card in SpacejackGameState.playerBottomHand)
                    {
                        if (card != null)
                        {
                            card.destinationX += 11;
                        }
                    }
                    break;
                case SpacejackConstant.LEFT_PLAYER:
                    foreach (Card card in SpacejackGameState.playerLeftHand)
                    {
                        if (card != null)
                        {
                            card.destinationY += 6;
                        }
                    }
                    break;
                case SpacejackConstant.TOP_PLAYER:
                    foreach (Card card in SpacejackGameState.playerTopHand)
                    {
                        if (card != null)
                        {
                            card.destinationX -= 11;
                        }
                    }
                    break;
                case SpacejackConstant.RIGHT_PLAYER:
                    foreach (Card card in SpacejackGameState.playerRightHand)
                    {
                        if (card != null)
                        {
                            card.destinationY -= 6;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws with Random.Next(52), so the byte cast is exact. It retries while the number is
        /// already marked in cardsInPlay, then marks the one returned.
        /// </summary>
        private byte GetRandomCard()
        {
            byte card = (byte)random.Next(52);

            while (SpacejackGameState.cardsInPlay[card] == true)
            {
                card = (byte)random.Next(52);
            }

            SpacejackGameState.cardsInPlay[card] = true;

            return card;
        }

        /// <summary>
        /// Adds the whole amount to the pot, records it as lastHighestBet and counts it toward the
        /// four-bet limit in CheckBetsMatch.
        /// </summary>
        private void Bet(int amount)
        {
            SpacejackGameState.pot += amount;
            SpacejackGameState.lastHighestBet = amount;
            betCount++;
        }
    }
}
