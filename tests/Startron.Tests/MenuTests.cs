using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Game.Tests
{
    // The main menu's jobs, driven through MenuProcessor with keys fed into Input as the processing handler feeds
    // them, and the config and language readers the menu and start-up rest on. Files go to a temporary directory.
    [Collection("Global state")]
    public class MenuTests : IDisposable
    {
        private readonly string directory;
        private readonly Input input;
        private readonly MenuProcessor menuProcessor;

        public MenuTests()
        {
            directory = StartUp.InTemporaryDirectory("menu");
            ProgramState.optionsChoice = 0;
            ProgramState.warning = null;
            ProgramState.message = null;
            ProgramState.messageTick = 0;

            input = new Input();
            Sdars.input = input;
            menuProcessor = new MenuProcessor(input, new Beeper());
        }

        public void Dispose()
        {
            ProgramState.resourcePath = "";
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.warning = null;
            ProgramState.message = null;
            ProgramState.messageTick = 0;
            ProgramState.savingTick = 0; // set by a generation; the menu only generates again once it is 0
            GameState.doggos = false;
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            InitialisationUtil.ResetSettings();
            InitialisationUtil.SwitchLanguage("en-gb");
            Directory.Delete(directory, true);
        }

        // A letter key as the front ends feed it (upper-case code, typed character), one processing tick, cleared
        private void Press(char key)
        {
            input.Feed(char.ToUpper(key), char.ToLower(key));
            menuProcessor.Process();
            input.Clear();
        }

        private void WriteCosmosHeader(string name)
        {
            File.WriteAllLines(directory + "sav/" + name + ".cms", new string[] { "version:v0.135", "saved:1700000000", "doggos:off" });
        }

        [Fact]
        public void AGeneratedCosmosIsSavedListedAndLoadedIntoTheGame()
        {
            Constant.BUILDING_IMAGES.Clear(); // filled by Resource.Load, which must find it empty
            Resource.Load(); // as the Renderer does at start-up; other tests leave textures of their own

            Press('g');
            Assert.Equal(ProgramState.MENU_MODE_GENERATE, ProgramState.menuMode);
            string name = GameState.desiredCosmosName;

            Press('d');
            Assert.True(GameState.doggos);
            Press('c'); // cattos after all
            Task generation = WriteUtil.generationThread;
            Press('g');
            Assert.True(generation.Wait(TimeSpan.FromMinutes(1)));
            Assert.True(WriteUtil.saveThread.Wait(TimeSpan.FromMinutes(1)));
            Assert.Contains("doggos:False", File.ReadAllLines(directory + "sav/" + name + ".cms"));

            Press('p');
            Assert.Equal(ProgramState.MENU_MODE_CHOOSE_COSMOS, ProgramState.menuMode);
            Assert.Single(GameState.cosmosInfos);
            Assert.Equal(name, GameState.cosmosInfos[0].PrettyName);
            Assert.False(GameState.cosmosInfos[0].Doggos);

            Press('p');
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);
            Assert.Equal(name, GameState.cosmosName);
        }

        [Fact]
        public void RGivesANewRandomNameThatNoSavedCosmosHas()
        {
            // every name the generation screen makes is saved already, but those of one galaxy type
            foreach (string prefix in GenerationConstant.COSMOS_NAME_PREFIXES)
            {
                foreach (string suffix in GenerationConstant.COSMOS_NAME_SUFFIXES)
                {
                    foreach (string type in GenerationConstant.GALAXY_TYPE_NAMES[1..])
                    {
                        WriteCosmosHeader(Regex.Replace(prefix + suffix, "([a-z])\\1\\1", "$1$1") + " " + type); // no letter thrice
                    }
                }
            }
            string free = " " + GenerationConstant.GALAXY_TYPE_NAMES[0];

            Press('g');
            string[] names = new string[4]; // each of the free type, and not all the same

            for (int i = 0; i < names.Length; i++)
            {
                Press('r');
                names[i] = GameState.desiredCosmosName;
            }
            Assert.All(names, name => Assert.EndsWith(free, name));
            Assert.NotEqual(1, names.Distinct().Count());
        }

        [Fact]
        public void COpensTheCreditsAndALeaveKeyClosesThem()
        {
            Press('c');
            Assert.Equal(ProgramState.MENU_MODE_CREDITS, ProgramState.menuMode);
            Press('l');
            Assert.Equal(ProgramState.MENU_MODE_MENU_BAR, ProgramState.menuMode);

            Press('c');
            Press('q'); // leaves the credits only; at the menu bar it quits
            Assert.Equal(ProgramState.MENU_MODE_MENU_BAR, ProgramState.menuMode);
            Assert.Equal(ProgramMode.MENU, ProgramState.mode);
        }

        [Fact]
        public void DeletingACosmosNeedsTheConfirmation()
        {
            WriteCosmosHeader("Doomed Spiral");
            Press('p');
            Assert.Equal("Doomed Spiral", GameState.cosmosInfos[0].PrettyName);

            Press('t');
            Assert.Equal(ProgramState.MENU_MODE_CONFIRM_DELETE, ProgramState.menuMode);
            Press('c');
            Assert.Equal(ProgramState.MENU_MODE_CHOOSE_COSMOS, ProgramState.menuMode);
            Assert.True(File.Exists(directory + "sav/Doomed Spiral.cms"));

            Press('t');
            Press('s');
            Assert.Equal(ProgramState.MENU_MODE_CHOOSE_COSMOS, ProgramState.menuMode);
            Assert.False(File.Exists(directory + "sav/Doomed Spiral.cms"));
            Assert.Empty(GameState.cosmosInfos);
        }

        [Fact]
        public void AChangedOptionIsSavedToTheConfigFileOnLeavingTheOptions()
        {
            int uiAnimationIndex = Array.IndexOf(Constant.LINUX_OPTIONS, Constant.UI_ANIMATION);
            Assert.True(uiAnimationIndex >= 0);

            Press('o');
            Assert.Equal(ProgramState.MENU_MODE_OPTIONS, ProgramState.menuMode);
            for (int i = 0; i < uiAnimationIndex; i++)
            {
                Press('s');
            }
            Press('d');
            Assert.False(ProgramState.uiAnimation);
            Press('o');
            Assert.Equal(ProgramState.MENU_MODE_MENU_BAR, ProgramState.menuMode);

            ProgramState.uiAnimation = true;
            ReadUtil.LoadConfig();
            Assert.False(ProgramState.uiAnimation);
        }

        [Fact]
        public void QuitWritesTheConfigFileButWaitsForASave()
        {
            ManualResetEventSlim saving = new ManualResetEventSlim();
            WriteUtil.saveThread = Task.Run(() => saving.Wait());
            SpinWait.SpinUntil(() => WriteUtil.saveThread.Status == TaskStatus.Running);
            Press('q');
            saving.Set();
            WriteUtil.saveThread.Wait();
            Assert.Equal(ProgramMode.MENU, ProgramState.mode);
            Assert.Equal(ProgramState.language.GetText("warnSaving"), ProgramState.warning);
            Assert.False(File.Exists(directory + "startron.cfg"));

            Press('q');
            Assert.Equal(ProgramMode.QUIT, ProgramState.mode);
            Assert.True(File.Exists(directory + "startron.cfg"));
        }

        [Fact]
        public void TheConfigReaderWarnsOfAnUnknownKeyAndStopsAtABadValue()
        {
            File.WriteAllLines(directory + "startron.cfg", new string[] { "beeper:off", "bogus:1", "fog:off", "autosave:often", "fullScreen:on" });
            ProgramState.fullScreen = false;

            ReadUtil.LoadConfig();

            Assert.False(ProgramState.beeperOn);
            Assert.False(ProgramState.fogOn3d);
            Assert.Equal(ProgramState.language.GetText("invalidDelimiter") + "[bogus]", ProgramState.warning);
            Assert.False(ProgramState.fullScreen);
        }

        [Fact]
        public void AnUnknownLanguageInTheConfigFallsBackToTheDefaultLanguage()
        {
            File.WriteAllLines(directory + "startron.cfg", new string[] { "language:xx-klingon" });
            ProgramState.languageName = "xx";
            ProgramState.language = new Language();

            ReadUtil.LoadConfig();

            Assert.Equal("en-gb", ProgramState.languageName);
            Assert.Same(ProgramState.defaultLanguage, ProgramState.language);
        }

        // The shipped English file beside a language file of the user's: the language option reaches both, and the
        // choice is kept in the config file for the next start
        [Fact]
        public void TheLanguageOptionSwitchesToAnAddedLanguageAndBackToTheShippedEnglish()
        {
            Directory.CreateDirectory(directory + "lng/");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "lng", "en-gb.lng"), directory + "lng/en-gb.lng");
            File.WriteAllLines(directory + "lng/xx.lng", new string[] { "text:", "sdarsPlay: \"Spielen\"", "end" });
            File.WriteAllLines(directory + "startron.cfg", new string[] { "language:en-gb" });
            StartAgain();

            Press('o');
            Press('d');
            Press('o');
            StartAgain();
            Assert.Equal("Spielen", ProgramState.language.GetText("sdarsPlay"));

            Press('o');
            Press('d');
            Assert.Equal("en-gb", ProgramState.languageName);
            Assert.Equal("Play", ProgramState.language.GetText("sdarsPlay"));
        }

        // The languages, then the config file, as at start-up
        private static void StartAgain()
        {
            ProgramState.languages.Clear();
            ProgramState.availableLanguages.Clear();
            ReadUtil.LoadLanguages();
            ReadUtil.LoadConfig();
        }

        [Fact]
        public void ALanguageFileIsLoadedWithTheMissingTextsTakenFromTheDefaultOrDroppedIfInvalid()
        {
            File.WriteAllLines(directory + "fr.lng", new string[] { "// menu", "text:", "play: \"Jouer\"", "end", "database:", "Cosmos: \"Le cosmos\"", "end" });
            File.WriteAllLines(directory + "bad.lng", new string[] { "texts:", "play: \"Jouer\"", "end" });

            ReadUtil.LoadLanguage(directory + "fr.lng", "fr");
            ReadUtil.LoadLanguage(directory + "bad.lng", "bad");

            Assert.Equal(new string[] { "fr" }, ProgramState.availableLanguages.ToArray());
            Assert.Equal("Jouer", ProgramState.languages["fr"].GetText("play"));
            Assert.Equal("Le cosmos", ProgramState.languages["fr"].GetText("database page Cosmos"));
            Assert.Equal(ProgramState.defaultLanguage.GetText("options"), ProgramState.languages["fr"].GetText("options"));
            Assert.NotNull(ProgramState.warning);
        }
    }
}
