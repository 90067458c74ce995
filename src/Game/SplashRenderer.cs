/*
 * Draws the splash for the current creditsSplashPosition: nothing unless it lies strictly between
 * 0 and screenWidth, the logo only while it is at or left of midScreenX + 1's left, and a
 * 15-column credits box centred on it.
 */
namespace Game
{
    class SplashRenderer
    {
        public void Draw()
        {
            if(ProgramState.creditsSplashPosition > 0 && ProgramState.creditsSplashPosition < ProgramState.screenWidth)
            {
                if(ProgramState.creditsSplashPosition < ProgramState.midScreenX + 1)
                {
                    DrawRdLogo();
                }

                // Only draw if on screen
                if(ProgramState.creditsSplashPosition-7 <= ProgramState.screenWidth)
                {
                    // The box spans position-7 to position+7 and rows midScreenY-2 to
                    // midScreenY+2, with the two credit lines on rows midScreenY-1 and midScreenY.
                    Graphics2D.DrawRoundedBox(9, ProgramState.creditsSplashPosition - 7, ProgramState.midScreenY - 2, ProgramState.creditsSplashPosition + 7, ProgramState.midScreenY + 2);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("credits1"), (int)ProgramState.creditsSplashPosition, ProgramState.midScreenY - 1);
                    Graphics2D.DrawCentreText(ProgramState.language.GetText("credits2"), (int)ProgramState.creditsSplashPosition, (int)ProgramState.midScreenY);
                }
            }
        }

        private void DrawRdLogo()
        {
            // RD_LOGO is indexed [y,x]; each set cell of the 14 by 7 grid becomes a full block,
            // filling columns midScreenX-7 to midScreenX+6 and rows midScreenY-13 to midScreenY-7.
            for (int x = 0; x < 14; x++)
            {
                for (int y = 0; y < 7; y++)
                {
                    if (Constant.RD_LOGO[y,x])
                    {
                        Graphics2D.DrawCharacter('█', ProgramState.midScreenX + x - 7, (ProgramState.midScreenY - 10) + y - 3);
                    }
                }
            }
        }
    }
}
