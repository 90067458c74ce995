/*
 * Draws the readyroom display: a framed two-row shelf of sixteen collectible slots, with optional
 * interface elements on top. Draw renders the shelf first and then, if the UI is shown, the tile
 * info, both menus, the controls help and the transmissions. Slot drawing reads the owned
 * collectibles and the selected slot from GameState. It reads the flash, UI and colour settings
 * from ProgramState. The label for the selected slot is drawn just below the frame, at y + 18.
 */
namespace Game
{
    class ReadyroomRenderer
    {
        public void Draw()
        {
            DrawReadyroom(20, 10);

            if(ProgramState.showUi)
            {
                DrawUi();
            }
        }

        void DrawReadyroom(int x, int y)
        {
            bool hasCollectible = false;
            // The frame is 80 wide to fit eight 10-wide slots, and 17 tall to fit two 8-high rows.
            // The rounded border sits one pixel outside the inner box.
            Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, x - 1, y - 1, x + 8 * 10 + 1, y + 2 * 8 + 2);
            Graphics2D.DrawBox(7, x, y, x + 8 * 10, y + 2 * 8 + 1);

            // Slot i holds item id i + 240, so the slots cover ids 240 to 255. Slots 8 to 15 form
            // the top row and slots 0 to 7 the bottom row. For example, slot 11 is drawn at x + 30
            // in the top row.
            for(byte i=0; i<16; i++)
            {
                // The selection marker appears only during the flash phase, which makes it blink.
                if(GameState.lookingAtCollectible == i && ProgramState.flash && ProgramState.showUi)
                {
                    if(i >= 8)
                    {
                        Graphics2D.DrawCharacter(1, '▼', (x + 5) + (i - 8) * 10, y+0); 
                    } else {
                        Graphics2D.DrawCharacter(1, '▼', (x + 5) + (i - 0) * 10, y+8); 
                    }
                    
                }

                if(AttributeUtil.Contains(GameState.collectibles, (byte)(i + 240)))
                {
                    hasCollectible = true;
                    if(i >= 8)
                    {
                        ImageDrawUtil.DrawImage(Resource.items[i + 240], x + (i - 8) * 10, (y+1));
                    } else {
                        ImageDrawUtil.DrawImage(Resource.items[i + 240], x + (i - 0) * 10, (y+9));
                    }

                    if(GameState.lookingAtCollectible == i && ProgramState.showUi)
                    {
                        UiDrawUtil.DrawButton(ProgramState.language.GetTileName((byte)(i + 240)), ProgramState.actionInterfaceColour, x, y + 8*2 + 2); 
                    }
                }
            }

            // This second pass needs hasCollectible, which is only known once the first loop has
            // finished. When nothing is owned, the whole shelf is decorated as dusty. Otherwise,
            // only an empty selected slot gets the "noCollectible" label.
            for(byte i=0; i<16; i++)
            {
                if(hasCollectible)
                {
                    if(!AttributeUtil.Contains(GameState.collectibles, (byte)(i + 240))
                    && GameState.lookingAtCollectible == i && ProgramState.showUi)
                    {
                        UiDrawUtil.DrawButton(ProgramState.language.GetText("noCollectible"), ProgramState.actionInterfaceColour, x, y + 8*2 + 2);
                    }
                } else {
                    // Cobwebs go on slots 2, 8 and 14. Those are the only values from 0 to 15
                    // where i % 6 equals 2.
                    if(i % 6 == 2)
                    {
                        if(i >= 8)
                        {
                            ImageDrawUtil.DrawImage(Resource.cobweb, x + (i - 8) * 10, (y+1));
                        } else {
                            ImageDrawUtil.DrawImage(Resource.cobweb, x + (i - 0) * 10, (y+9));
                        }
                    }
                    if(GameState.lookingAtCollectible == i && ProgramState.showUi)
                    {
                        UiDrawUtil.DrawButton(ProgramState.language.GetText(i % 6 == 2 ? "cobweb" : "dust"), ProgramState.actionInterfaceColour, x, y + 8*2 + 2); 
                    }
                }
            }
        }

        void DrawUi()
        {
            UiDrawUtil.DrawTileInfo(20, 8 + 8 * 2);
            SdarsDrawUtil.DrawMenu(Sdars.READYROOM_CONTEXT_MENU, 0, ProgramState.screenHeight, false, false, false);
            SdarsDrawUtil.DrawMenu(Sdars.ROOM_GENERAL_MENU, (ProgramState.screenWidth - 1), ProgramState.screenHeight, false, true, false);
            DrawControlsHelp(18, ProgramState.screenHeight - 3);
            UiDrawUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
        }

        void DrawControlsHelp(int x, int y)
        {
            UiDrawUtil.DrawButton(ProgramState.language.GetText("moveHelp"), ProgramState.actionInterfaceColour, x, y);
        }
    }
}
