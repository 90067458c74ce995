/*
 * Start-up helpers that restore default settings, choose the active language with a fallback, and
 * generate a seeded star field. Results are written into the shared ProgramState and GameState
 * fields, except the star field, which is returned. GenerateStarField also replaces the class's
 * shared Random with a seeded one on each call.
 */
using System;

namespace Game;

internal class InitialisationUtil
{
    private static Random random;

    static InitialisationUtil()
    {
        random = new Random();
    }

    /// <summary>
    /// Assigns a fixed value to each listed setting; fields not named here keep whatever they
    /// already held.
    /// </summary>
    public static void ResetSettings()
    {
        ProgramState.musicMode = 2;
        GameState.cosmosName = "no_name";
        GameState.unlimitedMode = false;
        ProgramState.forceQwerty = false;
        ProgramState.refreshLinuxTerminalOnDraw = true;
        ProgramState.autosaveInterval = 600_000;
        ProgramState.windowX = 400;
        ProgramState.windowY = 40;
        ProgramState.obfuscatePlayerData = true;
        ProgramState.transitionCinematicsMode = 2;
        ProgramState.beeperOn = true;
        ProgramState.beeperVolume = 2;
        ProgramState.musicVolume = 2;
        ProgramState.uiAnimation = true;
        ProgramState.drawBackgroundEntities = true;
        ProgramState.neutralInterfaceColour = 6;
        ProgramState.actionInterfaceColour = 1;
        ProgramState.highlightCharacterMode = false;
        ProgramState.fogOn3d = true;
        ProgramState.renderMode3d = 0;
        ProgramState.simple3dEntities = false;
    }

    public static void SwitchLanguage(string language)
    {
        // An unknown name falls back to "en-gb" and ProgramState.defaultLanguage, so languageName
        // and language are set together in either branch.
        if (ProgramState.languages.TryGetValue(language, out Language languageObject))
        {
            ProgramState.languageName = language;
            ProgramState.language = languageObject;
        }
        else // default
        {
            ProgramState.languageName = "en-gb";
            ProgramState.language = ProgramState.defaultLanguage;
        }

        // Looks up the selector position of the chosen name. If the name is not in
        // availableLanguages, languageSelector keeps its previous value.
        for (byte i = 0; i < ProgramState.availableLanguages.Count; i++)
        {
            if (ProgramState.availableLanguages[i].Equals(ProgramState.languageName))
            {
                ProgramState.languageSelector = i;
                break;
            }
        }
    }

    public static byte[,] GenerateStarField(int screenWidth, int screenHeight, int seed)
    {
        // Seeding makes the output repeatable: the same seed and size give the same stars.
        random = new Random(seed);
        byte[,] starField = new byte[screenWidth, screenHeight];

        for (short x = 0; x < screenWidth; x++)
        {
            for (short y = 0; y < screenHeight; y++)
            {
                // Next(50) returns 0 to 49. Each cell therefore has a 1 in 50 chance of each of
                // the values 1, 2 and 3, and stays 0 in the other 47 cases out of 50, about 6
                // percent stars overall.
                switch (random.Next(50))
                {
                    case 0:
                        starField[x, y] = 1;
                        break;
                    case 1:
                        starField[x, y] = 2;
                        break;
                    case 2:
                        starField[x, y] = 3;
                        break;
                    default:
                        break;
                }
            }
        }

        return starField;
    }
}
