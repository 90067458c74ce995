/*
 * Resets tutorial progress and reveals prompt text one character per tick, wrapping words with
 * <br/>. All state is held in static TutorialState fields, so Prompt must run before TickPrompt.
 */
namespace Game
{
    class TutorialUtil
    {
        public static void ResetTutorial()
        {
            TutorialState.stage = 0;
            // The stage is zeroed first, so this loads the text for "tutorialPrompt0".
            Prompt(ProgramState.language.GetText("tutorialPrompt" + TutorialState.stage));

            TutorialState.subStage = 0;
            TutorialState.cargoChoice = 0;
            TutorialState.inEntity = 0;
            TutorialState.buildMenuChoice = 0;
            TutorialState.targetEntity = 0;
            TutorialState.rightPresses = 0;
            TutorialState.leftPresses = 0;
            TutorialState.downPresses = 0;
            TutorialState.upPresses = 0;
            TutorialState.gridY = 0;
            TutorialState.gridX = 0;
            TutorialState.systemPosZ = 0;
            TutorialState.systemPosX = 0;
            TutorialState.bodyPosZ = 0;
            TutorialState.bodyPosX = 0;
        }

        public static void Prompt(string prompt)
        {
            // The trailing space gives the last word a following space, which lets TickPrompt's
            // look-ahead measure that word for wrapping.
            TutorialState.prompt = prompt + " ";
            TutorialState.livePrompt = "";
            TutorialState.promptCharacters = 0;
            TutorialState.promptLineCharacters = 0;
            TutorialState.promptLine = 0;
        }

        public static void TickPrompt(int width)
        {
            if (TutorialState.promptCharacters < TutorialState.prompt.Length)
            {
                if (TutorialState.prompt[TutorialState.promptCharacters].Equals(' '))
                {
                    // Counts the current space plus the next word. For example, with 8 characters
                    // on the line and "word" next, the distance is 5; since 8 + 5 exceeds a width
                    // of 10, a break is written. At the final space, IndexOf returns -1, the
                    // distance goes negative and no break is written.
                    int distanceToSeek = TutorialState.prompt.IndexOf(' ', TutorialState.promptCharacters + 1) - TutorialState.promptCharacters;
                    if (TutorialState.promptLineCharacters + distanceToSeek > width)
                    {
                        // The break replaces the space, and promptCharacters still moves past the
                        // space below.
                        TutorialState.livePrompt += "<br/>";
                        TutorialState.promptLineCharacters = 0;
                        TutorialState.promptLine++;
                    }
                    else
                    {
                        TutorialState.livePrompt += TutorialState.prompt[TutorialState.promptCharacters];
                        TutorialState.promptLineCharacters++;
                    }
                }
                else
                {
                    TutorialState.livePrompt += TutorialState.prompt[TutorialState.promptCharacters];
                    TutorialState.promptLineCharacters++;
                }
                TutorialState.promptCharacters++;
            }
        }
    }
}
