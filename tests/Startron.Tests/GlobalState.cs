using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

// The game keeps its state in static classes (ProgramState, GameState...): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test class joins this collection by naming "Global state" exactly as written here.
    /// </summary>
    [CollectionDefinition("Global state", DisableParallelization = true)]
    public class GlobalState
    {
    }

    internal static class StartUp
    {
        // The program as it starts, with its files (res/, lng/, sav/, startron.cfg) in a temporary directory of its own,
        // which is returned
        public static string InTemporaryDirectory(string name)
        {
            // A fresh directory for each call. It ends in '/' because paths are appended to it, as
            // "sav/" is below.
            string directory = Path.Combine(Path.GetTempPath(), "startron-" + name + "-" + Guid.NewGuid().ToString("N")) + "/";
            // Creating sav/ also creates the directory above it.
            Directory.CreateDirectory(directory + "sav/");
            In(directory);
            return directory;
        }

        // The program as it starts with its files in the directory: the default settings, the languages, the menu bar,
        // no cosmos, no generation or save begun
        public static void In(string directory)
        {
            ProgramState.resourcePath = directory;
            ProgramState.isUnity = false;
            ProgramState.isWindows = false;
            // Settings are reset before the languages are loaded.
            InitialisationUtil.ResetSettings();
            ReadUtil.LoadLanguages();
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            ProgramState.typing = false;
            ProgramState.keyLock = false;
            ProgramState.savingTick = 0;
            GameState.systems = null;
            // Tasks not yet started, made new for each start-up. Tests wait on both, so each run
            // gets its own tasks rather than ones an earlier test finished.
            WriteUtil.generationThread = new Task(CosmosGenerator.Start);
            WriteUtil.saveThread = new Task(() => { });
        }
    }
}
