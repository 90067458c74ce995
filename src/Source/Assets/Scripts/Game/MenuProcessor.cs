/*
 * Runs the main menu each frame: it reads keys for the current menu mode, then advances timed
 * animations and background I/O. The constructor builds the spinning background planet and system.
 * Process captures whether a submenu was open before dispatching input, so general keys are
 * checked only from the menu bar. The Choose methods change modes, reset window growth and load
 * cosmos lists into GameState. ProcessGenerationInput, ProcessIo and Generate share WriteUtil's
 * generation and save tasks, which ProcessIo recreates once they finish so they can be started
 * again.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Game
{
    internal class MenuProcessor
    {
        /// <summary>
        /// Set by any menu action; once true, the delayed help display is switched off for good.
        /// </summary>
        private bool keyPressed;

        private Int64 lastMenuMoveTime;

        private Int64 lastGenerationTime;

        private Int64 lastSystemTime;

        private Int64 lastCloudsTime;

        private Int64 lastWindowTime;

        private Int64 lastShootingStarTime;

        private Int64 lastWaveSpawnTime;

        private Int64 lastWaveProcessTime;

        /// <summary>
        /// -1 until the first Process call, which stamps the real start time for the help delay.
        /// </summary>
        private Int64 startTime;

        /// <summary>
        /// Names of cosmoses on disk, loaded on the first reroll and cleared by ChooseGeneration,
        /// so rerolls avoid repeated file reads.
        /// </summary>
        private CosmosInfo[] cachedCosmosInfos;

        private Random random;

        private Beeper beeper;

        private Input input;

        public MenuProcessor(Input input, Beeper beeper)
        {
            random = new Random();
            this.input = input;
            this.beeper = beeper;
            this.keyPressed = false;
            this.startTime = -1;
            GameState.displayMenuHelp = false;
            // The byte argument is 5 to 8, since random.Next(4) gives 0 to 3.
            GameState.menuPlanet = new Entity("Startron", Entity.TYPE_PLANET, (byte)(5 + random.Next(4)), 80, 0, 15);
            CosmosGenerator.GenerateWaterWorldPlanetMap(GameState.menuPlanet, false, false, 5, GameState.menuPlanet.GetClearTile());
            CosmosGenerator.GenerateSkyMap(GameState.menuPlanet, 32);
            // random.Next(9, 16) gives 9 to 15; the upper bound is exclusive.
            GameState.menuSystem = new System("Startron", (byte)random.Next(9, 16), 0, 0, 0);
            GameState.menuSystem.entities = new Entity[] { GameState.menuPlanet };
        }

        public void Process()
        {
            if (startTime < 0)
            {
                startTime = ProgramUtil.GetMillis();
            }

            // Read before dispatch: if Q leaves a submenu this frame, the mode is already the menu
            // bar, but the saved value stops the same Q from also quitting.
            bool wasInSubmenu = ProgramState.menuMode == ProgramState.MENU_MODE_CHOOSE_COSMOS ||
                ProgramState.menuMode == ProgramState.MENU_MODE_GENERATE ||
                ProgramState.menuMode == ProgramState.MENU_MODE_OPTIONS ||
                ProgramState.menuMode == ProgramState.MENU_MODE_CREDITS ||
                ProgramState.menuMode == ProgramState.MENU_MODE_CONFIRM_DELETE;

            ProcessMenuInput();

            if (!wasInSubmenu)
            {
                ProcessGeneralInput();
            }

            ProcessTimers();
        }

        private void ProcessGeneralInput()
        {
            if (input.qKey)
            {
                keyPressed = true;
                ChooseQuit();
            }
        }

        private void ProcessMenuInput()
        {
            switch (ProgramState.menuMode)
            {
                // Unknown modes fall back to menu bar handling.
                default: ProcessMenuBarInput(); break;
                case ProgramState.MENU_MODE_MENU_BAR: ProcessMenuBarInput(); break;
                case ProgramState.MENU_MODE_CHOOSE_COSMOS: ProcessPlayInput(); break;
                case ProgramState.MENU_MODE_GENERATE: ProcessGenerationInput(); break;
                case ProgramState.MENU_MODE_OPTIONS: ProcessOptionsInput(); break;
                case ProgramState.MENU_MODE_CREDITS: ProcessCreditsInput(); break;
                case ProgramState.MENU_MODE_CONFIRM_DELETE: ProcessConfirmDeleteInput(); break;
            }
        }

        private void ProcessMenuBarInput()
        {
            // No menu bar action is taken while text is being typed or keys are locked.
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                switch (Sdars.GetAction(Sdars.MAIN_MENU))
                {
                    case Sdars.ACTION_PLAY: 
                        keyPressed = true;
                        ChoosePlay();
                        break;
                        
                    case Sdars.ACTION_GENERATE:
                        keyPressed = true;
                        ChooseGeneration();
                        break;
                        
                    case Sdars.ACTION_TUTORIAL:
                        keyPressed = true;
                        ChooseTutorial();
                        break;
                        
                    case Sdars.ACTION_OPTIONS:
                        keyPressed = true;
                        ChooseOptions();
                        break;
                        
                    case Sdars.ACTION_CREDITS:
                        keyPressed = true;
                        ChooseCredits();
                        break;
                        
                    case Sdars.ACTION_QUIT:
                        keyPressed = true;
                        ChooseQuit();
                        break;
                        
                    case Sdars.ACTION_DISCORD:
                        keyPressed = true;

                        // Opening the link is skipped under Unity, but keyPressed is still set,
                        // which hides the help.
                        if (!ProgramState.isUnity)
                        {
                            beeper.BeepAcknowledge();
                            ProgramUtil.OpenLink(ProgramState.language.GetText("discordLink"));
                        }
                        break;
                }
            }
        }

        private void ProcessPlayInput()
        {
            if (input.lKey || input.escapeKey || input.qKey || input.xKey)
            {
                beeper.BeepAcknowledge();
                GameState.anyCosmosExists = ReadUtil.GetAnyCosmos();
                ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            }

            if (input.upKey || input.wKey)
            {
                beeper.BeepAcknowledge();

                // The highlight wraps: up from 0 goes to the last entry, and down from the last
                // goes back to 0.
                if (GameState.highlightedCosmos > 0)
                {
                    GameState.highlightedCosmos--;
                }
                else
                {
                    GameState.highlightedCosmos = GameState.cosmosInfos.Length - 1;
                }
            }

            if (input.downKey || input.sKey)
            {
                beeper.BeepAcknowledge();

                if (GameState.highlightedCosmos < GameState.cosmosInfos.Length - 1)
                {
                    GameState.highlightedCosmos++;
                }
                else
                {
                    GameState.highlightedCosmos = 0;
                }
            }

            // P and T are checked against an empty list because the highlight can be -1 then, and
            // indexing would fail.
            if (input.pKey && GameState.cosmosInfos.Length != 0)
            {
                ChooseCosmos(GameState.cosmosInfos[GameState.highlightedCosmos].PrettyName);
                return;
            }

            if (input.gKey)
            {
                ChooseGeneration();
                return;
            }

            if (input.tKey && GameState.cosmosInfos.Length != 0)
            {
                ChooseDelete();
                return;
            }
        }

        private void ProcessGenerationInput()
        {
            // While either task runs, every key is swallowed and only a warning is shown.
            if (WriteUtil.saveThread.Status == TaskStatus.Running || WriteUtil.generationThread.Status == TaskStatus.Running)
            {
                if (input.GetAnyKey())
                {
                    ProgramUtil.Warn(ProgramState.language.GetText("warnSaving"));
                }

                return;
            }

            if (input.lKey || input.escapeKey || input.qKey || input.xKey)
            {
                beeper.BeepAcknowledge();
                GameState.anyCosmosExists = ReadUtil.GetAnyCosmos();
                ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            }

            if (input.gKey)
            {
                // Generation also waits for savingTick, which ProcessIo counts down every 100 ms.
                if (ProgramState.savingTick <= 0 && WriteUtil.saveThread.Status != TaskStatus.Running &&
                    WriteUtil.generationThread.Status != TaskStatus.Running)
                {
                    Generate(GameState.desiredCosmosName);
                }

                return;
            }

            if (input.pKey)
            {
                ChoosePlay();
                return;
            }

            if (input.rKey)
            {
                // Rerolling after a generation clears the flag that the shown name was just used.
                if (GameState.justGenerated)
                {
                    GameState.cosmosNameJustUsed = false;
                }

                if (cachedCosmosInfos == null)
                {
                    FileInfo[] existingCosmoses = ReadUtil.GetCosmoses();
                    cachedCosmosInfos = new CosmosInfo[existingCosmoses.Length];
                    int i = 0;

                    foreach (FileInfo file in existingCosmoses)
                    {
                        cachedCosmosInfos[i] = ReadUtil.GetCosmosInfo(file.FullName, file.Name);
                        i++;
                    }
                }

                bool clash = true;
                Int16 rejectionSamples = 0;

                // Draws names until one matches no existing PrettyName, trying at most 9999 times;
                // the last draw is kept even if it clashes.
                while (clash && rejectionSamples < 9999)
                {
                    GameState.desiredCosmosName = GenerateCosmosName();
                    clash = false;

                    foreach (CosmosInfo cosmosInfo in cachedCosmosInfos)
                    {
                        if (GameState.desiredCosmosName.Equals(cosmosInfo.PrettyName))
                        {
                            clash = true;
                        }
                    }

                    rejectionSamples++;
                }

                if (rejectionSamples >= 9999)
                {
                    ProgramUtil.Warn(ProgramState.language.GetText("warnCosmosClash"));
                }
            }
            else if (input.dKey)
            {
                GameState.doggos = true;
            }
            else if (input.cKey)
            {
                GameState.doggos = false;
            }
        }

        private String GenerateCosmosName()
        {
            // A name is a prefix and a suffix joined, then a space and a galaxy type.
            String output = GenerationConstant.COSMOS_NAME_PREFIXES[random.Next(GenerationConstant.COSMOS_NAME_PREFIXES.Length)];
            output += GenerationConstant.COSMOS_NAME_SUFFIXES[random.Next(GenerationConstant.COSMOS_NAME_SUFFIXES.Length)];
            output += " ";
            output += GenerationConstant.GALAXY_TYPE_NAMES[random.Next(GenerationConstant.GALAXY_TYPE_NAMES.Length)];

            // Codes 97 to 122 are ASCII 'a' to 'z'; each triple run of a letter, such as "ooo",
            // where prefix and suffix meet, is cut to a double, "oo".
            for (Int32 i = 97; i <= 122; i++)
            {
                output = output.Replace(((Char)i).ToString() +
                    ((Char)i).ToString() +
                    ((Char)i).ToString(),
                    ((Char)i).ToString() +
                    ((Char)i).ToString());
            }

            return output;
        }

        private void ProcessOptionsInput()
        {
            String[] options;

            // The option list depends on the platform, so optionsChoice indexes a different array
            // on Unity, Windows and Linux.
            if (ProgramState.isWindows)
            {
                options = ProgramState.isUnity ? Constant.UNITY_OPTIONS : Constant.WINDOWS_OPTIONS;
            }
            else
            {
                options = Constant.LINUX_OPTIONS;
            }

            if (input.oKey || input.lKey || input.escapeKey || input.qKey || input.xKey)
            {
                beeper.BeepAcknowledge();

                // The config is written on exit only if left or right was pressed since
                // ChooseOptions cleared the flag.
                if (ProgramState.optionsModified)
                {
                    WriteUtil.SaveConfig();
                }

                GameState.anyCosmosExists = ReadUtil.GetAnyCosmos();
                ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            }

            if (input.upKey || input.wKey)
            {
                beeper.BeepMessage();

                if (ProgramState.optionsChoice > 0)
                {
                    ProgramState.optionsChoice--;
                }
                else
                {
                    // Moving up from 0 wraps to the last option, and down from the last wraps to
                    // 0.
                    ProgramState.optionsChoice = (Byte)(options.Length - 1);
                }

                return;
            }
            else if (input.downKey || input.sKey)
            {
                beeper.BeepMessage();

                if (ProgramState.optionsChoice < options.Length - 1)
                {
                    ProgramState.optionsChoice++;
                }
                else
                {
                    ProgramState.optionsChoice = 0;
                }

                return;
            }
            else if (input.leftKey || input.aKey)
            {
                beeper.BeepMessage();

                switch (options[ProgramState.optionsChoice])
                {
                    case Constant.LANGUAGE:
                    {
                        // Language choice wraps around the available list and is applied at once;
                        // with no languages it does nothing.
                        if (ProgramState.availableLanguages.Count > 0)
                        {
                            if (ProgramState.languageSelector > 0)
                            {
                                ProgramState.languageSelector--;
                            }
                            else
                            {
                                ProgramState.languageSelector = (Byte)(ProgramState.availableLanguages.Count - 1);
                            }

                            InitialisationUtil.SwitchLanguage(ProgramState.availableLanguages[ProgramState.languageSelector]);
                        }
                    } break;

                    case Constant.FORCE_QWERTY:
                        ProgramState.forceQwerty = !ProgramState.forceQwerty;
                        break;

                    case Constant.AUTOSAVE_INTERVAL:
                        // Swaps between two values that add up to 609999: if the interval is x it
                        // becomes 609999 - x, and a second press restores x.
                        ProgramState.autosaveInterval = 609999 - ProgramState.autosaveInterval;
                        break;

                    case Constant.PLAYER_DATA_OBFUSCATED:
                        ProgramState.obfuscatePlayerData = !ProgramState.obfuscatePlayerData;
                        break;

                    case Constant.TRANSITION_CINEMATICS:
                        // Ranged settings stop at their bounds instead of wrapping.
                        if (ProgramState.transitionCinematicsMode > GameConstant.TRANSITION_CINEMATICS_MODE_OFF)
                        {
                            ProgramState.transitionCinematicsMode--;
                        }

                        break;

                    case Constant.UI_ANIMATION:
                        ProgramState.uiAnimation = !ProgramState.uiAnimation;
                        break;

                    case Constant.DRAW_BACKGROUND_ENTITIES:
                        ProgramState.drawBackgroundEntities = !ProgramState.drawBackgroundEntities;
                        break;

                    case Constant.BEEPER_ON:
                        ProgramState.beeperOn = !ProgramState.beeperOn;
                        break;

                    case Constant.BEEPER_VOLUME:
                        if (ProgramState.beeperVolume > (byte)Volume.QUIET)
                        {
                            ProgramState.beeperVolume--;
                        }

                        break;
                        
                    case Constant.REFRESH_LINUX_TERMINAL_ON_DRAW:
                        ProgramState.refreshLinuxTerminalOnDraw = !ProgramState.refreshLinuxTerminalOnDraw;
                        break;

                    case Constant.MUSIC_MODE:
                        if (ProgramState.musicMode > (byte)Music.SILENT)
                        {
                            ProgramState.musicMode--;
                        }

                        break;

                    case Constant.MUSIC_VOLUME:
                        if (ProgramState.musicVolume > (byte)Volume.QUIET)
                        {
                            ProgramState.musicVolume--;
                        }

                        break;

                    case Constant.NEUTRAL_INTERFACE_COLOUR:
                        // Left steps back through the colour cycle 0, 1, 2, 3, 5, 6, 8, 9, 10, 11,
                        // skipping 4 and 7; 0 and any value not in the cycle go to 11.
                        switch (ProgramState.neutralInterfaceColour)
                        {
                            case 1: ProgramState.neutralInterfaceColour = 0; break;
                            case 2: ProgramState.neutralInterfaceColour = 1; break;
                            case 3: ProgramState.neutralInterfaceColour = 2; break;
                            case 5: ProgramState.neutralInterfaceColour = 3; break;
                            case 6: ProgramState.neutralInterfaceColour = 5; break;
                            case 8: ProgramState.neutralInterfaceColour = 6; break;
                            case 9: ProgramState.neutralInterfaceColour = 8; break;
                            case 10: ProgramState.neutralInterfaceColour = 9; break;
                            case 11: ProgramState.neutralInterfaceColour = 10; break;
                            default: ProgramState.neutralInterfaceColour = 11; break;
                        }

                        break;

                    case Constant.ACTION_INTERFACE_COLOUR:
                        switch (ProgramState.actionInterfaceColour)
                        {
                            case 1: ProgramState.actionInterfaceColour = 0; break;
                            case 2: ProgramState.actionInterfaceColour = 1; break;
                            case 3: ProgramState.actionInterfaceColour = 2; break;
                            case 5: ProgramState.actionInterfaceColour = 3; break;
                            case 6: ProgramState.actionInterfaceColour = 5; break;
                            case 8: ProgramState.actionInterfaceColour = 6; break;
                            case 9: ProgramState.actionInterfaceColour = 8; break;
                            case 10: ProgramState.actionInterfaceColour = 9; break;
                            case 11: ProgramState.actionInterfaceColour = 10; break;
                            default: ProgramState.actionInterfaceColour = 11; break;
                        }

                        break;

                    case Constant.HIGHLIGHT_CHARACTER_MODE:
                        ProgramState.highlightCharacterMode = !ProgramState.highlightCharacterMode;
                        break;

					case Constant.FOG_3D:
						ProgramState.fogOn3d = !ProgramState.fogOn3d;
						break;
						
                    case Constant.RENDER_MODE_3D:
                        if (ProgramState.renderMode3d > GameConstant.RENDER_MODE_WIREFRAME)
						{
							ProgramState.renderMode3d--;
						}
						
						break;
						
                    case Constant.SIMPLE_3D_ENTITIES:
                        ProgramState.simple3dEntities = !ProgramState.simple3dEntities;
                        break;
                        
                    case Constant.FULL_SCREEN:
                        ProgramState.fullScreen = !ProgramState.fullScreen;
                        break;
                }

                // Set for every left press, even when a bounded value stayed where it was.
                ProgramState.optionsModified = true;

                return;
            }
            else if (input.rightKey || input.dKey)
            {
                beeper.BeepMessage();
                
                switch (options[ProgramState.optionsChoice])
                {
                    // Right mirrors the left branch: toggles flip the same way and bounded values
                    // move up to their upper limit.
                    case Constant.LANGUAGE:
                    {
                        if (ProgramState.availableLanguages.Count > 0)
                        {
                            if (ProgramState.languageSelector < ProgramState.availableLanguages.Count - 1)
                            {
                                ProgramState.languageSelector++;
                            }
                            else
                            {
                                ProgramState.languageSelector = 0;
                            }

                            InitialisationUtil.SwitchLanguage(ProgramState.availableLanguages[ProgramState.languageSelector]);
                        }
                    } break;

                    case Constant.FORCE_QWERTY:
                        ProgramState.forceQwerty = !ProgramState.forceQwerty;
                        break;

                    case Constant.AUTOSAVE_INTERVAL:
                        ProgramState.autosaveInterval = 609999 - ProgramState.autosaveInterval;
                        break;

                    case Constant.PLAYER_DATA_OBFUSCATED:
                        ProgramState.obfuscatePlayerData = !ProgramState.obfuscatePlayerData;
                        break;

                    case Constant.TRANSITION_CINEMATICS:
                        if (ProgramState.transitionCinematicsMode < GameConstant.TRANSITION_CINEMATICS_MODE_BOTH)
                        {
                            ProgramState.transitionCinematicsMode++;
                        }

                        break;

                    case Constant.UI_ANIMATION:
                        ProgramState.uiAnimation = !ProgramState.uiAnimation;
                        break;

                    case Constant.DRAW_BACKGROUND_ENTITIES:
                        ProgramState.drawBackgroundEntities = !ProgramState.drawBackgroundEntities;
                        break;

                    case Constant.BEEPER_ON:
                        ProgramState.beeperOn = !ProgramState.beeperOn;
                        break;

                    case Constant.BEEPER_VOLUME:
                        if (ProgramState.beeperVolume < (byte)Volume.LOUD)
                        {
                            ProgramState.beeperVolume++;
                        }

                        break;
                        
                    case Constant.REFRESH_LINUX_TERMINAL_ON_DRAW:
                        ProgramState.refreshLinuxTerminalOnDraw = !ProgramState.refreshLinuxTerminalOnDraw;
                        break;

                    case Constant.MUSIC_MODE:
                        if (ProgramState.musicMode < (byte)Music.DYNAMIC)
                        {
                            ProgramState.musicMode++;
                        }

                        break;

                    case Constant.MUSIC_VOLUME:
                        if (ProgramState.musicVolume < (byte)Volume.LOUD)
                        {
                            ProgramState.musicVolume++;
                        }

                        break;

                    case Constant.NEUTRAL_INTERFACE_COLOUR:
                    {
                        // Right steps forward through the same cycle, so 3 becomes 5 and 11 wraps
                        // to 0; any value not in the cycle becomes 1.
                        switch (ProgramState.neutralInterfaceColour)
                        {
                            case 1: ProgramState.neutralInterfaceColour = 2; break;
                            case 2: ProgramState.neutralInterfaceColour = 3; break;
                            case 3: ProgramState.neutralInterfaceColour = 5; break;
                            case 5: ProgramState.neutralInterfaceColour = 6; break;
                            case 6: ProgramState.neutralInterfaceColour = 8; break;
                            case 8: ProgramState.neutralInterfaceColour = 9; break;
                            case 9: ProgramState.neutralInterfaceColour = 10; break;
                            case 10: ProgramState.neutralInterfaceColour = 11; break;
                            case 11: ProgramState.neutralInterfaceColour = 0; break;
                            default: ProgramState.neutralInterfaceColour = 1; break;
                        }
                    } break;

                    case Constant.ACTION_INTERFACE_COLOUR:
                    {
                        switch (ProgramState.actionInterfaceColour)
                        {
                            case 1: ProgramState.actionInterfaceColour = 2; break;
                            case 2: ProgramState.actionInterfaceColour = 3; break;
                            case 3: ProgramState.actionInterfaceColour = 5; break;
                            case 5: ProgramState.actionInterfaceColour = 6; break;
                            case 6: ProgramState.actionInterfaceColour = 8; break;
                            case 8: ProgramState.actionInterfaceColour = 9; break;
                            case 9: ProgramState.actionInterfaceColour = 10; break;
                            case 10: ProgramState.actionInterfaceColour = 11; break;
                            case 11: ProgramState.actionInterfaceColour = 0; break;
                            default: ProgramState.actionInterfaceColour = 1; break;
                        }
                    } break;

                    case Constant.HIGHLIGHT_CHARACTER_MODE:
                        ProgramState.highlightCharacterMode = !ProgramState.highlightCharacterMode;
                        break;

                    case Constant.FOG_3D:
                        ProgramState.fogOn3d = !ProgramState.fogOn3d;
                        break;

                    case Constant.RENDER_MODE_3D:
                        if (ProgramState.renderMode3d < GameConstant.RENDER_MODE_TRIANGLE)
                        {
                            ProgramState.renderMode3d++;
                        }
                        
                        break;
                        
                    case Constant.SIMPLE_3D_ENTITIES:
                        ProgramState.simple3dEntities = !ProgramState.simple3dEntities;
                        break;
                        
                    case Constant.FULL_SCREEN:
                        ProgramState.fullScreen = !ProgramState.fullScreen;
                        break;
                }
                
                ProgramState.optionsModified = true;
                
                return;
            }
        }

        private void ProcessCreditsInput()
        {
            // The website link is skipped under Unity, as the Discord link is on the menu bar.
            if (Sdars.GetAction(Sdars.CREDITS_MENU) == Sdars.ACTION_WEBSITE)
            {
                keyPressed = true;

                if (!ProgramState.isUnity)
                {
                    beeper.BeepAcknowledge();
                    ProgramUtil.OpenLink(ProgramState.language.GetText("websiteLink"));
                }
            }

            if (input.cKey || input.lKey || input.escapeKey || input.qKey || input.xKey)
            {
                beeper.BeepAcknowledge();
                GameState.anyCosmosExists = ReadUtil.GetAnyCosmos();
                ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
            }
        }

        private void ProcessConfirmDeleteInput()
        {
            if (input.cKey || input.lKey || input.escapeKey || input.qKey || input.xKey)
            {
                beeper.BeepAcknowledge();
                // Backing out goes to the cosmos list, not the menu bar, and ChoosePlay re-reads
                // the list from disk.
                ChoosePlay();
                ProgramUtil.Message(ProgramState.language.GetText("thatWasClose"));
                return;
            }

            if (input.sKey)
            {
                beeper.BeepAcknowledge();
                // Deletes by PrettyName, then steps the highlight back one so it stays in range
                // once the list is one shorter; ChoosePlay clamps it too.
                WriteUtil.DeleteCosmos(GameState.cosmosInfos[GameState.highlightedCosmos].PrettyName);

                if (GameState.highlightedCosmos > 0)
                {
                    GameState.highlightedCosmos--;
                }

                ChoosePlay();
                return;
            }
        }

        private void ProcessTimers()
        {
            // One timestamp feeds every sub-timer, and each keeps its own last-run time and
            // interval.
            Int64 currentTime = ProgramUtil.GetMillis();
            ProcessIo(currentTime);
            ProcessMenuMovement(currentTime);
            ProcessWindowScaling(currentTime);
            ProcessCosmos(currentTime);
            ProcessClouds(currentTime);
            ProcessShootingStar(currentTime);
            ProcessWaveSpawnTimer(currentTime);
            ProcessWaveTimer(currentTime);
            ProcessHelpTimer(currentTime);
        }

        private void ProcessIo(Int64 currentTime)
        {
            if (currentTime >= lastGenerationTime + 100)
            {
                // A finished Task cannot be started again, so it is replaced with a fresh
                // unstarted one; at most one of the two is replaced per 100 ms check.
                if (WriteUtil.generationThread.IsCompleted)
                {
                    WriteUtil.generationThread = new Task(CosmosGenerator.Start);
                }
                else if (WriteUtil.saveThread.IsCompleted)
                {
                    WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
                }

                if (ProgramState.savingTick > 0)
                {
                    ProgramState.savingTick--;
                }

                lastGenerationTime = currentTime;
            }
        }

        private void ProcessMenuMovement(Int64 currentTime)
        {
            if (currentTime >= lastMenuMoveTime + 30)
            {
                // From 0, zoom reaches 0.5 in about 50 steps of 30 ms; InitialiseGame snaps it and
                // the title to these end values.
                if (ProgramState.menuZoom < 0.5f)
                {
                    ProgramState.menuZoom = ProgramState.menuZoom + 0.01f;
                }

                // The title moves down 0.5 rows per step until midScreenY - 12, and the buttons
                // move up until screenHeight - 4.
                if (ProgramState.menuTitlePosition < ProgramState.midScreenY - 12)
                {
                    ProgramState.menuTitlePosition = ProgramState.menuTitlePosition + 0.5f;
                }

                if (ProgramState.menuButtonPosition > ProgramState.screenHeight - 4)
                {
                    ProgramState.menuButtonPosition = ProgramState.menuButtonPosition - 0.5f;
                }

                lastMenuMoveTime = currentTime;
            }
        }

        private void ProcessWindowScaling(Int64 currentTime)
        {
            if (currentTime > lastWindowTime + 20)
            {
                // Each Choose method resets windowScale to WINDOW_SCALE_MIN, so every new window
                // grows in 0.1 steps until it reaches 1.0.
                if (GameState.windowScale < 1.0f)
                {
                    GameState.windowScale = GameState.windowScale + 0.1f;
                }

                lastWindowTime = currentTime;
            }
        }

        private void ProcessCosmos(Int64 currentTime)
        {
            if (currentTime >= lastSystemTime + 30)
            {
                ProgramState.menuStarsX = ProgramState.menuStarsX + 10;

                if (GameState.menuPlanet != null)
                {
                    GameState.menuPlanet.angle = (Int16)(GameState.menuPlanet.angle + MenuState.MENU_PLANET_SPIN_SPEED);

                    // The angle wraps once it reaches ANGLE_MAX, which keeps it within Int16.
                    if (GameState.menuPlanet.angle >= GameConstant.ANGLE_MAX)
                    {
                        GameState.menuPlanet.angle = (Int16)(GameState.menuPlanet.angle - GameConstant.ANGLE_MAX);
                    }

                    // The planet follows an ellipse with a depth half its width: where the sine is
                    // 1, x equals distance and z is 0.
                    Single smoothedAngle = GameState.menuPlanet.angle * 0.1f;
                    GameState.menuPlanet.x = (Int32)(Math.Sin(smoothedAngle * Constant.TO_RADIANS) * GameState.menuPlanet.distance);
                    GameState.menuPlanet.z = (Int32)(-Math.Cos(smoothedAngle * Constant.TO_RADIANS) * 0.5 * GameState.menuPlanet.distance);
                }

                lastSystemTime = currentTime;
            }
        }

        private void ProcessClouds(Int64 currentTime)
        {
            if (currentTime >= lastCloudsTime + 100)
            {
                EntityUtil.ProcessClouds(GameState.menuPlanet);
                lastCloudsTime = currentTime;
            }
        }
        
        private void ProcessShootingStar(Int64 currentTime)
        {
            if (currentTime >= lastShootingStarTime + 20)
            {
                GameUtil.ProcessShootingStar();
                lastShootingStarTime = currentTime;
            }
        }

        private void ProcessWaveSpawnTimer(Int64 currentTime)
        {
            if (currentTime >= lastWaveSpawnTime + 100)
            {
                // Each 100 ms spawns WAVE_SPAWN_COUNT waves at random tiles, with x below the
                // planet width and z below its editable depth.
                for (Int32 i = 0; i < GameConstant.WAVE_SPAWN_COUNT; i++)
                {
                    Int32 x = random.Next(GameState.menuPlanet.GetWidth());
                    Int32 z = random.Next(GameState.menuPlanet.GetEditableDepth());
                    TileUtil.SpawnWave(GameState.menuPlanet, x, z);
                }

                lastWaveSpawnTime = currentTime;
            }
        }

        private void ProcessWaveTimer(Int64 currentTime)
        {
            if (currentTime >= lastWaveProcessTime + GameConstant.WAVE_PASSING_TIME)
            {
                TileUtil.ProcessWaves(GameState.menuPlanet);
                lastWaveProcessTime = currentTime;
            }
        }

        private void ProcessHelpTimer(Int64 currentTime)
        {
            if (keyPressed)
            {
                GameState.displayMenuHelp = false;
                return;
            }

            // Help appears MENU_HELPER_DISPLAY_DELAY after the first Process call unless an action
            // has already set keyPressed.
            if (currentTime >= startTime + MenuState.MENU_HELPER_DISPLAY_DELAY)
            {
                GameState.displayMenuHelp = true;
            }
        }

        private void ChoosePlay()
        {
            beeper.BeepAcknowledge();
            ProgramState.loading = true;
            GameState.windowScale = GameConstant.WINDOW_SCALE_MIN;
            // Builds the list from the files on disk on every call, so deletes and generations
            // show up.
            FileInfo[] existingCosmoses = ReadUtil.GetCosmoses();
            CosmosInfo[] cosmosInfos = new CosmosInfo[existingCosmoses.Length];
            int i = 0;

            foreach (FileInfo file in existingCosmoses)
            {
                cosmosInfos[i] = ReadUtil.GetCosmosInfo(file.FullName, file.Name);
                i++;
            }

            // Sorting is skipped for an empty list, where the bounds would be 0 and -1.
            if (cosmosInfos.Length != 0)
            {
                GameState.cosmosInfos = ReadUtil.SortCosmosInfos(cosmosInfos, 0, cosmosInfos.Length - 1);
            }
            else
            {
                GameState.cosmosInfos = cosmosInfos;
            }

            // With an empty list this sets the highlight to -1, which the empty checks in
            // ProcessPlayInput expect.
            if (GameState.highlightedCosmos > GameState.cosmosInfos.Length - 1)
            {
                GameState.highlightedCosmos = GameState.cosmosInfos.Length - 1;
            }
            else if (GameState.highlightedCosmos < 0)
            {
                GameState.highlightedCosmos = 0;
            }

            GameState.windowScale = GameConstant.WINDOW_SCALE_MIN;
            ProgramState.loading = false;
            ProgramState.menuMode = ProgramState.MENU_MODE_CHOOSE_COSMOS;
        }
        
        private void ChooseCosmos(String prettyFileName)
        {
            ProgramUtil.Message(ProgramState.language.GetText("playing"));

            // If loading fails, an error beep sounds and the menu stays on the cosmos list.
            if (ReadUtil.LoadCosmos(prettyFileName))
            {
                beeper.BeepAcknowledge();
                InitialiseGame();
                ProgramState.mode = ProgramMode.GAME;
            }
            else
            {
                beeper.BeepError();
            }
        }

        private void InitialiseGame()
        {
            // Smoothed and transition values are set equal to the loaded ones, so the game does
            // not animate from values left over from a previous session.
            GameState.targetZoom = GameState.zoom;
            GameState.zoomReal = GameState.zoom;
            GameState.transitioningToPerspective = GameState.perspective;
            GameState.transitioningToRoom = GameState.room;

            // At minimum zoom the ship direction is scaled by 30-degree steps, otherwise by
            // 90-degree steps.
            if (GameState.zoom == GameState.ZOOM_MIN)
            {
                GameState.smoothedShipAngle = GameState.shipDirection * GameConstant.ANGLE_DEGREES_30;
            }
            else
            {
                GameState.smoothedShipAngle = GameState.shipDirection * GameConstant.ANGLE_DEGREES_90;
            }

            Entity entity = PlayerUtil.GetCurrentEntity();

            // Without a current entity, the body position keeps its loaded value, and the camera
            // copies it below.
            if (entity != null)
            {
                GameState.flipSide = entity.flipSide;
                GameState.bodyPosX = entity.lastPlayerX;
                GameState.bodyPosZ = entity.lastPlayerZ;
            }

            GameState.bodyCamPosX = GameState.bodyPosX;
            GameState.bodyCamPosZ = GameState.bodyPosZ;
            ProgramState.menuZoom = 0.5f;
            ProgramState.menuTitlePosition = ProgramState.midScreenY - 12;
            DatabaseUtil.ResetDatabase();
            InteriorUtil.SetUp3dInterior();
            GameUtil.SetRoom(GameState.room);
            CosmosUtil.CheckForActiveTiles();
            ProgramUtil.ResetAutosave();
            InterfaceUtil.UpdateBountyShips();
        }

        private void ChooseGeneration()
        {
            beeper.BeepAcknowledge();
            GameState.justGenerated = false;
            GameState.cosmosNameJustUsed = false;
            GameState.windowScale = GameConstant.WINDOW_SCALE_MIN;
            GameState.desiredCosmosName = GenerateCosmosName();
            ProgramState.menuMode = ProgramState.MENU_MODE_GENERATE;
            // Clearing the cache makes the next reroll re-read the files, including any generated
            // since.
            cachedCosmosInfos = null;
        }

        private void ChooseTutorial()
        {
            beeper.BeepAcknowledge();
            GameState.windowScale = GameConstant.WINDOW_SCALE_MIN;
            TutorialUtil.ResetTutorial();
            ProgramState.mode = ProgramMode.TUTORIAL;
        }

        private void Generate(String desiredName)
        {
            beeper.BeepAcknowledge();
            ProgramUtil.Message(ProgramState.language.GetText("generateStart"));
            PlayerUtil.Reset();
            GameState.cosmosReadout = null;
            // The name and the cleared readout are set before the generation task starts.
            GameState.cosmosName = desiredName;
            WriteUtil.generationThread.Start();
            GameState.justGenerated = true;
            GameState.cosmosNameJustUsed = true;
            // The highlight goes back to the top of the list for the next ChoosePlay.
            GameState.highlightedCosmos = 0;
        }

        private void ChooseOptions()
        {
            beeper.BeepAcknowledge();
            GameState.windowScale = GameConstant.WINDOW_SCALE_MIN;
            ProgramState.optionsModified = false;
            ProgramState.menuMode = ProgramState.MENU_MODE_OPTIONS;
        }

        private void ChooseCredits()
        {
            beeper.BeepAcknowledge();
            GameState.windowScale = GameConstant.WINDOW_SCALE_MIN;
            ProgramState.menuMode = ProgramState.MENU_MODE_CREDITS;
        }

        private void ChooseDelete()
        {
            beeper.BeepAcknowledge();
            GameState.windowScale = GameConstant.WINDOW_SCALE_MIN;
            ProgramState.menuMode = ProgramState.MENU_MODE_CONFIRM_DELETE;
        }

        private void ChooseQuit()
        {
            // Quitting is refused while the save task runs; otherwise the config is always saved
            // before the mode changes.
            if (WriteUtil.saveThread.Status == TaskStatus.Running)
            {
                ProgramUtil.Warn(ProgramState.language.GetText("warnSaving"));
            }
            else
            {
                beeper.BeepAcknowledge();
                WriteUtil.SaveConfig();
                ProgramState.mode = ProgramMode.QUIT;
            }
        }
    }
}
