using System.Threading.Tasks;
using System.IO;
using System;

namespace Game
{
    class WriteUtil
    {
		/// <summary>
		/// Both Tasks are created unstarted, and a Task can be started only once, so each further
		/// save needs a fresh Task from GetNewSaveThread.
		/// </summary>
		public static Task generationThread = new (CosmosGenerator.Start);
		public static Task saveThread = new (SaveCosmos);

        public static Task GetNewSaveThread()
        {
			// The tick is 15 on Windows and 40 elsewhere, which is the same value SaveCosmos sets
			// when it finishes.
			ProgramState.savingTick = ProgramState.isWindows ? (short)15 : (short)40;
			return new Task(SaveCosmos);
		}

		/// <summary>
		/// Rewrites the whole file, since opening a StreamWriter on the path drops any earlier
		/// contents. Flags are written as on/off, and MathsUtil.ParseBool reads "on" back as true.
		/// </summary>
		public static void SaveConfig()
        {
            using StreamWriter outputFile = new (ProgramState.resourcePath + "startron.cfg");
			WriteLine(outputFile, "language", ProgramState.languageName);
			WriteLine(outputFile, "forceQwerty", ProgramState.forceQwerty ? "on" : "off");
			// These three-way mappings send 0 and 1 to named modes and any other value to the last
			// name, so a musicMode of 2, or of 5, writes dynamic. The cinematics, volume and
			// render keys follow the same pattern.
			WriteLine(outputFile, "musicMode", ProgramState.musicMode == 0 ? "off" : ProgramState.musicMode == 1 ? "cycle" : "dynamic");
			WriteLine(outputFile, "unlimited", GameState.unlimitedMode ? "on" : "off");
            WriteLine(outputFile, "showPlacerLines", GameState.showPlacerLines ? "on" : "off");
			WriteLine(outputFile, "refreshLinuxWindowOnDraw", ProgramState.refreshLinuxTerminalOnDraw ? "on" : "off");
			WriteLine(outputFile, "autosave", ProgramState.autosaveInterval);
            WriteLine(outputFile, "windowX", ProgramState.windowX);
            WriteLine(outputFile, "windowY", ProgramState.windowY);
            WriteLine(outputFile, "obfuscatePlayerData", ProgramState.obfuscatePlayerData ? "on" : "off");
			WriteLine(outputFile, "transitionCinematicsMode", ProgramState.transitionCinematicsMode == 0 ? "off" : ProgramState.transitionCinematicsMode == 1 ? "doors" : "zoom");
			WriteLine(outputFile, "uiAnimation", ProgramState.uiAnimation ? "on" : "off");
            WriteLine(outputFile, "drawBackgroundEntities", ProgramState.drawBackgroundEntities ? "on" : "off");
			WriteLine(outputFile, "beeper", ProgramState.beeperOn ? "on" : "off");
			WriteLine(outputFile, "beeperVolume", ProgramState.beeperVolume == 0 ? "low" : ProgramState.beeperVolume == 1 ? "medium" : "high");
			WriteLine(outputFile, "musicVolume", ProgramState.musicVolume == 0 ? "low" : ProgramState.musicVolume == 1 ? "medium" : "high");
			WriteLine(outputFile, "neutralInterfaceColour", (int)ProgramState.neutralInterfaceColour);
			WriteLine(outputFile, "actionInterfaceColour", (int)ProgramState.actionInterfaceColour);
            WriteLine(outputFile, "highlightCharacterMode", ProgramState.highlightCharacterMode ? "on" : "off");
			WriteLine(outputFile, "fog", ProgramState.fogOn3d ? "on" : "off");
            WriteLine(outputFile, "renderMode", ProgramState.renderMode3d == 0 ? "normal" : ProgramState.renderMode3d == 1 ? "antiAliased" : "chunky");
			WriteLine(outputFile, "simple3dEntities", ProgramState.simple3dEntities ? "on" : "off");
            WriteLine(outputFile, "fullScreen", ProgramState.fullScreen ? "on" : "off");
        }

        private static void SaveCosmos()
        {
            GameState.playerDataObfuscated = ProgramState.obfuscatePlayerData;
            Directory.CreateDirectory(ProgramState.resourcePath + "sav/");

			// Each system's CheckForEntityRemovals runs before anything is serialised, and null
			// slots are skipped.
			foreach (var system in GameState.systems)
	            system?.CheckForEntityRemovals();
            
            try
            {
                using StreamWriter outputFile = new (ProgramState.resourcePath + "sav/" + GameState.cosmosName + ".cms.tmp");
                outputFile.WriteLine("version:v0.135");
                outputFile.WriteLine("originalVersion:" + (GameState.originalVersion ?? "v0.135"));
				outputFile.WriteLine("saved:" + ProgramUtil.GetUnixTimestamp());

				// A zero generated time counts as unset and is stamped with this save's time, so
				// the value stays fixed after the first save.
				if (GameState.generated == 0)
					GameState.generated = ProgramUtil.GetUnixTimestamp();
				
				outputFile.WriteLine("generated:" + GameState.generated);
                outputFile.WriteLine("playerDataObfuscated:" + GameState.playerDataObfuscated);
                outputFile.WriteLine("doggos:" + GameState.doggos);
                ObfuscateLine(outputFile, "zoom", GameState.targetZoom);
                ObfuscateLine(outputFile, "perspective", GameState.perspective);
                ObfuscateLine(outputFile, "room", GameUtil.SimplifyRoom(GameState.room));
                ObfuscateLine(outputFile, "flipSide", GameState.flipSide ? 1 : 0);
                ObfuscateLine(outputFile, "cosmosX", GameState.cosmosPosX);
                // The Y keys carry the Z positions.
                ObfuscateLine(outputFile, "cosmosY", GameState.cosmosPosZ);
                ObfuscateLine(outputFile, "systemX", GameState.systemPosX);
                ObfuscateLine(outputFile, "systemY", GameState.systemPosZ);
                ObfuscateLine(outputFile, "bodyX", GameState.bodyPosX);
                ObfuscateLine(outputFile, "bodyY", GameState.bodyPosZ);
                
                // In room 11, the saved 3D position and direction come from the room-1 waypoint in
                // shipAndStationMap instead of from the live player coordinates.
                if (GameState.room == 11)
                {
	                Waypoint waypoint = Waypoint.FindWaypointForRoom(GameState.shipAndStationMap.waypoints, (byte)1);

	                ObfuscateLine(outputFile, "player3dX", waypoint.x);
	                ObfuscateLine(outputFile, "player3dZ", waypoint.z);
                    ObfuscateLine(outputFile, "player3dDirection", waypoint.direction);
                }
                else
                {
	                ObfuscateLine(outputFile, "player3dX", GameState.player3dX);
	                ObfuscateLine(outputFile, "player3dZ", GameState.player3dZ);
                    ObfuscateLine(outputFile, "player3dDirection", GameState.player3dDirection);
                }
                
                ObfuscateLine(outputFile, "inSystem", GameState.inSystem);
                ObfuscateLine(outputFile, "inEntity", GameState.inEntity);
                ObfuscateLine(outputFile, "chits", GameState.chits);
                ObfuscateLine(outputFile, "bankChits", GameState.bankChits);
                ObfuscateLine(outputFile, "visitedSystems", GameState.visitedSystems);
                ObfuscateLine(outputFile, "rockBlasterHighScore", GameState.rockBlasterHighScore);
                ObfuscateLine(outputFile, "lintorianSystem", GameState.lintorSystemIndex);
                ObfuscateLine(outputFile, "beeboopSystem", GameState.beebopSystemIndex);
                ObfuscateLine(outputFile, "grogSystem", GameState.grogothSystemIndex);
                ObfuscateLine(outputFile, "petroop", GameState.petroop);
                ObfuscateLine(outputFile, "maxPetroop", GameState.maxPetroop);
                ObfuscateLine(outputFile, "galaxyAngle", (int)GameState.galaxyAngle);
                ObfuscateLine(outputFile, "cosmosClock", GameState.cosmosClock);
                ObfuscateLine(outputFile, "headline", GameState.headline);
                ObfuscateLine(outputFile, "sanctuaryFound", GameState.hasFoundSanctuary ? 1 : 0);
                ObfuscateLine(outputFile, "hasWormholed", GameState.hasWormholed ? 1 : 0);
                ObfuscateLine(outputFile, "storyPoint", GameState.storyPoint);
                ObfuscateLine(outputFile, "engineColour", GameState.engineColour);
                ObfuscateLine(outputFile, "shields", GameState.shields ? 1 : 0);
                ObfuscateLine(outputFile, "fine", GameState.fine);
                ObfuscateLine(outputFile, "convertFuelToPetroop", GameState.convertFuelToPetroop ? 1 : 0);
                ObfuscateLine(outputFile, "fuelConversionTicks", GameState.fuelConversionTicks);
                ObfuscateLine(outputFile, "parkingOrbit", GameState.parkingOrbit ? 1 : 0);
                ObfuscateLine(outputFile, "dampeners", GameState.dampeners ? 1 : 0);

				foreach (var transmission in GameState.transmissions)
					ObfuscateLine(outputFile, "transmission", transmission.Serialise());

				// Exactly 16 log entries are written, so a shorter collection throws and ends the
				// save with warnSaveFail.
				for (int i = 0; i < 16; i++)
					ObfuscateLine(outputFile, "captainsLog", GameState.captainsLog[i]);

				string line = "inventory:";

				for (int i = 0; i < 30; i++)
					line = line + GameState.inventory[i, 0] + "," + GameState.inventory[i, 1] + ";";
				
				ObfuscateLine(outputFile, ObfuscationUtil.Collapse(line));

				line = "crew:";

				for (int i = 0; i < 6; i++)
					line = line + GameState.crew[i, 0] + "," + GameState.crew[i, 1] + ";";
				
				ObfuscateLine(outputFile, ObfuscationUtil.Collapse(line));

				line = "addons:";

				for (int i = 0; i < 8; i++)
					line = line + GameState.addons[i] + ";";
				
				ObfuscateLine(outputFile, ObfuscationUtil.Collapse(line));

				line = "shipComponents:";

				for (int i = 0; i < 5; i++)
					line = line + (GameState.shipComponents[i] ? 1 : 0) + ";";
				
				ObfuscateLine(outputFile, ObfuscationUtil.Collapse(line));

				line = "collectibles:";

				for (int i = 0; i < 16; i++)
					line = line + GameState.collectibles[i] + ";";
				ObfuscateLine(outputFile, ObfuscationUtil.Collapse(line));

				line = "bounties:";

				// The bounty count is whatever the list holds, so an empty list writes just
				// "bounties:".
				for (int i = 0; i < GameState.bounties.Count; i++)
					line = line + GameState.bounties[i] + ";";
				
				ObfuscateLine(outputFile, ObfuscationUtil.Collapse(line));

				foreach (var system in GameState.systems)
				{
					if (system != null)
						outputFile.Write(ObfuscationUtil.Collapse(system.Serialise()));
				}

				foreach (var sign in GameState.signs)
	                if (sign != null)
	                    ObfuscateLine(outputFile, sign.Serialise());

				foreach (var ship in GameState.ships)
	                if (ship != null)
	                    ObfuscateLine(outputFile, ship.Serialise());

				// The writer must be closed here, because the using declaration would dispose it
				// only at the end of the try, after the move. File.Move with overwrite set to true
				// then replaces the previous .cms.
				outputFile.Close();
				File.Move(ProgramState.resourcePath + "sav/" + GameState.cosmosName + ".cms.tmp", ProgramState.resourcePath + "sav/" + GameState.cosmosName + ".cms", true);
            }
            catch (ArgumentOutOfRangeException)
            {
                // Index and argument range errors show warnSaveFail, and any other exception shows
                // warnSaving. In each failing case the .cms.tmp can be left behind while the .cms
                // keeps its old contents.
                ProgramUtil.Warn(ProgramState.language.GetText("warnSaveFail"));
            }
            catch (IndexOutOfRangeException)
            {
                ProgramUtil.Warn(ProgramState.language.GetText("warnSaveFail"));
            }
            catch (Exception)
            {
                ProgramUtil.Warn(ProgramState.language.GetText("warnSaving"));
            }

            // Reached after a success or any caught failure, since every catch falls through to
            // this line.
            ProgramState.savingTick = ProgramState.isWindows ? (short)15 : (short)40;
        }

        /// <summary>
        /// int and short values reach this overload through implicit widening, and concatenating
        /// with an empty string turns the number into text.
        /// </summary>
        private static void ObfuscateLine(StreamWriter file, string delimiter, long number)
        {
            ObfuscateLine(file, delimiter, number + string.Empty);
		}

        private static void ObfuscateLine(StreamWriter file, string delimiter, string line)
        {
            ObfuscateLine(file, delimiter + ":" + line);
        }

        private static void ObfuscateLine(StreamWriter file, string line)
        {
            string lineToWrite;
            
            if (GameState.playerDataObfuscated)
                lineToWrite = ObfuscationUtil.Obfuscate(line);
            else
                lineToWrite = line;

            file.WriteLine(lineToWrite);
        }

		private static void WriteLine(StreamWriter file, string delimiter, int number)
        {
			WriteLine(file, delimiter, number + string.Empty);
		}

        private static void WriteLine(StreamWriter file, string delimiter, string line)
        {
            file.WriteLine(delimiter + ":" + line);
        }

        /// <summary>
        /// Builds the same path that SaveCosmos uses for the final file, so prettyName has to match
        /// the cosmos name. Any leftover .cms.tmp is not removed.
        /// </summary>
        public static void DeleteCosmos(string prettyName)
        {
            ProgramState.loading = true;
            File.Delete(ProgramState.resourcePath + "sav/" + prettyName + ".cms");
            ProgramState.loading = false;
        }
    }
}
