/*
 * Plays the current cutscene slide by slide on a 100 ms timer. Control returns to game mode when
 * the slides run out or any key is pressed. The frame counter and last tick time are static, so
 * all instances share them.
 */
namespace Game
{
    class CutsceneProcessor
    {
        // Processes cutscenes

        static short frameCount = 0;
        static long lastTick = 0;

        private Input input;

        public CutsceneProcessor(Input input)
        {
            this.input = input;
        }

        public void Process()
        {
            if (input.GetAnyKey())
            {
                ProgramState.mode = ProgramMode.GAME;
                GameState.cutsceneIndex = 0;
                frameCount = 0;
                return;
            }

            long millis = ProgramUtil.GetMillis();
            if (millis >= lastTick + 100)
            {
                frameCount++;
                GameState.cutsceneFrame++;

                if (GameState.cutsceneSlide >= Resource.cutscenes[GameState.cutsceneIndex].slides.Length)
                {
                    // Running off the end of cutscene 0 also raises the self-destruct warning.
                    if (GameState.cutsceneIndex == 0)
                    {
                        ProgramUtil.Warn(ProgramState.language.GetText("selfDestructed"));
                    }

                    ProgramState.mode = ProgramMode.GAME;
                    GameState.cutsceneIndex = 0;
                }
                else if (frameCount > Resource.cutscenes[GameState.cutsceneIndex].slides[GameState.cutsceneSlide].displayFor)
                {
                    // frameCount restarts at 0 on each advance, so a slide with displayFor 20
                    // stays up for 21 ticks, about 2.1 seconds.
                    frameCount = 0;
                    GameState.cutsceneSlide++;
                }

                lastTick = millis;
            }
        }
    }
}
