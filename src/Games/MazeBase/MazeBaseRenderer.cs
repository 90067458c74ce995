/*
 * Draws the maze minigame from the shared state that the processor updates, picking a screen by
 * MazeBaseGameState.state and then drawing the arcade frame, title and help buttons over it in
 * every state. The play screen renders the 3D map and overlays the HUD: vignette border, health,
 * keys, level, rescued count and the sword swing. Nothing here changes game state; it only reads
 * counters such as swordPosition and vignetteTicks, which the processor counts down.
 */
using System;

namespace Game.MazeBase
{
    /// <summary>
    /// Object for rendering the Maze Base game.  
    /// </summary>
    internal class MazeBaseRenderer
    {
        /// <summary>
        /// Draw the various screens that constitute part of the Maze Base game.
        /// </summary>
        public void Draw()
        {
            switch (MazeBaseGameState.state)
            {
                // Menu screen
                case 0:
                {
                    ImageDrawUtil.DrawImage(Resource.mazeBase, 20, 11);
                    
                    // The title is centred by hand, shifted left from midScreenX by half its text
                    // length, and drawn with colour 4.
                    Graphics2D.DrawColouredText(ProgramState.language.GetText("mazeBase"), 4, ProgramState.midScreenX - ProgramState.language.GetText("mazeBase").Length / 2, 17);

                    // The 'n' passed here matches the N key that ProcessMenu listens for to start
                    // a game.
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("newGame"), (int) ProgramState.midScreenX, 20, 'n');
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseBlurb0"), (int) ProgramState.midScreenX, 22);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseBlurb1"), (int) ProgramState.midScreenX, 23);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseBlurb2"), (int) ProgramState.midScreenX, 24);

                    break;
                }

                // Actual gameplay screen.
                case 1:
                {
                    // The 3D view is skipped while GameState.recalculating3dGeometry is set, but
                    // the HUD is still drawn, so it stays on screen during the rebuild.
                    if (!GameState.recalculating3dGeometry)
                    {
                        Graphics3D.Render3D(MazeBaseGameState.map, true, -40, 16);
                    }
                    
                    DrawHud();

                    break;
                }
                
                // Victory screen
                case 2:
                {
                    // On one particular calendar day, read from DateTime.Today, seven alternative
                    // lines replace the usual single victory text.
                    DateTime date = DateTime.Today;
                    
                    if (date.Month == 4 && date.Day == 1)
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb0"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY - 6);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb1"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY - 4);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb2"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY - 3);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb3"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY - 1);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb4"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb5"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY + 2);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinLolBlurb6"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY + 3);
                    }
                    else
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinBlurb"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY);
                    }
                    
                    // The rescue target is the sum of MazeBaseConstant.POINTS_PER_LEVEL; the score
                    // is shown as points/total, and the two extra lines appear only when every
                    // point was collected.
                    int total = 0;
                    
                    foreach (int value in MazeBaseConstant.POINTS_PER_LEVEL)
                    {
                        total += value;
                    }
                    
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseAliensSaved", MazeBaseGameState.points + "/" + total), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY + 8);

                    if (total == MazeBaseGameState.points)
                    {
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinCookie0"), (int)ProgramState.midScreenX, (int)ProgramState.midScreenY + 10);
                        Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseWinCookie1"), (int)ProgramState.midScreenX, (int)ProgramState.midScreenY + 11);
                    }

                    // 'b' matches the B key that ProcessEnd uses to return to the menu.
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("back"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY + 14, 'b');

                    break;
                }
                
                // Defeat screen.
                case 3:
                {
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseLoseBlurb0"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("mazeBaseLoseBlurb1"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY + 2);
                    
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("back"), (int) ProgramState.midScreenX, (int) ProgramState.midScreenY + 14, 'b');

                    break;
                }
            }

            // Drawn after whichever screen was chosen, so the arcade frame and its text sit on top
            // of it in every state, including any unknown state value.
            DrawUi();
        }

        /// <summary>
        /// Draw extra information on the 3D game view, e.g. health.
        /// </summary>
        private void DrawHud()
        {
            // While the vignette counts down, four boxes in the vignette colour outline the 80 by
            // 40 view: a strip along the top, a strip just above the status bar, and columns on
            // the left and right edges.
            if (MazeBaseGameState.vignetteTicks > 0)
            {
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, (int)ProgramState.midScreenX - 40, (int)ProgramState.midScreenY - 20, (int)ProgramState.midScreenX + 40, (int)ProgramState.midScreenY - 16);
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, (int)ProgramState.midScreenX - 40, (int)ProgramState.midScreenY + 12, (int)ProgramState.midScreenX + 40, (int)ProgramState.midScreenY + 16);
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, (int)ProgramState.midScreenX - 40, (int)ProgramState.midScreenY - 20, (int)ProgramState.midScreenX - 36, (int)ProgramState.midScreenY + 20);
                Graphics2D.DrawRoundedBox(MazeBaseGameState.vignetteColour, (int)ProgramState.midScreenX + 36, (int)ProgramState.midScreenY - 20, (int)ProgramState.midScreenX + 40, (int)ProgramState.midScreenY + 20);
            }

            // The status bar runs along the bottom of the view, with a box in colour 0 at its
            // centre where the player's current frame is drawn.
            Graphics2D.DrawRoundedBox(8, (int)ProgramState.midScreenX - 40, (int)ProgramState.midScreenY + 16, (int)ProgramState.midScreenX + 40, (int)ProgramState.midScreenY + 20);
            Graphics2D.DrawRoundedBox(0, (int)ProgramState.midScreenX - 4, (int)ProgramState.midScreenY + 16, (int)ProgramState.midScreenX + 4, (int)ProgramState.midScreenY + 20);

            ImageDrawUtil.DrawCharacterFrame(MazeBaseGameState.playerFrame, (int)ProgramState.midScreenX - 3, (int)ProgramState.midScreenY + 16);
            
            Graphics2D.DrawCharacter(4, 15, '+', (int)ProgramState.midScreenX - 39, (int)ProgramState.midScreenY + 17);

            // Health is a row of ten cells from midScreenX − 37: cells below the health value use
            // colour 4, the rest colour 0, so health 7 shows seven lit cells and three dark ones.
            for (int count = 0; count < 10; count++)
            {
                if (count < MazeBaseGameState.health)
                {
                    Graphics2D.DrawCharacter(4, 4, '█', (int) ProgramState.midScreenX - 37 + count, (int) ProgramState.midScreenY + 17);
                }
                else
                {
                    Graphics2D.DrawCharacter(0, 0, '█', (int) ProgramState.midScreenX - 37 + count, (int) ProgramState.midScreenY + 17);
                }
            }
            
            // One glyph per held key follows on the row below, starting at the same column.
            for (int count = 0; count < MazeBaseGameState.keys; count++)
            {
                Graphics2D.DrawCharacter(6, 4, '¥', (int) ProgramState.midScreenX - 37 + count, (int) ProgramState.midScreenY + 18);
            }

            // The level is shown one-based against five floors, so internal level 0 reads 1/5.
            Graphics2D.DrawRightText(ProgramState.language.GetText("level") + (MazeBaseGameState.level + 1) + "/5", (int)ProgramState.midScreenX + 38, (int)ProgramState.midScreenY + 17);

            // The rescued count draws one glyph per point leftwards from midScreenX + 34, capped
            // at 30 glyphs, with the exact number right-aligned after them; nothing is drawn at
            // zero.
            if (MazeBaseGameState.points > 0)
            {
                for (int count = 0; count < MazeBaseGameState.points && count < 30; count++)
                {
                    Graphics2D.DrawCharacter(10, 'δ', (int)ProgramState.midScreenX + 34 - count, (int)ProgramState.midScreenY + 18);
                }
                
                Graphics2D.DrawRightText("x" + MazeBaseGameState.points, (int)ProgramState.midScreenX + 38, (int)ProgramState.midScreenY + 18);
            }

            // swordPosition sets how far the blade rises above the status bar: at 20 the outer box
            // spans midScreenY − 4 to + 16 and the inner one starts two rows lower, both shrinking
            // as ProcessUiTimer counts the value down.
            if (MazeBaseGameState.swordPosition > 0)
            {
                Graphics2D.DrawRoundedBox(GameState.engineColour, (int)ProgramState.midScreenX + 10, (int)ProgramState.midScreenY + 16 - MazeBaseGameState.swordPosition, (int)ProgramState.midScreenX + 20, (int)ProgramState.midScreenY + 16);
                Graphics2D.DrawRoundedBox(15, (int)ProgramState.midScreenX + 12, (int)ProgramState.midScreenY + 18 - MazeBaseGameState.swordPosition, (int)ProgramState.midScreenX + 18, (int)ProgramState.midScreenY + 16);
            }
        }

        /// <summary>
        /// Draw the user interface elements.
        /// </summary>
        private void DrawUi()
        {
            // The arcade scene is drawn first so the title, the leave hint (passed with 'l') and
            // the help buttons appear over it.
            ImageDrawUtil.DrawScene(Resource.arcadeScene);

            Graphics2D.DrawText(ProgramState.language.GetText("mazeBase"), (int) ProgramState.midScreenX - 40, (int) ProgramState.midScreenY - 22);
            Graphics2D.DrawText(ProgramState.language.GetText("leave"), (int) ProgramState.midScreenX - 40, (int) ProgramState.midScreenY + 21, 'l');
	        
            // Buttons
            UiDrawUtil.DrawButton(ProgramState.language.GetText("walkHelp"), ProgramState.actionInterfaceColour, 14, ProgramState.screenHeight - 3);
            // The two help buttons sit three and six rows above the bottom of the screen.
            UiDrawUtil.DrawButton(ProgramState.language.GetText("swordHelp"), ProgramState.actionInterfaceColour, 14, ProgramState.screenHeight - 6);
        }
    }
}
