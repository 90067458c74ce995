/*
 * Drives the intro slideshow on two wall-clock timers until a key is pressed or the slides run
 * out, then switches to the menu with music track 1. A 10 ms tick advances the shared frame
 * counter, reveals slide text, moves puppets, advances slides and paints random fade pixels. A
 * separate 50 ms timer flips the shared vibrate flag.
 */
using System;

namespace Game
{
    internal class IntroProcessor
    {
        /// <summary>
        /// Ticks since the last text step; the visible text grows by one character every 3 ticks,
        /// i.e. about every 30 ms.
        /// </summary>
        private Byte textUnfurlCount;

        private Int16 fadeDisplayCounter;

        private Random random = new Random();

        private Int16 slideDisplayCounter;

        private Int64 lastTick;

        private Int64 lastVibrateUpdate;

        private Beeper beeper;

        private Input input;

        public IntroProcessor(Input input, Beeper beeper)
        {
            this.beeper = beeper;
            this.input = input;
        }

        public void Process()
        {
            ProcessInput();
            ProcessTimers();
        }

        private void ProcessInput()
        {
            if (input.GetAnyKey())
            {
                beeper.BeepAcknowledge();
                ProgramState.musicTrack = 1;
                ProgramState.mode = ProgramMode.MENU;
            }
        }

        private void ProcessTimers()
        {
            Int64 currentTime = ProgramUtil.GetMillis();

            // Both counters count 10 ms ticks, not milliseconds, so each displayFor value is in
            // ticks.
            if (currentTime >= lastTick + 10)
            {
                fadeDisplayCounter++;
                slideDisplayCounter++;
                GameState.introFrame++;

                // Running past the last slide ends the intro in the same way a key press does.
                if (GameState.introSlide >= Resource.introSlides.Length)
                {
                    ProgramState.musicTrack = 1;
                    ProgramState.mode = ProgramMode.MENU;
                }
                else
                {
                    Slide currentSlide = Resource.introSlides[GameState.introSlide];
                    textUnfurlCount++;

                    if (textUnfurlCount >= 3)
                    {
                        currentSlide.textLength++;
                        textUnfurlCount = 0;
                    }

                    if (currentSlide.slidePuppets != null)
                    {
                        foreach (SlidePuppet puppet in currentSlide.slidePuppets)
                        {
                            // Velocities within ±0.01 are treated as zero and leave the position
                            // untouched.
                            if (puppet.vx < -0.01f || puppet.vx > 0.01f)
                            {
                                puppet.x = puppet.x + puppet.vx;
                            }

                            if (puppet.vy < -0.01f || puppet.vy > 0.01f)
                            {
                                puppet.y = puppet.y + puppet.vy;
                            }
                        }
                    }

                    // The counter must exceed displayFor, so a slide with displayFor 5 lasts 6
                    // ticks.
                    if (slideDisplayCounter > currentSlide.displayFor)
                    {
                        slideDisplayCounter = 0;
                        GameState.introSlide++;
                    }

                    // Fades are indexed apart from slides and stop once introFade passes the last
                    // entry.
                    if (GameState.introFade < Resource.introFades.GetLength(0))
                    {
                        Fade currentFade = Resource.introFades[GameState.introFade];

                        if (currentFade.fadeDirection == true)
                        {
                            // Each tick sets 300 random cells in the left midScreenX columns, over
                            // the full height, to 0 or to FADE_MAX, so the fade spreads as
                            // scattered pixels.
                            for (Int32 i = 0; i < 300; i++)
                            {
                                GameState.screenFadeImage[random.Next(ProgramState.midScreenX), random.Next(ProgramState.screenHeight)] = 0;
                            }
                        }
                        else
                        {
                            for (Int32 i = 0; i < 300; i++)
                            {
                                GameState.screenFadeImage[random.Next(ProgramState.midScreenX), random.Next(ProgramState.screenHeight)] = Constant.FADE_MAX;
                            }
                        }

                        if (fadeDisplayCounter > currentFade.displayFor)
                        {
                            fadeDisplayCounter = 0;
                            GameState.introFade++;
                        }
                    }
                }

                lastTick = currentTime;
            }

            // Flips every 50 ms, independent of the 10 ms tick.
            if (currentTime >= lastVibrateUpdate + 50)
            {
                GameState.vibrate = !GameState.vibrate;
                lastVibrateUpdate = currentTime;
            }
        }
    }
}
