using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;

#pragma warning disable 0168
#pragma warning disable 0219

namespace Game
{
    public class ReadUtil
    {
        // Methods for reading data:
        public static void LoadConfig()
        {
            try
            {
                string[] configLines = File.ReadAllLines(ProgramState.resourcePath + "startron.cfg");
                foreach (string configLine in configLines)
                {
                    string[] parts = configLine.Split(':');
                    if (parts.Length == 2)
                    {
                        string start = parts[0].Trim();
                        switch (start)
                        {
                            case "transitionCinematics":
                                break;
                            case "language":
                                ProgramState.languageSelector = 0;
                                InitialisationUtil.SwitchLanguage(parts[1]);
                                break;
                            case "forceQwerty":
                                ProgramState.forceQwerty = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "musicMode":
                                switch (parts[1].Trim())
                                {
                                    default:
                                    case "off":
                                        ProgramState.musicMode = 0;
                                        break;
                                    case "cycle":
                                        ProgramState.musicMode = 1;
                                        break;
                                    case "dynamic":
                                        ProgramState.musicMode = 2;
                                        break;
                                }
                                ProgramState.lastMusicMode = ProgramState.musicMode;
                                break;
                            case "unlimited":
                                GameState.unlimitedMode = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "showPlacerLines":
                                GameState.showPlacerLines = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "refreshLinuxWindowOnDraw":
                                ProgramState.refreshLinuxTerminalOnDraw = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "autosave":
                                ProgramState.autosaveInterval = int.Parse(parts[1]);
                                break;
                            case "windowX":
                                ProgramState.windowX = int.Parse(parts[1]);
                                break;
                            case "windowY":
                                ProgramState.windowY = int.Parse(parts[1]);
                                break;
                            case "obfuscatePlayerData":
                                ProgramState.obfuscatePlayerData = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "transitionCinematicsMode":
                                switch (parts[1].Trim())
                                {
                                    default:
                                    case "off":
                                        ProgramState.transitionCinematicsMode = 0;
                                        break;
                                    case "doors":
                                        ProgramState.transitionCinematicsMode = 1;
                                        break;
                                    case "zoom":
                                        ProgramState.transitionCinematicsMode = 2;
                                        break;
                                }
                                break;
                            case "uiAnimation":
                                ProgramState.uiAnimation = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "drawBackgroundEntities":
                                ProgramState.drawBackgroundEntities = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "beeper":
                                ProgramState.beeperOn = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "beeperVolume":
                                switch (parts[1].Trim())
                                {
                                    default:
                                    case "low":
                                        ProgramState.beeperVolume = 0;
                                        break;
                                    case "medium":
                                        ProgramState.beeperVolume = 1;
                                        break;
                                    case "high":
                                        ProgramState.beeperVolume = 2;
                                        break;
                                }
                                break;
                            case "musicVolume":
                                switch (parts[1].Trim())
                                {
                                    default:
                                    case "low":
                                        ProgramState.musicVolume = 0;
                                        break;
                                    case "medium":
                                        ProgramState.musicVolume = 1;
                                        break;
                                    case "high":
                                        ProgramState.musicVolume = 2;
                                        break;
                                }
                                break;
                            case "neutralInterfaceColour":
                                ProgramState.neutralInterfaceColour = short.Parse(parts[1]);
                                break;
                            case "actionInterfaceColour":
                                ProgramState.actionInterfaceColour = short.Parse(parts[1]);
                                break;
                            case "highlightCharacterMode":
                                ProgramState.highlightCharacterMode = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "fog":
                                ProgramState.fogOn3d = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "renderMode":
                                switch (parts[1].Trim())
                                {
                                    default:
                                    case "normal":
                                        ProgramState.renderMode3d = 0;
                                        break;
                                    case "antiAliased":
                                        ProgramState.renderMode3d = 1;
                                        break;
                                    case "chunky":
                                        ProgramState.renderMode3d = 2;
                                        break;
                                }
                                break;
                            case "simple3dEntities":
                                ProgramState.simple3dEntities = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "fullScreen":
                                ProgramState.fullScreen = MathsUtil.ParseBool(parts[1]);
                                break;
                            default:
                                ProgramUtil.Warn(ProgramState.language.GetText("invalidDelimiter") + "[" + parts[0] + "]");
                                break;
                        }
                    }
                }
                ProgramUtil.Message(ProgramState.language.GetText("configFileLoaded"));
            }
            catch (Exception e)
            {
                ProgramUtil.Message(ProgramState.language.GetText("noConfigFileLoaded"));
                // well, no config file, I don't care
            }
        }

        // this is the most fun format ever
        public static void LoadLanguages()
        {
            ProgramState.defaultLanguage = new DefaultLanguage();
            ProgramState.language = ProgramState.defaultLanguage;
            try
            {
                DirectoryInfo fileDirectory = new DirectoryInfo(ProgramState.resourcePath + "lng/");
                FileInfo[] languageFiles = fileDirectory.GetFiles("*.lng");
                for (int i = 0; i < languageFiles.Length; i++)
                {
                    LoadLanguage(languageFiles[i].FullName, StripExtension(languageFiles[i].Name));
                }
            }
            catch (Exception e)
            {
                ProgramUtil.Warn("Skipping loading languages");
            }
        }
        // this is way, way less fun, but necessary
        public static void LoadLanguage(string fileName, string languageName)
        {
            int lineIndex = 1;
            try
            {
                Language language = new Language();
                string mode = "nothing";
                string[] languageLines = File.ReadAllLines(fileName);
                List<string> orangesDatabase = new List<string>();
                for (int i = 0; i < languageLines.Length; i++, lineIndex++)
                {
                    string trimmedLine = languageLines[i].Trim();
                    if (trimmedLine.Length > 0 && !trimmedLine.StartsWith("//"))
                    {
                        if (mode.Equals("nothing"))
                        {
                            string[] parts = trimmedLine.Split(':', 2);
                            if (parts.Length == 2)
                            {
                                switch (parts[0].Trim())
                                {
                                    default:
                                        ProgramUtil.Warn("Invalid language delimiter in " + languageName + " on line " + lineIndex);
                                        return;
                                    case "tiles":
                                    case "tileInfos":
                                    case "centres":
                                    case "tileStatus":
                                    case "action":
                                    case "colour":
                                    case "text":
                                    case "database":
                                    case "pirateDatabase":
                                        mode = parts[0].Trim();
                                        break;
                                }
                            }
                            else
                            {
                                ProgramUtil.Warn("Invalid language arguments in " + languageName + " on line " + lineIndex);
                                return;
                            }
                        }
                        else
                        {
                            string[] initialParts = trimmedLine.Split(':', 2);
                            if (initialParts.Length > 2)
                            {
                                string concatenatedRightPart = "";
                                for (int r = 1; r < initialParts.Length; r++)
                                {
                                    concatenatedRightPart += initialParts[r];
                                }
                                initialParts[1] = concatenatedRightPart;
                            }
                            if (initialParts.Length >= 2)
                            {
                                string key = initialParts[0].Trim();
                                string value = initialParts[1].Trim();
                                int firstNoteQuotationIndex = value.IndexOf('"');
                                value = value.Substring(firstNoteQuotationIndex + 1, value.IndexOf('"', firstNoteQuotationIndex + 1) - 1);
                                switch (mode)
                                {
                                    default:
                                        ProgramUtil.Warn("Invalid language loading mode for multi-part in " + languageName + " on line " + lineIndex);
                                        return;
                                    case "tiles":
                                        language.tile.Add(short.Parse(key), value);
                                        break;
                                    case "tileInfos":
                                        language.tileInfo.Add(short.Parse(key), value);
                                        break;
                                    case "centres":
                                        language.centre.Add(byte.Parse(key), value);
                                        break;
                                    case "tileStatus":
                                        language.tileStatus.Add(byte.Parse(key), value);
                                        break;
                                    case "action":
                                        language.action.Add(byte.Parse(key), value);
                                        break;
                                    case "colour":
                                        language.colour.Add(short.Parse(key), value);
                                        break;
                                    case "text":
                                        language.text.Add(key, value);
                                        break;
                                    case "database":
                                        language.text.Add("database page " + key, value);
                                        break;
                                    case "pirateDatabase":
                                        orangesDatabase.Add(value);
                                        break;
                                }
                            }
                            else mode = "nothing";
                        }
                    }
                }
                try
                {
                    foreach (byte key in ProgramState.defaultLanguage.centre.Keys)
                    {
                        string value;
                        if (!language.centre.TryGetValue(key, out value))
                        {
                            string defaultValue;
                            ProgramState.defaultLanguage.centre.TryGetValue(key, out defaultValue);
                            language.centre.Add(key, defaultValue);
                        }
                    }
                    foreach (byte key in ProgramState.defaultLanguage.tileStatus.Keys)
                    {
                        string value;
                        if (!language.tileStatus.TryGetValue(key, out value))
                        {
                            string defaultValue;
                            ProgramState.defaultLanguage.tileStatus.TryGetValue(key, out defaultValue);
                            language.tileStatus.Add(key, defaultValue);
                        }
                    }
                    foreach (byte key in ProgramState.defaultLanguage.action.Keys)
                    {
                        string value;
                        if (!language.action.TryGetValue(key, out value))
                        {
                            string defaultValue;
                            ProgramState.defaultLanguage.action.TryGetValue(key, out defaultValue);
                            language.action.Add(key, defaultValue);
                        }
                    }
                    foreach (short key in ProgramState.defaultLanguage.tile.Keys)
                    {
                        string value;
                        if (!language.tile.TryGetValue(key, out value))
                        {
                            string defaultValue;
                            ProgramState.defaultLanguage.tile.TryGetValue(key, out defaultValue);
                            language.tile.Add(key, defaultValue);
                        }
                    }
                    foreach (short key in ProgramState.defaultLanguage.tileInfo.Keys)
                    {
                        string value;
                        if (!language.tileInfo.TryGetValue(key, out value))
                        {
                            string defaultValue;
                            ProgramState.defaultLanguage.tileInfo.TryGetValue(key, out defaultValue);
                            language.tileInfo.Add(key, defaultValue);
                        }
                    }
                    foreach (short key in ProgramState.defaultLanguage.colour.Keys)
                    {
                        string value;
                        if (!language.colour.TryGetValue(key, out value))
                        {
                            string defaultValue;
                            ProgramState.defaultLanguage.colour.TryGetValue(key, out defaultValue);
                            language.colour.Add(key, defaultValue);
                        }
                    }
                    foreach (string key in ProgramState.defaultLanguage.text.Keys)
                    {
                        string value;
                        if (!language.text.TryGetValue(key, out value))
                        {
                            string defaultValue;
                            ProgramState.defaultLanguage.text.TryGetValue(key, out defaultValue);
                            language.text.Add(key, defaultValue);
                        }
                    }
                    language.incomingTransmissionBlank = "";
                    string incomingTransmissionText = language.GetText("incomingTransmission");
                    for (int i = 0; i < incomingTransmissionText.Length; i++)
                    {
                        language.incomingTransmissionBlank += " ";
                    }
                    ProgramState.availableLanguages.Add(languageName);
                    ProgramState.languages.Add(languageName, language);
                }
                catch (IndexOutOfRangeException e)
                {
                    ProgramUtil.Warn("Invalid database parsing in " + languageName + " on line " + lineIndex);
                }
            }
            catch (ArgumentException e)
            {
                ProgramUtil.Warn("Duplicate key in language file " + languageName + " on line " + lineIndex);
            }
            catch (Exception e)
            {
                ProgramUtil.Warn("Invalid language file " + languageName + " on line " + lineIndex);
            }
        }

        // sometimes I play code golf and this is the result
        public static bool LoadCosmos(string cosmosName)
        {
            GameState.cosmosName = cosmosName;
            string version = "n/a";
            PlayerUtil.Reset();
            try
            {
                string[] dataLines = File.ReadAllLines(ProgramState.resourcePath + "sav/" + cosmosName + ".cms");
                GameState.systemCount = -1;
                int entityIndex = -1;
                int sigilIndex = 0;
                GameState.systems = new System[256];
                GameState.signCount = 0;
                GameState.signs = new Sign[1024];
                GameState.shipCount = 0;
                GameState.ships = new Ship[1024];
                GameState.bounties = new List<int>();
                GameState.twiddledShips = "";
                foreach (string currentLine in dataLines)
                {
                    string inputtedLine = ObfuscationUtil.Expand(currentLine);
                    string[] parts;
                    if (GameState.playerDataObfuscated && !(inputtedLine.StartsWith("system") || inputtedLine.StartsWith("entity") || inputtedLine.StartsWith("entityMap") || inputtedLine.StartsWith("entityInventory") || inputtedLine.StartsWith("doggos") || inputtedLine.StartsWith("playerDataObfuscated")))
                    {
                        parts = ObfuscationUtil.Expand(ObfuscationUtil.Deobfuscate(currentLine)).Split(':');
                    }
                    else
                    {
                        parts = inputtedLine.Split(':');
                    }
                    if (parts.Length == 2)
                    {
                        string start = parts[0].Trim();
                        switch (start)
                        {
                            default:
                                ProgramUtil.Warn(ProgramState.language.GetText("invalidDelimiter") + "[" + parts[0] + "]");
                                break;
                            case "saved":
                                break;
                            case "entityInventory":
                                break;
                            case "location":
                                break;
                            case "version":
                                version = inputtedLine.Split(':')[1];
                                break;
                            case "originalVersion":
                                GameState.originalVersion = inputtedLine.Split(':')[1];
                                break;
                            case "generated":
                                GameState.generated = long.Parse(parts[1]);
                                break;
                            case "doggos":
                                GameState.doggos = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "playerDataObfuscated":
                                GameState.playerDataObfuscated = MathsUtil.ParseBool(parts[1]);
                                break;
                            case "zoom":
                                GameState.zoom = int.Parse(parts[1]);
                                if (GameState.zoom != 1 && GameState.zoom != 100 && GameState.zoom != 500)
                                {
                                    GameState.zoom = 1;
                                }
                                GameState.targetZoom = GameState.zoom;
                                GameState.zoomReal = GameState.zoom;
                                break;
                            case "perspective":
                                GameState.perspective = byte.Parse(parts[1]);
                                break;
                            case "room":
                                GameState.room = byte.Parse(parts[1]);
                                GameState.currentMenu = GameUtil.GetRoomMenu(GameState.room);
                                break;
                            case "flipSide":
                                GameState.flipSide = byte.Parse(parts[1]) == 1;
                                break;
                            case "inventory":
                                string[] inventoryLines = parts[1].Split(';');
                                for (int i = 0; i < inventoryLines.Length - 1; i++)
                                {
                                    string[] currentInventoryLine = inventoryLines[i].Split(',');
                                    for (int j = 0; j < currentInventoryLine.Length; j++)
                                    {
                                        if (i < 30)
                                        {
                                            GameState.inventory[i, j] = short.Parse(currentInventoryLine[j]);
                                        }
                                    }
                                }
                                break;
                            case "crew":
                                string[] crewLines = parts[1].Split(';');
                                for (int i = 0; i < 6; i++)
                                {
                                    string[] currentCrewLine = crewLines[i].Split(',');
                                    for (int j = 0; j < currentCrewLine.Length; j++)
                                    {
                                        GameState.crew[i, j] = byte.Parse(currentCrewLine[j]);
                                    }
                                }
                                break;
                            case "addons":
                                string[] addonLines = parts[1].Split(';');
                                for (int i = 0; i < addonLines.Length - 1; i++)
                                {
                                    GameState.addons[i] = byte.Parse(addonLines[i]);
                                }
                                break;
                            case "shipComponents":
                                string[] componentLines = parts[1].Split(';');
                                for (int i = 0; i < componentLines.Length - 1; i++)
                                {
                                    GameState.shipComponents[i] = byte.Parse(componentLines[i]) > 0;
                                }
                                break;
                            case "collectibles":
                                string[] collectibleLines = parts[1].Split(';');
                                for (int i = 0; i < collectibleLines.Length - 1; i++)
                                {
                                    GameState.collectibles[i] = byte.Parse(collectibleLines[i]);
                                }
                                break;
                            case "bounties":
                                string[] bountyLines = parts[1].Split(';');
                                for (int i = 0; i < bountyLines.Length - 1; i++)
                                {
                                    GameState.bounties.Add(int.Parse(bountyLines[i]));
                                }
                                break;
                            case "cosmosX":
                                GameState.cosmosPosX = int.Parse(parts[1]);
                                break;
                            case "cosmosY":
                                GameState.cosmosPosZ = int.Parse(parts[1]);
                                break;
                            case "systemX":
                                GameState.systemRealX = GameState.systemPosX = int.Parse(parts[1]);
                                break;
                            case "systemY":
                                GameState.systemRealZ = GameState.systemPosZ = int.Parse(parts[1]);
                                break;
                            case "bodyX":
                                GameState.bodyPosX = int.Parse(parts[1]);
                                break;
                            case "bodyY":
                                GameState.bodyPosZ = int.Parse(parts[1]);
                                break;
                            case "player3dX":
                                GameState.player3dX = int.Parse(parts[1]);
                                break;
                            case "player3dZ":
                                GameState.player3dZ = int.Parse(parts[1]);
                                break;
                            case "player3dDirection":
                                GameState.player3dDirection = byte.Parse(parts[1]);
                                break;
                            case "inSystem":
                                GameState.inSystem = int.Parse(parts[1]);
                                break;
                            case "inEntity":
                                GameState.inEntity = GameState.targetEntity = int.Parse(parts[1]);
                                break;
                            case "chits":
                                GameState.chits = int.Parse(parts[1]);
                                break;
                            case "bankChits":
                                GameState.bankChits = int.Parse(parts[1]);
                                break;
                            case "visitedSystems":
                                GameState.visitedSystems = int.Parse(parts[1]);
                                break;
                            case "rockBlasterHighScore":
                                GameState.rockBlasterHighScore = int.Parse(parts[1]);
                                break;
                            case "lintorianSystem":
                                GameState.lintorSystemIndex = int.Parse(parts[1]);
                                break;
                            case "beeboopSystem":
                                GameState.beebopSystemIndex = int.Parse(parts[1]);
                                break;
                            case "grogSystem":
                                GameState.grogothSystemIndex = int.Parse(parts[1]);
                                break;
                            case "petroop":
                                GameState.petroop = int.Parse(parts[1]);
                                break;
                            case "maxPetroop":
                                GameState.maxPetroop = int.Parse(parts[1]);
                                break;
                            case "galaxyAngle":
                                GameState.galaxyAngle = GameState.lerpedGalaxyAngle = int.Parse(parts[1]);
                                break;
                            case "cosmosClock":
                                GameState.cosmosClock = long.Parse(parts[1]);
                                break;
                            case "headline":
                                GameState.headline = parts[1];
                                if (!GameState.headline.Contains(ProgramState.language.GetText("eventSpaceCatto")) && !GameState.headline.Contains(ProgramState.language.GetText("eventSpaceDoggo")) && !GameState.headline.Contains(ProgramState.language.GetText("eventHiveDestroyCatto")) && !GameState.headline.Contains(ProgramState.language.GetText("eventHiveDestroyDoggo")) && !GameState.headline.Contains(ProgramState.language.GetText("eventColonyCatto")) && !GameState.headline.Contains(ProgramState.language.GetText("eventColonyDoggo")) && !GameState.headline.Contains(ProgramState.language.GetText("eventGamble")) && !GameState.headline.Contains(ProgramState.language.GetText("eventPirate")) && !GameState.headline.Contains(ProgramState.language.GetText("eventCollectible")) && !GameState.headline.Contains(ProgramState.language.GetText("eventTourism")) && !GameState.headline.Contains(ProgramState.language.GetText("eventScience")) && !GameState.headline.Contains(ProgramState.language.GetText("eventPollution")) && !GameState.headline.Contains(ProgramState.language.GetText("eventGrogReveal")) && !GameState.headline.Contains(ProgramState.language.GetText("eventMeteor")) && !GameState.headline.Contains(ProgramState.language.GetText("eventSpaceStationAttack")) && !GameState.headline.Contains(ProgramState.language.GetText("eventDestructEntity")) && !GameState.headline.Contains(ProgramState.language.GetText("eventBounty")))
                                {
                                    GameState.headline = ProgramState.language.GetText("eventTamper");
                                }
                                break;
                            case "sanctuaryFound":
                                GameState.hasFoundSanctuary = byte.Parse(parts[1]) == 1;
                                break;
                            case "hasWormholed":
                                GameState.hasWormholed = byte.Parse(parts[1]) == 1;
                                break;
                            case "storyPoint":
                                GameState.storyPoint = byte.Parse(parts[1]);
                                break;
                            case "engineColour":
                                GameState.engineColour = short.Parse(parts[1]);
                                break;
                            case "shields":
                                GameState.shields = byte.Parse(parts[1]) == 1;
                                break;
                            case "fine":
                                GameState.fine = int.Parse(parts[1]);
                                break;
                            case "fuelConversionTicks":
                                GameState.fuelConversionTicks = int.Parse(parts[1]);
                                break;
                            case "convertFuelToPetroop":
                                GameState.convertFuelToPetroop = byte.Parse(parts[1]) == 1;
                                break;
                            case "captainsLog":
                                GameState.captainsLog[sigilIndex] = parts[1];
                                sigilIndex++;
                                break;
                            case "transmission":
                                GameState.transmissions.Add(new Transmission(parts[1]));
                                break;
                            case "system":
                                GameState.systemCount++;
                                GameState.systems[GameState.systemCount] = new System(parts[1]);
                                entityIndex = -1;
                                break;
                            case "entity":
                                if (GameState.systems[GameState.systemCount] == null || GameState.systems[GameState.systemCount].entities == null) // not the cleanest line of code ever
                                {
                                    break;
                                }
                                entityIndex++;
                                string entityLine = parts[1];
                                if (entityLine == "null")
                                {
                                    GameState.systems[GameState.systemCount].entities[entityIndex] = null;
                                    break;
                                }
                                if (GameState.systems[GameState.systemCount].entities.GetLength(0) > 32)
                                {
                                    break;
                                }
                                GameState.systems[GameState.systemCount].entities[entityIndex] = new Entity(entityLine);
                                if (GameState.systems[GameState.systemCount].entities[entityIndex].type == 6) // safeguard against strays
                                {
                                    GameState.systems[GameState.systemCount].entities[entityIndex] = null;
                                    break;
                                }
                                break;
                            case "entityMap":
                                GameState.systems[GameState.systemCount].entities[entityIndex].SetMap(parts[1]);
                                break;
                            case "parkingOrbit":
                                GameState.parkingOrbit = byte.Parse(parts[1]) == 1;
                                break;
                            case "dampeners":
                                GameState.dampeners = byte.Parse(parts[1]) == 1;
                                break;
                            case "sign":
                                if (GameState.signCount < 1024)
                                {
                                    GameState.signs[GameState.signCount] = new Sign(parts[1]);
                                    GameState.signCount++;
                                }
                                else
                                {
                                    ProgramUtil.Warn(ProgramState.language.GetText("errorTooManySigns"));
                                }
                                break;
                            case "ship":
                                string shipLoaded = parts[1];
                                if (MathsUtil.IsVersionBefore(version, "v0.131"))
                                {
                                    shipLoaded = TwiddleUtil.TwiddleV0131(shipLoaded);
                                }
                                if (GameState.shipCount < 1024)
                                {
                                    GameState.ships[GameState.shipCount] = new Ship(shipLoaded);
                                    GameState.shipCount++;
                                }
                                else
                                {
                                    ProgramUtil.Warn(ProgramState.language.GetText("errorTooManyShips"));
                                }
                                break;
                        }
                    }
                }
                TwiddleUtil.PerformTwiddles(version);
                if (GameState.transmissions.Count > 0)
                {
                    GameState.viewingTransmission = GameState.transmissions.Count - 1;
                }
                else
                {
                    GameState.viewingTransmission = 0;
                }
                CosmosUtil.CleanUpNullEntities();
                GameState.systemCount++;
                if (GameState.inEntity > PlayerUtil.GetCurrentSystem().entities.Length - 1)
                {
                    GameState.inEntity = GameState.targetEntity = -1;
                    GameState.zoom = 100;
                    GameState.targetZoom = GameState.zoom;
                    GameState.zoomReal = GameState.zoom;
                }
                CrewUtil.Process();
                InteriorUtil.UpdateCamera(); // the z coordinate uses the weird directions that are also in the interior; so translate it over here
                GameState.stars = InitialisationUtil.GenerateStarField(ProgramState.screenWidth * 2, ProgramState.screenHeight, cosmosName.Length);
                if (!version.Equals("v0.135"))
                {
                    ProgramUtil.Message(ProgramState.language.GetText("oldVersion"));
                }
                return true;
            }
            catch (Exception e)
            {
                ProgramUtil.Warn(ProgramState.language.GetText("errorLoadingCosmos"));
                return false;
            }
        }

        public static string[] LoadScene(string sceneName)
        {
            try
            {
                return File.ReadAllLines(ProgramState.resourcePath + "res/" + sceneName + ".sce");
            }
            catch (Exception e)
            {
                ProgramUtil.Warn(ProgramState.language.GetText("errorLoadingScene", sceneName));
                return null;
            }
        }

        public static short[,] LoadImage(string imageName)
        {
            try
            {
                short[,] imageRead = null;
                string[] imageLines = File.ReadAllLines(ProgramState.resourcePath + "res/" + imageName + ".img");
                int imageLineIndex = 0;
                foreach (string currentLine in imageLines)
                {
                    if (currentLine.Contains(":"))
                    {
                        // RLE
                        string[] wheadCoordinates = currentLine.Split(':');
                        string[] dimensions = wheadCoordinates[0].Split(',');
                        imageRead = ArrayUtil.ConvertRlesToShorts(wheadCoordinates[1], int.Parse(dimensions[0]), int.Parse(dimensions[1]));
                        break;
                    }
                    else
                    {
                        string[] lineX = currentLine.Split(',');
                        if (imageRead == null)
                        {
                            imageRead = new short[lineX.Length - 1, imageLines.Length];
                        }
                        for (int imageLineX = 0; imageLineX < lineX.Length - 1; imageLineX++)
                        {
                            if (lineX[imageLineX] == " ")
                            {
                                imageRead[imageLineX, imageLineIndex] = 16; // space
                            }
                            else
                            {
                                imageRead[imageLineX, imageLineIndex] = short.Parse(lineX[imageLineX]);
                            }
                        }
                        imageLineIndex++;
                    }
                }
                return imageRead;
            }
            catch (Exception e)
            {
                ProgramUtil.Warn(ProgramState.language.GetText("errorLoadingImage", imageName));
                return null;
            }
        }

        // Methods related to the menus and the details therein:
        // Hopefully self-explanatory:

        // UTIL

        public static string StripExtension(string fileName)
        {
            if (fileName.Contains('.'))
            {
                return fileName.Substring(0, fileName.LastIndexOf('.'));
            }
            else
            {
                return fileName;
            }
        }

        public static bool GetSpecificCosmos(string cosmosName)
        {
            if (WriteUtil.saveThread.Status == TaskStatus.Faulted)
            {
                return false;
            }
            return File.Exists(ProgramState.resourcePath + "sav/" + cosmosName + ".cms");
        }

        public static bool GetAnyCosmos()
        {
            Directory.CreateDirectory(ProgramState.resourcePath + "sav/");
            return new DirectoryInfo(ProgramState.resourcePath + "sav/").GetFiles("*.cms").Length > 0;
        }

        public static FileInfo[] GetCosmoses()
        {
            return new DirectoryInfo(ProgramState.resourcePath + "sav/").GetFiles("*.cms");
        }

        public static CosmosInfo GetCosmosInfo(string fileName, string prettyName)
        {
            string version = "Invalid";
            string pretty = "N/A";
            long unixTimestamp = 0L;
            bool doggos = false;
            try
            {
                string[] lines = File.ReadAllLines(fileName);
                int linesLeftCounter = 0;
                foreach (string obfusciatedLine in lines)
                {
                    string line = ObfuscationUtil.Expand(obfusciatedLine);
                    string[] parts = line.Split(':');
                    if (parts.Length == 2)
                    {
                        switch (parts[0].Trim())
                        {
                            case "version":
                                version = parts[1];
                                linesLeftCounter++;
                                break;
                            case "saved":
                                unixTimestamp = long.Parse(parts[1]);
                                pretty = ProgramUtil.GetPrettyDate(unixTimestamp);
                                linesLeftCounter++;
                                break;
                            case "doggos":
                                doggos = MathsUtil.ParseBool(parts[1]);
                                linesLeftCounter++;
                                break;
                        }
                    }
                    if (linesLeftCounter >= 3)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
            }
            return new CosmosInfo(StripExtension(prettyName), version, pretty, unixTimestamp, doggos);
        }

        // no not literally sorting comrades
        // the trick behind this is that reversing the ties into maximums makes it much easier to program
        public static CosmosInfo[] SortCosmosInfos(CosmosInfo[] cosmosInfos, int leftMostIndex, int rightMostIndex)
        {
            int i = leftMostIndex;
            int j = rightMostIndex;
            long pivot = long.MaxValue - cosmosInfos[leftMostIndex].UnixTimestamp;
            while (i <= j)
            {
                while (long.MaxValue - cosmosInfos[i].UnixTimestamp < pivot)
                {
                    i++;
                }
                while (long.MaxValue - cosmosInfos[j].UnixTimestamp > pivot)
                {
                    j--;
                }
                if (i <= j)
                {
                    CosmosInfo temp = cosmosInfos[i];
                    cosmosInfos[i] = cosmosInfos[j];
                    cosmosInfos[j] = temp;
                    i++;
                    j--;
                }
            }
            if (leftMostIndex < j)
            {
                SortCosmosInfos(cosmosInfos, leftMostIndex, j);
            }
            if (i < rightMostIndex)
            {
                SortCosmosInfos(cosmosInfos, i, rightMostIndex);
            }
            return cosmosInfos;
        }
    }
}
