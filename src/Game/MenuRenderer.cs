/*
 * Draws the main menu each frame from shared static state, in layers where each later draw covers
 * the earlier ones. The star field, shooting star and menu system make the animated backdrop. The
 * title image goes over them, and then menuMode picks either the menu bar or one window. Every
 * window passes through DrawWindow, which returns false while the window is still growing, so its
 * contents are skipped for that frame. The cosmos and options lists scroll through GetFirstRow so
 * the highlighted row stays on screen, and DrawKeys lays the key hints along the bottom of each
 * window.
 */
using System;
using System.Threading.Tasks;

namespace Game
{
    // Draws the main menu (ProgramMode.MENU): the animated menu system behind the title, then the screen of
    // ProgramState.menuMode as MenuProcessor keeps it
    internal class MenuRenderer
    {
        /// <summary>
        /// Half the width of every window: at full scale a window spans midScreenX ± 40, and the
        /// content columns left and right are set 4 columns inside those edges.
        /// </summary>
        private const int WINDOW_HALF_WIDTH = 40;

        public void Draw()
        {
            // The backdrop comes first so the title, the menu and the windows are drawn over it.
            DrawStars();
            DrawShootingStar();
            DrawMenuSystem();

            ImageDrawUtil.DrawImage(Resource.title, ProgramState.midScreenX - 32, (int)ProgramState.menuTitlePosition);

            switch (ProgramState.menuMode)
            {
                // An unknown menuMode falls back to the menu bar instead of leaving the screen
                // without a menu.
                default: DrawMenuBar(); break;
                case ProgramState.MENU_MODE_MENU_BAR: DrawMenuBar(); break;
                case ProgramState.MENU_MODE_CHOOSE_COSMOS: DrawChooseCosmos(); break;
                case ProgramState.MENU_MODE_GENERATE: DrawGeneration(); break;
                case ProgramState.MENU_MODE_OPTIONS: DrawOptions(); break;
                case ProgramState.MENU_MODE_CREDITS: DrawCreditsWindow(); break;
                case ProgramState.MENU_MODE_CONFIRM_DELETE: DrawConfirmDelete(); break;
            }

            if (ProgramState.loading)
            {
                // The spinner goes five rows below the centre, after the window, so it shows on
                // top of whatever window is open.
                UiDrawUtil.DrawLoadingSpinner(ProgramState.midScreenX - 2, ProgramState.midScreenY + 5);
            }

            SavingRenderer.DrawCredits();
        }

        // The star field drifts sideways as MenuProcessor advances menuStarsX
        private void DrawStars()
        {
            int fieldWidth = GameState.stars.GetLength(0);

            // Rows past the star array's height are not drawn, and neither are rows past the
            // screen.
            for (int y = 0; y < ProgramState.screenHeight && y < GameState.stars.GetLength(1); y++)
            {
                for (int x = 0; x < ProgramState.screenWidth; x++)
                {
                    // menuStarsX counts hundredths of a column: at 250 the field is shifted 2
                    // columns. The modulo wraps the field so it repeats across the screen when it
                    // is narrower than the screen or has scrolled far.
                    byte star = GameState.stars[(x + ProgramState.menuStarsX / 100) % fieldWidth, y];

                    if (star > 0)
                    {
                        // Brightness byte: 1 is white, 2 is light grey and anything else is dark
                        // grey. Value 3 is drawn as '.' and the others as '·'.
                        Graphics2D.DrawCharacter(star == 1 ? Colour.WHITE : star == 2 ? Colour.LIGHT_GREY : Colour.DARK_GREY, star == 3 ? '.' : '·', x, y);
                    }
                }
            }
        }

        // GameUtil.ProcessShootingStar moves it diagonally, mostly off the screen
        private void DrawShootingStar()
        {
            // Three cells trail up and to the left of the head. The head at (sx, sy) is a white
            // '*', then (sx-1, sy-1) is light grey and (sx-2, sy-2) is dark grey.
            for (int i = 0; i < 3; i++)
            {
                int x = GameState.shootingStarX - i;
                int y = GameState.shootingStarY - i;

                // Each cell is clipped on its own, so a trail that is partly off screen still
                // shows its visible cells.
                if (x >= 0 && x < ProgramState.screenWidth && y >= 0 && y < ProgramState.screenHeight)
                {
                    Graphics2D.DrawCharacter(i == 0 ? Colour.WHITE : i == 1 ? Colour.LIGHT_GREY : Colour.DARK_GREY, i == 0 ? '*' : '·', x, y);
                }
            }
        }

        // The menu planet's surface, with the waves and clouds MenuProcessor moves on it, orbits the menu system's
        // centre, both scaled by the menu zoom
        private void DrawMenuSystem()
        {
            if (GameState.menuPlanet != null)
            {
                float scale = ProgramState.menuZoom;
                Entity planet = GameState.menuPlanet;
                bool lit = SystemUtil.HasLightSource(GameState.menuSystem);
                // Subtracting half the editable size centres the surface on the planet's position,
                // and the result is scaled and moved to the screen centre. For example x 10, width
                // 20, scale 0.5 and midScreenX 80 give (10 - 10) * 0.5 + 80 = 80.
                int x = (int)((planet.x - planet.GetEditableWidth() / 2) * scale + ProgramState.midScreenX);
                int y = (int)((planet.z - planet.GetEditableDepth() / 2) * scale + ProgramState.midScreenY);

                // The centre is drawn before the planet so the planet covers it where they
                // overlap.
                SpaceDrawUtil.DrawCentre(GameState.menuSystem.type, ProgramState.midScreenX, ProgramState.midScreenY, lit, scale);
                SpaceDrawUtil.DrawScaledRoundEntity(planet, x, y, lit, scale);

                // When zoomed out, tiles are sampled every 1/scale tiles so each screen cell gets
                // roughly one tile. At scale 0.25 every 4th tile is read.
                float step = scale >= 1f ? 1f : 1f / scale;

                for (float z = 0; z < planet.GetEditableDepth(); z += step)
                {
                    for (float tileX = 0; tileX < planet.GetEditableWidth(); tileX += step)
                    {
                        byte sky = planet.GetSkyRaw((int)tileX, (int)z);

                        // Empty sky and tiles belonging to a larger structure are skipped, so the
                        // surface that DrawScaledRoundEntity drew shows through.
                        if (sky != TileType.SPACE && sky != TileType.PART_OF_LARGER_STRUCTURE)
                        {
                            TileDrawUtil.DrawSkyTile(sky, (int)(x + tileX * scale), (int)(y + z * scale), lit);
                        }
                    }
                }
            }
        }

        private void DrawMenuBar()
        {
            // a column of buttons standing on the row menuButtonPosition
            SdarsDrawUtil.DrawMenu(Sdars.MAIN_MENU, ProgramState.midScreenX - Sdars.GetMenuWidth(Sdars.MAIN_MENU) / 2, (int)ProgramState.menuButtonPosition);

            if (GameState.displayMenuHelp)
            {
                string help = ProgramState.language.GetText("menuHelp");
                // The help button is centred on its text and placed MAIN_MENU.Length + 4 rows
                // above the button row.
                UiDrawUtil.DrawButton(help, ProgramState.neutralInterfaceColour, ProgramState.midScreenX - help.Length / 2 - 1, (int)ProgramState.menuButtonPosition - Sdars.MAIN_MENU.Length - 4);
            }
        }

        private void DrawChooseCosmos()
        {
            // Every full-height window runs from two rows above the screen centre down to three
            // rows above the bottom of the screen.
            int top = ProgramState.midScreenY - 2;
            int bottom = ProgramState.screenHeight - 3;

            // While the window is still opening, only its frame is drawn.
            if (!DrawWindow(ProgramState.language.GetText("chooseCosmos"), top, bottom))
            {
                return;
            }

            int left = ProgramState.midScreenX - WINDOW_HALF_WIDTH + 4;
            int right = ProgramState.midScreenX + WINDOW_HALF_WIDTH - 4;

            // With no cosmos the list is replaced by a message, and later only the generate and
            // leave keys are offered, because play and delete need a highlighted cosmos.
            if (GameState.cosmosInfos.Length == 0)
            {
                Graphics2D.DrawCentreText(ProgramState.language.GetText("noCosmos"), ProgramState.midScreenX, top + 4);
            }
            else
            {
                // Three rows at the top (title and gap) and three at the bottom (key hints) are
                // kept out of the list. For example top 20 and bottom 47 give 21 visible rows.
                int rows = bottom - top - 6;
                int first = GetFirstRow(GameState.highlightedCosmos, GameState.cosmosInfos.Length, rows);

                for (int i = first; i < GameState.cosmosInfos.Length && i < first + rows; i++)
                {
                    CosmosInfo cosmosInfo = GameState.cosmosInfos[i];
                    int y = top + 3 + i - first;

                    if (i == GameState.highlightedCosmos)
                    {
                        // The highlight bar is drawn before the text so the text sits on it. It
                        // reaches one column left of the text area and two columns past its right
                        // edge.
                        Graphics2D.DrawHorizontalLine(' ', ProgramState.actionInterfaceColour, ProgramState.actionInterfaceColour, left - 1, y, right + 2);
                    }

                    Graphics2D.DrawText(cosmosInfo.PrettyName, left, y);
                    // The side, version and date are right-aligned to the right content column,
                    // opposite the name.
                    Graphics2D.DrawRightText(ProgramState.language.GetText(cosmosInfo.Doggos ? "doggo" : "catto") + "  " + cosmosInfo.Version + "  " + cosmosInfo.PrettyDate, right, y);
                }
            }

            if (GameState.cosmosInfos.Length == 0)
            {
                DrawKeys(left, bottom - 2, new string[] { "generateCosmos", "leave" }, new char[] { 'g', 'l' });
            }
            else
            {
                DrawKeys(left, bottom - 2, new string[] { "play", "delete", "generateCosmos", "leave" }, new char[] { 'p', 't', 'g', 'l' });
            }
        }

        private void DrawGeneration()
        {
            int top = ProgramState.midScreenY - 2;
            int bottom = ProgramState.screenHeight - 3;

            if (!DrawWindow(ProgramState.language.GetText("generation"), top, bottom))
            {
                return;
            }

            int left = ProgramState.midScreenX - WINDOW_HALF_WIDTH + 4;
            int column = ProgramState.midScreenX + 2;

            Graphics2D.DrawText(ProgramState.language.GetText("cosmosName"), left, top + 3);
            Graphics2D.DrawColouredText(GameState.desiredCosmosName, ProgramState.neutralInterfaceColour, left, top + 4);
            Graphics2D.DrawText(ProgramState.language.GetText("newCosmosName"), left, top + 6, 'r');

            Graphics2D.DrawText(ProgramState.language.GetText("playAs"), left, top + 8);
            string doggos = ProgramState.language.GetText("doggos");
            string cattos = ProgramState.language.GetText("cattos");
            // The cattos choice starts four columns after the doggos label. The highlight bar
            // reaches one column beyond either side of whichever label is chosen.
            int cattosX = left + doggos.Length + 4;
            Graphics2D.DrawHorizontalLine(' ', ProgramState.actionInterfaceColour, ProgramState.actionInterfaceColour,
                GameState.doggos ? left - 1 : cattosX - 1, top + 9, GameState.doggos ? left + doggos.Length + 1 : cattosX + cattos.Length + 1);
            Graphics2D.DrawText(doggos, left, top + 9, 'd');
            Graphics2D.DrawText(cattos, cattosX, top + 9, 'c');

            // The label switches to "regenerate" when the chosen name has just been used.
            Graphics2D.DrawText(ProgramState.language.GetText(GameState.cosmosNameJustUsed ? "regenerateCosmos" : "generateCosmos"), left, top + 11, 'g');

            // Progress shows while either the generation task or the save task has the Running
            // status.
            if (WriteUtil.generationThread.Status == TaskStatus.Running || WriteUtil.saveThread.Status == TaskStatus.Running)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("generating"), column, top + 3);
                UiDrawUtil.DrawLoadingSpinner(column + ProgramState.language.GetText("generating").Length + 2, top + 3);

                string[] messages = CosmosGenerator.GetMessages();

                // Messages stop once a row would reach bottom - 1. A null entry is skipped but
                // keeps its row, so the lines after it do not move up.
                for (int i = 0; messages != null && i < messages.Length && top + 7 + i < bottom - 1; i++)
                {
                    if (messages[i] != null)
                    {
                        // The newest-looking first message is white and the rest are light grey.
                        Graphics2D.DrawColouredText(messages[i], i == 0 ? Colour.WHITE : Colour.LIGHT_GREY, column, top + 7 + i);
                    }
                }
            }
            else if (GameState.justGenerated && GameState.cosmosReadout != null)
            {
                // The readout is shown only when nothing is running and a cosmos has just been
                // generated.
                Graphics2D.DrawMultilineText(GameState.cosmosReadout, column, top + 3);
                Graphics2D.DrawCentreText(ProgramState.language.GetText("cosmosListPrompt"), ProgramState.midScreenX, bottom - 4);
            }

            DrawKeys(left, bottom - 2, new string[] { "play", "leave" }, new char[] { 'p', 'l' });
        }

        private void DrawOptions()
        {
            int top = ProgramState.midScreenY - 2;
            int bottom = ProgramState.screenHeight - 3;

            if (!DrawWindow(ProgramState.language.GetText("options"), top, bottom))
            {
                return;
            }

            string[] options;

            // Each platform has its own option list: Unity builds on Windows, console builds on
            // Windows, and a third list for everything else.
            if (ProgramState.isWindows)
            {
                options = ProgramState.isUnity ? Constant.UNITY_OPTIONS : Constant.WINDOWS_OPTIONS;
            }
            else
            {
                options = Constant.LINUX_OPTIONS;
            }

            int left = ProgramState.midScreenX - WINDOW_HALF_WIDTH + 4;
            int right = ProgramState.midScreenX + WINDOW_HALF_WIDTH - 4;
            // The list starts at top + 4. Subtracting 9 leaves room below it for the explanation
            // line at bottom - 4 and the keys at bottom - 2.
            int rows = bottom - top - 9;
            int first = GetFirstRow(ProgramState.optionsChoice, options.Length, rows);

            Graphics2D.DrawCentreText(ProgramState.language.GetText("optionsSelect"), ProgramState.midScreenX, top + 2);

            for (int i = first; i < options.Length && i < first + rows; i++)
            {
                int y = top + 4 + i - first;
                string value = GetOptionValue(options[i]);

                if (i == ProgramState.optionsChoice)
                {
                    Graphics2D.DrawHorizontalLine(' ', ProgramState.actionInterfaceColour, ProgramState.actionInterfaceColour, left - 1, y, right + 2);
                }

                Graphics2D.DrawText(ProgramState.language.GetText(GetOptionTextKey(options[i])), left, y);
                Graphics2D.DrawRightText(value, right, y);

                switch (options[i])
                {
                    case Constant.LANGUAGE:
                        // The flag is drawn only if one exists for this language name and any
                        // languages are available. It sits one column left of the right-aligned
                        // value.
                        short[,] flag = GetFlag(ProgramState.languageName);

                        if (flag != null && ProgramState.availableLanguages.Count > 0)
                        {
                            ImageDrawUtil.DrawImage(flag, right - value.Length - flag.GetLength(0) - 1, y);
                        }

                        break;

                    case Constant.NEUTRAL_INTERFACE_COLOUR:
                        // A colour swatch sits two columns left of the colour's name.
                        Graphics2D.DrawCharacter(ProgramState.neutralInterfaceColour, '■', right - value.Length - 2, y);
                        break;

                    case Constant.ACTION_INTERFACE_COLOUR:
                        Graphics2D.DrawCharacter(ProgramState.actionInterfaceColour, '■', right - value.Length - 2, y);
                        break;
                }
            }

            // This relies on optionsChoice being a valid index into this platform's option list.
            string selected = options[ProgramState.optionsChoice];
            Graphics2D.DrawCentreText(ProgramState.language.GetText(GetOptionTextKey(selected) + "Handhold"), ProgramState.midScreenX, bottom - 4);

            // For the two colour options, a sample button in the chosen colour is centred on the
            // key row.
            if (selected == Constant.NEUTRAL_INTERFACE_COLOUR || selected == Constant.ACTION_INTERFACE_COLOUR)
            {
                string example = ProgramState.language.GetText(selected == Constant.NEUTRAL_INTERFACE_COLOUR ? "neutralExample" : "actionExample");
                UiDrawUtil.DrawButton(example, selected == Constant.NEUTRAL_INTERFACE_COLOUR ? ProgramState.neutralInterfaceColour : ProgramState.actionInterfaceColour,
                    ProgramState.midScreenX - example.Length / 2 - 1, bottom - 2);
            }

            DrawKeys(left, bottom - 2, new string[] { "leave" }, new char[] { 'l' });
        }

        private void DrawCreditsWindow()
        {
            int top = ProgramState.midScreenY - 2;
            int bottom = ProgramState.screenHeight - 3;

            if (!DrawWindow(ProgramState.language.GetText("credits"), top, bottom))
            {
                return;
            }

            // Empty strings are blank lines. They keep their index, so line i still lands on row
            // top + 3 + i and the spacing between groups stays.
            string[] lines = { "credits3", "credits4", "credits5", "credits6", "", "credits7", "credits8", "", "credits9", ProgramState.isUnity ? "credits10Unity" : "credits10", "", "credits11" };

            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length > 0)
                {
                    Graphics2D.DrawCentreText(ProgramState.language.GetText(lines[i]), ProgramState.midScreenX, top + 3 + i);
                }
            }

            int left = ProgramState.midScreenX - WINDOW_HALF_WIDTH + 4;
            SdarsDrawUtil.DrawMenu(Sdars.CREDITS_MENU, left, bottom - 1);
            // The leave key is right-aligned: it starts at the right content column minus the
            // length of its text.
            DrawKeys(ProgramState.midScreenX + WINDOW_HALF_WIDTH - 4 - ProgramState.language.GetText("leave").Length, bottom - 2, new string[] { "leave" }, new char[] { 'l' });
        }

        private void DrawConfirmDelete()
        {
            int top = ProgramState.midScreenY - 2;

            // This window is only 10 rows tall, unlike the full-height windows.
            if (!DrawWindow(ProgramState.language.GetText("confirmDelete"), top, top + 10))
            {
                return;
            }

            // This relies on highlightedCosmos being a valid index into cosmosInfos. The cosmos
            // name is passed to GetText to be placed in the message.
            Graphics2D.DrawCentreText(ProgramState.language.GetText("confirmDeleteCosmos", GameState.cosmosInfos[GameState.highlightedCosmos].PrettyName), ProgramState.midScreenX, top + 4);
            Graphics2D.DrawText(ProgramState.language.GetText("confirm"), ProgramState.midScreenX - 14, top + 7, 's');
            Graphics2D.DrawText(ProgramState.language.GetText("cancel"), ProgramState.midScreenX + 6, top + 7, 'c');
        }

        // Draws a window across the middle of the screen with its title; while the UI animates it grows from
        // GameState.windowScale; returns whether it is fully open (and its contents can be drawn)
        private bool DrawWindow(string title, int fromY, int toY)
        {
            // Scale is capped at 1. Without UI animation the window is drawn full size at once.
            // For example, windowScale 0.5 with rows 20..47 gives halfWidth 20 and halfHeight (27
            // / 2 = 13) * 0.5, which truncates to 6.
            float scale = ProgramState.uiAnimation ? Math.Min(GameState.windowScale, 1.0f) : 1.0f;
            int centreY = (fromY + toY) / 2;
            int halfWidth = (int)(WINDOW_HALF_WIDTH * scale);
            int halfHeight = (int)((toY - fromY) / 2 * scale);

            // Only this outer box grows with the scale, so it is the one thing drawn during the
            // animation.
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - halfWidth, centreY - halfHeight, ProgramState.midScreenX + halfWidth, centreY + halfHeight);

            if (scale < 1.0f)
            {
                return false;
            }

            // The inner box in colour 0 is inset two columns and one row from the outer frame. The
            // title is drawn on the top border row.
            Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - halfWidth + 2, fromY + 1, ProgramState.midScreenX + halfWidth - 2, toY - 1);
            Graphics2D.DrawCentreText(title, ProgramState.midScreenX, fromY);

            return true;
        }

        // Draws the key texts side by side, each with its key highlighted
        private void DrawKeys(int x, int y, string[] textKeys, char[] keys)
        {
            for (int i = 0; i < textKeys.Length; i++)
            {
                string text = ProgramState.language.GetText(textKeys[i]);
                Graphics2D.DrawText(text, x, y, keys[i]);
                // Each following hint starts three columns after the end of the previous text.
                x += text.Length + 3;
            }
        }

        // First row of a list scrolled so that the selected row stays visible
        private int GetFirstRow(int selected, int count, int rows)
        {
            // The selected row is placed in the middle of the view. The first clamp keeps the last
            // page full and the second handles lists shorter than the view. For example selected
            // 18, count 20 and rows 10 give 13, clamped to 10, which shows rows 10..19. With count
            // 5 and rows 10 the result is 0.
            int first = selected - rows / 2;

            if (first > count - rows)
            {
                first = count - rows;
            }

            return first < 0 ? 0 : first;
        }

        // The text key of an option's label; its explanation is the same key + "Handhold"
        private string GetOptionTextKey(string option)
        {
            switch (option)
            {
                case Constant.LANGUAGE: return "language";
                case Constant.FORCE_QWERTY: return "forceQwerty";
                case Constant.AUTOSAVE_INTERVAL: return "autosave";
                case Constant.PLAYER_DATA_OBFUSCATED: return "playerDataObfuscated";
                case Constant.TRANSITION_CINEMATICS: return "transitionCinematicsMode";
                case Constant.UI_ANIMATION: return "uiAnimation";
                case Constant.DRAW_BACKGROUND_ENTITIES: return "drawBackgroundEntities";
                case Constant.BEEPER_ON: return "beeper";
                case Constant.BEEPER_VOLUME: return "beeperVolume";
                case Constant.REFRESH_LINUX_TERMINAL_ON_DRAW: return "refreshLinuxWindowOnDraw";
                case Constant.MUSIC_MODE: return "musicMode";
                case Constant.MUSIC_VOLUME: return "musicVolume";
                case Constant.NEUTRAL_INTERFACE_COLOUR: return "neutralInterfaceColour";
                case Constant.ACTION_INTERFACE_COLOUR: return "actionInterfaceColour";
                case Constant.HIGHLIGHT_CHARACTER_MODE: return "highlightCharacterMode";
                case Constant.FOG_3D: return "fog";
                case Constant.RENDER_MODE_3D: return "renderMode";
                case Constant.SIMPLE_3D_ENTITIES: return "simple3dEntities";
                case Constant.FULL_SCREEN: return "fullScreen";
                // An unknown option uses its own name as the text key.
                default: return option;
            }
        }

        // The current value of an option in the words the config file uses for it
        private string GetOptionValue(string option)
        {
            Language language = ProgramState.language;

            switch (option)
            {
                case Constant.LANGUAGE: return ProgramState.availableLanguages.Count > 0 ? ProgramState.languageName : language.GetText("noLanguages");
                case Constant.FORCE_QWERTY: return LanguageUtil.GetOnOffString(ProgramState.forceQwerty);
                // Any autosave interval of 10000 or more shows as on, and smaller values show as
                // off.
                case Constant.AUTOSAVE_INTERVAL: return LanguageUtil.GetOnOffString(ProgramState.autosaveInterval >= 10000);
                case Constant.PLAYER_DATA_OBFUSCATED: return LanguageUtil.GetOnOffString(ProgramState.obfuscatePlayerData);
                // 0 means off, 1 means doors and any other value means zoom. The beeper, music and
                // volume settings below map their values the same way.
                case Constant.TRANSITION_CINEMATICS: return language.GetText(ProgramState.transitionCinematicsMode == 0 ? "off" : ProgramState.transitionCinematicsMode == 1 ? "doors" : "zoom");
                case Constant.UI_ANIMATION: return LanguageUtil.GetOnOffString(ProgramState.uiAnimation);
                case Constant.DRAW_BACKGROUND_ENTITIES: return LanguageUtil.GetOnOffString(ProgramState.drawBackgroundEntities);
                case Constant.BEEPER_ON: return LanguageUtil.GetOnOffString(ProgramState.beeperOn);
                case Constant.BEEPER_VOLUME: return language.GetText(ProgramState.beeperVolume == 0 ? "low" : ProgramState.beeperVolume == 1 ? "medium" : "high");
                case Constant.REFRESH_LINUX_TERMINAL_ON_DRAW: return LanguageUtil.GetOnOffString(ProgramState.refreshLinuxTerminalOnDraw);
                case Constant.MUSIC_MODE: return language.GetText(ProgramState.musicMode == 0 ? "off" : ProgramState.musicMode == 1 ? "cycle" : "dynamic");
                case Constant.MUSIC_VOLUME: return language.GetText(ProgramState.musicVolume == 0 ? "low" : ProgramState.musicVolume == 1 ? "medium" : "high");
                case Constant.NEUTRAL_INTERFACE_COLOUR: return language.GetColourName(ProgramState.neutralInterfaceColour);
                case Constant.ACTION_INTERFACE_COLOUR: return language.GetColourName(ProgramState.actionInterfaceColour);
                case Constant.HIGHLIGHT_CHARACTER_MODE: return LanguageUtil.GetOnOffString(ProgramState.highlightCharacterMode);
                case Constant.FOG_3D: return LanguageUtil.GetOnOffString(ProgramState.fogOn3d);
                // The 3D render mode is cast to byte to get its detail name, which is then
                // translated.
                case Constant.RENDER_MODE_3D: return language.GetText(LanguageUtil.GetDetail3dName((byte)ProgramState.renderMode3d));
                case Constant.SIMPLE_3D_ENTITIES: return LanguageUtil.GetOnOffString(ProgramState.simple3dEntities);
                case Constant.FULL_SCREEN: return LanguageUtil.GetOnOffString(ProgramState.fullScreen);
                // An unknown option gets an empty value, so it shows no text on the right.
                default: return "";
            }
        }

        // The flag image of a language file name (lng/NAME.lng)
        private short[,] GetFlag(string languageName)
        {
            switch (languageName)
            {
                case "en-gb": return Resource.enGb;
                case "en-us": return Resource.enUs;
                case "es": return Resource.es;
                case "jp": return Resource.jp;
                // A language without a flag image returns null, and DrawOptions then leaves the
                // flag out.
                default: return null;
            }
        }
    }
}
