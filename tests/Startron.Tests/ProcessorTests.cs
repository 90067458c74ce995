/*
 * Runs Processor.ProcessFromUnity, the per-tick entry point, through the splash, the intro and the
 * saving screen by setting ProgramState.mode and the intro resources directly. The intro uses
 * hand-made slides and no fades.
 */
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    public class ProcessorTests
    {
        [Fact]
        public void AKeySkipsOneScreenAtATimeFromTheSplashToTheMenu()
        {
            Input input = new Input();
            Processor processor = new Processor(input, new Beeper());
            Resource.introSlides = new Slide[] { new Slide(1000) };
            Resource.introFades = new Fade[0];
            GameState.introSlide = 0;
            ProgramState.mode = ProgramMode.SPLASH_SCREEN;

            input.Feed('A', 'a');
            processor.ProcessFromUnity();
            Assert.Equal(ProgramMode.INTRO, ProgramState.mode);

            processor.ProcessFromUnity();
            Assert.Equal(ProgramMode.INTRO, ProgramState.mode);

            input.Feed('A', 'a');
            processor.ProcessFromUnity();
            Assert.Equal(ProgramMode.MENU, ProgramState.mode);
        }

        [Fact]
        public void TheSplashMovesOnToTheIntroAndTheIntroEndsAtTheMenuByThemselves()
        {
            Processor processor = new Processor(new Input(), new Beeper());
            Resource.introSlides = new Slide[] { new Slide(5), new Slide(5) };
            Resource.introFades = new Fade[0];
            GameState.introSlide = 0;
            // The width is saved here and restored at the end, because other tests read it.
            short screenWidth = ProgramState.screenWidth;
            ProgramState.screenWidth = Graphics2D.CHARACTERS_WIDE;
            ProgramState.creditsSplashPosition = ProgramState.screenWidth - 3; // the credits have slid nearly across
            ProgramState.mode = ProgramMode.SPLASH_SCREEN;

            // no key: a tick every few milliseconds, as the front ends run them, for at most two seconds
            foreach (int nextMode in new int[] { ProgramMode.INTRO, ProgramMode.MENU })
            {
                int mode = ProgramState.mode;
                long end = ProgramUtil.GetMillis() + 2000;
                while (ProgramState.mode == mode && ProgramUtil.GetMillis() < end)
                {
                    processor.ProcessFromUnity();
                    Thread.Sleep(2);
                }
                Assert.Equal(nextMode, ProgramState.mode);
            }
            // introSlide ends at 2, past both slides, so neither was skipped.
            Assert.Equal(2, GameState.introSlide); // both slides were shown

            ProgramState.screenWidth = screenWidth;
        }

        [Fact]
        public void TheSavingScreenHandsBackOnceTheSaveHasFinished()
        {
            Processor processor = new Processor(new Input(), new Beeper());
            ProgramState.mode = ProgramMode.SAVING;
            ProgramState.transitionToMode = ProgramMode.GAME;
            // The saving tick is nonzero and the save task was never started, so the first tick
            // must stay on the saving screen.
            ProgramState.savingTick = 2;
            WriteUtil.saveThread = new Task(() => { });

            processor.ProcessFromUnity();
            Assert.Equal(ProgramMode.SAVING, ProgramState.mode);

            // Once the save task has completed, three ticks are given before the mode must have
            // returned to transitionToMode.
            WriteUtil.saveThread = Task.CompletedTask;
            for (int i = 0; i < 3; i++)
            {
                processor.ProcessFromUnity();
            }
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
        }
    }
}
