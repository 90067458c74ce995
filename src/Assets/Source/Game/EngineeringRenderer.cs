/*
 * Draws the engineering screen over whatever is behind it; nothing is drawn unless the UI is
 * shown. A panel lists five ship components with flashing damage marks, the installed addons, the
 * repair cost for a selected damaged component, and the petroop gauge with its upgrade and fuel
 * conversion controls. A pie beside it shows progress of the current fuel-to-petroop conversion.
 * Rows below the component list shift down by the addon count, so the panel and the pie both grow
 * with GameState.addons.Length.
 */
using System;

namespace Game
{
    internal class EngineeringRenderer
    {
        public void Draw()
        {
            if (ProgramState.showUi)
            {
                DrawUi();
            }
        }

        private void DrawUi()
        {
            // The pie's y is offset by the addon count plus 8 to stay level with the petroop
            // section of the growing panel.
            DrawPetroopConversionPie(ProgramState.halfMidScreenX - 10, ProgramState.midScreenY + GameState.addons.Length + 8);
            DrawEngineeringInterface();

            if (GameState.destructionSystemOn && GameState.destructionCountdown > 0)
            {
                UiDrawUtil.DrawCountdownClock(ProgramState.midScreenX - 6, 2);
            }
            
            UiDrawUtil.DrawTileInfo(32, 10);
            SdarsDrawUtil.DrawMenu(Sdars.ENGINEERING_CONTEXT_MENU, 0, ProgramState.screenHeight);
            SdarsDrawUtil.DrawMenu(Sdars.ROOM_GENERAL_MENU, ProgramState.screenWidth - 1, ProgramState.screenHeight, drawToRight: true);
            UiDrawUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
        }

        private void DrawPetroopConversionPie(int x, int y)
        {
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, x - 8, y - 4, x + 9, y + 5);
            // A fuel injector addon halves the conversion period. With 25 ticks and no injector,
            // 25 / 100 * 360 gives a 90 degree slice; with the injector the same ticks give 180
            // degrees.
            int maxPeriod = AttributeUtil.Contains(GameState.addons, (byte)TileType.FUEL_INJECTOR) ? 50 : 100;
            int progress = (int)((float)GameState.fuelConversionTicks / (float)maxPeriod * 360.0f);
            // The grey disc of radius 6 is the empty track, the colour 1 slice from 0 degrees is
            // the progress, and the ring of radius 7 frames both.
            SpaceDrawUtil.DrawFilledCircle(8, x, y, 6);
            SpaceDrawUtil.DrawPieSlice(1, x, y, 6, 0, progress);
            SpaceDrawUtil.DrawCircle((short)15, x, y, 7);
        }

        private void DrawEngineeringInterface()
        {
            int addonCount = GameState.addons.Length;
            // The panel's bottom edge is addonCount + 14 rows below the middle so the addon rows
            // and all sections below them fit.
            Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, ProgramState.midScreenX - 30, ProgramState.midScreenY - 10, ProgramState.midScreenX + 30, ProgramState.midScreenY + addonCount + 14);
            Graphics2D.DrawText(ProgramState.language.GetText("engineering"), ProgramState.midScreenX - 29, ProgramState.midScreenY - 9);
            Graphics2D.DrawLine((short)15, ProgramState.midScreenX - 29, ProgramState.midScreenY - 8, ProgramState.midScreenX + 28, ProgramState.midScreenY - 8);

            // The brackets frame the 13 rows from midScreenY - 6 to midScreenY + 6.
            for (short i = 0; i < 13; i++)
            {
                Graphics2D.DrawText("[", ProgramState.midScreenX - 29, ProgramState.midScreenY + i - 6);
                Graphics2D.DrawText("]", ProgramState.midScreenX + 28, ProgramState.midScreenY + i - 6);
            }

            Graphics2D.DrawText(ProgramState.language.GetText("shipComponents"), ProgramState.midScreenX - 29, ProgramState.midScreenY - 7);
            Graphics2D.DrawText(ProgramState.language.GetText("cosmosDrive"), ProgramState.midScreenX - 27, ProgramState.midScreenY - 6);
            Graphics2D.DrawText(ProgramState.language.GetText("systemDrive"), ProgramState.midScreenX - 27, ProgramState.midScreenY - 5);
            Graphics2D.DrawText(ProgramState.language.GetText("communications"), ProgramState.midScreenX - 27, ProgramState.midScreenY - 4);
            Graphics2D.DrawText(ProgramState.language.GetText("telepopper"), ProgramState.midScreenX - 27, ProgramState.midScreenY - 3);
            Graphics2D.DrawText(ProgramState.language.GetText("miningLaser"), ProgramState.midScreenX - 27, ProgramState.midScreenY - 2);

            // A true entry in shipComponents marks that component damaged. Labels start at
            // midScreenX - 27, so midScreenX + length - 26 puts the flashing tag one column after
            // the label ends.
            if (GameState.shipComponents[0] && ProgramState.flash)
            {
                Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), (short)4, ProgramState.midScreenX + ProgramState.language.GetText("cosmosDrive").Length - 26, ProgramState.midScreenY - 6);
            }

            if (GameState.shipComponents[1] && ProgramState.flash)
            {
                Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), (short)4, ProgramState.midScreenX + ProgramState.language.GetText("systemDrive").Length - 26, ProgramState.midScreenY - 5);
            }

            if (GameState.shipComponents[2] && ProgramState.flash)
            {
                Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), (short)4, ProgramState.midScreenX + ProgramState.language.GetText("communications").Length - 26, ProgramState.midScreenY - 4);
            }

            if (GameState.shipComponents[3] && ProgramState.flash)
            {
                Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), (short)4, ProgramState.midScreenX + ProgramState.language.GetText("telepopper").Length - 26, ProgramState.midScreenY - 3);
            }

            if (GameState.shipComponents[4] && ProgramState.flash)
            {
                Graphics2D.DrawColouredText(ProgramState.language.GetText("damaged"), (short)4, ProgramState.midScreenX + ProgramState.language.GetText("miningLaser").Length - 26, ProgramState.midScreenY - 2);
            }

            // The selection arrows sit on row componentChoice - 6, so choices 0 to 4 point at the
            // components and choice 5 points at midScreenY - 1, the first addon row.
            Graphics2D.DrawCharacter((short)4, '→', ProgramState.midScreenX - 30, ProgramState.midScreenY + GameState.componentChoice - 6);
            Graphics2D.DrawCharacter((short)4, '←', ProgramState.midScreenX + 29, ProgramState.midScreenY + GameState.componentChoice - 6);

            for (short i = 0; i < addonCount; i++)
            {
                // An empty addon slot of 0 is skipped but still keeps its row.
                if (GameState.addons[i] > 0)
                {
                    Graphics2D.DrawText(ProgramState.language.GetTileName(GameState.addons[i]), ProgramState.midScreenX - 27, ProgramState.midScreenY + i - 1);
                    Graphics2D.DrawRightText(ProgramState.language.GetText("addon"), ProgramState.midScreenX + 26, ProgramState.midScreenY + i - 1);
                }
            }

            Graphics2D.DrawLine((short)15, ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount - 1, ProgramState.midScreenX + 28, ProgramState.midScreenY + addonCount - 1);

            // The repair cost is listed only when the selection is a component, with index below
            // 5, and that component is damaged. Each resource row reads tile and required amount
            // from the template and compares them with the inventory, flashing red while short.
            if (GameState.componentChoice < 5 && GameState.shipComponents[GameState.componentChoice])
            {
                BuildTemplate repairMenu = Constant.REPAIR_MENU[GameState.componentChoice];
                Graphics2D.DrawText(ProgramState.language.GetText("repairCost"), ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount, 'p');

                for (int i = 0; i < repairMenu.resources.GetLength(0); i++)
                {
                    int amount = InventoryUtil.GetAmount(repairMenu.resources[i, 0]);
                    int requiredAmount = repairMenu.resources[i, 1];
                    Graphics2D.DrawColouredText(ProgramState.language.GetTileName(repairMenu.resources[i, 0]) + " (" + amount + "/" + requiredAmount + ")", amount < requiredAmount && ProgramState.flash ? (short)4 : (short)15, ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount + 1 + i);
                }
            }

            Graphics2D.DrawLine((short)15, ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount + 3, ProgramState.midScreenX + 28, ProgramState.midScreenY + addonCount + 3);
            Graphics2D.DrawText(ProgramState.language.GetText("petroop"), ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount + 4);
            // Each petroop unit takes two columns, so the bar's box width tracks maxPetroop and
            // the count text is placed just past it.
            Graphics2D.DrawRoundedBox(0, ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount + 5, ProgramState.midScreenX + (GameState.maxPetroop * 2) - 29, ProgramState.midScreenY + addonCount + 8);

            for (short i = 0; i < GameState.petroop * 2; i++)
            {
                Graphics2D.DrawCharacter((short)13, (short)0, '█', ProgramState.midScreenX + i - 29, ProgramState.midScreenY + addonCount + 6);
            }

            Graphics2D.DrawText(GameState.petroop + "/" + GameState.maxPetroop, ProgramState.midScreenX + GameState.maxPetroop * 2 - 28, ProgramState.midScreenY + addonCount + 6);
            Graphics2D.DrawLine((short)15, ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount + 8, ProgramState.midScreenX + 28, ProgramState.midScreenY + addonCount + 8);

            // The upgrade offer shows only while capacity is below 25 and action 5 is allowed. It
            // shows hard plating held against the 10 it costs.
            if (GameState.maxPetroop < 25 && ActionUtil.CanPerform(5))
            {
                Graphics2D.DrawText(ProgramState.language.GetText("upgradePetroop"), ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount + 9, 'g');
                Graphics2D.DrawText("(" + ProgramState.language.GetTileName((byte)TileType.HARD_PLATING) + " " + InventoryUtil.GetAmount((byte)TileType.HARD_PLATING) + "/" + 10 + ")", ProgramState.midScreenX - 28, ProgramState.midScreenY + addonCount + 10);
            }

            UiDrawUtil.DrawTrafficLight(GameState.convertFuelToPetroop, ProgramState.midScreenX - 29, ProgramState.midScreenY + addonCount + 11);

            // The same label is drawn either way; only when action 6 is allowed is the extra 'f'
            // argument passed.
            if (ActionUtil.CanPerform(6))
            {
                Graphics2D.DrawText(ProgramState.language.GetText(GameState.convertFuelToPetroop ? "convertFuelOn" : "convertFuelOff"), ProgramState.midScreenX - 27, ProgramState.midScreenY + addonCount + 11, 'f');
            }
            else
            {
                Graphics2D.DrawText(ProgramState.language.GetText(GameState.convertFuelToPetroop ? "convertFuelOn" : "convertFuelOff"), ProgramState.midScreenX - 27, ProgramState.midScreenY + addonCount + 11);
            }

            // Fuel held is shown against a per-conversion cost of 5.
            Graphics2D.DrawText("(" + ProgramState.language.GetTileName((byte)TileType.FUEL) + " " + InventoryUtil.GetAmount((byte)TileType.FUEL) + "/" + 5 + ")", ProgramState.midScreenX - 28, ProgramState.midScreenY + addonCount + 12);
        }
    }
}
