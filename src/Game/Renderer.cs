/*
 * Runs the frame loop. The constructor derives shared screen geometry into static ProgramState
 * fields, creates one renderer per mode, builds the star field and loads resources. Start then
 * repeats a frame until mode is QUIT: it clears the buffer, lets the current mode's renderer draw,
 * adds overlays, steps the spinners, shows the buffer, reads keys and sleeps to pad the frame.
 */
using System.Threading;

namespace Game
{
    class Renderer
    {
        /// <summary>
        /// Time in milliseconds of the last spinner step; starting at 0 makes the first
        /// ProcessLoadingSpinner call step at once.
        /// </summary>
        private long lastLoadingSpinnerUpdate;
        private SavingRenderer savingRenderer;
        private SplashRenderer splashRenderer;
        private MenuRenderer menuRenderer;
        private GameRenderer gameRenderer;
        private IntroRenderer introRenderer;
        private CutsceneRenderer cutsceneRenderer;
        private TutorialRenderer tutorialRenderer;

        public Renderer()
        {
            // Values are truncated to short; on an 80 by 25 screen midScreenX is 40, midScreenY
            // 12, halfMidScreenX 20 and doubleScreenX 160.
            ProgramState.midScreenX = (short)(ProgramState.screenWidth/2);
            ProgramState.midScreenY = (short)(ProgramState.screenHeight/2);
            ProgramState.halfMidScreenX = (short)(ProgramState.midScreenX/2);
            ProgramState.halfMidScreenY = (short)(ProgramState.midScreenY/2);
            ProgramState.doubleScreenX = (short)(ProgramState.screenWidth*2);
            ProgramState.doubleScreenY = (short)(ProgramState.screenHeight*2);
            ProgramState.wipeColour = 0;

            this.savingRenderer = new SavingRenderer();
            this.splashRenderer = new SplashRenderer();
            this.menuRenderer = new MenuRenderer();
            this.gameRenderer = new GameRenderer();
            this.introRenderer = new IntroRenderer();
            this.cutsceneRenderer = new CutsceneRenderer();
            this.tutorialRenderer = new TutorialRenderer();

            GameState.stars = InitialisationUtil.GenerateStarField(ProgramState.screenWidth * 2, ProgramState.screenHeight, 0);
            
            Resource.Load();
        }

        public void Start()
        {
            while(ProgramState.mode != ProgramMode.QUIT)
            {
                long frameStartTime = ProgramUtil.GetMillis();
                
                /*
                 * Render
                 */
                Graphics2D.ClearScreenBuffer();
                // Each mode sets wipeColour before drawing; only TUTORIAL uses a value other than
                // 0, and an unlisted mode draws nothing.
                switch(ProgramState.mode)
                {
                    case ProgramMode.SPLASH_SCREEN: ProgramState.wipeColour = 0; this.splashRenderer.Draw(); break;
                    case ProgramMode.SAVING: ProgramState.wipeColour = 0; this.savingRenderer.Draw(); break;
                    case ProgramMode.MENU: ProgramState.wipeColour = 0; this.menuRenderer.Draw(); break;
                    case ProgramMode.GAME: ProgramState.wipeColour = 0; this.gameRenderer.Draw(); break;
                    case ProgramMode.INTRO: ProgramState.wipeColour = 0; this.introRenderer.Draw(); break;
                    case ProgramMode.CUTSCENE: ProgramState.wipeColour = 0; this.cutsceneRenderer.Draw(); break;
                    case ProgramMode.TUTORIAL: ProgramState.wipeColour = 9; this.tutorialRenderer.Draw(); break;
                    default: ProgramState.wipeColour = 0; break;
                }

                // The music glyph goes in the top-right cell only when showUi and isUnity are both
                // set; musicMode values other than 1 and 2 draw nothing.
                if (ProgramState.showUi && ProgramState.isUnity)
                {
                    switch (ProgramState.musicMode)
                    {
                        case 1:
                            Graphics2D.DrawCharacter(15, '♪', ProgramState.screenWidth-1, 0);
                            break;
                        case 2:
                            Graphics2D.DrawCharacter(15, '♫', ProgramState.screenWidth-1, 0);
                            break;
                    }
                }

                // Message and warning are drawn after the mode's content so they sit on top of it,
                // and the warning comes last, so where the two overlap the warning shows.
                if (ProgramState.mode != ProgramMode.SPLASH_SCREEN && ProgramState.mode != ProgramMode.SAVING)
                {
                    if (ProgramState.message != null) {
                        UiDrawUtil.DrawMultilineButton(ProgramState.message, 9, 0, 1, 1);
                    }
                    if (ProgramState.warning != null) {
                        UiDrawUtil.DrawMultilineButton(ProgramState.warning, 4, 0, 1, 1);
                    }
                }

                ProcessLoadingSpinner(ProgramUtil.GetMillis());

                Graphics2D.Render();
                Program.input.ReadKeys(); // the consoles' keys are read on the thread that draws
                // Frames are padded to at least 15 ms: one that took 6 ms sleeps 9, one that took
                // 15 ms or more does not sleep.
                int timeDelta = (int)(ProgramUtil.GetMillis() - frameStartTime);
                if (timeDelta < 15) {
                    Thread.Sleep(15 - timeDelta);
                }
            }
        }

        /// <summary>
        /// Steps both counters at most once per 50 ms even if several intervals have passed;
        /// loadingSpinner wraps through 0 to 11, a 600 ms cycle, and spinner through 0 to 7, a 400
        /// ms cycle.
        /// </summary>
        private void ProcessLoadingSpinner(long currentTime)
        {
            if (currentTime >= lastLoadingSpinnerUpdate + 50) {
                ProgramState.loadingSpinner++;
                if (ProgramState.loadingSpinner > 11) {
                    ProgramState.loadingSpinner = 0;
                }

                ProgramState.spinner++;
                if (ProgramState.spinner >= 8) {
                    ProgramState.spinner = 0;
                }
                lastLoadingSpinnerUpdate = currentTime;
            }
        }
    }
}
