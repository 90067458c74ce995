/*
 * Draws the crew quarters scene with up to six crew members at fixed spots, and drives their idle
 * behaviour from the draw loop. At most every 500 ms it may call CrewUtil.Process at random, more
 * often while the destruction system is on. The selected crew slot gets a highlight box, name and
 * bobbing sprite. When the UI is shown, a panel lists the actions of the crew whose info is
 * requested.
 */
using System;

namespace Game
{
    internal class QuartersRenderer
    {
        /// <summary>
        /// Time of the last movement roll, in the milliseconds returned by ProgramUtil.GetMillis; 0
        /// until the first roll, so the first draw always rolls.
        /// </summary>
        private long lastMovementTime;
        private readonly Random random;

        public QuartersRenderer()
        {
            random = new Random();
        }

        public void Draw()
        {
            DrawQuarters();

            if (ProgramState.showUi)
            {
                DrawUi();
            }
        }

        private void DrawQuarters()
        {
            ImageDrawUtil.DrawScene(Resource.quartersScene);
            long currentTime = ProgramUtil.GetMillis();

            // The timestamp is updated whether or not the roll succeeds, so rolls happen at most
            // every 500 ms. The chance is 1 in 10, or 1 in 2 with the destruction system on.
            if (currentTime >= lastMovementTime + 500L)
            {
                if (random.Next(GameState.destructionSystemOn ? 2 : 10) == 0)
                {
                    CrewUtil.Process();
                }

                lastMovementTime = currentTime;
            }

            // Each of the six crew slots maps to a fixed screen position; a slot counts as
            // occupied when its first crew field is above zero.
            for (int c = 0; c < 6; c++)
            {
                int crewX;
                int crewY;

                switch (c)
                {
                    case 0:
                        crewX = 24;
                        crewY = 6 * 8 + 5;
                        break;
                    case 1:
                        crewX = 94;
                        crewY = 6 * 8 + 5;
                        break;
                    case 2:
                        crewX = 15;
                        crewY = 3 * 8 + 6;
                        break;
                    case 3:
                        crewX = 101;
                        crewY = 4 * 8 + 1;
                        break;
                    case 4:
                        crewX = 19;
                        crewY = 13;
                        break;
                    case 5:
                        crewX = 87;
                        crewY = 13;
                        break;
                    default:
                        throw new NotSupportedException();
                }

                if (GameState.selectedCrewMember == c)
                {
                    // An occupied selected slot gets an action-coloured box with the name button
                    // above it. An empty selected slot only flashes a neutral box so the cursor
                    // stays visible.
                    if (GameState.crew[GameState.selectedCrewMember, 0] > 0)
                    {
                        Graphics2D.DrawRoundedBox(ProgramState.actionInterfaceColour, crewX - 1, crewY - 2, crewX + 7, crewY + 5);
                        UiDrawUtil.DrawButton(CrewUtil.GetName(GameState.crew[c, 0], GameState.crew[c, 1]), ProgramState.actionInterfaceColour, crewX - 1, crewY - 4);
                    }
                    else if (ProgramState.flash)
                    {
                        Graphics2D.DrawRoundedBox(ProgramState.neutralInterfaceColour, crewX - 1, crewY - 2, crewX + 7, crewY + 5);
                    }

                    if (GameState.crew[c, 0] > 0)
                    {
                        // The selected crew sprite bobs up one row in step with the flash.
                        ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[c], crewX, ProgramState.flash ? crewY : crewY - 1);
                    }
                }
                else if (GameState.crew[c, 0] > 0)
                {
                    ImageDrawUtil.DrawCharacterFrame(GameState.crewFrames[c], crewX, crewY);
                }
            }

            if (GameState.destructionSystemOn && GameState.destructionCountdown > 0)
            {
                // The countdown clock is placed at the fixed position (54, 5) in the scene.
                UiDrawUtil.DrawCountdownClock(87 - 33, 260 - 255);
            }
        }

        private void DrawUi()
        {
            DrawCrewInfo(20, 8);
            SdarsDrawUtil.DrawMenu(Sdars.QUARTERS_CONTEXT_MENU, 0, ProgramState.screenHeight);
            SdarsDrawUtil.DrawMenu(Sdars.ROOM_GENERAL_MENU, ProgramState.screenWidth - 1, ProgramState.screenHeight, drawToRight: true);
            UiDrawUtil.DrawTransmissions(ProgramState.midScreenX - 13, -1);
        }

        private void DrawCrewInfo(int x, int y)
        {
            if (GameState.showInfoForCrew > -1)
            {
                string actionText = "";
                byte[] actions = Constant.CREW_ACTION_MAP[GameState.showInfoForCrew];
                int i = 0;

                // Actions are joined as bullet lines with a break between them but not after the
                // last. An empty action list falls through to the noActions button.
                foreach(byte action in actions)
                {
                    actionText += "• " + ProgramState.language.GetActionName(action);

                    if (i < actions.GetLength(0) - 1)
                    {
                        actionText += "<br/>";
                    }

                    i++;
                }

                if (actionText.Length > 0)
                {
                    UiDrawUtil.DrawMultilineButton(actionText, ProgramState.neutralInterfaceColour, x, y, 2);
                    // The heading is written over the button's first row, which is left for it
                    // because the multiline button is drawn first.
                    Graphics2D.DrawText(ProgramState.language.GetText("crewActions"), x + 2, y);
                }
                else
                {
                    UiDrawUtil.DrawButton(ProgramState.language.GetText("noActions"), ProgramState.neutralInterfaceColour, x, y, 2);
                }
            }
        }
    }
}
