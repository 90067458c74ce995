namespace Game
{
    // Draws the game (ProgramMode.GAME) from GameState, as GameProcessor runs it: the overview (perspective 0) at
    // the zoom OverviewProcessor is at, or the room InteriorProcessor is in (perspective 1); over both, the
    // transmissions, the captain's log and the doors of a transition.
    internal class GameRenderer
    {
        /// <summary>
        /// Not readonly, because it is rebuilt whenever the cosmos name changes.
        /// </summary>
        private CosmosRenderer cosmosRenderer;
        private string cosmosRendererCosmosName;
        private readonly SystemRenderer systemRenderer;
        private readonly BodyRenderer bodyRenderer;

        private readonly BridgeRenderer bridgeRenderer;
        private readonly CargoBayRenderer cargoBayRenderer;
        private readonly EngineeringRenderer engineeringRenderer;
        private readonly QuartersRenderer quartersRenderer;
        private readonly ReadyroomRenderer readyroomRenderer;
        private readonly DatabaseRenderer databaseRenderer;
        private readonly ShopRenderer shopRenderer;
        private readonly RockBlaster.RockBlasterRenderer rockBlasterRenderer;
        private readonly MazeBase.MazeBaseRenderer mazeBaseRenderer;
        private readonly Spacejack.SpacejackRenderer spacejackRenderer;

        public GameRenderer()
        {
            systemRenderer = new SystemRenderer();
            bodyRenderer = new BodyRenderer();

            bridgeRenderer = new BridgeRenderer();
            cargoBayRenderer = new CargoBayRenderer();
            engineeringRenderer = new EngineeringRenderer();
            quartersRenderer = new QuartersRenderer();
            readyroomRenderer = new ReadyroomRenderer();
            databaseRenderer = new DatabaseRenderer();
            shopRenderer = new ShopRenderer();
            rockBlasterRenderer = new RockBlaster.RockBlasterRenderer();
            mazeBaseRenderer = new MazeBase.MazeBaseRenderer();
            spacejackRenderer = new Spacejack.SpacejackRenderer();
        }

        public void Draw()
        {
            // Any perspective other than 1 draws the overview.
            switch (GameState.perspective)
            {
                case 1:
                    DrawInterior();
                    break;

                default:
                    DrawOverview();
                    break;
            }

            if (ProgramState.showUi && GameState.captainsLogOpen)
            {
                // The log box is 53 columns wide (x to x + 52), centred on midScreenX.
                DrawCaptainsLog(ProgramState.midScreenX - 26, 1);
            }

            // The doors are drawn last so they cover everything, including the log.
            if (ProgramState.transitionStage > 0)
            {
                DrawTransitionDoors();
            }
        }

        /*
         * Perspective 0: the cosmos map below zoom 100, the system up to 500, the body at 500; the zoom between
         * them (transition cinematics "zoom") scales the view being left or reached.
         */

        private void DrawOverview()
        {
            if (GameState.zoom < 100)
            {
                // its star field is seeded by the cosmos's name
                if (cosmosRenderer == null || cosmosRendererCosmosName != GameState.cosmosName)
                {
                    cosmosRenderer = new CosmosRenderer();
                    cosmosRendererCosmosName = GameState.cosmosName;
                }
                cosmosRenderer.Draw(GameState.zoom);
            }
            else if (GameState.zoom < 500)
            {
                // Float division gives a scale from 1.0 up to just under 5.0. For example, zoom
                // 250 gives 2.5.
                systemRenderer.Draw(GameState.zoom / 100f);
            }
            else if (GameState.inEntity > -1)
            {
                // Zoom 500 draws at scale 1.0. Outside any entity, only the UI is drawn at this
                // zoom.
                bodyRenderer.Draw(GameState.zoom / 500f);
            }

            if (ProgramState.showUi)
            {
                SdarsDrawUtil.DrawMenu(Sdars.EXTERIOR_GENERAL_MENU, ProgramState.screenWidth - 1, ProgramState.screenHeight, true);
                UiDrawUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
            }
        }

        /*
         * Perspective 1: the room, by InteriorProcessor's dispatch. The bridge, cargo bay, engineering, quarters
         * and ready room draw their own menus and transmissions; the arcade games fill the screen.
         */

        private void DrawInterior()
        {
            // Rooms 7, 9 and 11 return early, skipping the conversation and transmissions. Rooms 2
            // and 5, and any unlisted room number, fall through to walking.
            switch (GameState.room)
            {
                case 0:
                    DrawInteriorView();
                    databaseRenderer.Draw();
                    break;

                case 1:
                    DrawInteriorView();
                    DrawBar();
                    break;

                case 3:
                    DrawShop("partsShop");
                    break;

                case 4:
                    DrawShop("addonsShop");
                    break;

                case 6:
                    DrawShop("scrapShop");
                    break;

                case 8:
                    DrawShop("pirateHideout");
                    break;

                case 7:
                    rockBlasterRenderer.Draw();
                    return;

                case 9:
                    spacejackRenderer.Draw();
                    return;

                case 11:
                    mazeBaseRenderer.Draw();
                    return;

                case 10:
                    DrawInteriorView();
                    DrawBank(ProgramState.midScreenX - 20, ProgramState.midScreenY - 5);
                    break;

                case 12:
                    DrawInteriorView();
                    DrawAdministration(ProgramState.midScreenX - 35, ProgramState.midScreenY - 8);
                    break;

                case 13:
                    bridgeRenderer.Draw();
                    break;

                case 14:
                    cargoBayRenderer.Draw();
                    break;

                case 15:
                    engineeringRenderer.Draw();
                    break;

                case 16:
                    quartersRenderer.Draw();
                    break;

                case 17:
                    readyroomRenderer.Draw();
                    break;

                case 2:
                case 5:
                default:
                    DrawWalk();
                    break;
            }

            // Drawn after the room so the box covers it. Only room 1 counts as the bar.
            if (GameState.conversation != null)
            {
                DrawConversation(GameState.room == 1);
            }

            // The 13–17 range must match the rooms above that draw their own transmissions, or
            // those rooms would show them twice.
            if (ProgramState.showUi && (GameState.room < 13 || GameState.room > 17))
            {
                UiDrawUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
            }
        }

        // The first-person view of the ship or station the player is in (InteriorUtil keeps it in one map).
        private void DrawInteriorView()
        {
            // The map is not drawn while its geometry is being rebuilt. The rest of the frame
            // still is.
            if (!GameState.recalculating3dGeometry)
            {
                Graphics3D.Render3D(GameState.shipAndStationMap, true, 0, 0);
            }
        }

        // Rooms 5 and 2: walking, with the menu InteriorProcessor reads there (station or ship).
        private void DrawWalk()
        {
            DrawInteriorView();

            // Whether the current entity can be docked at decides between station and ship. Only
            // the ship gets the scene overlay.
            bool inStation = EntityUtil.CanDockAt(PlayerUtil.GetCurrentEntity());
            if (!inStation)
            {
                ImageDrawUtil.DrawScene(Resource.shipScene);
            }

            // The walking menu and help are hidden while a conversation box is up.
            if (ProgramState.showUi && GameState.conversation == null)
            {
                SdarsDrawUtil.DrawMenu(inStation ? Sdars.INTERIOR_STATION_MENU : Sdars.INTERIOR_SHIP_MENU, 0, ProgramState.screenHeight);
                // A roomToPathTo of 255 shows walkHelp. Any other value shows fastWalkHelp.
                UiDrawUtil.DrawButton(ProgramState.language.GetText(GameState.roomToPathTo == 255 ? "walkHelp" : "fastWalkHelp"), ProgramState.actionInterfaceColour, 18, ProgramState.screenHeight - 3);
            }
        }

        private void DrawShop(string titleKey)
        {
            DrawInteriorView();
            shopRenderer.Draw(ProgramState.language.GetText(titleKey));

            if (ProgramState.showUi)
            {
                SdarsDrawUtil.DrawMenu(Sdars.SHOP_GENERAL_MENU, ProgramState.screenWidth - 1, ProgramState.screenHeight, true);
            }
        }

        // Room 1: the bar's news on its screen, and its shop unless someone is talking (BarProcessor).
        private void DrawBar()
        {
            if (GameState.headline != null)
            {
                int headlineY = 2;
                if (Resource.tv != null)
                {
                    ImageDrawUtil.DrawImage(Resource.tv, ProgramState.midScreenX - Resource.tv.GetLength(0) / 2, 1);
                    // The headline moves below the screen image. For example, an image 9 high puts
                    // it at 2 + 5 = 7.
                    headlineY += (Resource.tv.GetLength(1) + 1) / 2;
                }
                Graphics2D.DrawCentreText(GameState.headline, ProgramState.midScreenX, headlineY);
            }

            if (GameState.conversation == null)
            {
                // The same system and entity always give the same bar name. For example, system 3
                // and entity 4 give "bar1".
                shopRenderer.Draw(ProgramState.language.GetText("bar" + (GameState.inSystem + GameState.inEntity) % 6));

                if (ProgramState.showUi)
                {
                    SdarsDrawUtil.DrawMenu(Sdars.BAR_CONTEXT_MENU, 0, ProgramState.screenHeight);
                }
            }
        }

        // Whoever the player talks to (GameState.conversation): at the bar they may be recruited ('e') or offer
        // work to hand in ('h'), else 't' talks to another patron; elsewhere any of L, Space, Enter, Esc ends it.
        private void DrawConversation(bool atBar)
        {
            string talk = null;
            string handIn = null;
            if (atBar)
            {
                // When the patron can be recruited, conversationRecruitPosition must index
                // RECRUIT_ORACOTS.
                talk = GameState.conversationCanBeRecruited
                    ? ProgramState.language.GetText("recruit", Constant.RECRUIT_ORACOTS[GameState.conversationRecruitPosition])
                    : ProgramState.language.GetText("talk");
                if (GameState.jobIndex > -1)
                {
                    handIn = ProgramState.language.GetText("handIn");
                }
            }
            string leave = ProgramState.language.GetText("leave");

            Transmission conversation = GameState.conversation;
            string[] lines = conversation.text.Split("<br/>");
            // The key row is talk + 2, handIn + 2, then leave. The box takes the wider of that row
            // and the longest text line. For example, 4 + 2 + 5 = 11 with no hand-in.
            int width = (talk == null ? 0 : talk.Length + 2) + (handIn == null ? 0 : handIn.Length + 2) + leave.Length;
            foreach (string line in lines)
            {
                if (line.Length > width)
                {
                    width = line.Length;
                }
            }
            // The box is width + 12 columns: portrait and margin before the text at x + 10, plus
            // one column after.
            int x = ProgramState.midScreenX - (width + 12) / 2;
            int y = ProgramState.midScreenY - 4;
            // At least 7 rows, so the portrait box (y + 1 to y + 5) and the key row fit. For
            // example, 5 text lines give bottom = y + 9.
            int bottom = y + (lines.Length + 4 > 7 ? lines.Length + 4 : 7);

            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, y, x + width + 11, bottom);
            Graphics2D.DrawRoundedBox(Colour.BLACK, x + 1, y + 1, x + 9, y + 5);
            ImageDrawUtil.DrawCharacterFrame(conversation.frame, x + 2, y + 1);
            Graphics2D.DrawMultilineText(conversation.text, x + 10, y + 1);

            if (ProgramState.showUi)
            {
                int keysX = x + 10;
                if (talk != null)
                {
                    Graphics2D.DrawText(talk, keysX, bottom - 1, GameState.conversationCanBeRecruited ? 'e' : 't');
                    // These steps of length + 2 must match the width sum above, or keys overrun
                    // the box.
                    keysX += talk.Length + 2;
                }
                if (handIn != null)
                {
                    Graphics2D.DrawText(handIn, keysX, bottom - 1, 'h');
                    keysX += handIn.Length + 2;
                }
                Graphics2D.DrawText(leave, keysX, bottom - 1, 'l');
            }
        }

        // Room 10: what the player carries and has banked, and the amount BankProcessor moves at a time.
        private void DrawBank(int x, int y)
        {
            // A 41 × 11 box. The caller centres it with midScreenX - 20 and midScreenY - 5.
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 40, y + 10);
            Graphics2D.DrawRoundedBox(Colour.BLACK, x + 1, y + 1, x + 39, y + 9);
            Graphics2D.DrawText(ProgramState.language.GetText("bank"), x + 2, y + 1);

            Graphics2D.DrawText(ProgramState.language.GetText("you"), x + 2, y + 3);
            Graphics2D.DrawRightText("¢" + GameState.chits, x + 38, y + 3);
            Graphics2D.DrawText(ProgramState.language.GetText("inBank"), x + 2, y + 4);
            Graphics2D.DrawRightText("¢" + GameState.bankChits, x + 38, y + 4);

            Graphics2D.DrawText(ProgramState.language.GetText("withdraw"), x + 2, y + 6);
            Graphics2D.DrawColouredRightText("¢" + GameState.bankTransactionSize, Colour.RED, x + 38, y + 6);
            Graphics2D.DrawText(ProgramState.language.GetText("deposit"), x + 2, y + 7);
            Graphics2D.DrawColouredRightText("¢" + GameState.bankTransactionSize, Colour.RED, x + 38, y + 7);

            if (ProgramState.showUi)
            {
                SdarsDrawUtil.DrawMenu(Sdars.BANK_MENU, 0, ProgramState.screenHeight);
            }
        }

        // Room 12: an official asks for the fine while there is one (AdministrationProcessor), else shows the
        // ships with a bounty on them, the chosen one marked.
        private void DrawAdministration(int x, int y)
        {
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x, y, x + 70, y + 16);
            Graphics2D.DrawRoundedBox(Colour.BLACK, x + 1, y + 1, x + 69, y + 15);
            ImageDrawUtil.DrawCharacterFrame(GameState.doggos ? (byte)31 : (byte)26, x + 2, y + 1);
            Graphics2D.DrawText(ProgramState.language.GetText("administration"), x + 11, y + 1);

            // While a fine is owed, the bounty list and its menu are not shown.
            if (GameState.fine > 0)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("fine1", GameState.fine), x + 11, y + 3);
                Graphics2D.DrawText(ProgramState.language.GetText("fine2", PlayerUtil.GetCurrentEntity().name), x + 11, y + 4);

                if (ProgramState.showUi)
                {
                    SdarsDrawUtil.DrawMenu(Sdars.ADMINISTRATION_FINE_MENU, 0, ProgramState.screenHeight);
                }
                return;
            }

            Graphics2D.DrawText(ProgramState.language.GetText("bounties"), x + 11, y + 3);
            if (GameState.transientBountyShips == null || GameState.transientBountyShips.Count == 0)
            {
                Graphics2D.DrawText(ProgramState.language.GetText("noShips"), x + 12, y + 5);
            }
            else
            {
                // A window of 9 rows that keeps the selection on the fifth row where possible. For
                // example, selection 10 shows ships 6 to 14. Near the end, the window is not
                // pulled back, so fewer rows show.
                int first = GameState.selectedShip - 4 < 0 ? 0 : GameState.selectedShip - 4;
                for (int i = first; i < GameState.transientBountyShips.Count && i < first + 9; i++)
                {
                    Ship ship = GameState.transientBountyShips[i];
                    string status = ShipUtil.GetFullStatus(ship);
                    // Anything over 45 characters is cut to its first 43 plus "...".
                    if (status.Length > 45)
                    {
                        status = status.Substring(0, 43) + "...";
                    }
                    // The first shown ship sits on row y + 5, whatever its index.
                    int row = y + 5 + i - first;
                    short factionColour = ShipUtil.GetFactionColour(ship.faction);
                    // A diamond marks ships markedForBounty and a triangle marks the rest, both in
                    // faction colour.
                    Graphics2D.DrawCharacter(factionColour, ship.markedForBounty ? '♦' : '▲', x + 12, row);
                    Graphics2D.DrawColouredText(status, factionColour, x + 13, row);
                    if (i == GameState.selectedShip)
                    {
                        Graphics2D.DrawCharacter(Colour.RED, '→', x + 11, row);
                    }
                }
            }

            if (ProgramState.showUi)
            {
                SdarsDrawUtil.DrawMenu(Sdars.ADMINISTRATION_BOUNTIES_MENU, 0, ProgramState.screenHeight);
                Graphics2D.DrawText(ProgramState.language.GetText("leave"), x + 2, y + 15, 'l');
            }
        }

        /*
         * Over both perspectives
         */

        // The 16 lines of the log; the one being written is ProgramState.typedString (CaptainsLogProcessor).
        private void DrawCaptainsLog(int x, int y)
        {
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x, y, x + 52, y + 19);
            Graphics2D.DrawText(ProgramState.language.GetText("captainsLog"), x + 2, y + 1);
            Graphics2D.DrawBox(Colour.BLACK, x + 2, y + 2, x + 50, y + 17);

            for (int i = 0; i < GameState.captainsLog.Length; i++)
            {
                // The line being edited shows the typed text in place of the stored line.
                string line = i == GameState.captainsLogLine ? ProgramState.typedString : GameState.captainsLog[i];
                Graphics2D.DrawText(line, x + 3, y + 2 + i);
            }

            // The arrow marks the edited line, and the cursor blinks just after its text.
            Graphics2D.DrawCharacter(Colour.RED, '→', x + 1, y + 2 + GameState.captainsLogLine);
            if (ProgramState.flash)
            {
                Graphics2D.DrawCharacter(Colour.WHITE, '▌', x + 3 + ProgramState.typedString.Length, y + 2 + GameState.captainsLogLine);
            }
        }

        // Transition cinematics "doors": they meet in the middle as ProgramState.transitionDoor reaches
        // midScreenY (GameProcessor then changes the view) and part again.
        private void DrawTransitionDoors()
        {
            short[,] top = Resource.transitionDoorTop;
            short[,] bottom = Resource.transitionDoorBottom;
            if (top != null)
            {
                // As transitionDoor grows, the top door moves down and the bottom one moves up by
                // the same amount. Missing images are just skipped.
                ImageDrawUtil.DrawImage(top, ProgramState.midScreenX - top.GetLength(0) / 2, ProgramState.transitionDoor - (top.GetLength(1) + 1) / 2);
            }
            if (bottom != null)
            {
                ImageDrawUtil.DrawImage(bottom, ProgramState.midScreenX - bottom.GetLength(0) / 2, ProgramState.screenHeight - ProgramState.transitionDoor);
            }
        }
    }
}
