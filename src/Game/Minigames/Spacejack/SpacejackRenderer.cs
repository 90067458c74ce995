/*
 * Draws the Spacejack screen on each call, reading only static state from SpacejackGameState,
 * GameState and ProgramState. The table and card-back colours come from palettes indexed by
 * (inSystem + inEntity) modulo the palette length, so they change only when those two values
 * change. A card shows its face when its shown flag is set or the mode is REVEAL. Text prompts
 * depend on the mode and, during betting, on whose turn it is and whether the processor's pause is
 * active.
 */
using UnityEngine;

namespace Game.Spacejack
{
    class SpacejackRenderer
    {
        /// <summary>
        /// Called in back-to-front order: background, then cards, then text and prompts.
        /// </summary>
        public void Draw()
        {
            int midTableX = ProgramState.midScreenX;
            // Fixed vertical centre of the table; the deck, bet labels and prompts are placed at
            // offsets from it.
            const int midTableY = 25;

            DrawBackground(midTableX, midTableY);
            DrawGame(midTableX, midTableY);
            DrawUi(midTableX, midTableY);
        }

        private void DrawBackground(int midTableX, int midTableY)
        {
            ImageDrawUtil.DrawScene(Resource.tableScene);

            // Table
            Graphics2D.DrawRoundedBox(8, 9, 39, ProgramState.screenWidth - 9, 42);
            // Boxes are drawn from the outside in: colour 7 spans rows 9 to 41, then the palette
            // colour is inset by one unit on every side.
            Graphics2D.DrawRoundedBox(7, 9, 9, ProgramState.screenWidth - 9, 41);
            // With inSystem 3 and inEntity 4, the index is 7 % 5 = 2, which gives table colour 6.
            Graphics2D.DrawRoundedBox(SpacejackConstant.TABLE_COLOURS[(GameState.inSystem + GameState.inEntity) % SpacejackConstant.TABLE_COLOURS.Length], 10, 10, ProgramState.screenWidth - 10, 40);

            // Players
            ImageDrawUtil.DrawCharacterFrame(SpacejackGameState.leftFrame, 2, midTableY);
            // The three AI characters sit at the left edge, top centre and right edge, each
            // showing the frame the game state holds for it.
            ImageDrawUtil.DrawCharacterFrame(SpacejackGameState.topFrame, midTableX, 4);
            ImageDrawUtil.DrawCharacterFrame(SpacejackGameState.rightFrame, ProgramState.screenWidth - 8, midTableY);
        }

        private void DrawGame(int midTableX, int midTableY)
        {
            // With the same sum of 7, the index is 7 % 4 = 3, which gives card-back colour 5.
            short colour = SpacejackConstant.CARD_BACK_COLOURS[(GameState.inSystem + GameState.inEntity) % SpacejackConstant.CARD_BACK_COLOURS.Length];

            // The deck is drawn in every mode except BET and REVEAL.
            switch (SpacejackGameState.mode)
            {
                case SpacejackConstant.BET:
                case SpacejackConstant.REVEAL:
                    break;
                default:
                    // Deck
                    Graphics2D.DrawRoundedBox(7, midTableX - 5, midTableY - 3, midTableX + 5, midTableY + 3 + 1);
                    MiniGameDrawUtil.DrawingPlayingCardBack(midTableX, midTableY - 1, false, colour);
                    break;
            }

            // Every dealt card is drawn at its current animated position. In REVEAL all of them
            // show their faces, including AI cards that were never turned up.
            foreach (Card card in SpacejackGameState.cards)
            {
                if (card != null)
                {
                    // In REVEAL faces are drawn regardless of card.shown, so the processor only
                    // has to set shown for bust hands during betting.
                    if (card.shown || SpacejackGameState.mode == SpacejackConstant.REVEAL)
                    {
                        MiniGameDrawUtil.DrawingPlayingCardFront(card.face, card.x, card.y, card.sideways);
                    }
                    else
                    {
                        MiniGameDrawUtil.DrawingPlayingCardBack(card.x, card.y, card.sideways, colour);
                    }
                }
            }
        }

        private void DrawUi(int midTableX, int midTableY)
        {
            // Name
            UiDrawUtil.DrawButton(ProgramState.language.GetText("spacejack"), ProgramState.actionInterfaceColour, 0, 0, 2);

            // Chits
            string chits = ProgramState.language.GetText("chits") + ": ¢" + GameState.chits.ToString();
            // Positioned from the right edge using the string's length plus a margin of 6.
            UiDrawUtil.DrawButton(chits, ProgramState.actionInterfaceColour, ProgramState.screenWidth - chits.Length - 6, 0, 2);

            // Controls
            Graphics2D.DrawCentreText(ProgramState.language.GetText("leave"), (int)ProgramState.midScreenX, ProgramState.screenHeight - 2, 'l');

            // Mode-specific prompts; DEAL has no case, so nothing beyond the leave prompt is shown
            // while cards are dealt.
            switch (SpacejackGameState.mode)
            {
                case SpacejackConstant.END:
                    #region END

                    Graphics2D.DrawCentreText(ProgramState.language.GetText("deal"), midTableX, midTableY - 3 - 2, 'd');

                    #endregion
                    break;
                case SpacejackConstant.DRAW:
                    #region DRAW

                    // The draw prompt shows only while the hand is below MAX_HAND, matching the
                    // check in the processor.
                    if (SpacejackGameState.playerBottomLastCard < SpacejackConstant.MAX_HAND)
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("drawCard"), midTableX, midTableY - 3 - 2, 'd');
                    }

                    Graphics2D.DrawText(ProgramState.language.GetText("bet"), midTableX - 5, midTableY + 3 + 1, 'b');

                    #endregion
                    break;
                case SpacejackConstant.OTHER_PLAYERS_DRAW:
                    #region OTHER_PLAYERS_DRAW

                    Graphics2D.DrawCentreText(ProgramState.language.GetText("otherPlayersDrawing"), midTableX, midTableY + 3 + 1);

                    #endregion
                    break;
                case SpacejackConstant.BET:
                    #region BET

                    // A seat's label appears once it has bet above 0 or folded. Left is
                    // right-aligned beside the deck, top sits above it and right follows it.
                    if (SpacejackGameState.playerLeftBet > 0 || SpacejackGameState.playerLeftFold)
                    {
                        Graphics2D.DrawRightText(SpacejackGameState.playerLeftFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerLeftBet), midTableX - 5 - 3, midTableY);
                    }

                    if (SpacejackGameState.playerTopBet > 0 || SpacejackGameState.playerTopFold)
                    {
                        Graphics2D.DrawCentreText(SpacejackGameState.playerTopFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerTopBet), midTableX, midTableY - 3 - 4);
                    }

                    if (SpacejackGameState.playerRightBet > 0 || SpacejackGameState.playerRightFold)
                    {
                        Graphics2D.DrawText(SpacejackGameState.playerRightFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerRightBet), midTableX + 5 + 2, midTableY);
                    }

                    // The pot is shown only while it is above zero.
                    if (SpacejackGameState.pot > 0)
                    {
                        UiDrawUtil.DrawButton("¢" + SpacejackGameState.pot.ToString(), (short)6, midTableX - 2, midTableY);
                    }

                    if (SpacejackGameState.playerBottomFold)
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("fold"), midTableX, midTableY + 3 + 3);
                    }

                    // During the bottom player's turn, the bet controls are hidden while the
                    // processor is paused. Any other seat's turn shows the otherPlayersDrawing
                    // text instead.
                    switch (SpacejackGameState.playerBetting)
                    {
                        case SpacejackConstant.BOTTOM_PLAYER:
                            if (SpacejackGameState.playerBottomFold)
                            {
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("fold"), midTableX, midTableY + 3 + 2);
                            }
                            else if (!SpacejackGameState.halt)
                            {
                                Graphics2D.DrawText("↑", midTableX + 5, midTableY + 3 + 2, '↑');
                                Graphics2D.DrawText("↓", midTableX + 5 + 1, midTableY + 3 + 2, '↓');
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("betChits", SpacejackGameState.playerBottomBet), midTableX, midTableY + 3 + 2);
                                Graphics2D.DrawText(ProgramState.language.GetText("placeBet"), midTableX - 5, midTableY + 3 + 3, 'p');
                                Graphics2D.DrawText(ProgramState.language.GetText("fold"), midTableX - 5, midTableY + 3 + 4, 'f');
                            }
                            break;
                        default:
                            Graphics2D.DrawCentreText(ProgramState.language.GetText("otherPlayersDrawing"), midTableX, midTableY + 3 + 1);
                            break;
                    }

                    #endregion
                    break;
                case SpacejackConstant.REVEAL:
                    #region REVEAL

                    // REVEAL repeats the BET labels and adds the bottom player's own bet or fold.
                    if (SpacejackGameState.playerBottomBet > 0 || SpacejackGameState.playerBottomFold)
                    {
                        Graphics2D.DrawCentreText(SpacejackGameState.playerBottomFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerBottomBet), midTableX, midTableY + 3 + 2);
                    }

                    if (SpacejackGameState.playerLeftBet > 0 || SpacejackGameState.playerLeftFold)
                    {
                        Graphics2D.DrawRightText(SpacejackGameState.playerLeftFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerLeftBet), midTableX - 5 - 3, midTableY);
                    }

                    if (SpacejackGameState.playerTopBet > 0 || SpacejackGameState.playerTopFold)
                    {
                        Graphics2D.DrawCentreText(SpacejackGameState.playerTopFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerTopBet), midTableX, midTableY - 3 - 4);
                    }

                    if (SpacejackGameState.playerRightBet > 0 || SpacejackGameState.playerRightFold)
                    {
                        Graphics2D.DrawText(SpacejackGameState.playerRightFold ? ProgramState.language.GetText("fold") : ProgramState.language.GetText("betChits", SpacejackGameState.playerRightBet), midTableX + 5 + 2, midTableY);
                    }

                    if (SpacejackGameState.pot > 0)
                    {
                        UiDrawUtil.DrawButton("¢" + SpacejackGameState.pot.ToString(), (short)6, midTableX - 2, midTableY);
                    }

                    // The play-again prompt shows at once, even during the pause.
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("playAgain"), midTableX, midTableY - 3 - 2, 'p');

                    // Result text waits for the pause to end. On a bottom win the pot drains each
                    // frame once play resumes, so the winnings line shows lastPot, the pot when
                    // betting ended.
                    if (!SpacejackGameState.halt)
                    {
                        switch (SpacejackGameState.playerWon)
                        {
                            case SpacejackConstant.BOTTOM_PLAYER:
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("youWin"), midTableX, midTableY - 2);
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                break;
                            case SpacejackConstant.LEFT_PLAYER:
                                // The left-win text takes a word chosen by GameState.doggos.
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("leftWin", ProgramState.language.GetText(GameState.doggos ? "doggo" : "catto")), midTableX, midTableY - 2);
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                break;
                            case SpacejackConstant.TOP_PLAYER:
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("topWin"), midTableX, midTableY - 2);
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                break;
                            case SpacejackConstant.RIGHT_PLAYER:
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("rightWin"), midTableX, midTableY - 2);
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("winnings", SpacejackGameState.lastPot), midTableX, midTableY - 1);
                                break;
                            // NO_PLAYER covers a tie at the top score as well as every seat having
                            // folded.
                            case SpacejackConstant.NO_PLAYER:
                                Graphics2D.DrawCentreText(ProgramState.language.GetText("noWin"), midTableX, midTableY - 2);
                                break;
                        }
                    }

                    #endregion
                    break;
            }
        }
    }
}
