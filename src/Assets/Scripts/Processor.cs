using System.Threading;

namespace Game
{
    // The processing handler (ProgramState.processingHandler): one tick takes the keys into Input, runs the
    // processor of the current mode and the program's own timers, then clears the keys. Unity's TerminalHandler
    // calls a tick once a frame; on the consoles the ticks run in a loop on their own thread.
    internal class Processor
    {
        private const int TICK_MILLIS = 15;
        private const int SPLASH_STEP_MILLIS = 40;
        private const int MESSAGE_TICK_MILLIS = 100;
        private const int FLASH_MILLIS = 500;

        private Input input;
        private MenuProcessor menuProcessor;
        private GameProcessor gameProcessor;
        private IntroProcessor introProcessor;
        private CutsceneProcessor cutsceneProcessor;
        private TutorialProcessor tutorialProcessor;
        private SdarsProcessor sdarsProcessor;
        private Thread thread;

        private long lastSplashUpdate;
        private long lastMessageUpdate;
        private long lastFlashUpdate;

        public Processor(Input input, Beeper beeper)
        {
            this.input = input;
            gameProcessor = new GameProcessor(input, beeper); // also gives Sdars its input
            menuProcessor = new MenuProcessor(input, beeper);
            introProcessor = new IntroProcessor(input, beeper);
            cutsceneProcessor = new CutsceneProcessor(input);
            tutorialProcessor = new TutorialProcessor(input, beeper);
            sdarsProcessor = new SdarsProcessor();
        }

        // Consoles: ticks on a thread of their own until the mode becomes QUIT
        public void Start()
        {
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Join()
        {
            thread?.Join();
        }

        private void Run()
        {
            while (ProgramState.mode != ProgramMode.QUIT)
            {
                long tickStartTime = ProgramUtil.GetMillis();

                Process();

                int timeDelta = (int)(ProgramUtil.GetMillis() - tickStartTime);
                if (timeDelta < TICK_MILLIS)
                {
                    Thread.Sleep(TICK_MILLIS - timeDelta);
                }
            }
        }

        // Unity: once a frame, after TerminalHandler has fed the keys
        public void ProcessFromUnity()
        {
            if (ProgramState.mode == ProgramMode.QUIT)
            {
                UnityConsole.Quit();
                return;
            }

            Process();
        }

        private void Process()
        {
            long currentTime = ProgramUtil.GetMillis();
            input.TakeConsoleKeys();

            switch (ProgramState.mode)
            {
                case ProgramMode.SPLASH_SCREEN: ProcessSplashScreen(currentTime); break;
                case ProgramMode.SAVING: ProcessSaving(); break;
                case ProgramMode.INTRO: introProcessor.Process(); break;
                case ProgramMode.MENU: menuProcessor.Process(); break;
                case ProgramMode.GAME: gameProcessor.Process(); break;
                case ProgramMode.CUTSCENE: cutsceneProcessor.Process(); break;
                case ProgramMode.TUTORIAL: tutorialProcessor.Process(); break;
            }
            sdarsProcessor.Process();

            ProcessMessage(currentTime);
            ProcessFlash(currentTime);

            ProgramState.keyLock = false;
            input.Clear();
        }

        // The credits slide across the screen (SplashRenderer), then the intro starts; a key skips to the intro.
        private void ProcessSplashScreen(long currentTime)
        {
            if (input.GetAnyKey())
            {
                ProgramState.mode = ProgramMode.INTRO;
                return;
            }

            if (currentTime >= lastSplashUpdate + SPLASH_STEP_MILLIS)
            {
                ProgramState.creditsSplashPosition++;
                if (ProgramState.creditsSplashPosition >= ProgramState.screenWidth)
                {
                    ProgramState.mode = ProgramMode.INTRO;
                }
                lastSplashUpdate = currentTime;
            }
        }

        // The saving screen stays for savingTick ticks after the save has finished (GameProcessor.Save, WriteUtil)
        private void ProcessSaving()
        {
            if (!WriteUtil.saveThread.IsCompleted)
            {
                return;
            }

            if (ProgramState.savingTick > 0)
            {
                ProgramState.savingTick--;
            }
            else
            {
                ProgramState.mode = ProgramState.transitionToMode;
            }
        }

        private void ProcessMessage(long currentTime)
        {
            if (currentTime >= lastMessageUpdate + MESSAGE_TICK_MILLIS)
            {
                if (ProgramState.messageTick > 0)
                {
                    ProgramState.messageTick--;
                    if (ProgramState.messageTick == 0)
                    {
                        ProgramState.message = null;
                        ProgramState.warning = null;
                    }
                }
                lastMessageUpdate = currentTime;
            }
        }

        private void ProcessFlash(long currentTime)
        {
            if (currentTime >= lastFlashUpdate + FLASH_MILLIS)
            {
                ProgramState.flash = !ProgramState.flash;
                lastFlashUpdate = currentTime;
            }
        }
    }
}
