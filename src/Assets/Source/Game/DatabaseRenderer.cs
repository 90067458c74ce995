/*
 * Draws the database terminal. It shows a timed loading animation until the intro sequence reaches
 * 220, then a two-pane browser: page navigation on the left and the selected page's text, image or
 * blueprint on the right. Navigation state lives on GameState.currentDatabasePage (its children,
 * open flag and navigation index), and the cursoring flag decides whether input focus sits on the
 * list or on the page text. Classified keys and text are censored before drawing. The pirate
 * variant swaps both the planet and the root text. When the UI is shown, menus and a search dialog
 * are drawn over the terminal.
 */
using System;
using System.Collections.Generic;

namespace Game
{
    internal class DatabaseRenderer
    {
        public void Draw()
        {
            if (ProgramState.showUi)
            {
                DrawTerminal(ProgramState.midScreenX - 50, ProgramState.midScreenY - 20);
            }

            if (ProgramState.showUi)
            {
                DrawUi();
            }
        }

        private void DrawTerminal(int x, int y)
        {
            System currentSystem = PlayerUtil.GetCurrentSystem();
            Entity currentEntity = PlayerUtil.GetCurrentEntity(currentSystem);
            // The pirate variant needs both a pirate port as the current entity and a player 3D X
            // position above 24.
            bool isPirateDatabase = EntityUtil.IsPiratePort(currentSystem, currentEntity) && GameState.player3dX > 24;
            Graphics2D.DrawRoundedBox(7, x, y, x + 100, y + 40);
            Graphics2D.DrawRoundedBox(0, x + 2, y + 1, x + 98, y + 39);

            if (GameState.databaseIntroSequence >= 220)
            {
                DrawNavigation(x + 1, y + 2);
                Graphics2D.DrawVerticalLine(' ', (short)7, (short)7, x + 39, y + 1, y + 39);
                DrawCursoringHighlight(x, y);
                DrawCurrentPage(x, y, isPirateDatabase);
                DrawFade(x + 40, y + 5);
            }
            else
            {
                string dots;

                // Each dot appears after 10 more intro ticks and the count cycles through four
                // states; at sequence 57, 57 / 10 % 4 = 1 gives one dot.
                switch (GameState.databaseIntroSequence / 10 % 4)
                {
                    case 0:
                        dots = "";
                        break;
                    case 1:
                        dots = ".";
                        break;
                    case 2:
                        dots = "..";
                        break;
                    case 3:
                        dots = "...";
                        break;
                    default:
                        dots = "";
                        break;
                }

                Graphics2D.DrawText(ProgramState.language.GetText("loading") + dots, x + 46, y + 37);
                // The three bars grow upward from y + 38. The first follows the intro scale times
                // 20, and the others follow the sequence divided by 6 and by 10, so at sequence
                // 120 they stand 20 and 12 rows high.
                Graphics2D.DrawVerticalLine('█', (short)15, (short)15, x + 88, y + 38 - (int)(GameState.databaseIntroScale * 20f), y + 38);
                Graphics2D.DrawVerticalLine('█', (short)15, (short)15, x + 92, y + 38 - GameState.databaseIntroSequence / 6, y + 38);
                Graphics2D.DrawVerticalLine('█', (short)15, (short)15, x + 96, y + 38 - GameState.databaseIntroSequence / 10, y + 38);
                // These two bars act like digit readouts: at sequence 57 they are 5 and 7 cells
                // long.
                Graphics2D.DrawHorizontalLine('■', (short)15, (short)15, x + 5, y + 28, x + 5 + GameState.databaseIntroSequence / 10 % 10);
                Graphics2D.DrawHorizontalLine('■', (short)15, (short)15, x + 5, y + 30, x + 5 + GameState.databaseIntroSequence % 10);
            }

            // The planet is drawn only at the root page while it is closed, and it is drawn after
            // both branches, so it overlays the loading screen as well as the browser. The light
            // cone angles are reset before each draw.
            if (GameState.currentDatabasePage.parent == null && !GameState.currentDatabasePage.open)
            {
                GameState.planet3dLightConeAngleX = 10.0f;
                GameState.planet3dLightConeAngleY = 10.0f;
                Graphics2D.Draw3dPlanet(isPirateDatabase ? GameState.pirateDatabasePlanet3dRles : GameState.databasePlanet3dRles, x + GameState.databaseIntroPositionX, y + GameState.databaseIntroPositionY, GameState.databaseIntroScale);
            }
        }

        private void DrawNavigation(int x, int y)
        {
            // At the closed root, the header acts as the selectable menu entry with a right arrow;
            // anywhere else it is shown inactive with a left arrow back to the parent.
            bool drawMenu = GameState.currentDatabasePage.parent == null && !GameState.currentDatabasePage.open;
            string key = GameState.currentDatabasePage.key;

            if (DatabaseUtil.IsClassified(key))
            {
                key = DatabaseUtil.Censor(key);
            }

            DrawFakeSdarsButton(key, x, y, GameState.currentDatabasePage.key.Length + 6, drawMenu && !GameState.databaseCursoring ? ProgramState.actionInterfaceColour : (short)8, !drawMenu, drawMenu, GameState.currentDatabasePage.tile);

            if (GameState.currentDatabasePage.open && GameState.currentDatabasePage.pages != null)
            {
                // The navigation index is clamped in place so that a child list shorter than the
                // stored index cannot be read out of range; DrawCurrentPage does the same check.
                if (GameState.currentDatabasePage.navigation > GameState.currentDatabasePage.pages.Length - 1)
                {
                    GameState.currentDatabasePage.navigation = GameState.currentDatabasePage.pages.Length - 1;
                }

                int maxWidth = 1;
                int minPageIndex;
                int maxPageIndex;

                foreach (DatabasePage page in GameState.currentDatabasePage.pages)
                {
                    if (page.key.Length > maxWidth)
                    {
                        maxWidth = page.key.Length;
                    }
                }

                // Longer lists show a 16-row window centred on the selection and clamped at both
                // ends. With 20 pages, navigation 3 gives rows 0 to 15; navigation 15 gives 7 to
                // 23, cut to 7 to 19.
                if (GameState.currentDatabasePage.pages.Length > 16)
                {
                    minPageIndex = GameState.currentDatabasePage.navigation - 8;
                    maxPageIndex = GameState.currentDatabasePage.navigation + 8;

                    if (minPageIndex < 0)
                    {
                        minPageIndex = 0;
                        maxPageIndex = 16;
                    }

                    if (maxPageIndex > GameState.currentDatabasePage.pages.Length)
                    {
                        maxPageIndex = GameState.currentDatabasePage.pages.Length;
                    }
                }
                else
                {
                    minPageIndex = 0;
                    maxPageIndex = GameState.currentDatabasePage.pages.Length;
                }

                int j = 0;

                for (int i = minPageIndex; i < maxPageIndex; i++)
                {
                    string pageKey = GameState.currentDatabasePage.pages[i].key;

                    if (DatabaseUtil.IsClassified(pageKey))
                    {
                        pageKey = DatabaseUtil.Censor(pageKey);
                    }

                    DrawFakeSdarsButton(pageKey, x + 1, y + 3 + j * 2, maxWidth + 6, GameState.databaseCursoring ? (short)8 : GameState.currentDatabasePage.navigation == i ? ProgramState.actionInterfaceColour : ProgramState.neutralInterfaceColour, false, GameState.currentDatabasePage.pages[i].pages != null, GameState.currentDatabasePage.pages[i].tile);
                    j++;
                }

                // Buttons two rows apart share border rows, so the selected child is drawn again
                // last. That keeps its highlighted borders on top of its neighbours. Its row is
                // its offset from the window start.
                string selectionKey = GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].key;

                if (DatabaseUtil.IsClassified(selectionKey))
                {
                    selectionKey = DatabaseUtil.Censor(selectionKey);
                }

                DrawFakeSdarsButton(selectionKey, x + 1, y + 3 + (GameState.currentDatabasePage.navigation - minPageIndex) * 2, maxWidth + 6, GameState.databaseCursoring ? (short)8 : ProgramState.actionInterfaceColour, false, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].pages != null, GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].tile);
            }
        }

        /// <summary>
        /// Draws a button as a filled row with half-block borders above and below, over columns x +
        /// 1 to x + width. The label starts at x + 2, and an optional tile preview sits three
        /// columns from the right edge. Arrows for parent and child navigation are drawn only while
        /// the list has focus.
        /// </summary>
        private void DrawFakeSdarsButton(String label, int x, int y, int width, short colour, bool hasParent, bool hasChildren, byte tile)
        {
            for (int i = x + 1; i <= x + width; i++)
            {
                if (i != x + width)
                {
                    Graphics2D.DrawCharacter(colour, '▄', i, y - 1);
                    Graphics2D.DrawCharacter(colour, '▀', i, y + 1);
                }

                // Only the body row writes straight into the screen buffer, so it is
                // bounds-checked here; the border rows go through DrawCharacter.
                if (i >= 0 && i < ProgramState.screenWidth && y >= 0 && y < ProgramState.screenHeight)
                {
                    Graphics2D.screen[i, y].Character = ' ';
                    Graphics2D.screen[i, y].BackColour = colour;
                }
            }

            Graphics2D.DrawText(label, x + 2, y);

            if (tile != (byte)(TileType.SPACE))
            {
                TileDrawUtil.DrawTilePreview(tile, x + width - 3, y);
            }

            if (!GameState.databaseCursoring)
            {
                if (hasParent)
                {
                    // With highlight-character mode off, the arrow is drawn with an explicit
                    // colour pair; with it on, only colour 4 is passed.
                    if (!ProgramState.highlightCharacterMode)
                    {
                        Graphics2D.DrawCharacter((short)15, (short)4, '←', x + 1, y);
                    }
                    else
                    {
                        Graphics2D.DrawCharacter((short)4, '←', x + 1, y);
                    }
                }

                if (hasChildren)
                {
                    if (!ProgramState.highlightCharacterMode)
                    {
                        Graphics2D.DrawCharacter((short)15, (short)4, '→', x + width - 1, y);
                    }
                    else
                    {
                        Graphics2D.DrawCharacter((short)4, '→', x + width - 1, y);
                    }
                }
            }
        }

        private void DrawCursoringHighlight(int x, int y)
        {
            // Outlines the right-hand content pane, from x + 40 to x + 97 and y + 5 to y + 38, in
            // the action colour while focus is on the page text.
            if (GameState.databaseCursoring)
            {
                Graphics2D.DrawVerticalLine(' ', ProgramState.actionInterfaceColour, ProgramState.actionInterfaceColour, x + 40, y + 6, y + 38);
                Graphics2D.DrawVerticalLine(' ', ProgramState.actionInterfaceColour, ProgramState.actionInterfaceColour, x + 97, y + 5, y + 39);
                Graphics2D.DrawHorizontalLine(' ', ProgramState.actionInterfaceColour, ProgramState.actionInterfaceColour, x + 40, y + 5, x + 97);
                Graphics2D.DrawHorizontalLine(' ', ProgramState.actionInterfaceColour, ProgramState.actionInterfaceColour, x + 40, y + 38, x + 97);
            }
        }

        /// <summary>
        /// Shows the selected child when the current page is open with children; otherwise it shows
        /// the current page itself. The text column shrinks by the width of any image or blueprint
        /// plus a 2-column gap.
        /// </summary>
        private void DrawCurrentPage(int x, int y, bool isPirateDatabase)
        {
            int imageWidth;

            if (GameState.currentDatabasePage.open && GameState.currentDatabasePage.pages != null)
            {
                if (GameState.currentDatabasePage.navigation > GameState.currentDatabasePage.pages.Length - 1)
                {
                    GameState.currentDatabasePage.navigation = GameState.currentDatabasePage.pages.Length - 1;
                }

                imageWidth = 0;

                if (GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].image != null)
                {
                    imageWidth = GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].image.GetLength(0) + 2;
                }

                // A ground blueprint takes precedence over an image for width, and its width is
                // dimension 1, not dimension 0.
                if (GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].ground != null)
                {
                    imageWidth = GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation].ground.GetLength(1) + 2;
                }

                // With an image 20 wide, imageWidth is 22 and the text column is 57 - 22 = 35
                // columns; the image then starts at x + 35 + 1 inside the pane.
                DrawDatabasePage(GameState.currentDatabasePage.pages[GameState.currentDatabasePage.navigation], x + 40, y + 1, 57 - imageWidth, isPirateDatabase);
            }
            else
            {
                imageWidth = 0;

                if (GameState.currentDatabasePage.image != null)
                {
                    imageWidth = GameState.currentDatabasePage.image.GetLength(0) + 2;
                }

                if (GameState.currentDatabasePage.ground != null)
                {
                    imageWidth = GameState.currentDatabasePage.ground.GetLength(1) + 2;
                }

                DrawDatabasePage(GameState.currentDatabasePage, x + 40, y + 1, 57 - imageWidth, isPirateDatabase);
            }
        }

        private void DrawDatabasePage(DatabasePage page, int x, int y, int width, bool isPirateDatabase)
        {
            string keyToDraw = page.key;
            bool isClassifiedPage = DatabaseUtil.IsClassified(keyToDraw);

            if (isClassifiedPage)
            {
                keyToDraw = DatabaseUtil.Censor(keyToDraw);
            }

            Graphics2D.DrawText(keyToDraw, x + 1, y + 1);

            // A left arrow marks that focus can return to the list; otherwise a leaf page, which
            // has no children, gets a right arrow meaning its text can be entered.
            if (GameState.databaseCursoring)
            {
                if (!ProgramState.highlightCharacterMode)
                {
                    Graphics2D.DrawCharacter((short)15, (short)4, '←', x, y + 1);
                }
                else
                {
                    Graphics2D.DrawCharacter((short)4, '←', x, y + 1);
                }
            }
            else if (page.pages == null)
            {
                if (!ProgramState.highlightCharacterMode)
                {
                    Graphics2D.DrawCharacter((short)15, (short)4, '→', x, y + 4);
                }
                else
                {
                    Graphics2D.DrawCharacter((short)4, '→', x, y + 4);
                }
            }

            Graphics2D.DrawHorizontalLine(' ', (short)7, (short)7, x, y + 3, x + 58);
            string pageText = page.GetCachedText(width);

            // Line breaks are swapped for a placeholder during censoring so the markup survives,
            // then restored.
            if (isClassifiedPage)
            {
                pageText = pageText.Replace("<br/>", "☺");
                pageText = DatabaseUtil.Censor(pageText);
                pageText = pageText.Replace("☺", "<br/>");
            }

            // The censored key is compared here, so a classified key would not match this name.
            if (isPirateDatabase && keyToDraw.Equals("Cosmic Database"))
            {
                pageText = ProgramState.language.GetText("databasePirate");
            }

            // Up arrows flash when the text is scrolled past its start.
            if (GameState.databaseCursor > 0 && ProgramState.flash)
            {
                if (!ProgramState.highlightCharacterMode)
                {
                    Graphics2D.DrawCharacter((short)15, (short)4, '↑', x + 5, y + 4);
                    Graphics2D.DrawCharacter((short)15, (short)4, '↑', x + 55, y + 4);
                }
                else
                {
                    Graphics2D.DrawCharacter((short)4, '↑', x + 5, y + 4);
                    Graphics2D.DrawCharacter((short)4, '↑', x + 55, y + 4);
                }
            }

            List<string> keys = null;

            // Only leaf pages pass the full list of flat database keys to DrawPage; pages with
            // children pass null.
            if (page.pages == null)
            {
                keys = new List<string>();

                foreach (string key in Resource.flatDatabase.Keys)
                {
                    keys.Add(key);
                }
            }

            // DrawPage receives the scroll window databaseCursor to databaseCursor + 32. When it
            // returns false, down arrows flash at the bottom edge of the pane.
            if (!DatabaseUtil.DrawPage(keyToDraw, pageText, x + 1, y + 5, GameState.databaseCursor, GameState.databaseCursor + 32, keys, GameState.databaseCursoring) && ProgramState.flash)
            {
                if (!ProgramState.highlightCharacterMode)
                {
                    Graphics2D.DrawCharacter((short)15, (short)4, '↓', x + 5, y + 37);
                    Graphics2D.DrawCharacter((short)15, (short)4, '↓', x + 55, y + 37);
                }
                else
                {
                    Graphics2D.DrawCharacter((short)4, '↓', x + 5, y + 37);
                    Graphics2D.DrawCharacter((short)4, '↓', x + 55, y + 37);
                }
            }

            // Images and blueprints are withheld on classified pages and placed just right of the
            // text column.
            if (!isClassifiedPage && page.image != null)
            {
                ImageDrawUtil.DrawImage(page.image, x + width + 1, y + 5);
            }

            if (!isClassifiedPage && page.ground != null)
            {
                TileDrawUtil.DrawBlueprint(page.ground, page.air, x + width + 1, y + 5);
            }
        }

        private void DrawFade(int x, int y)
        {
            // The 58 by 34 mask covers the content pane from x + 40, y + 5; each true cell is
            // blanked with colour 15.
            for (int i = 0; i < 58; i++)
            {
                for (int j = 0; j < 34; j++)
                {
                    if (GameState.databaseFadeImage[i, j])
                    {
                        Graphics2D.DrawCharacterRaw((short)15, ' ', x + i, y + j);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the help hint, the room menu at the bottom right and the database menu at the
        /// bottom left, plus a centred dialog while a page search runs.
        /// </summary>
        private void DrawUi()
        {
            DrawControlsHelp(18, ProgramState.screenHeight - 3);
            DrawGeneralControls(ProgramState.screenWidth - 1, ProgramState.screenHeight);
            SdarsDrawUtil.DrawMenu(Sdars.DATABASE_MENU, 0, ProgramState.screenHeight);

            if (GameState.searchingForPage)
            {
                UiDrawUtil.DrawSearchDialog(ProgramState.language.GetText("searchingPage"), ProgramState.midScreenX, ProgramState.midScreenY + 2);
            }
        }

        private void DrawControlsHelp(int x, int y)
        {
            UiDrawUtil.DrawButton(ProgramState.language.GetText("horizontalSelect"), ProgramState.actionInterfaceColour, x, y);
        }

        private void DrawGeneralControls(int x, int y)
        {
            SdarsDrawUtil.DrawMenu(Sdars.ROOM_GENERAL_MENU, x, y, drawToRight: true);
        }
    }
}
