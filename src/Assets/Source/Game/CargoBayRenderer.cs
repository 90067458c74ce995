/*
 * Draws the cargo bay: a framed grid of 30 inventory slots, then, if the UI is shown, a label for
 * the chosen slot, tile info, menus, control hints and transmissions. All state is read from
 * GameState and ProgramState on each frame. The bay is drawn first so the UI layer lands on top of
 * it.
 */
namespace Game
{
    internal class CargoBayRenderer
    {
        public void Draw()
        {
            DrawCargoBay();

            if (ProgramState.showUi)
            {
                DrawUi();
            }
        }

        private void DrawCargoBay()
        {
            Graphics2D.DrawRoundedBox(8, 12, 5, ProgramState.screenWidth - 12, ProgramState.screenHeight - 9);
            Graphics2D.DrawRoundedBox(0, 14, 6, ProgramState.screenWidth - 14, ProgramState.screenHeight - 10);

            // Slot c sits in column c % 5 and row c / 5, giving a grid 5 wide and 6 tall with
            // cells 18 columns apart and 7 rows apart; for c = 7 the cell box runs from (52, 15)
            // to (68, 21).
            for (int c = 0; c < 30; c++)
            {
                // A slot counts as filled only when its item type in column 0 is not SPACE and its
                // count in column 1 is above zero.
                if (GameState.inventory[c, 0] != (short)TileType.SPACE && GameState.inventory[c, 1] > 0)
                {
                    if (GameState.pickedUpCargo == c)
                    {
                        Graphics2D.DrawRoundedBox(11, 16 + c % 5 * 18, 8 + c / 5 * 7, 32 + c % 5 * 18, 14 + c / 5 * 7);
                    }

                    if (GameState.cargoChoice == c)
                    {
                        Graphics2D.DrawRoundedBox(GameState.pickedUpCargo == c ? (short)11 : (short)8, 16 + c % 5 * 18, 8 + c / 5 * 7, 32 + c % 5 * 18, 14 + c / 5 * 7);
                        // The chosen item bobs between y offsets 6 and 7 with the flash, but stays
                        // raised at 6 while it is also picked up; an item that is not chosen rests
                        // at 8, or at 6 if picked up.
                        ImageDrawUtil.DrawImage(Resource.items[GameState.inventory[c, 0]], 16 + c % 5 * 18, (ProgramState.flash
                            || GameState.pickedUpCargo == c ? 6 : 7) + c / 5 * 7);
                    }
                    else
                    {
                        ImageDrawUtil.DrawImage(Resource.items[GameState.inventory[c, 0]], 16 + c % 5 * 18, (GameState.pickedUpCargo == c ? 6 : 8) + c / 5 * 7);
                    }
                }
                else if (GameState.cargoChoice == c)
                {
                    // An empty slot gets a box only when it is chosen, so the cursor stays visible
                    // over gaps.
                    Graphics2D.DrawRoundedBox(8, 16 + c % 5 * 18, 8 + c / 5 * 7, 32 + c % 5 * 18, 14 + c / 5 * 7);
                }
            }
        }

        private void DrawUi()
        {
            DrawCargoLabel();
            UiDrawUtil.DrawTileInfo(32, 1);
            SdarsDrawUtil.DrawMenu(Sdars.CARGO_BAY_CONTEXT_MENU, 0, ProgramState.screenHeight);
            SdarsDrawUtil.DrawMenu(Sdars.ROOM_GENERAL_MENU, ProgramState.screenWidth - 1, ProgramState.screenHeight, drawToRight: true);
            DrawControlsHelp(20, ProgramState.screenHeight - 5);
            UiDrawUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
        }

        private void DrawCargoLabel()
        {
            string text = ProgramState.language.GetText("noCargo");

            if (GameState.inventory[GameState.cargoChoice, 0] != (short)TileType.SPACE && GameState.inventory[GameState.cargoChoice, 1] > 0)
            {
                text = ProgramState.language.GetTileName((byte)GameState.inventory[GameState.cargoChoice, 0]) + " (x" + GameState.inventory[GameState.cargoChoice, 1] + ")";
            }

            // Subtracting half the text length centres the label over the chosen cell, two rows
            // above it; a 9-character label over slot 0 starts at x 12, y 2.
            UiDrawUtil.DrawButton(text, ProgramState.neutralInterfaceColour, 16 + GameState.cargoChoice % 5 * 18 - text.Length / 2, 2 + GameState.cargoChoice / 5 * 7, 3);
        }

        private void DrawControlsHelp(int x, int y)
        {
            UiDrawUtil.DrawButton(ProgramState.language.GetText("moveHelp"), ProgramState.actionInterfaceColour, x, y);
            UiDrawUtil.DrawButton(ProgramState.language.GetText("maxHelp"), ProgramState.actionInterfaceColour, x, y + 2);
        }
    }
}
