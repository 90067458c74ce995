namespace Game
{
    // Draws an SDARS menu: a column of one-row buttons standing on row y (its last button on row y - 1), each
    // with its label from the language and its key marked. A button whose action is not available is greyed;
    // hidden buttons take no row and a divider is an empty row. While ProgramState.uiAnimation is on, the menu
    // grows a button per Sdars tick after each Sdars.Reset().
    internal static class SdarsDrawUtil
    {
        public static void DrawMenu(SdarsButton[] menu, int x, int y)
        {
            DrawMenu(menu, x, y, false, false, false);
        }

        // drawToRight: the menu stands in a right-hand corner, its buttons ending on column x.
        public static void DrawMenu(SdarsButton[] menu, int x, int y, bool drawToRight)
        {
            DrawMenu(menu, x, y, false, drawToRight, false);
        }

        // rightToLeft: the buttons are listed from the last to the first.
        // bottomUp: the menu is built up from its bottom-right corner at (x, y): its buttons end on column x;
        // otherwise from its bottom-left corner, its buttons starting on column x.
        // alwaysReset: the menu is drawn whole, as it stands once grown, whatever Sdars.ticks is.
        public static void DrawMenu(SdarsButton[] menu, int x, int y, bool rightToLeft, bool bottomUp, bool alwaysReset)
        {
            int rows = 0;
            int width = 1;
            foreach (SdarsButton button in menu)
            {
                if (button.Id == Sdars.DIVIDER)
                {
                    rows++;
                }
                else if (!IsHidden(button))
                {
                    rows++;
                    int buttonWidth = SdarsButton.GetWidth(button);
                    if (buttonWidth > width)
                    {
                        width = buttonWidth;
                    }
                }
            }

            int shown = alwaysReset || !ProgramState.uiAnimation ? rows : Sdars.ticks;
            int left = bottomUp ? x - width + 1 : x;
            int row = 0;
            for (int i = 0; i < menu.Length && row < shown; i++)
            {
                SdarsButton button = menu[rightToLeft ? menu.Length - 1 - i : i];
                if (button.Id != Sdars.DIVIDER && IsHidden(button))
                {
                    continue;
                }

                int buttonY = y - rows + row;
                if (button.Id != Sdars.DIVIDER)
                {
                    DrawButton(button, left, buttonY, width);
                }
                row++;
            }
        }

        private static bool IsHidden(SdarsButton button)
        {
            return button.Mode == Sdars.HIDDEN_ON || button.Mode == Sdars.HIDDEN_DYNAMIC_ON;
        }

        private static void DrawButton(SdarsButton button, int x, int y, int width)
        {
            bool available = SdarsButton.ButtonAvailable(button);
            short colour = available ? ProgramState.actionInterfaceColour : Colour.DARK_GREY;
            string label = ProgramState.language.GetText(button.Label);

            Graphics2D.DrawHorizontalLine(' ', Colour.WHITE, colour, x, y, x + width);
            if (available && button.Key != ' ')
            {
                // 'X' stands for L or escape: the L of "Leave". The space bar is named in its labels instead.
                Graphics2D.DrawText(label, x + 1, y, button.Key == 'X' ? 'l' : button.Key);
            }
            else if (available)
            {
                Graphics2D.DrawText(label, x + 1, y);
            }
            else
            {
                Graphics2D.DrawColouredText(label, Colour.LIGHT_GREY, x + 1, y);
            }
        }
    }
}
