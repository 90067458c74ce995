using System.Diagnostics;
using System.Threading;
using Xunit;

namespace Game.Tests
{
    // Cutscenes played through CutsceneProcessor (and drawn by CutsceneRenderer as they go), and the tutorial played
    // from the menu's t key to its end with the keys its prompts name, fed and processed as the processing handler does.
    [Collection("Global state")]
    public class CutsceneTutorialTests
    {
        /// <summary>
        /// Passed as the character for keys that have none, such as the arrows, so only the key
        /// code carries meaning.
        /// </summary>
        private const char NO_CHARACTER = '☺';

        [Fact]
        public void ACutscenePlaysToItsEndAndBackToTheGameAndAKeySkipsOne()
        {
            ProgramState.language = new DefaultLanguage();
            ProgramState.warning = null;
            // The real cutscenes are saved and swapped for two short ones, then restored in
            // finally. The second has four slides, so slide 3 is its last.
            Cutscene[] cutscenes = Resource.cutscenes;
            Resource.cutscenes = new Cutscene[] {
                new Cutscene(new CutsceneSlide[] {
                    new CutsceneSlide(0, "", "", "", null, 1),
                    new CutsceneSlide(2, "POW", "", "", new short[2, 2], null, new short[1, 3], 1),
                }),
                new Cutscene(new CutsceneSlide[] {
                    new CutsceneSlide(3, "a", "b", "c", new short[4, 4], new short[3, 2], 1),
                    new CutsceneSlide(0, "", "", "", 1), new CutsceneSlide(0, "", "", "", 1), new CutsceneSlide(0, "", "", "", 1),
                }),
            };
            try
            {
                Input input = new Input();
                CutsceneProcessor processor = new CutsceneProcessor(input);
                CutsceneRenderer renderer = new CutsceneRenderer();

                // the ship's self-destruct: every slide in turn, then the game with the new ship's warning
                ProgramState.mode = ProgramMode.CUTSCENE; // as ShipUtil.Destroy(Constant.CUTSCENE_DESTRUCT_SHIP) starts it
                GameState.cutsceneIndex = Constant.CUTSCENE_DESTRUCT_SHIP;
                GameState.cutsceneFrame = GameState.cutsceneSlide = 0;
                // Capped at 3 seconds, so a cutscene that never ends fails the asserts instead of
                // hanging the run.
                Stopwatch watch = Stopwatch.StartNew();
                while (ProgramState.mode == ProgramMode.CUTSCENE && watch.ElapsedMilliseconds < 3000)
                {
                    processor.Process();
                    renderer.Draw();
                    // Real time passes between frames, as it does in play.
                    Thread.Sleep(10);
                }
                Assert.Equal(ProgramMode.GAME, ProgramState.mode);
                // The slide stops at 2, the number of slides in the first cutscene.
                Assert.Equal(2, GameState.cutsceneSlide);
                Assert.Equal(ProgramState.language.GetText("selfDestructed"), ProgramState.warning);

                // a key skips Rotingula's cutscene, even from a slide that the self-destruct has not, without its warning
                ProgramState.warning = null;
                ProgramState.mode = ProgramMode.CUTSCENE;
                GameState.cutsceneIndex = 1;
                GameState.cutsceneSlide = 3;
                // The key comes only after a frame has been drawn and some time has passed, as it
                // would in play.
                renderer.Draw();
                Thread.Sleep(110);
                input.Feed('A', 'a');
                processor.Process();
                Assert.Equal(ProgramMode.GAME, ProgramState.mode);
                // Skipping sets the index back to 0.
                Assert.Equal(0, GameState.cutsceneIndex);
                Assert.Null(ProgramState.warning);
            }
            finally
            {
                Resource.cutscenes = cutscenes;
                ProgramState.mode = ProgramMode.MENU;
                ProgramState.warning = null;
                // Cleared so no later test starts inside a cutscene.
                GameState.cutsceneIndex = GameState.cutsceneSlide = 0;
            }
        }

        [Fact]
        public void TheTutorialIsPlayedFromTheMenuToItsEndWithTheKeysItsPromptsName()
        {
            ProgramState.language = new DefaultLanguage();
            // Both are cleared so the first letter reaches the menu as its t key.
            ProgramState.typing = ProgramState.keyLock = false;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.mode = ProgramMode.MENU;
            Input input = new Input();
            // The full Processor, fed through ProcessFromUnity, rather than the menu processor
            // alone.
            Processor processor = new Processor(input, new Beeper());
            void Press(int keyCode, char character, int times = 1, bool ctrl = false)
            {
                for (int i = 0; i < times; i++)
                {
                    // Ctrl is set on every press, so a plain press after a Ctrl press goes without
                    // it.
                    input.ctrl = ctrl;
                    input.Feed(keyCode, character);
                    processor.ProcessFromUnity();
                }
            }
            void Letter(char key) => Press(char.ToUpper(key), key);
            void Arrow(Key key, int times = 1) => Press((int)key, NO_CHARACTER, times);
            void Space() => Press((int)Key.SPACE, ' ');

            try
            {
                Letter('t');
                Assert.Equal(ProgramMode.TUTORIAL, ProgramState.mode);
                Assert.Equal(0, TutorialState.stage);

                Space();                                        // 0: any key
                Letter('c');                                    // 1: continue
                Arrow(Key.UP_ARROW, 10);                        // 2: move it around a bit
                Arrow(Key.DOWN_ARROW, 10);
                Arrow(Key.LEFT_ARROW, 10);
                // Up, down and left alone do not finish stage 2; only the right arrows after them
                // do.
                Assert.Equal(2, TutorialState.stage);
                Arrow(Key.RIGHT_ARROW, 10);
                Letter('o');                                    // 3: zoom out
                Letter('g');                                    // 4: the minor planet is not the planet
                // 'g' over the minor planet leaves the stage at 4.
                Assert.Equal(4, TutorialState.stage);
                Arrow(Key.DOWN_ARROW);                          //    select the planet, go
                Letter('g');
                Letter('i');                                    // 5: zoom in
                Arrow(Key.LEFT_ARROW, 12);                      // 6: fly over the deposit
                Arrow(Key.DOWN_ARROW, 2);
                Letter('u');                                    // 7: build menu
                Press((int)Key.UP_ARROW, NO_CHARACTER, 1, true); // 8: Ctrl+↑ round to the mine
                // A single Ctrl+↑ takes stage 8 to 9.
                Assert.Equal(9, TutorialState.stage);
                Space();                                        // 9: build the mine
                Arrow(Key.LEFT_ARROW, 3);                       // 10: conduits from the absorber to the mine
                Space();
                Assert.Equal(0, TutorialState.subStage);        //     the mine is still chosen
                Press((int)Key.UP_ARROW, NO_CHARACTER, 1, true);
                Space();
                Arrow(Key.RIGHT_ARROW);
                Space();
                Arrow(Key.RIGHT_ARROW);
                Space();
                Arrow(Key.RIGHT_ARROW, 2);                      // 11: destroy the deposit in the way
                Letter('t');
                Press((int)Key.UP_ARROW, NO_CHARACTER, 1, true); // 12: roads from the dwelling to the mine
                Space();
                Arrow(Key.RIGHT_ARROW);
                Space();
                Arrow(Key.RIGHT_ARROW);
                Space();
                Arrow(Key.DOWN_ARROW);                          // 13: fly over the dwelling
                Letter('c');                                    // 14: cargo bay
                Arrow(Key.RIGHT_ARROW);                         // 15: select the workers, beam them down
                Arrow(Key.DOWN_ARROW);
                Space();
                Assert.Equal(16, TutorialState.stage);
                Press((int)Key.UP_ARROW, NO_CHARACTER, 1, true); // 16: a patch of yards north of the mine
                Arrow(Key.LEFT_ARROW, 3);
                Arrow(Key.UP_ARROW, 2);
                Space();
                Arrow(Key.LEFT_ARROW);
                Space();
                Arrow(Key.UP_ARROW);
                Space();
                Arrow(Key.RIGHT_ARROW);
                Space();
                Arrow(Key.RIGHT_ARROW);
                Space();
                Arrow(Key.DOWN_ARROW);
                Space();
                Space();                                        // 17: any key
                Letter('l');                                    // 18: collect
                Letter('o');                                    // 19: zoom out
                Arrow(Key.DOWN_ARROW);                          // 20: select the station, go
                Letter('g');
                Letter('i');                                    // 21: zoom in
                Letter('i');                                    // 22: not over the docking port yet
                // 'i' away from the docking port leaves the stage at 22.
                Assert.Equal(22, TutorialState.stage);
                Arrow(Key.RIGHT_ARROW, 2);
                Letter('i');
                Letter('y');                                    // 23: scrapyard
                Press((int)Key.BACKSPACE, '\b', 5);             // 24: sell the 6 ore
                // Selling five of the six ore still leaves stage 24; the sixth sale moves it on,
                // and 'l' then reaches 26.
                Assert.Equal(24, TutorialState.stage);
                Press((int)Key.BACKSPACE, '\b');
                Letter('l');                                    // 25: leave
                Assert.Equal(26, TutorialState.stage);
                Space();                                        // 26: any key
                Assert.Equal(ProgramMode.MENU, ProgramState.mode);

                // q leaves the tutorial at any stage
                Letter('t');
                Space();
                Letter('q');
                Assert.Equal(ProgramMode.MENU, ProgramState.mode);
            }
            finally
            {
                // Always back to the menu, even when an assert fails partway.
                ProgramState.mode = ProgramMode.MENU;
            }
        }
    }
}
