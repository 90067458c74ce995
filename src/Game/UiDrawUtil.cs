/*
 * Draws the game's interface widgets straight from shared static state in ProgramState and
 * GameState, and keeps no state of its own beyond the line-break marker. The buttons, tile info
 * and open transmission all start from DrawButtonBody, which paints a filled frame sized from the
 * text before the caller writes the text over it. Animated pieces such as the countdown, the
 * spinners and the typing cursor read flash and step counters that are set elsewhere. Each call
 * therefore draws a single frame and has to be repeated every frame to animate. Where one piece
 * overlays another, as in the shop and the tile info, the order of the drawing calls matters.
 */
namespace Game
{
    // The interface's widgets, drawn with Graphics2D from the state the processors keep.
    // A button is three rows from (x, y): a half-block edge, the text row (y + 1) and a half-block edge, so
    // buttons three rows apart stack and one at y = -1 shows its text on the top row. The variant pads the
    // text with variant + 1 cells on each side.
    internal static class UiDrawUtil
    {
        /// <summary>
        /// DrawMultilineButton and DrawTransmissions split on this separator, and DrawTileInfo
        /// joins its lines with it.
        /// </summary>
        private const string LINE_BREAK = "<br/>";

        public static void DrawButton(string text, short colour, int x, int y)
        {
            // Variant 0 pads one cell on each side, so "OK" gets a body width of 2 + 2 = 4 with
            // its text at x + 1.
            DrawButton(text, colour, x, y, 0);
        }

        public static void DrawButton(string text, short colour, int x, int y, int variant)
        {
            // The body is drawn first so that the text overwrites its blank row; "Go" with variant
            // 1 gives a width of 2 + 4 = 6 and puts the text at x + 2.
            DrawButtonBody(1, text.Length + 2 * (variant + 1), colour, x, y);
            Graphics2D.DrawText(text, x + variant + 1, y + 1);
        }

        public static void DrawButton(string text, short colour, int x, int y, int variant, char highlight)
        {
            DrawButtonBody(1, text.Length + 2 * (variant + 1), colour, x, y);
            // The same as the plain variant, except that highlight is handed on to DrawText.
            Graphics2D.DrawText(text, x + variant + 1, y + 1, highlight);
        }

        // A button of several lines (separated by <br/>), such as the message and warning lines.
        public static void DrawMultilineButton(string text, short colour, int x, int y, int variant)
        {
            string[] lines = text.Split(LINE_BREAK);
            // The width is the longest line. An empty text splits into one empty line, which gives
            // width 0 and a frame of padding only.
            int width = 0;
            foreach (string line in lines)
            {
                if (line.Length > width)
                {
                    width = line.Length;
                }
            }

            // There is one filled row per line, so the bottom edge lands at y + lines.Length + 1;
            // three lines at y = 0 take rows 0 to 4.
            DrawButtonBody(lines.Length, width + 2 * (variant + 1), colour, x, y);
            for (int i = 0; i < lines.Length; i++)
            {
                Graphics2D.DrawText(lines[i], x + variant + 1, y + 1 + i);
            }
        }

        private static void DrawButtonBody(int lines, int width, short colour, int x, int y)
        {
            // The top edge is drawn with ▄ in the colour, then each text row is filled with spaces
            // in white on the colour, then the bottom edge is drawn with ▀.
            Graphics2D.DrawHorizontalLine('▄', colour, x, y, x + width);
            for (int i = 1; i <= lines; i++)
            {
                Graphics2D.DrawHorizontalLine(' ', Colour.WHITE, colour, x, y + i, x + width);
            }
            Graphics2D.DrawHorizontalLine('▀', colour, x, y + lines + 1, x + width);
        }

        // The self-destruct countdown (GameState.destructionCountdown seconds), centred on x + 6.
        public static void DrawCountdownClock(int x, int y)
        {
            // The 13-by-3 frame switches between red and pink each time flash changes.
            Graphics2D.DrawRoundedBox(ProgramState.flash ? Colour.RED : Colour.PINK, x, y, x + 12, y + 2);
            Graphics2D.DrawCentreText("T - " + GameState.destructionCountdown, x + 6, y + 1);
        }

        // Twelve steps (ProgramState.loadingSpinner) round the edge of a 5 x 3 block, with a fading tail.
        public static void DrawLoadingSpinner(int x, int y)
        {
            for (int step = 0; step < 12; step++)
            {
                // behind counts how many steps the head has passed this cell. Adding 12 keeps the
                // left side positive for any non-negative spinner value; for example, spinner 2
                // and step 4 give (2 - 4 + 12) % 12 = 10, a dim dot.
                int behind = (ProgramState.loadingSpinner - step + 12) % 12;
                short colour = behind == 0 ? Colour.WHITE : behind == 1 ? Colour.LIGHT_GREY : Colour.DARK_GREY;
                // The head is a white ■. The cell one behind is a light grey •, the cell two
                // behind is a dark grey •, and the rest are dark grey ·.
                char character = behind == 0 ? '■' : behind < 3 ? '•' : '·';
                int cellX;
                int cellY;
                // Steps 0 to 4 run left to right along the top row and step 5 is the right end of
                // the middle row. Steps 6 to 10 run right to left along the bottom row, from x + 4
                // to x, and step 11 closes the loop at the left of the middle row.
                if (step < 5)
                {
                    cellX = x + step;
                    cellY = y;
                }
                else if (step == 5)
                {
                    cellX = x + 4;
                    cellY = y + 1;
                }
                else if (step < 11)
                {
                    cellX = x + 10 - step;
                    cellY = y + 2;
                }
                else
                {
                    cellX = x;
                    cellY = y + 1;
                }
                Graphics2D.DrawCharacter(colour, character, cellX, cellY);
            }
        }

        // One cell turning through eight steps (ProgramState.spinner).
        public static void DrawSpinner(int x, int y)
        {
            // spinner % 8 indexes the eight-character string, in which the four shapes appear
            // twice.
            Graphics2D.DrawCharacter(Colour.WHITE, "│/─\\│/─\\"[ProgramState.spinner % 8], x, y);
        }

        // Cross hairs round (x, y), which is left for what is under the marker.
        public static void DrawPanMarker(int x, int y)
        {
            // The centre cell is not drawn, so whatever lies under the marker stays visible.
            Graphics2D.DrawCharacter(Colour.WHITE, '─', x - 2, y);
            Graphics2D.DrawCharacter(Colour.WHITE, '─', x - 1, y);
            Graphics2D.DrawCharacter(Colour.WHITE, '─', x + 1, y);
            Graphics2D.DrawCharacter(Colour.WHITE, '─', x + 2, y);
            Graphics2D.DrawCharacter(Colour.WHITE, '│', x, y - 1);
            Graphics2D.DrawCharacter(Colour.WHITE, '│', x, y + 1);
        }

        // The search box centred on x: its title and what is being typed (ProgramState.typedString).
        public static void DrawSearchDialog(string title, int x, int y)
        {
            // The width is the longer of the title and the typed text plus one cell for the
            // cursor. For example, title "Find" and typed "abcdefg" give length 8 and half 4, so
            // the box runs from x - 6 to x + 6.
            int length = title.Length;
            if (ProgramState.typedString.Length + 1 > length)
            {
                length = ProgramState.typedString.Length + 1;
            }
            // Integer division rounds down, so an odd length of 7 gives half 3.
            int half = length / 2;

            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x - half - 2, y, x + half + 2, y + 4);
            Graphics2D.DrawText(title, x - half, y + 1);
            Graphics2D.DrawBox(0, x - half, y + 2, x + half, y + 3);
            // The typed text goes on the first row of the inner box drawn just before it.
            Graphics2D.DrawText(ProgramState.typedString, x - half, y + 2);
            if (ProgramState.flash)
            {
                // The cursor blinks with flash in the cell right after the last typed character.
                Graphics2D.DrawCharacter(Colour.WHITE, '▌', x + ProgramState.typedString.Length - half, y + 2);
            }
        }

        // A shop's counter (GameState.currentMenu), 70 x 20 from (x, y): the chosen item in the middle row.
        public static void DrawShop(string title, int x, int y)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 70, y + 20);
            // The black box inside the outer one leaves a one-cell coloured border.
            Graphics2D.DrawRoundedBox(Colour.BLACK, x + 1, y + 1, x + 69, y + 19);
            Graphics2D.DrawText(title, x + 2, y + 1);
            Graphics2D.DrawRightText(ProgramState.language.GetText("chits") + ": ¢" + GameState.chits, x + 66, y + 1);

            Graphics2D.DrawRightText(ProgramState.language.GetText("you"), x + 55, y + 3);
            Graphics2D.DrawRightText(ProgramState.language.GetText("buy"), x + 62, y + 3);
            Graphics2D.DrawRightText(ProgramState.language.GetText("sell"), x + 68, y + 3);

            ShopItem[] menu = GameState.currentMenu;
            if (menu != null && menu.Length > 0)
            {
                // Six rows are drawn around the choice. rowY = y + 8 + 2i puts them two apart from
                // y + 4 to y + 14, with the chosen item at y + 8 beside the arrow.
                for (int i = -2; i <= 3; i++)
                {
                    // Adding menu.Length * 3 keeps the sum non-negative so the list wraps round.
                    // With 4 items and choice 0, i = -2 gives (0 - 2 + 12) % 4 = 2, and menus
                    // shorter than six items show some items twice.
                    int index = (GameState.menuChoice + i + menu.Length * 3) % menu.Length;
                    ShopItem item = menu[index];
                    int rowY = y + 8 + i * 2;

                    Graphics2D.DrawText(ProgramState.language.GetTileName((short)item.ItemId), x + 21, rowY);
                    Graphics2D.DrawText("x" + InventoryUtil.GetAmount((short)item.ItemId), x + 49, rowY);
                    // A price at or below METADATA_NULL is left blank, so an item can be offered
                    // to buy only or sell only.
                    if (item.BuyPrice > Constant.METADATA_NULL)
                    {
                        Graphics2D.DrawColouredRightText("¢" + ShopUtil.AdjustBuyPrice(item.BuyPrice, GameState.inEntity), Colour.RED, x + 62, rowY);
                    }
                    if (item.SellPrice > Constant.METADATA_NULL)
                    {
                        Graphics2D.DrawColouredRightText("¢" + ShopUtil.AdjustSellPrice(item.SellPrice, GameState.inEntity), Colour.RED, x + 68, rowY);
                    }
                    // A separator goes under every row but the last.
                    if (i < 3)
                    {
                        Graphics2D.DrawLine(Colour.DARK_GREY, x + 20, rowY + 1, x + 68, rowY + 1);
                    }
                }

                Graphics2D.DrawCharacter(Colour.RED, '→', x + 20, y + 8);
                Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x + 1, y + 3, x + 19, y + 11);
                // The preview indexes the menu with menuChoice directly, without wrapping, so
                // menuChoice has to be a valid index.
                ImageDrawUtil.DrawImage(Resource.items[menu[GameState.menuChoice].ItemId], x + 2, y + 4);
            }

            // The column dividers run from the header row down to the last item row at y + 14.
            Graphics2D.DrawLine(Colour.DARK_GREY, x + 48, y + 3, x + 48, y + 14);
            Graphics2D.DrawLine(Colour.DARK_GREY, x + 56, y + 3, x + 56, y + 14);
            Graphics2D.DrawLine(Colour.DARK_GREY, x + 63, y + 3, x + 63, y + 14);

            // Both menus sit on the bottom border row, and the second is passed the extra true
            // argument.
            SdarsDrawUtil.DrawMenu(Sdars.SHOP_LEFT_MENU, x + 2, y + 19);
            SdarsDrawUtil.DrawMenu(Sdars.SHOP_RIGHT_MENU, x + 68, y + 19, true);
        }

        // What the player asked about (GameState.showInfoForTile): its preview and name, then its description.
        public static void DrawTileInfo(int x, int y)
        {
            DrawTileInfo(x, y, Colour.TRANSPARENT);
        }

        // colour: the soil colour the tile's preview stands on.
        public static void DrawTileInfo(int x, int y, short colour)
        {
            // A negative tile means nothing is selected, and nothing is drawn.
            if (GameState.showInfoForTile < 0)
            {
                return;
            }

            short tile = GameState.showInfoForTile;
            // The two leading spaces leave room on the name row for the preview, which is drawn at
            // x + 1, y + 1. A blank line follows, then the description wrapped at 40.
            string text = "  " + ProgramState.language.GetTileName(tile) + LINE_BREAK + LINE_BREAK +
                LanguageUtil.WrapText(ProgramState.language.GetTileInfo(tile), 40);
            DrawMultilineButton(text, ProgramState.neutralInterfaceColour, x, y, 0);
            // The preview is drawn after the button so that it lands over those leading spaces.
            TileDrawUtil.DrawTilePreview((byte)tile, x + 1, y + 1, colour);
        }

        // A lamp: green when on, red when off.
        public static void DrawTrafficLight(bool on, int x, int y)
        {
            Graphics2D.DrawCharacter(on ? Colour.MINT : Colour.RED, '•', x, y);
        }

        // Closed: a flashing notice while a transmission is unread. Open: the one being viewed, with the
        // sender's portrait (static while the picture settles or the communications are damaged).
        public static void DrawTransmissions(int x, int y)
        {
            // The transmission is fetched here but used only when the panel is open.
            Transmission transmission = TransmissionUtil.GetCurrent();

            if (!GameState.transmissionsOpen)
            {
                // The notice is unread if any received transmission is not seen; a null list
                // counts as none.
                bool unread = false;
                if (GameState.transmissions != null)
                {
                    foreach (Transmission received in GameState.transmissions)
                    {
                        unread |= !received.seen;
                    }
                }
                if (unread)
                {
                    // The text alternates between the message and its blank form as flash changes.
                    DrawButton(ProgramState.flash ? ProgramState.language.GetText("incomingTransmission") : ProgramState.language.incomingTransmissionBlank,
                        ProgramState.actionInterfaceColour, x, y);
                }
                return;
            }

            if (transmission == null)
            {
                DrawButton(ProgramState.language.GetText("noTransmissions"), ProgramState.neutralInterfaceColour, x, y);
                return;
            }

            string header = ProgramState.language.GetText("transmissions") + " " +
                ProgramState.language.GetText("transmission", GameState.viewingTransmission + 1, GameState.transmissions.Count);
            string help = ProgramState.language.GetText("scrollTransmissions");
            string[] lines = transmission.text.Split(LINE_BREAK);
            // The width is the longest of the header, the help line and the text lines.
            int width = header.Length > help.Length ? header.Length : help.Length;
            foreach (string line in lines)
            {
                if (line.Length > width)
                {
                    width = line.Length;
                }
            }
            int top = y + 1;
            // The height is the text lines plus three, with a minimum of 6 so the portrait box
            // fits; one line gives bottom = top + 6, with the help at top + 5.
            int bottom = top + (lines.Length + 3 > 6 ? lines.Length + 3 : 6);

            // The extra 11 columns hold the portrait and its margin, since the text starts at x +
            // 10, plus the right border.
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, top, x + width + 11, bottom);
            Graphics2D.DrawRoundedBox(Colour.BLACK, x + 1, top + 1, x + 9, top + 5);
            bool staticOnly = GameState.shipComponents[2] || GameState.transmissionStaticUpdate > ProgramUtil.GetMillis();
            // While static is shown, the frame switches between two fixed frames with flash
            // instead of showing the transmission's own frame.
            ImageDrawUtil.DrawCharacterFrame(staticOnly ? (ProgramState.flash ? (byte)24 : (byte)25) : transmission.frame, x + 2, top + 1);

            Graphics2D.DrawText(header, x + 10, top + 1);
            for (int i = 0; i < lines.Length; i++)
            {
                Graphics2D.DrawText(lines[i], x + 10, top + 2 + i);
            }
            // The help line sits on the row just above the bottom border.
            Graphics2D.DrawText(help, x + 10, bottom - 1);
        }
    }
}
