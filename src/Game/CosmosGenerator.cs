using System;
using System.Collections.Generic;

namespace Game {
	class CosmosGenerator {
		
		
		/// <summary>
		/// One unseeded generator is shared by every step, so a cosmos cannot be reproduced from a
		/// seed.
		/// </summary>
		private static readonly Random random = new Random();
		
		/// <summary>
		/// These are set by PlaceCollectibles when a collectible finds a tile; GenerateCosmos
		/// reports each one still false.
		/// </summary>
		private static bool placedUrchin = false;
		private static bool placedSocks = false;
		private static bool placedShip = false;
		private static bool placedRelic = false;
		private static bool placed437 = false;
		private static bool placedScrolls = false;
		private static bool placedBeandog = false;
		private static bool placedFossil = false;
		private static bool placedTrash = false;
		private static bool placedBlade = false;
		private static bool placedRobuddy = false;
		private static bool placedFootprint = false;
		/// <summary>
		/// The entity type to add to the next system, or 0 for none.
		/// </summary>
		private static byte placeExtraNextTime = 0;
		
		/// <summary>
		/// Filled in index order by AddSystem; index 0 is the home system.
		/// </summary>
		private static System[] systems;
		private static int systemCount = 0;
		/// <summary>
		/// entityCount is not reset in GenerateCosmos, so it keeps counting across retries and
		/// drives the extra-entity schedule.
		/// </summary>
		private static int entityCount = 0;
		
		// readouts for the big generation display
		private static int wormholeCount;
		private static int rockyPlanetCount;
		private static int gasPlanetCount;
		private static int minorPlanetCount;
		private static int rockCount;
		private static int materialsCount;
		private static int spaceStationCount;
		private static int shipCount;
		private static int cometCount;
		private static int crashedShipCount;
		private static int[] radiusVariance;
		
		// the small generation messages
		private static string[] messages;
		
		
		// Starts the cosmos generation.
		public static void Start() {
			ClearMessages();
			ProgramState.savingTick = ProgramState.isWindows ? (short) 15 : (short) 40;
			
			bool success = false;
			try {
				// Generation is retried until an attempt has fewer than 25 unlinked systems. Each
				// failure clears the messages and the readout and warns; there is no retry limit.
				while (!success) {
					success = GenerateCosmos();
					if (!success) {
						ClearMessages();
						GameState.cosmosReadout = null;
						ProgramUtil.Warn(ProgramState.language.GetText("warnFailedCosmosGeneration"));
					}
				}
			}
			catch (Exception) {
				ProgramUtil.Warn(ProgramState.language.GetText("errorGenerating"));
			}
			if (success) {
				GameState.originalVersion = "v0.135";
				AddMessage(ProgramState.language.GetText("generateSaving"));
				WriteUtil.saveThread = WriteUtil.GetNewSaveThread();
				WriteUtil.saveThread.Start();
			}
			
		}
		
		
		// Generates the cosmos and returns its validity.
		private static bool GenerateCosmos() {
			AddMessage(ProgramState.language.GetText("generateCosmosStart"));
			// There are 256 slots, while GenerateSystems fills 255 (indices 0-254). So slot 255
			// stays null, and the Lintor search starts there and relies on its null check.
			systems = new System[256];
			// All shared game state is rebuilt here, so a failed attempt leaves nothing behind for
			// the retry.
			GameState.signCount = 0;
			GameState.signs = new Sign[1024];
			GameState.shipCount = 0;
			GameState.ships = new Ship[1024];
			GameState.bounties = new List<int>();
			systemCount = wormholeCount = rockyPlanetCount = gasPlanetCount = minorPlanetCount = rockCount = materialsCount = spaceStationCount = shipCount = cometCount = crashedShipCount = 0;
			placeExtraNextTime = 0;
			// The placed flags must be cleared for each attempt, because PlaceCollectibles stops
			// trying once a flag is true.
			placedFootprint = placedRobuddy = placedBlade = placedTrash = placedFossil = placedBeandog = placedScrolls = placed437 = placedRelic = placedShip = placedSocks = placedUrchin = false;
			radiusVariance = new int[360];
			
			// radialisation
			for (int a = 0; a < 360; a ++) {
				// This gives one offset of 0-4 per degree, read by AddGeyser and AddVolcano.
				radiusVariance[a] = random.Next(5);
			}
			
			GenerateSystems();
			AddMessage(ProgramState.language.GetText("generateConnections"));
			// Linking starts from system 0, which GenerateSystems always puts at (0, 0), searching
			// with direction 0.
			FindConnection(0, 0);
			
			// make solitary systems wormholes
			for (int a = 0; a < systemCount - 1; a ++) {
				if (systems[a].n == -1 && systems[a].e == -1 && systems[a].s == -1 && systems[a].w == -1) {
					systems[a].type = 3;
				}
			}
			
			PlaceCollectibles();
			GameState.systemCount = systemCount;
			// The east and west searches below read GameState.systems, so they must come after
			// this assignment; it is the same array as systems.
			GameState.systems = systems;
			
			AddMessage(ProgramState.language.GetText("generatePlayer"));
			PlayerUtil.Reset();
			
			AddMessage(ProgramState.language.GetText("generateHomeworlds"));
			bool lintor = false;
			// Searching from the top index down picks the highest-indexed linked system that holds
			// a civilised type 3 entity, and system 0 is never chosen. The loop only runs while
			// lintorSystemIndex is -1 or lower, so that index must be reset before this point.
			for (int a = systemCount; a > 0 && GameState.lintorSystemIndex <= -1; a --) {
				if (systems[a] != null && (systems[a].n != -1 || systems[a].e != -1 || systems[a].s != -1 || systems[a].w != -1)) {
					foreach (Entity e in systems[a].entities) {
						if (e != null && e.type == 3 && e.hasCivilisation) {
							GameState.lintorSystemIndex = a;
						}
					}
				}
			}
			if (GameState.lintorSystemIndex > -1) {
				int planetNumber = 0;
				int minorNumber = 0;
				foreach (Entity e in systems[GameState.lintorSystemIndex].entities) {
					if (e != null) {
						switch (e.type) {
							case Entity.TYPE_MINOR_PLANET:
								minorNumber ++;
								e.name = "Lintor " + ProgramState.language.GetText("minor") + " " + minorNumber;
							break;
							case Entity.TYPE_PLANET:
								// Planets and gas giants share one counter, so a name keeps its
								// position. A gas giant, then the civilised world, then another
								// planet become Lintor 1, Lintor Prime and Lintor 3.
								planetNumber ++;
								if (!lintor && e.hasCivilisation) {
									systems[GameState.lintorSystemIndex].name = "Lintor";
									e.name = "Lintor Prime";
									lintor = true;
								}
								else {
									e.name = "Lintor " + planetNumber;
								}
							break;
							case Entity.TYPE_GAS_GIANT:
								planetNumber ++;
								e.name = "Lintor " + planetNumber;
							break;
							case Entity.TYPE_SPACE_STATION:
								e.name = LanguageUtil.GenerateStationName(systems[GameState.lintorSystemIndex]);
							break;
							case Entity.TYPE_COMET:
								e.name = LanguageUtil.GenerateCometName(systems[GameState.lintorSystemIndex]);
							break;
						}
					}
				}
			}
			
			bool beebop = false;
			// This searches only the lower half, from systemCount / 2 down to 1, under the same
			// rules as the Lintor search.
			for (int a = systemCount / 2; a > 0 && GameState.beebopSystemIndex <= -1; a --) {
				if (systems[a] != null && (systems[a].n != -1 || systems[a].e != -1 || systems[a].s != -1 || systems[a].w != -1)) {
					foreach (Entity e in systems[a].entities) {
						if (e != null && e.type == 3 && e.hasCivilisation) {
							GameState.beebopSystemIndex = a;
						}
					}
				}
			}
			if (GameState.beebopSystemIndex > -1) {
				int planetNumber = 0;
				int minorNumber = 0;
				foreach (Entity e in systems[GameState.beebopSystemIndex].entities) {
					if (e != null) {
						switch (e.type) {
							case Entity.TYPE_MINOR_PLANET:
								minorNumber ++;
								e.name = "10011001 " + ProgramState.language.GetText("minor") + " " + minorNumber;
							break;
							case Entity.TYPE_PLANET:
								planetNumber ++;
								if (!beebop && e.hasCivilisation) {
									systems[GameState.beebopSystemIndex].name = "10011001";
									e.name = "Beep bop";
									beebop = true;
								}
								else {
									e.name = "10011001 " + planetNumber;
								}
							break;
							case Entity.TYPE_GAS_GIANT:
								planetNumber ++;
								e.name = "10011001 " + planetNumber;
							break;
							case Entity.TYPE_SPACE_STATION:
								e.name = LanguageUtil.GenerateStationName(systems[GameState.beebopSystemIndex]);
							break;
							case Entity.TYPE_COMET:
								e.name = LanguageUtil.GenerateCometName(systems[GameState.beebopSystemIndex]);
							break;
						}
					}
				}
			}
			
			bool grog1 = false;
			bool grog2 = false;
			// The first linked system from the middle upward with at least two planets becomes
			// Grogoth with type 1. Once one is found, grog1 is always set, which ends the loop.
			for (int a = systemCount / 2; a < systemCount && ! grog1; a ++) {
				if (systems[a] != null && (systems[a].n != -1 || systems[a].e != -1 || systems[a].s != -1 || systems[a].w != -1)) {
					byte planets = 0;
					foreach (Entity e in systems[a].entities) {
						if (e != null && e.type == Entity.TYPE_PLANET) {
							planets ++;
						}
					}
					if (planets >= 2) {
						int planetNumber = 0;
						int minorNumber = 0;
						systems[a].name = "Grogoth";
						GameState.grogothSystemIndex = a;
						systems[a].type = 1;
						foreach (Entity e in systems[a].entities) {
							if (e != null) {
								switch (e.type) {
									case Entity.TYPE_MINOR_PLANET:
										minorNumber ++;
										e.name = "Grogoth " + ProgramState.language.GetText("minor") + " " + minorNumber;
									break;
									case Entity.TYPE_PLANET:
										planetNumber ++;
										if (!grog1) {
											e.name = "Grog α";
											// The loop bound is drawn again on every test, so the
											// count is at least 5 and at most 34 but not evenly
											// spread. Every loop below whose bound calls
											// random.Next works the same way.
											for (int b = 0; b < 5 + random.Next(30); b++) {
												AddCity(e);
											}
											// This is a 5 x 5 block of ground 99 at x 21-25, z
											// 22-26, with air 216 on its centre (23, 24). Grog ß
											// gets the same at x 54-58 with centre (56, 24).
											for (int x = 21; x <= 25; x++) {
												for (int z = 22; z <= 26; z++) {
													e.SetGroundRaw((short) x, (short) z, 99);
												}
											}
											e.SetAirRaw(23, 24, 216);
											grog1 = true;
										}
										else if (!grog2){
											e.name = "Grog ß";
											for (int b = 0; b < 5 + random.Next(30); b++) {
												AddCity(e);
											}
											for (int x = 54; x <= 58; x++) {
												for (int z = 22; z <= 26; z++) {
													e.SetGroundRaw((short) x, (short) z, 99);
												}
											}
											e.SetAirRaw(56, 24, 216);
											grog2 = true;
										} else {
											e.name = "Grogoth " + planetNumber;
										}
									break;
									case Entity.TYPE_GAS_GIANT:
										planetNumber ++;
										e.name = "Grogoth " + planetNumber;
									break;
									case Entity.TYPE_SPACE_STATION:
										e.name = LanguageUtil.GenerateStationName(systems[a]);
									break;
									case Entity.TYPE_COMET:
										e.name = LanguageUtil.GenerateCometName(systems[a]);
									break;
								}
							}
						}
					}
				}
			}
			
			// -120 is the smallest x GenerateSystems can produce, so any system qualifies, and the
			// strict > keeps the first of equal x values.
			int mostX = -120;
			int eastSystemIndex = -1;
			for (int a = 0; a < systemCount - 1; a ++) {
				if (GameState.systems[a].x > mostX) {
					mostX = GameState.systems[a].x;
					eastSystemIndex = a;
				}
			}
			if (eastSystemIndex > -1) {
				foreach (Entity e in systems[eastSystemIndex].entities) {
					if (e != null && e.type == Entity.TYPE_PLANET && ! e.hasCivilisation) {
						e.name = "East Eregg";
						// subType 4 is not among the subtypes GenerateEntities draws for rocky
						// planets (0-3, 5-8, 10-13). Nothing is renamed if the system has no
						// uncivilised planet.
						e.subType = 4;
						break;
					}
				}
			}
			
			// 120 is above the largest x GenerateSystems can produce, which is 119.
			int leastX = 120;
			int westSystemIndex = -1;
			for (int a = 0; a < systemCount - 1; a ++) {
				if (GameState.systems[a].x < leastX) {
					leastX = GameState.systems[a].x;
					westSystemIndex = a;
				}
			}
			if (westSystemIndex > -1) {
				foreach (Entity e in systems[westSystemIndex].entities) {
					if (e != null && e.type == Entity.TYPE_PLANET && ! e.hasCivilisation) {
						e.name = "West Eros";
						e.subType = 4;
						break;
					}
				}
			}
			
			GameState.cosmosReadout = ProgramState.language.GetText("generationReadoutTitle") + ProgramState.language.GetText("generationReadoutSystems", systemCount + 1) + ProgramState.language.GetText("generationReadoutWormholes", wormholeCount) + ProgramState.language.GetText("generationReadoutRockyPlanets", rockyPlanetCount) + ProgramState.language.GetText("generationReadoutGasPlanets", gasPlanetCount) + ProgramState.language.GetText("generationReadoutMinorPlanets", minorPlanetCount) + ProgramState.language.GetText("generationReadoutAsteroids", rockCount) + ProgramState.language.GetText("generationReadoutDebris", materialsCount) + ProgramState.language.GetText("generationReadoutSpaceStations", spaceStationCount) + ProgramState.language.GetText("generationReadoutShips", shipCount) + ProgramState.language.GetText("generationReadoutComets", cometCount) + ProgramState.language.GetText("generationReadoutCrashedShips", crashedShipCount);
			
			if (! placedUrchin) {
				AddMessage(ProgramState.language.GetText("generateNoUrchin") + " :(");
			}
			if (! placedSocks) {
				AddMessage(ProgramState.language.GetText("generateNoSocks") + " :(");
			}
			if (! placedShip) {
				AddMessage(ProgramState.language.GetText("generateNoShip") + " :(");
			}
			if (! placedRelic) {
				AddMessage(ProgramState.language.GetText("generateNoRelic") + " :(");
			}
			if (! placed437) {
				AddMessage(ProgramState.language.GetText("generateNo437") + " :(");
			}
			if (! placedScrolls) {
				AddMessage(ProgramState.language.GetText("generateNoScroll") + " :(");
			}
			if (! placedBeandog) {
				AddMessage(ProgramState.language.GetText("generateNoBeandog") + " :(");
			}
			if (! placedFossil) {
				AddMessage(ProgramState.language.GetText("generateNoFossil") + " :(");
			}
			if (! placedTrash) {
				AddMessage(ProgramState.language.GetText("generateNoTrash") + " :(");
			}
			if (! placedBlade) {
				AddMessage(ProgramState.language.GetText("generateNoBlade") + " :(");
			}
			if (! placedRobuddy) {
				AddMessage(ProgramState.language.GetText("generateNoRobuddy") + " :(");
			}
			if (! placedFootprint) {
				AddMessage(ProgramState.language.GetText("generateNoFootprint") + " :(");
			}
			if (! lintor) {
				AddMessage(ProgramState.language.GetText("generateNoLintorian") + " :(");
			}
			if (! beebop) {
				AddMessage(ProgramState.language.GetText("generateNoBeeboop") + " :(");
			}
			if (! grog1) {
				AddMessage(ProgramState.language.GetText("generateNoGrog") + " :(");
			}
			AddMessage(ProgramState.language.GetText("generateCleanup"));
			CosmosUtil.CleanUpNullEntities();
			
			// mark duplicate solitary systems
			int finalSolitaryCount = 0;
			// Links do not change after FindConnection, so this pass recounts unlinked systems
			// among the 255 generated. With 25 or more the attempt fails and Start generates
			// again.
			for (int a = 0; a < 255; a ++) {
				if (GameState.systems[a].n == -1 && GameState.systems[a].s == -1 && GameState.systems[a].e == -1 && GameState.systems[a].w == -1) {
					GameState.systems[a].type = 3;
					finalSolitaryCount ++;
				}
			}
			return (finalSolitaryCount < 25);
		}
		
		
		private static int DistanceToNearestSystem(int x, int z) {
			// The distance is squared, and Int32.MaxValue is returned when nothing is compared.
			int result = Int32.MaxValue;
			for (int a = 0; a < systemCount - 1; a ++) {
				int dx = x - systems[a].x;
				int dz = z - systems[a].z;
				int distance = dx * dx + dz * dz;
				if (distance < result) {
					result = distance;
				}
			}
			return result;
		}
		
		
		// generates systems with in-game coordinates and
		// writes the systems into this class' "systems" array
		private static void GenerateSystems() {
			AddMessage(ProgramState.language.GetText("generateSystems"));
			for (int i = 0; i < 255; i ++) {
				if (i == 0) {
					AddSystem(0, 0);
				}
				else {
					int x = random.Next(-120, 120);
					int z = random.Next(-60, 60);
					// DistanceToNearestSystem returns a squared distance, so < 5 rejects any spot
					// closer than about 2.24 units. An offset of (2, 1) gives 5 and is kept; (2,
					// 0) gives 4 and is redrawn. The redraw has no limit.
					while (DistanceToNearestSystem(x, z) < 5) {
						x = random.Next(-120, 120);
						z = random.Next(-60, 60);
					}
					AddSystem(x, z);
				}
			}
		}
		
		
		// tries to connect the specified system to the systems in the specified direction
		// direction can be 0, 1, 2, 3; representing south, west, north, east; respectively
		private static void FindConnection(int systemIndex, byte direction) {
			// ProgramState.recursion tracks the current nesting depth. It goes up on entry and
			// down on every exit, the early return included, so the 5000 cap limits depth, not the
			// total number of calls.
			ProgramState.recursion ++;
			if (ProgramState.recursion >= 5000) {
				ProgramUtil.Warn(ProgramState.language.GetText("errorRecursion"));
				ProgramState.recursion --;
				return;
			}
			System thisSystem = systems[systemIndex];
			// The direction argument only filters candidates by which of their link slots is free:
			// 0 needs a free s, 2 a free n, 1 a free w and 3 a free e. The side actually linked is
			// chosen below from the offsets.
			int otherSystemIndex = FindNearestUnconnectedSystemInDirection(systemIndex, direction);
			if (otherSystemIndex > -1) {
				System otherSystem = systems[otherSystemIndex];
				int distanceX = otherSystem.x - thisSystem.x;
				int distanceZ = otherSystem.z - thisSystem.z;
				// The link goes on the axis with the larger offset, and a tie goes to east or
				// west. A smaller z counts as north. If either of the two facing slots is taken,
				// nothing is linked and no other candidate is tried.
				if (Math.Abs(distanceX) < Math.Abs(distanceZ)) {
					if (otherSystem.z < thisSystem.z) {
						// Links are always set in pairs (this n with other s, and so on), so each
						// side holds at most one neighbour and every link can be walked both ways.
						if (thisSystem.n == -1 && otherSystem.s == -1) {
							thisSystem.n = otherSystemIndex;
							otherSystem.s = systemIndex;
							// After a link, both systems search again in other directions. This
							// fan-out is what spreads the network out from system 0.
							FindConnection(systemIndex, 1);
							FindConnection(systemIndex, 2);
							FindConnection(systemIndex, 3);
							FindConnection(otherSystemIndex, 0);
							FindConnection(otherSystemIndex, 1);
							FindConnection(otherSystemIndex, 3);
						}
					}
					else {
						if (thisSystem.s == -1 && otherSystem.n == -1) {
							thisSystem.s = otherSystemIndex;
							otherSystem.n = systemIndex;
							FindConnection(systemIndex, 0);
							FindConnection(systemIndex, 1);
							FindConnection(systemIndex, 3);
							FindConnection(otherSystemIndex, 1);
							FindConnection(otherSystemIndex, 2);
							FindConnection(otherSystemIndex, 3);
						}
					}
				}
				else {
					if (otherSystem.x > thisSystem.x) {
						if (thisSystem.e == -1 && otherSystem.w == -1) {
							thisSystem.e = otherSystemIndex;
							otherSystem.w = systemIndex;
							FindConnection(systemIndex, 0);
							FindConnection(systemIndex, 2);
							FindConnection(systemIndex, 3);
							FindConnection(otherSystemIndex, 0);
							FindConnection(otherSystemIndex, 1);
							FindConnection(otherSystemIndex, 2);
						}
					}
					else {
						if (thisSystem.w == -1 && otherSystem.e == -1) {
							thisSystem.w = otherSystemIndex;
							otherSystem.e = systemIndex;
							FindConnection(systemIndex, 0);
							FindConnection(systemIndex, 1);
							FindConnection(systemIndex, 2);
							FindConnection(otherSystemIndex, 0);
							FindConnection(otherSystemIndex, 2);
							FindConnection(otherSystemIndex, 3);
						}
					}
				}
			}
			ProgramState.recursion --;
		}
		
		
		// returns the index of the closest unconnected system in the specified direction
		private static int FindNearestUnconnectedSystemInDirection(int systemIndex, byte direction) {
			System system = systems[systemIndex];
			int otherX = system.x;
			int otherZ = system.z;
			
			int leastDistance = Int32.MaxValue;
			int foundIndex = -1;
			
			for (int i = 0; i < systemCount - 1; i ++) {
				// The system itself and its linked neighbours are never candidates. Distances are
				// squared, a tie keeps the lower index because of the strict <, and -1 means
				// nothing qualified.
				if (i != systemIndex && i != system.n && i != system.s && i != system.e && i != system.w) {
					if ((direction == 0 && systems[i].s == -1) || (direction == 2 && systems[i].n == -1) || (direction == 1 && systems[i].w == -1) || (direction == 3 && systems[i].e == -1)) {
						int distanceX = otherX - systems[i].x;
						int distanceZ = otherZ - systems[i].z;
						int distance = distanceX * distanceX + distanceZ * distanceZ;
						if (distance < leastDistance) {
							leastDistance = distance;
							foundIndex = i;
						}
					}
				}
			}
			return foundIndex;
		}
		
		
		// adds a System and returns its index
		private static int AddSystem(int x, int z) {
			// The system is written at index systemCount. GenerateSystem runs before the
			// increment, so it sees systemCount == 0 only for the first system.
			systems[systemCount] = GenerateSystem(x, z);
			systemCount ++;
			return systemCount - 1;
		}
		
		
		// generates a System and returns it
		private static System GenerateSystem(int x, int z) {
			bool first = systemCount == 0;
			string name = first ? (GameState.doggos ? "Doggus" : "Cattus") : GenerateSystemName();
			byte type;
			if (first) {
				// For the first system the draw is always 9 to 15.
				type = (byte) random.Next(first ? 9 : 8, 16);
			}
			else {
				// Type weights: 5% type 3 (counted as wormholes), 10% type 1, 15% type 7, 10%
				// types 4-6, 20% types 17-51 and 40% types 8-15. wormholeCount counts only these
				// draws, not systems set to type 3 later for having no links.
				int typeRand = random.Next(100);
				if (typeRand < 5) {
					type = 3;
					wormholeCount ++;
				}
				else if (typeRand < 15) {
					type = 1;
				}
				else if (typeRand < 30) {
					type = 7;
				}
				else if (typeRand < 40) {
					type = (byte) random.Next(4, 7);
				}
				else if (typeRand < 60) {
					type = (byte) random.Next(17, 52);
				}
				else {
					type = (byte) random.Next(first ? 9 : 8, 16);
				}
			}
			System result = new System(name, type, 0, x, z);
			// Entities are made before the system is stored, so systemCount still equals this
			// system's index while they are generated.
			GenerateEntities(result, first);
			return result;
		}
		
		
		// generates a System name
		private static string GenerateSystemName() {
			string result;
			do {
				result = GenerationConstant.SYSTEM_NAME_PREFIXES[random.Next(GenerationConstant.SYSTEM_NAME_PREFIXES.Length)];
				int suffixCount = random.Next(1, 4);
				for (int i = 0; i < suffixCount; i ++) {
					result += GenerationConstant.SYSTEM_NAME_SUFFIXES[random.Next(GenerationConstant.SYSTEM_NAME_SUFFIXES.Length)];
				}
			} while (result.Length > 12);
			// 97-122 are 'a' to 'z'. A run of three equal lowercase letters is cut to two, so
			// "ooo" becomes "oo". The length check runs before this, so the name can only get
			// shorter.
			for (int chrInt = 97; chrInt <= 122; chrInt ++) {
				result = result.Replace(new string((char) chrInt, 3), new string((char) chrInt, 2));
			}
			return result;
		}
		
		
		// generates entities and places them in the specified System 
		// (and also sets hasStation property)
		private static void GenerateEntities(System system, bool first) {
			bool hasCivilisation = false;
			int minorNumber = 0;
			int planetNumber = 0;
			int rockNumber = 0;
			int distance;
			// A pending extra entity was queued by an earlier system. It is read once here and
			// takes the slot after the regular ones, at index entityNumber.
			byte placingExtra = placeExtraNextTime;
			int entityNumber = GetEntityNumberForSystem(system.type);
			if (first && entityNumber < 6) {
				entityNumber = 6;
			}
			// One spare slot is added when an extra entity is pending.
			system.entities = new Entity[entityNumber + (placingExtra == 0 ? 0 : 1)];
			if (first) {
				planetNumber ++;
				system.entities[0] = new Entity(GameState.doggos ? "Doggus Prime" : "Cattus Prime", Entity.TYPE_PLANET, (byte) random.Next(4), 80, 0, 15);
				system.entities[0].ratingScience = 128;
				system.entities[0].ratingTourism = 50;
				system.entities[0].ratingProduction = 10;
				GenerateBarrenPlanetMap(system.entities[0], true, first, 5, system.entities[0].GetClearTile(), false);
				GeneratePlanetPetroopStation(system.entities[0], true);
				GenerateSkyMap(system.entities[0], 32);
				system.entities[1] = new Entity("Space Dock 1", Entity.TYPE_SPACE_STATION, 0, 200, 1);
				system.hasStation = true;
				GenerateStationMap(system, system.entities[1], 9);
			}
			for (int i = first ? 2 : 0; i < entityNumber; i ++) {
				byte type = GetEntityForSystem(system);
				if (first && type == Entity.TYPE_SHIP) {
					type = Entity.TYPE_PLANET;
				}
				string name;
				byte subType = 0;
				bool large = false;
				bool tropical = false;
				switch (type) {
					case Entity.TYPE_ROCKS:
					default: {
						name = ProgramState.language.GetText((systemCount % 3 == 0 ? "asteroids" : "rocks")) + " " + ((char) (rockNumber + 65));
						rockNumber ++;
						rockCount ++;
						distance = random.Next(50, 130);
						break;
					}
					case Entity.TYPE_MINOR_PLANET: {
						minorNumber ++;
						minorPlanetCount ++;
						name = system.name + " " + ProgramState.language.GetText("minor") + " " + minorNumber;
						distance = random.Next(40, 170);
						break;
					}
					case Entity.TYPE_PLANET: {
						planetNumber ++;
						rockyPlanetCount ++;
						tropical = rockyPlanetCount % 6 == 0;
						hasCivilisation = random.Next(10) == 0;
						if (hasCivilisation) {
							name = LanguageUtil.GeneratePlanetName();
						} else {
							name = system.name + " " + planetNumber;
						}
						distance = random.Next(50, 190);
						if (tropical) {
							switch (random.Next(4)) {
								case 0: subType = 5; break;
								case 1: subType = 6; break;
								case 2: subType = 7; break;
								case 3: subType = 8; break;
							}
						}
						else {
							switch (random.Next(4)) {
								case 0: subType = 0; break;
								case 1: subType = 1; break;
								case 2: subType = 2; break;
								case 3: subType = 3; break;
							}
							large = rockyPlanetCount % 5 == 0;
						}
						if (large) {
							switch (subType) {
								case 0: subType = 10; break;
								case 1: subType = 11; break;
								case 2: subType = 12; break;
								case 3: subType = 13; break;
							}
						}
						break;
					}
					case Entity.TYPE_GAS_GIANT: {
						planetNumber ++;
						gasPlanetCount ++;
						name = system.name + " " + planetNumber;
						distance = random.Next(50, 190);
						switch (random.Next(5)) {
							case 0: subType = 0; break;
							case 1: subType = 1; break;
							case 2: subType = 2; break;
							case 3: subType = 3; break;
							case 4: subType = 4; break;
						}
						break;
					}
					case Entity.TYPE_MATERIALS: {
						materialsCount ++;
						name = LanguageUtil.GenerateMaterialName();
						distance = random.Next(50, 210);
						break;
					}
					case Entity.TYPE_SHIP: {
						shipCount ++;
						name = ShipUtil.GenerateName();
						distance = random.Next(50, 210);
						break;
					}
					case Entity.TYPE_SPACE_STATION: {
						spaceStationCount ++;
						name = LanguageUtil.GenerateStationName(system);
						distance = random.Next(90, 230);
						system.hasStation = true;
						break;
					}
					case Entity.TYPE_COMET: {
						cometCount ++;
						name = LanguageUtil.GenerateCometName(system);
						distance = random.Next(160, 260);
						break;
					}
				}
				
				int angle = random.Next(36) * 10;
				bool angleUsable = false;
				while (! angleUsable) {
					angleUsable = true;
					foreach (Entity d in system.entities) {
						if (d != null && d.angle == angle) {
							angleUsable = false;
							angle = random.Next(36) * 10;
							break;
						}
					}
				}
				if (type == Entity.TYPE_ROCKS) {
					system.entities[i] = new Entity(name, type, subType, distance, angle, false, 0, 0, (byte) (1 + random.Next(3)));
				}
				else if (type == Entity.TYPE_PLANET) {
					// One planet in three gets 15 as its last argument and the rest get 0. The
					// surface generators branch on the clear tile being 0 or 15.
					system.entities[i] = new Entity(name, type, subType, distance, angle, (byte) (random.Next(3) == 0 ? 15 : 0));
				}
				else if (type == Entity.TYPE_SPACE_STATION) {
					// The last argument is 0 to 10, one value per layout in GenerateStationMap.
					system.entities[i] = new Entity(name, type, subType, distance, angle, false, 0, 0, (byte) random.Next(11));
				}
				else if (type == Entity.TYPE_MINOR_PLANET || type == Entity.TYPE_GAS_GIANT || type == Entity.TYPE_COMET) {
					system.entities[i] = new Entity(name, type, subType, distance, angle, 0);
				}
				else if (type == Entity.TYPE_SHIP) {
					// Ships are not stored in the system. Their slot in system.entities stays null
					// and the ship goes into GameState.ships instead, which is why later loops
					// skip null entities. No ship is created once the 1024 slots of
					// GameState.ships are full.
					if (GameState.shipCount < 1024) {
						byte faction = 9;
						switch (random.Next(6)) {
							case 0: faction = GameState.doggos ? (byte) 7 : (byte) 1; break;
							case 1: faction = 2; break;
							case 2: faction = 3; break;
							case 3: faction = 4; break;
							case 4: faction = 5; break;
							case 5: faction = 6; break;
						}
						// The position comes from the entity's angle and distance, with z halved;
						// the constant is pi/180. For example, angle 90 at distance 100 gives
						// (100, 0), and angle 0 gives (0, -50).
						GameState.ships[GameState.shipCount] = new Ship(ShipUtil.GenerateName(), GenerationConstant.SHIP_FACTIONS[random.Next(GenerationConstant.SHIP_FACTIONS.Length)], faction, 9, system.x, system.z, (int) (Math.Sin(angle * 0.017453292519943295) * distance), (int) (-Math.Cos(angle * 0.017453292519943295) * 0.5 * distance), 0, 0, true);
						if (first && GameState.ships[GameState.shipCount].faction == 5) {
							GameState.ships[GameState.shipCount].faction = 3;
						}
						GameState.shipCount ++;
					}
				}
				else {
					system.entities[i] = new Entity(name, type, subType, distance, angle);
				}
				switch (type) {
					case Entity.TYPE_ROCKS:
						GenerateRocksMap(system.entities[i], system.entities[i].varD);
					break;
					case Entity.TYPE_MINOR_PLANET:
						GenerateMoonMap(system.entities[i]);
						GenerateSkyMap(system.entities[i], 16);
					break;
					case Entity.TYPE_PLANET:
						if (tropical) {
							GenerateWaterWorldPlanetMap(system.entities[i], hasCivilisation, false, 5, system.entities[i].GetClearTile());
						}
						else {
							// large is passed as icePlanet, so every large rocky planet gets the
							// all-102 surface and geysers.
							GenerateBarrenPlanetMap(system.entities[i], hasCivilisation, false, 5, system.entities[i].GetClearTile(), large);
						}
						GeneratePlanetPetroopStation(system.entities[i], false);
						GenerateSkyMap(system.entities[i], 32);
					break;
					case Entity.TYPE_SPACE_STATION:
						GenerateStationMap(system, system.entities[i], system.entities[i].varD);
					break;
					case Entity.TYPE_GAS_GIANT:
						GenerateGasGiantMap(system.entities[i]);
						GenerateSkyMap(system.entities[i], 128);
					break;
					case Entity.TYPE_COMET:
						GenerateCometMap(system.entities[i]);
						GenerateSkyMap(system.entities[i], 4);
					break;
				}
				entityCount ++;
				if (entityCount % 100 == 0) {
					// Every 100th entity generated queues an extra entity for the next system. At
					// multiples of 200 the second test overwrites the first, so entity 300 queues
					// TYPE_ARGUS_ARRAY and entity 400 TYPE_NIFRED_NOTE.
					placeExtraNextTime = Entity.TYPE_ARGUS_ARRAY;
				}
				if (entityCount % 200 == 0) {
					placeExtraNextTime = Entity.TYPE_NIFRED_NOTE;
				}
			}
			switch (placingExtra) {
				case Entity.TYPE_ARGUS_ARRAY:
					// Argus Array
					system.entities[entityNumber] = new Entity(LanguageUtil.GenerateUnknownName(), Entity.TYPE_ARGUS_ARRAY, 0, random.Next(50, 190), random.Next(36) * 10, true, 2, (byte) random.Next(4), (byte) 100);
					placeExtraNextTime = 0;
					break;
				case Entity.TYPE_NIFRED_NOTE:
					// Nifred Note
					system.entities[entityNumber] = new Entity(LanguageUtil.GenerateUnknownName(), Entity.TYPE_NIFRED_NOTE, 0, random.Next(50, 190), random.Next(36) * 10, false, 20, 100, (byte) (random.Next(9975) + 25));
					placeExtraNextTime = 0;
					break;
			}
			PutRocksInBelts(ref system.entities);
			// Sorting has to run while angles are still in degrees. SortEntitiesByAngle only picks
			// values up to 360, so an angle already scaled by ten would never be chosen and its
			// entity would be lost from the result.
			system.entities = SortEntitiesByAngle(system.entities);
			// angle to tiles
			foreach (Entity e in system.entities) {
				if (e != null) {
					// From here on, angle holds ten times the degree value; for example, 350
					// becomes 3500.
					e.angle = (int) (e.angle * 10f);
				}
			}
		}
		
		
		// returns an estimated entity number (which is not a definitive) 
		// for the System (depending on the system's type)
		private static int GetEntityNumberForSystem(byte type) {
			// Upper bounds are exclusive. Types 1, 2 and 4-7 give 0-7, type 3 gives 0 or 1, types
			// 8-11 give 2-7, types 17-52 give 2-11, and types 12-16 and anything else give 4-11.
			// GenerateEntities raises the home system to at least 6.
			switch (type) {
				case 1:
				case 2:
					return random.Next(0, 8);
				case 3:
					return random.Next(0, 2);
				case 7:
					return random.Next(0, 8);
				case 4:
				case 5:
				case 6:
					return random.Next(0, 8);
				default:
					if (type > 16 && type < 53) {
						return random.Next(2, 12);
					}
					else if (type > 7 && type < 12) {
						return random.Next(2, 8);
					}
					else if (type > 11 && type < 17) {
						return random.Next(4, 12);
					}
					break;
			}
			return random.Next(4, 12);
		}
		
		
		// returns an estimated entity for the System (depending on the system's type)
		private static byte GetEntityForSystem(System system) {
			// Base odds: rock 20%, materials 10%, minor planet 20%, comet 10%, planet 15%, gas
			// giant 15%, ship 2%, and 8% a station, or a ship once the system already has one.
			int prodRand = random.Next(100);
			byte prod;
			if (prodRand < 20) {
				prod = 1; // rock
			}
			else if (prodRand < 30) {
				prod = 5; // materials
			}
			else if (prodRand < 50) {
				prod = 2; // minor planet
			}
			else if (prodRand < 60) {
				prod = 12; // comet
			}
			else if (prodRand < 75) {
				prod = 3; // planet
			}
			else if (prodRand < 90) {
				prod = 4; // gas giant
			}
			else if (prodRand < 92) {
				prod = 6; // ship
			}
			else {
				// hasStation is set as soon as a station is generated, so these rolls give a
				// system at most one station.
				if (system.hasStation) {
					prod = 6;
				}
				else {
					prod = 7; // space station
				}
			}
			// Rolls the system type does not allow are redrawn by recursion. Types 1-2 refuse
			// planets and gas giants. Type 3 keeps only ships and stations, about one draw in ten.
			// Type 7 refuses minor planets and planets. Types 4-6 keep only rocks and materials.
			switch (system.type) {
				case 1:
				case 2:
					if (prod != 3 && prod != 4) {
						return prod;
					}
					else {
						return GetEntityForSystem(system);
					}
				case 3:
					if (prod == 6 || prod == 7) {
						return prod;
					}
					else {
						return GetEntityForSystem(system);
					}
				case 7:
					if (prod != 2 && prod != 3) {
						return prod;
					}
					else {
						return GetEntityForSystem(system);
					}
				case 4:
				case 5:
				case 6:
					if (prod == 1 || prod == 5) {
						return prod;
					}
					else {
						return GetEntityForSystem(system);
					}
				default:
					return prod;
			}
		}
		
		
		/// <summary>
		/// The first rock field keeps its place. Every later one, in array order, takes the same
		/// distance and an angle 15 degrees past the previous one, such as 120, 135, 150. An angle
		/// is only wrapped once it exceeds 360.
		/// </summary>
		private static void PutRocksInBelts(ref Entity[] entities) {
			// put them in belts
			bool gotOne = false;
			int angle = 0;
			int distance = 0;
			for (int b = 0; b < entities.Length; b ++) {
				if (entities[b] != null && entities[b].type == Entity.TYPE_ROCKS) {
					if (gotOne) {
						angle += 15;
						if (angle > 360) {
							angle -= 360;
						}
						entities[b].distance = distance;
						entities[b].angle = angle;
					}
					else {
						angle = entities[b].angle;
						distance = entities[b].distance;
						gotOne = true;
					}
				}
			}
		}
		
		
		// Returns the in-game angles of the entities in ascending order.
		// Orders the angles by looping through all entities,
		// finding the smallest angle's index in each loop, remembering that
		// index, and repeating the process until all angles are sorted.
		// Assumes no duplicate but non-null angles.
		private static Entity[] SortEntitiesByAngle(Entity[] entities) {
			int index = 0;
			Entity[] result = new Entity[entities.Length];
			for (int i = 0; i < entities.Length; i ++) {
				int lowestIndex = -1;
				int lowestValue = 360;
				for (int j = 0; j < entities.Length; j ++) {
					Entity f = entities[j];
					// With <=, the later of two equal angles wins each pass. Null slots are never
					// chosen, so the result holds every entity first and the nulls at its tail.
					if (f != null && f.angle <= lowestValue) {
						lowestIndex = j;
						lowestValue = f.angle;
					}
				}
				if (lowestIndex > -1) {
					result[index] = entities[lowestIndex];
					// The chosen entry is nulled in the input array so it is not picked again.
					// This empties the caller's array as a side effect, so only the returned array
					// is usable.
					entities[lowestIndex] = null;
					index ++;
				}
			}
			return result;
		}
		public static void GenerateRocksMap(Entity entity, byte type) {
			switch (type) {
				case 0: {
					GenerateSquareRocks(entity);
					break;
				}
				case 1: {
					GenerateLargeRocks(entity);
					break;
				}
				case 2: {
					GenerateSmallRocks(entity);
					break;
				}
				default: {
					GenerateShardsRocks(entity);
					break;
				}
			}
		}
		private static void GenerateSquareRocks(Entity entity) {
			// determine mineral types
			int MINERAL_TYPES = 2;
			byte[] minerals = new byte[MINERAL_TYPES];
			for (int i = 0; i < MINERAL_TYPES; i ++) {
				minerals[i] = (byte) random.Next(1, 15);
			}
			// loop twice - one for each mineral type
			foreach (byte mineral in minerals) {
				// clusters
				for (byte b = 0; b < 10; b ++) {
					int centreX = random.Next(0, 64);
					int centreZ = random.Next(0, 32);
					for (int angle = 0; angle < 360; angle += 5) {
						// The ray's length limit is redrawn at every step, so a ray reaches at
						// most 8 tiles and often stops early; a draw of 0 or 1 ends it at once.
						for (int length = 1; length < random.Next(10); length ++) {
							int x = (int) (centreX + (Math.Cos(angle * 0.017453292519943295) * length));
							int y = (int) (centreZ + (Math.Sin(angle * 0.017453292519943295) * length));
							if (x >= 0 && x < 63 && y >= 0 && y < 31) {
								int randoDoo = random.Next(250);
								if (randoDoo == 0 && random.Next(10) == 0) {
									entity.SetGroundRaw((short) x, (short) y, 98);
									switch (random.Next(3)) {
										case 0:
											entity.SetAirRaw((short) x, (short) y, 103);
											break;
										case 1:
											entity.SetAirRaw((short) x, (short) y, 122);
											break;
										case 2:
											entity.SetAirRaw((short) x, (short) y, 94);
											break;
									}
									if (random.Next(10) == 0) {
										entity.SetGround((short) (x + 1), (short) y, 109);
										entity.SetAir((short) (x + 1), (short) y, GenerationConstant.RANDOM_YARD_CONTENTS[random.Next(GenerationConstant.RANDOM_YARD_CONTENTS.Length)]);
									}
								}
								else if (randoDoo < 30) {
									entity.SetGroundRaw((short) x, (short) y, 98);
									entity.SetAirRaw((short) x, (short) y, 102);
								}
								else if (randoDoo < 50) {
									entity.SetGroundRaw((short) x, (short) y, mineral);
									if (mineral == 1) {
										entity.hasLithrogen = true;
									}
								}
								else if (entity.GetGroundRaw((short) x, (short) y) != 109) {
									entity.SetGroundRaw((short) x, (short) y, 98);
								}
							}
						}
					}
				}
			}
			// maybe a sanctuary
			if (rockCount % 25 == 10) {
				GenerateSanctuary(entity);
			}
		}
		private static void GenerateLargeRocks(Entity entity) {
			// determine mineral types
			int MINERAL_TYPES = 2;
			byte[] minerals = new byte[MINERAL_TYPES];
			for (int i = 0; i < MINERAL_TYPES; i ++) {
				if (random.Next(10) == 0) {
					minerals[i] = 20;
				}
				else {
					minerals[i] = (byte) random.Next(1, 15);
				}
			}
			// dirt
			for (int a = 0; a < 1 + random.Next(3); a ++) {
				int dirtX = random.Next(16, 48);
				int dirtZ = random.Next(8, 24);
				GenerateRandomFilledCircle(entity, dirtX, dirtZ, 98);
			}
			// north
			for (int a = 0; a < 1 + random.Next(4); a ++) {
				int blankX = 32 + random.Next(0, 32);
				int blankZ = random.Next(0, 16);
				GenerateRandomFilledCircle(entity, blankX, blankZ, 0);
			}
			// east
			for (int a = 0; a < 1 + random.Next(4); a ++) {
				int blankX = random.Next(0, 32);
				int blankZ = 16 + random.Next(0, 16);
				GenerateRandomFilledCircle(entity, blankX, blankZ, 0);
			}
			// west
			for (int a = 0; a < random.Next(3); a ++) {
				int blankX = random.Next(0, 32);
				int blankZ = random.Next(0, 16);
				GenerateRandomFilledCircle(entity, blankX, blankZ, 0);
			}
			// south
			for (int a = 0; a < random.Next(3); a ++) {
				int blankX = 32 + random.Next(0, 32);
				int blankZ = 16 + random.Next(0, 16);
				GenerateRandomFilledCircle(entity, blankX, blankZ, 0);
			}
			// clusters
			for (int a = 0; a < random.Next(16); a ++) {
				int centreX = random.Next(0, 64);
				int centreZ = random.Next(0, 32);
				int radiusVary = random.Next(3, 12);
				for (int angle = 0; angle < 360; angle += 5) {
					for (int length = 1; length < radiusVary; length ++) {
						int x2 = (int) (centreX + (Math.Cos(angle * 0.017453292519943295) * length));
						int y2 = (int) (centreZ + 0.5 * Math.Sin(angle * 0.017453292519943295) * length);
						if (x2 > 0 && y2 > 0 && x2 < 63 && y2 < 31) {
							// Clusters only fill air over ground 98 or 99, so the blank circles
							// cut earlier stay empty.
							if (entity.GetGroundRaw((short) x2, (short) y2) == 98 || entity.GetGroundRaw((short) x2, (short) y2) == 99) {
								entity.SetAir((short) x2, (short) y2, 102);
							}
						}
					}
					int x3 = (int) (centreX + (Math.Cos(angle * 0.017453292519943295) * radiusVary));
					int y3 = (int) (centreZ + (Math.Sin(angle * 0.017453292519943295) * radiusVary/2));
					if (x3 > 0 && y3 > 0 && x3 < 63 && y3 < 31) {
						if (entity.GetGroundRaw((short) x3, (short) y3) == 98 || entity.GetGroundRaw((short) x3, (short) y3) == 99) {
							entity.SetAirRaw((short) x3, (short) y3, 93);
						}
					}
				}
			}
			// minerals
			int tendrils = 5;
			// The outer loop repeats the whole mineral pass, giving 2 passes x 2 minerals x 5
			// tendrils = 20 tendrils.
			for (int m = 0; m < MINERAL_TYPES; m ++) {
				foreach (byte mineral in minerals) {
					int maxLength = 5;
					for (byte b = 0; b < tendrils; b ++) {
						int x = random.Next(0, 64);
						int y = random.Next(0, 32);
						int density = 5;
						byte direction = (byte) random.Next(4);
						// density starts at 5 and only reaches 0 on the fifth and last step, so
						// each tendril here is a straight five-tile line that wraps at the map
						// edge.
						for (byte c = 0; c < maxLength; c ++) {
							switch (direction) {
								case 0: y --; if (y < 0) { y += 32; } break;
								case 1: x ++; if (x > 63) { x -= 64; } break;
								case 2: y ++; if (y > 31) { y -= 32; } break;
								case 3: x --; if (x < 0) { x += 64; } break;
							}
							if (entity.GetGroundRaw((short) x, (short) y) == 98) {
								entity.SetGroundRaw((short) x, (short) y, mineral);
								if (mineral == 1) {
									entity.hasLithrogen = true;
								}
							}
							density --;
							if (density <= 0) {
								direction = (byte) random.Next(4);
							}
						}
					}
				}
			}
			// random ship relics
			for (int a = 0; a < random.Next(4); a ++) {
				int x = random.Next(0, 64);
				int z = random.Next(0, 32);
				if (entity.GetGroundRaw((short) x, (short) z) == 98 || entity.GetGroundRaw((short) x, (short) z) == 99) {
					switch (random.Next(3)) {
						case 0: entity.SetAirRaw((short) x, (short) z, 103); break;
						case 1: entity.SetAirRaw((short) x, (short) z, 122); break;
						case 2: entity.SetAirRaw((short) x, (short) z, 94); break;
					}
					if (random.Next(10) == 0) {
						entity.SetGround((short) (x + 1), (short) z, 109);
						entity.SetAir((short) (x + 1), (short) z, GenerationConstant.RANDOM_YARD_CONTENTS[random.Next(GenerationConstant.RANDOM_YARD_CONTENTS.Length)]);
					}
				}
			}
			// maybe a sanctuary
			if (rockCount % 25 == 10) {
				GenerateSanctuary(entity);
			}
		}
		private static void GenerateSmallRocks(Entity entity) {
			// determine mineral types
			int MINERAL_TYPES = 2;
			byte[] minerals = new byte[MINERAL_TYPES];
			for (int i = 0; i < MINERAL_TYPES; i ++) {
				if (random.Next(10) == 0) {
					minerals[i] = 20;
				}
				else {
					minerals[i] = (byte) random.Next(1, 15);
				}
			}
			// dirt
			for (int a = 0; a < 4 + random.Next(28); a ++) {
				int dirtX = random.Next(0, 64);
				int dirtZ = random.Next(0, 32);
				GenerateRandomFilledCircle(entity, dirtX, dirtZ, 98, 12);
			}
			for (int a = 0; a < 4 + random.Next(28); a ++) {
				int blankX = random.Next(0, 64);
				int blankZ = random.Next(0, 32);
				GenerateRandomFilledCircle(entity, blankX, blankZ, 0, 12);
			}
			// clusters
			for (int a = 0; a < random.Next(16); a ++) {
				int centreX = random.Next(0, 64);
				int centreZ = random.Next(0, 32);
				int radiusVary = random.Next(3, 12);
				for (int angle = 0; angle < 360; angle += 5) {
					for (int length = 1; length < radiusVary; length ++) {
						int x2 = (int) (centreX + (Math.Cos(angle * 0.017453292519943295) * length));
						int y2 = (int) (centreZ + 0.5 * Math.Sin(angle * 0.017453292519943295) * length);
						if (x2 > 0 && y2 > 0 && x2 < 63 && y2 < 31) {
							if (entity.GetGroundRaw((short) x2, (short) y2) == 98 || entity.GetGroundRaw((short) x2, (short) y2) == 99) {
								entity.SetAir((short) x2, (short) y2, 102);
							}
						}
					}
					int x3 = (int) (centreX + (Math.Cos(angle * 0.017453292519943295) * radiusVary));
					int y3 = (int) (centreZ + (Math.Sin(angle * 0.017453292519943295) * radiusVary/2));
					if (x3 > 0 && y3 > 0 && x3 < 63 && y3 < 31) {
						if (entity.GetGroundRaw((short) x3, (short) y3) == 98 || entity.GetGroundRaw((short) x3, (short) y3) == 99) {
							entity.SetAirRaw((short) x3, (short) y3, 93);
						}
					}
				}
			}
			// minerals
			int tendrils = 5;
			for (int m = 0; m < MINERAL_TYPES; m ++) {
				foreach (byte mineral in minerals) {
					int maxLength = 5;
					for (byte b = 0; b < tendrils; b ++) {
						int x = random.Next(0, 64);
						int y = random.Next(0, 32);
						int density = 5;
						byte direction = (byte) random.Next(4);
						for (byte c = 0; c < maxLength; c ++) {
							switch (direction) {
								case 0: y --; if (y < 0) { y += 32; } break;
								case 1: x ++; if (x > 63) { x -= 64; } break;
								case 2: y ++; if (y > 31) { y -= 32; } break;
								case 3: x --; if (x < 0) { x += 64; } break;
							}
							if (entity.GetGroundRaw((short) x, (short) y) == 98) {
								entity.SetGroundRaw((short) x, (short) y, mineral);
								if (mineral == 1) {
									entity.hasLithrogen = true;
								}
							}
							density --;
							if (density <= 0) {
								direction = (byte) random.Next(4);
							}
						}
					}
				}
			}
			// random ship relics
			for (int a = 0; a < random.Next(4); a ++) {
				int x = random.Next(0, 64);
				int z = random.Next(0, 32);
				if (entity.GetGroundRaw((short) x, (short) z) == 98 || entity.GetGroundRaw((short) x, (short) z) == 99) {
					switch (random.Next(3)) {
						case 0: entity.SetAirRaw((short) x, (short) z, 103); break;
						case 1: entity.SetAirRaw((short) x, (short) z, 122); break;
						case 2: entity.SetAirRaw((short) x, (short) z, 94); break;
					}
					if (random.Next(10) == 0) {
						entity.SetGround((short) (x + 1), (short) z, 109);
						entity.SetAir((short) (x + 1), (short) z, GenerationConstant.RANDOM_YARD_CONTENTS[random.Next(GenerationConstant.RANDOM_YARD_CONTENTS.Length)]);
					}
				}
			}
			// maybe a sanctuary
			if (rockCount % 25 == 10) {
				GenerateSanctuary(entity);
			}
		}
		private static void GenerateShardsRocks(Entity entity) {
			// determine mineral types
			int MINERAL_TYPES = 2;
			byte[] minerals = new byte[MINERAL_TYPES];
			for (int i = 0; i < MINERAL_TYPES; i ++) {
				if (random.Next(10) == 0) {
					minerals[i] = 20;
				}
				else {
					minerals[i] = (byte) random.Next(1, 15);
				}
			}
			// dirt
			for (int a = 0; a < 12 + random.Next(28); a ++) {
				int dirtX = random.Next(0, 64);
				int dirtZ = random.Next(0, 32);
				GenerateRandomShard(entity, dirtX, dirtZ, 98, 12);
			}
			for (int a = 0; a < 12 + random.Next(28); a ++) {
				int blankX = random.Next(0, 64);
				int blankZ = random.Next(0, 32);
				GenerateRandomShard(entity, blankX, blankZ, 0, 12);
			}
			// minerals
			int tendrils = 5;
			for (int m = 0; m < MINERAL_TYPES; m ++) {
				foreach (byte mineral in minerals) {
					int maxLength = 5;
					for (byte b = 0; b < tendrils; b ++) {
						int x = random.Next(0, 64);
						int y = random.Next(0, 32);
						int density = 5;
						byte direction = (byte) random.Next(4);
						for (byte c = 0; c < maxLength; c ++) {
							switch (direction) {
								case 0: y --; if (y < 0) { y += 32; } break;
								case 1: x ++; if (x > 63) { x -= 64; } break;
								case 2: y ++; if (y > 31) { y -= 32; } break;
								case 3: x --; if (x < 0) { x += 64; } break;
							}
							if (entity.GetGroundRaw((short) x, (short) y) == 98) {
								entity.SetGroundRaw((short) x, (short) y, mineral);
								if (mineral == 1) {
									entity.hasLithrogen = true;
								}
							}
							density --;
							if (density <= 0) {
								direction = (byte) random.Next(4);
							}
						}
					}
				}
			}
			// maybe a sanctuary
			if (rockCount % 25 == 10) {
				GenerateSanctuary(entity);
			}
		}
		/// <summary>
		/// The radius is the smallest room to any edge, with the north and south room doubled
		/// because the ellipse is half as tall as it is wide. For x 10, z 3 this gives min(10, 6,
		/// 54, 58) = 6 and radius 5. A centre on an edge draws nothing.
		/// </summary>
		private static void GenerateRandomFilledCircle(Entity entity, int x, int z, byte tile) {
			int westDistance = x;
			int northDistance = z;
			int eastDistance = 64 - x;
			int southDistance = 32 - z;
			int max = 64;
			if (westDistance < max) { max = westDistance; }
			if (northDistance * 2 < max) { max = northDistance * 2; }
			if (eastDistance < max) { max = eastDistance; }
			if (southDistance * 2 < max) { max = southDistance * 2; }
			if (max < 1) {
				return;
			}
			GenerateFilledCircle(entity, (int) (max - 1), x, z, tile);
		}
		private static void GenerateRandomFilledCircle(Entity entity, int x, int z, byte tile, int maxRadius) {
			int westDistance = x;
			int northDistance = z;
			int eastDistance = 64 - x;
			int southDistance = 32 - z;
			int max = 64;
			if (westDistance < max) { max = westDistance; }
			if (northDistance * 2 < max) { max = northDistance * 2; }
			if (eastDistance < max) { max = eastDistance; }
			if (southDistance * 2 < max) { max = southDistance * 2; }
			if (max > maxRadius) { max = maxRadius; }
			if (max < 1) {
				return;
			}
			GenerateFilledCircle(entity, (int) (max - 1), x, z, tile);
		}
		/// <summary>
		/// A cell counts when dx² + 4dz² &lt; radius², so z only spans radius / 2; radius 5 covers
		/// dz from -2 to 2.
		/// </summary>
		private static void GenerateFilledCircle(Entity entity, int radius, int x, int z, byte tile) {
			int halfRadius = radius / 2;
			for (int i = (int) (x - radius); i <= x + radius; i ++) {
				for (int j = (int) (z - halfRadius); j <= z + halfRadius; j ++) {
					int dx = i - x;
					int dz = j - z;
					double distance = Math.Sqrt(dx * dx + dz * dz * 2 * 2);
					if (distance < radius) {
						entity.SetGroundRaw((short) i, (short) j, tile);
					}
				}
			}
		}
		private static void GenerateRandomShard(Entity entity, int x, int z, byte tile, int maxRadius) {
			int westDistance = x;
			int northDistance = z;
			int eastDistance = 64 - x;
			int southDistance = 32 - z;
			int max = 64;
			if (westDistance < max) { max = westDistance; }
			if (northDistance * 2 < max) { max = northDistance * 2; }
			if (eastDistance < max) { max = eastDistance; }
			if (southDistance * 2 < max) { max = southDistance * 2; }
			if (max > maxRadius) { max = maxRadius; }
			if (max < 1) {
				return;
			}
			GenerateShard(entity, (int) (max - 1), x, z, tile);
		}
		/// <summary>
		/// With dz weighted by 8, any radius below 8 gives a one-row line, and radius 11 spans one
		/// row on either side.
		/// </summary>
		private static void GenerateShard(Entity entity, int radius, int x, int z, byte tile) {
			int halfRadius = radius / 8;
			for (int i = (int) (x - radius); i <= x + radius; i ++) {
				for (int j = (int) (z - halfRadius); j <= z + halfRadius; j ++) {
					int dx = i - x;
					int dz = j - z;
					double distance = Math.Sqrt(dx * dx + dz * dz * 8 * 8);
					if (distance < radius) {
						entity.SetGroundRaw((short) i, (short) j, tile);
					}
				}
			}
		}
		private static void GenerateSanctuary(Entity entity) {
			// This uses the same systemCount % 3 test as GenerateEntities, so the word matches the
			// field's earlier name.
			entity.name = ProgramState.language.GetText(systemCount % 3 == 0 ? "asteroids" : "rocks") + " X";
			// Five clearings at fixed centres: ground 98 with air cleared within 3 tiles, ground 0
			// at 4-5 tiles, and tile 130 at each centre.
			for (int i = 0; i < 5; i ++) {
				int centreX;
				int centreZ;
				switch (i) {
					case 0: centreX = 32; centreZ = 8; break;
					case 1: centreX = 16; centreZ = 16; break;
					case 2: centreX = 48; centreZ = 16; break;
					case 3: centreX = 24; centreZ = 24; break;
					case 4: centreX = 40; centreZ = 24; break;
					default: centreX = 32; centreZ = 8; break;
				}
				for (int angle = 0; angle < 360; angle += 5) {
					for (int length = 1; length < 6; length ++) {
						int x = (int) (centreX + (Math.Cos(angle * 0.017453292519943295) * length));
						int y = (int) (centreZ + (Math.Sin(angle * 0.017453292519943295) * length));
						if (x >= 0 && x < 63 && y >= 0 && y < 31) {
							if (length <= 3) {
								entity.SetGroundRaw((short) x, (short) y, 98);
								entity.SetAirRaw((short) x, (short) y, 0);
							}
							else {
								entity.SetGroundRaw((short) x, (short) y, 0);
								entity.SetAirRaw((short) x, (short) y, 0);
							}
						}
					}
				}
				entity.SetGroundRaw((short) centreX, (short) centreZ, 130);
				entity.SetAirRaw((short) centreX, (short) centreZ, 0);
			}
		}
		private static void GenerateMoonMap(Entity entity) {
			// surface
			int centreX = 32;
			int centreZ = 16;
			// spacing is distance / 20. At distance 100, rows 0-3 and 29 onward become tile 102,
			// and rows 4 and 28 do so one time in four. Minor planets sit at 40-169, so spacing
			// runs from 2 to 8.
			int spacing = entity.distance / 20;
			for (int angle = 0; angle < 360; angle ++) {
				for (int distance = 1; distance < 32; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dz = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					byte tile = 98;
					if (centreZ + dz < spacing || centreZ + dz > 32 - spacing) {
						if (centreZ + dz == spacing - 1 || centreZ + dz == 33 - spacing) {
							tile = (byte) (random.Next(4) == 0 ? 102 : 98);
						}
						else {
							tile = 102;
						}
					}
					entity.SetGroundRaw((short) (centreX + dx), (short) (centreZ + dz), tile);
					entity.SetGroundRaw((short) (centreX + entity.GetEditableWidth() - dx), (short) (centreZ + dz), tile);
					entity.SetAirRaw((short) (centreX + dx), (short) (centreZ + dz), 0);
					entity.SetAirRaw((short) (centreX + entity.GetEditableWidth() - dx), (short) (centreZ + dz), 0);
				}
			}
			// minerals
			int MINERAL_TYPES = 3;
			byte[] minerals = new byte[MINERAL_TYPES];
			for (int i = 0; i < MINERAL_TYPES; i ++) {
				minerals[i] = (byte) random.Next(1, 15);
			}
			int tendrils = 5;
			foreach (byte mineral in minerals) {
				int maxLength = 20;
				if (mineral == 1) {
					// The step counter is a byte; 20 x 8 = 160 stays under its 255 limit.
					maxLength *= 8;
				}
				for (byte b = 0; b < tendrils; b ++) {
					int x = random.Next(0, 128);
					int y = random.Next(0, 32);
					// Mineral 1 holds its first direction for 8 steps and then turns at random
					// every step over 160 steps. Other minerals turn at random from the first step
					// on, over 20 steps.
					int density = mineral == 1 ? 8 : 1;
					byte direction = (byte) random.Next(4);
					for (byte c = 0; c < maxLength; c ++) {
						switch (direction) {
							case 0: y --; if (y < 0) { y += 32; } break;
							case 1: x ++; if (x > 127) { x -= 128; } break;
							case 2: y ++; if (y > 31) { y -= 32; } break;
							case 3: x --; if (x < 0) { x += 128; } break;
						}
						if (entity.GetGroundRaw((short) x, (short) y) == 98) {
							entity.SetGroundRaw((short) x, (short) y, mineral);
							if (mineral == 1) {
								entity.hasLithrogen = true;
							}
						}
						density --;
						if (density <= 0) {
							direction = (byte) random.Next(4);
						}
					}
				}
			}
			// dirt
			for (int a = 0; a < random.Next(64); a ++) {
				int blankX = random.Next(0, 128);
				int blankZ = random.Next(0, 32);
				int dirtRadiusVary = random.Next(3, 12);
				for (int angle = 0; angle < 360; angle += 5) {
					int x3 = (int) (blankX + (Math.Cos(angle * 0.017453292519943295) * dirtRadiusVary));
					int y3 = (int) (blankZ + (Math.Sin(angle * 0.017453292519943295) * dirtRadiusVary/2));
					if (x3 > 0 && y3 > 0 && x3 < 127 && y3 < 31) {
						if (entity.GetGroundRaw((short) x3, (short) y3) == 98 || entity.GetGroundRaw((short) x3, (short) y3) == 99) {
							entity.SetAirRaw((short) x3, (short) y3, 93);
						}
					}
				}
			}
		}
		public static void GenerateBarrenPlanetMap(Entity entity, bool hasCivilisation, bool first, int mineralTypeCount, byte clearTile, bool icePlanet) {
			int centreX = 64;
			int centreY = 32;
			int spacing = entity.distance / 20;
			// For an ice planet the whole surface is tile 102, and the band test below is skipped.
			if (icePlanet) {
				spacing = centreY;
			}
			entity.hasCivilisation = hasCivilisation;
			// surface
			for (int angle = 0; angle < 360; angle ++) {
				for (int distance = 1; distance < 64; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dy = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					byte tile = (byte) (icePlanet ? 102 : 99);
					if (! icePlanet) {
						if (centreY + dy < spacing || centreY + dy > 64 - spacing) {
							if (centreY + dy == spacing - 1 || centreY + dy == 65 - spacing) {
								tile = (byte) (random.Next(4) == 0 ? 102 : 99);
							}
							else {
								tile = 102;
							}
						}
					}
					entity.SetGroundRaw((short) (centreX + dx), (short) (centreY + dy), tile);
					entity.SetGroundRaw((short) (centreX + entity.GetEditableWidth() - dx), (short) (centreY + dy), tile);
					entity.SetAirRaw((short) (centreX + dx), (short) (centreY + dy), clearTile);
					entity.SetAirRaw((short) (centreX + entity.GetEditableWidth() - dx), (short) (centreY + dy), clearTile);
				}
			}
			if (icePlanet) {
				for (int i = 0; i < 5 + random.Next(27); i ++) {
					AddGeyser(entity, random.Next(0, 256), random.Next(0, 64));
				}
			}
			// minerals
			byte[] minerals = new byte[mineralTypeCount];
			for (int i = 0; i < mineralTypeCount; i ++) {
				if (first) {
					// The home planet only gets minerals 100 and 101. Elsewhere a draw may be
					// replaced by 101 or 100 only when the clear tile is 15, and the second check
					// wins when both hit.
					minerals[i] = (byte) (random.Next(2) == 0 ? 101 : 100);
				}
				else {
					minerals[i] = (byte) random.Next(1, 15);
					if (random.Next(10) == 0 && clearTile == 15) {
						minerals[i] = 101;
					}
					if (random.Next(10) == 0 && clearTile == 15) {
						minerals[i] = 100;
					}
				}
			}
			// five
			int tendrils = 5;
			foreach (byte mineral in minerals) {
				int maxLength = 30;
				switch (mineral) {
					case 1:
					case 101:
					case 100: {
						// The step counter c below is a byte, so maxLength must stay at or below
						// 255 or the walk never ends. Here 30 x 8 = 240 still fits.
						maxLength *= 8;
						break;
					}
				}
				for (byte b = 0; b < tendrils; b ++) {
					int x = random.Next(0, 256);
					int y = random.Next(0, 64);
					int density = mineral == 1 ? 8 : 1;
					byte direction = (byte) random.Next(4);
					for (byte c = 0; c < maxLength; c ++) {
						switch (direction) {
							case 0: y --; if (y < 0) { y += 64; } break;
							case 1: x ++; if (x > 255) { x -= 256; } break;
							case 2: y ++; if (y > 63) { y -= 64; } break;
							case 3: x --; if (x < 0) { x += 256; } break;
						}
						// Only ground 99 turns into ore, so tendrils pass over 102 bands and
						// earlier ore without changing them.
						if (entity.GetGroundRaw((short) x, (short) y) == 99) {
							entity.SetGroundRaw((short) x, (short) y, mineral);
							if (mineral == 1) {
								entity.hasLithrogen = true;
							}
						}
						density --;
						if (density <= 0) {
							direction = (byte) random.Next(4);
						}
					}
				}
			}
			// cities
			bool giantHouse = false;
			bool cow = false;
			if (hasCivilisation) {
				int cityCount = 0;
				// The home planet gets exactly 30 cities. Elsewhere the bound is redrawn on each
				// test, giving 5 to 34.
				while (cityCount < (first ? 30 : 5 + random.Next(30))) {
					int x = random.Next(0, 256);
					int y = random.Next(0, 64);
					byte direction = (byte) random.Next(4);
					int farmDensity = 1;
					for (int i = 0; i < 50; i ++) {
						switch (direction) {
							case 0: y --; if (y < 0) { y += 64; } break;
							case 1: x ++; if (x > 255) { x -= 256; } break;
							case 2: y ++; if (y > 63) { y -= 64; } break;
							case 3: x --; if (x < 0) { x += 256; } break;
						}
						if (entity.GetGroundRaw((short) x, (short) y) != 0) {
							if (random.Next(8) == 0) {
								entity.SetGroundRaw((short) x, (short) y, 99);
								entity.SetAirRaw((short) x, (short) y, 103);
								giantHouse = true;
							}
							else if (random.Next(25) == 0) {
								entity.SetGroundRaw((short) x, (short) y, 109);
								entity.SetAirRaw((short) x, (short) y, GenerationConstant.RANDOM_YARD_CONTENTS[random.Next(GenerationConstant.RANDOM_YARD_CONTENTS.Length)]);
							}
							else {
								entity.SetGroundRaw((short) x, (short) y, 192);
								entity.SetAirRaw((short) x, (short) y, random.Next(2) == 0 ? (byte) 97 : clearTile);
								cow = true;
							}
						}
						// farmDensity alternates between 1 and 0, so the walk picks a new
						// direction every second step over its 50 steps.
						if (farmDensity <= 0) {
							direction = (byte) random.Next(4);
							farmDensity = 1;
						}
						else {
							farmDensity --;
						}
					}
					cityCount ++;
				}
			}
			// A planet keeps hasCivilisation only if the city walk placed both a 192 ground tile
			// and a 103 air tile; otherwise the flag is cleared here. So the value passed in is
			// not always the one the entity ends with, and the homeworld and scroll searches read
			// this final flag.
			if (! cow || ! giantHouse) {
				entity.hasCivilisation = false;
			}
			// dirt
			if (clearTile == 0) {
				for (int a = 0; a < random.Next(32); a ++) {
					int blankX = random.Next(0, 256);
					int blankZ = random.Next(0, 64);
					int dirtRadiusVary = random.Next(3, 12);
					for (int angle = 0; angle < 360; angle += 5) {
						int x3 = (int) (blankX + (Math.Cos(angle * 0.017453292519943295) * dirtRadiusVary));
						int y3 = (int) (blankZ + (Math.Sin(angle * 0.017453292519943295) * dirtRadiusVary/2));
						if (x3 > 0 && y3 > 0 && x3 < 255 && y3 < 63) {
							if (entity.GetGroundRaw((short) x3, (short) y3) == 98 || entity.GetGroundRaw((short) x3, (short) y3) == 99) {
								entity.SetAirRaw((short) x3, (short) y3, 93);
							}
						}
					}
				}
			}
			if (clearTile == 15) {
				for (int a = 0; a < random.Next(64); a ++) {
					int blankX = random.Next(0, 256);
					int blankZ = random.Next(0, 64);
					if (blankX > 0 && blankZ > 0 && blankX < 255 && blankZ < 63) {
						if (entity.GetGroundRaw((short) blankX, (short) blankZ) == 98 || entity.GetGroundRaw((short) blankX, (short) blankZ) == 99) {
							entity.SetAirRaw((short) blankX, (short) blankZ, (byte) (random.Next(2) == 0 ? 116 : 120));
						}
					}
				}
			}
			// This places at most two volcanoes, and only on ground 98 or 99 away from the map
			// edge.
			for (int a = 0; a < random.Next(3); a ++) {
				int volcanoX = random.Next(0, 256);
				int volcanoZ = random.Next(0, 64);
				if (volcanoX > 0 && volcanoZ > 0 && volcanoX < 255 && volcanoZ < 63) {
					if (entity.GetGroundRaw((short) volcanoX, (short) volcanoZ) == 98 || entity.GetGroundRaw((short) volcanoX, (short) volcanoZ) == 99) {
						AddVolcano(entity, volcanoX, volcanoZ);
					}
				}
			}
		}
		/// <summary>
		/// AddCity repeats the city walk of GenerateBarrenPlanetMap on an existing map. It takes
		/// the clear air value from the entity and never touches hasCivilisation.
		/// </summary>
		private static void AddCity(Entity entity) {
			int x = random.Next(0, 256);
			int z = random.Next(0, 64);
			byte direction = (byte) random.Next(4);
			int farmDensity = 1;
			for (int i = 0; i < 50; i ++) {
				switch (direction) {
					case 0: z --; if (z < 0) { z += 64; } break;
					case 1: x ++; if (x > 255) { x -= 256; } break;
					case 2: z ++; if (z > 63) { z -= 64; } break;
					case 3: x --; if (x < 0) { x += 256; } break;
				}
				if (entity.GetGroundRaw((short) x, (short) z) != 0) {
					if (random.Next(8) == 0) {
						entity.SetGroundRaw((short) x, (short) z, 99);
						entity.SetAirRaw((short) x, (short) z, 103);
					}
					else if (random.Next(25) == 0) {
						entity.SetGroundRaw((short) x, (short) z, 109);
						entity.SetAirRaw((short) x, (short) z, GenerationConstant.RANDOM_YARD_CONTENTS[random.Next(GenerationConstant.RANDOM_YARD_CONTENTS.Length)]);
					}
					else {
						entity.SetGroundRaw((short) x, (short) z, 192);
						entity.SetAirRaw((short) x, (short) z, random.Next(2) == 0 ? (byte) 97 : entity.GetClearTile());
					}
				}
				if (farmDensity <= 0) {
					direction = (byte) random.Next(4);
					farmDensity = 1;
				}
				else {
					farmDensity --;
				}
			}
		}
		/// <summary>
		/// This draws up to nine random arcs from (x, z) that paint ground 99. It then adds a small
		/// ring of ground 1 with air 93 on its outer edge and finally ground 234 at the centre.
		/// </summary>
		private static void AddGeyser(Entity entity, int x, int z) {
			// fractal
			for (int i = 0; i < random.Next(10); i ++) {
				int length = 5 + random.Next(95);
				int arcX = x;
				int arcZ = z;
				byte direction = (byte) random.Next(8);
				byte maxDirection = (byte) direction;
				for (int j = 0; j < length; j ++) {
					// Odd directions move along one axis, paint, then move along the other, giving
					// a diagonal step. Half the time the next step returns to the first direction.
					// The arc ends when it leaves the map or meets ground 0.
					switch (direction) {
						case 0: 
							arcZ --;
						break;
						case 1: 
							arcX ++;
							if (arcX >= 0 && arcX <= entity.GetWidth() && arcZ >= 0 && arcZ <= entity.GetEditableDepth() && entity.GetGround(arcX, arcZ) != 0) {
								entity.SetGround(arcX, arcZ, 99);
								arcZ --;
							}
						break;
						case 2: 
							arcX ++;
						break;
						case 3: 
							arcX ++;
							if (arcX >= 0 && arcX <= entity.GetWidth() && arcZ >= 0 && arcZ <= entity.GetEditableDepth() && entity.GetGround(arcX, arcZ) != 0) {
								entity.SetGround(arcX, arcZ, 99);
								arcZ ++;
							}
						break;
						case 4: 
							arcZ ++;
						break;
						case 5: 
							arcZ ++;
							if (arcX >= 0 && arcX <= entity.GetWidth() && arcZ >= 0 && arcZ <= entity.GetEditableDepth() && entity.GetGround(arcX, arcZ) != 0) {
								entity.SetGround(arcX, arcZ, 99);
								arcX --;
							}
						break;
						case 6: 
							arcX --;
						break;
						default: 
							arcX --;
							if (arcX >= 0 && arcX <= entity.GetWidth() && arcZ >= 0 && arcZ <= entity.GetEditableDepth() && entity.GetGround(arcX, arcZ) != 0) {
								entity.SetGround(arcX, arcZ, 99);
								arcZ --;
							}
						break;
					}
					if (random.Next(2) == 0) {
						direction = maxDirection;
					}
					else {
						direction = (byte) random.Next(8);
					}
					if (arcX < 0 || arcX > entity.GetWidth() || arcZ < 0 || arcZ > entity.GetEditableDepth() || entity.GetGround(arcX, arcZ) == 0) {
						break;
					}
					entity.SetGround(arcX, arcZ, 99);
				}
			}
			// geyseriser
			int cowardiceRadius = 6;
			// geyseriserRadius is 2 to 4 and distance stays below it, so the ring covers distances
			// 1 to 3 at most. The centre is skipped so it can take the entrance tile.
			int geyseriserRadius = 2 + random.Next(3);
			for (int angle = 0; angle < 360; angle ++) {
				for (int distance = 1; distance < geyseriserRadius; distance ++) {
					int adjustedDistance = distance;
					if (adjustedDistance > cowardiceRadius) {
						adjustedDistance -= radiusVariance[angle];
					}
					int dx = x + (int) (Math.Cos(angle * 0.017453292519943295) * adjustedDistance);
					int dz = z + (int) (Math.Sin(angle * 0.017453292519943295) * adjustedDistance);
					if (entity.GetGround(dx, dz) != 0) {
						if (dx != x || dz != z) {
							entity.SetGround(dx, dz, 1);
							if (adjustedDistance == geyseriserRadius - 1) {
								entity.SetAir(dx, dz, 93);
							}
						}
					}
				}
			}
			// mine entrance
			if (entity.GetGround(x, z) != 0) {
				entity.SetGround(x, z, 234);
			}
		}
		private static void AddVolcano(Entity entity, int x, int z) {
			int cowardiceRadius = 6;
			// A radius of 1 draws nothing. A radius of 6 covers distances 1 to 5, with air 93 on
			// the outermost one.
			int geyseriserRadius = 1 + random.Next(6);
			for (int angle = 0; angle < 360; angle ++) {
				for (int distance = 1; distance < geyseriserRadius; distance ++) {
					int adjustedDistance = distance;
					if (adjustedDistance > cowardiceRadius) {
						adjustedDistance -= radiusVariance[angle];
					}
					int dx = x + (int) (Math.Cos(angle * 0.017453292519943295) * adjustedDistance);
					int dz = z + (int) (Math.Sin(angle * 0.017453292519943295) * adjustedDistance);
					if (entity.GetGround(dx, dz) != 0) {
						entity.SetGround(dx, dz, 20);
						if (adjustedDistance == geyseriserRadius - 1) {
							entity.SetAir(dx, dz, 93);
						}
					}
				}
			}
		}
		public static void GenerateWaterWorldPlanetMap(Entity entity, bool hasCivilisation, bool first, int mineralTypeCount, byte clearTile) {
			int centreX = 64;
			int centreY = 32;
			int spacing = entity.distance / 20;
			// Water worlds are always flagged as having lithrogen. Their ocean is ground 1, the
			// same value mineral 1 writes on other maps.
			entity.hasLithrogen = true;
			entity.hasCivilisation = hasCivilisation;
			// surface
			byte water = 1;
			for (int angle = 0; angle < 360; angle ++) {
				for (int distance = 1; distance < 64; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dy = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					byte tile = water;
					if (centreY + dy < spacing || centreY + dy > 64 - spacing) {
						if (centreY + dy == spacing - 1 || centreY + dy == 65 - spacing) {
							tile = (byte) (random.Next(4) == 0 ? 102 : water);
						}
						else {
							tile = 102;
						}
					}
					entity.SetGroundRaw((short) (centreX + dx), (short) (centreY + dy), tile);
					entity.SetGroundRaw((short) (centreX + entity.GetEditableWidth() - dx), (short) (centreY + dy), tile);
					entity.SetAirRaw((short) (centreX + dx), (short) (centreY + dy), clearTile);
					entity.SetAirRaw((short) (centreX + entity.GetEditableWidth() - dx), (short) (centreY + dy), clearTile);
				}
			}
			// islands
			for (int i = 0; i < 5 + random.Next(35); i ++) {
				int islandRadius = 2 + random.Next(8);
				int islandX = random.Next(0, 256);
				int islandZ = random.Next(0, 64);
				for (int j = 0; j < random.Next(30); j ++) {
					// x and z use separate random angles, so the hop direction is not a point on
					// one circle.
					islandX += (int) (Math.Sin(random.Next(360) * 0.017453292519943295) * islandRadius);
					islandZ += (int) (-Math.Cos(random.Next(360) * 0.017453292519943295) * islandRadius * 0.5);
					for (int angle = 0; angle < 360; angle ++) {
						for (int distance = 1; distance < islandRadius; distance ++) {
							int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
							int dy = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
							byte tile = entity.GetGround(islandX + dx, islandZ + dy);
							if (tile != 0) {
								if (distance >= islandRadius - 2) {
									if (tile == 1) {
										entity.SetGround(islandX + dx, islandZ + dy, 99);
									}
								}
								else if (distance >= islandRadius - 4) {
									if (clearTile == 15 && (tile == 1 || tile == 99)) {
										entity.SetGround(islandX + dx, islandZ + dy, 100);
									}
								}
								else if (clearTile == 15) {
									switch (tile) {
										case 1:
										case 99:
										case 100:
											entity.SetGround(islandX + dx, islandZ + dy, (byte) (random.Next(3) == 0 ? 99 : 101));
											break;
									}
								}
							}
						}
					}
				}
			}
			// minerals
			byte[] minerals = new byte[mineralTypeCount];
			for (int i = 0; i < mineralTypeCount; i ++) {
				if (first) {
					minerals[i] = (byte) (random.Next(2) == 0 ? 101 : 100);
				}
				else {
					minerals[i] = (byte) random.Next(1, 15);
					if (random.Next(10) == 0 && clearTile == 15) {
						minerals[i] = 101;
					}
					if (random.Next(10) == 0 && clearTile == 15) {
						minerals[i] = 100;
					}
				}
			}
			// twenty five
			int tendrils = 25;
			foreach (byte mineral in minerals) {
				int maxLength = 30;
				switch (mineral) {
					case 1:
					case 101:
					case 100: {
						maxLength *= 8;
						break;
					}
				}
				for (byte b = 0; b < tendrils; b ++) {
					int x = random.Next(0, 256);
					int y = random.Next(0, 64);
					int density = mineral == 1 ? 8 : 1;
					byte direction = (byte) random.Next(4);
					for (byte c = 0; c < maxLength; c ++) {
						switch (direction) {
							case 0: y --; if (y < 0) { y += 64; } break;
							case 1: x ++; if (x > 255) { x -= 256; } break;
							case 2: y ++; if (y > 63) { y -= 64; } break;
							case 3: x --; if (x < 0) { x += 256; } break;
						}
						if (entity.GetGroundRaw((short) x, (short) y) == 99 || entity.GetGroundRaw((short) x, (short) y) == 100 || entity.GetGroundRaw((short) x, (short) y) == 101) {
							entity.SetGroundRaw((short) x, (short) y, mineral);
						}
						density --;
						if (density <= 0) {
							direction = (byte) random.Next(4);
						}
					}
				}
			}
			// abodes
			if (hasCivilisation) {
				int cityCount = 0;
				while (cityCount < (first ? 30 : 5 + random.Next(30))) {
					int x = random.Next(0, 256);
					int y = random.Next(0, 64);
					byte direction = (byte) random.Next(4);
					for (int i = 0; i < 50; i ++) {
						switch (direction) {
							case 0: y --; if (y < 0) { y += 64; } break;
							case 1: x ++; if (x > 255) { x -= 256; } break;
							case 2: y ++; if (y > 63) { y -= 64; } break;
							case 3: x --; if (x < 0) { x += 256; } break;
						}
						// Abodes skip water and ground 0 and turn every step. Unlike barren
						// planets, hasCivilisation is never cleared here.
						if (entity.GetGroundRaw((short) x, (short) y) != 0 && entity.GetGroundRaw((short) x, (short) y) != 1) {
							if (random.Next(8) == 0) {
								entity.SetGroundRaw((short) x, (short) y, 99);
								entity.SetAirRaw((short) x, (short) y, 103);
							}
							else {
								entity.SetGroundRaw((short) x, (short) y, 192);
								entity.SetAirRaw((short) x, (short) y, clearTile);
							}
						}
						direction = (byte) random.Next(4);
					}
					cityCount ++;
				}
			}
			if (clearTile == 15) {
				for (int a = 0; a < random.Next(64); a ++) {
					int blankX = random.Next(0, 256);
					int blankZ = random.Next(0, 64);
					if (blankX > 0 && blankZ > 0 && blankX < 255 && blankZ < 63) {
						if (entity.GetGroundRaw((short) blankX, (short) blankZ) == 98 || entity.GetGroundRaw((short) blankX, (short) blankZ) == 99) {
							entity.SetAirRaw((short) blankX, (short) blankZ, (byte) (random.Next(2) == 0 ? 116 : 120));
						}
					}
				}
			}
		}
		// generates stars in the sky
		public static void GenerateSkyMap(Entity entity, int seeds) {
			// Each seed walks 32 steps: x+1 half the time, x-1 two fifths of the time, and z+1 or
			// z-1 one twentieth each. So each streak drifts east by about 3 tiles, and both axes
			// wrap.
			int width = entity.GetWidth();
			int depth = entity.GetEditableDepth();
			// raise seeds
			for (int a = 0; a < seeds; a ++) {
				int x = random.Next(0, width);
				int z = random.Next(0, depth);
				for (int b = 0; b < 32; b ++) {
					// walk
					int number = random.Next(0, 20);
					if (number < 10) {
						x ++;
					}
					if (number == 10) {
						z ++;
					}
					if (number == 11) {
						z --;
					}
					if (number > 11) {
						x --;
					}
					if (x > width - 1) {
						x -= width;
					}
					if (x < 0) {
						x += width;
					}
					if (z > depth - 1) {
						z -= depth;
					}
					if (z < 0) {
						z += depth;
					}
					// grow
					entity.SetSkyRaw((short) x, (short) z, 197);
				}
			}
		}
		
		public static void GeneratePlanetPetroopStation(Entity entity, bool first) {
			// The single | evaluates both sides, so random.Next(10) is drawn even when first is
			// true. Changing it to || would shift the random sequence for the home planet.
			if (random.Next(10) == 0 | first) {
				switch (random.Next(4)) {
					// Each back copy sits at 256 minus the front x, so 124 pairs with 132 and 4
					// with 252. Only the front copy gets air tiles.
					case 0: GeneratePetroopStation(entity, 124, 4); GeneratePetroopStationBack(entity, 132, 4); break;
					case 1: GeneratePetroopStation(entity, 4, 4); GeneratePetroopStationBack(entity, 252, 4); break;
					case 2: GeneratePetroopStation(entity, 124, 60); GeneratePetroopStationBack(entity, 132, 60); break;
					case 3: GeneratePetroopStation(entity, 4, 60); GeneratePetroopStationBack(entity, 252, 60); break;
				}
				// For the home planet this can overwrite one of its preset ratings; for example,
				// tourism 50 becomes 128.
				switch (random.Next(3)) {
					case 0: entity.ratingScience = 128; break;
					case 1: entity.ratingTourism = 128; break;
					case 2: entity.ratingProduction = 128; break;
				}
			}
		}
		private static void GeneratePetroopStation(Entity entity, short x, short z) {
			for (int i = (int) (x - 2); i <= x + 2; i ++) {
				for (int j = (int) (z - 2); j <= z + 2; j ++) {
					entity.SetGroundRaw((short) i, (short) j, 134);
				}
			}
			entity.SetGroundRaw((short) (x - 2), (short) (z - 2), 0);
			entity.SetGroundRaw((short) (x + 2), (short) (z - 2), 0);
			entity.SetGroundRaw((short) (x - 2), (short) (z + 2), 0);
			entity.SetGroundRaw((short) (x + 2), (short) (z + 2), 0);
			entity.SetAirRaw((short) (x - 1), (short) (z - 1), 121);
			entity.SetAirRaw((short) (x - 1), (short) z, 95);
			entity.SetAirRaw((short) x, (short) z, 95);
			entity.SetAirRaw((short) (x + 1), (short) z, 95);
			entity.SetAirRaw((short) (x + 1), (short) (z + 1), 126);
			entity.SetAirRaw((short) (x - 1), (short) (z + 1), 126);
		}
		private static void GeneratePetroopStationBack(Entity entity, short x, short z) {
			for (int i = (int) (x - 2); i <= x + 2; i ++) {
				for (int j = (int) (z - 2); j <= z + 2; j ++) {
					entity.SetGroundRaw((short) i, (short) j, 134);
				}
			}
			entity.SetGroundRaw((short) (x - 2), (short) (z - 2), 0);
			entity.SetGroundRaw((short) (x + 2), (short) (z - 2), 0);
			entity.SetGroundRaw((short) (x - 2), (short) (z + 2), 0);
			entity.SetGroundRaw((short) (x + 2), (short) (z + 2), 0);
		}
		private static void GenerateGasGiantMap(Entity entity) {
			int MINERAL_TYPES = 3;
			byte[] minerals = new byte[MINERAL_TYPES];
			for (int i = 0; i < MINERAL_TYPES; i ++) {
				if (random.Next(4) == 0) {
					minerals[i] = (byte) random.Next(1, 15);
				}
				else {
					switch (random.Next(4)) {
						case 0: minerals[i] = 11; break;
						case 1: minerals[i] = 15; break;
						case 2: minerals[i] = 16; break;
						case 3: minerals[i] = 17; break;
					}
				}
			}
			
			// The walk spirals inward: distance falls from 63 to 2 (62 steps) while the angle
			// grows by 20 degrees each step. About half the steps drop 16 random tendrils of 10
			// tiles.
			int tendrils = 16;
			int length = 10;
			float distance = 63f;
			int walkAngle = 0;
			byte mineral = minerals[random.Next(minerals.Length)];
			int changeCounter = 0;
			for (; distance > 1f; distance --) {
				int tendrilX = (int) (64 + (Math.Cos(walkAngle * 0.017453292519943295) * distance));
				int tendrilZ = (int) (32 + (Math.Sin(walkAngle * 0.017453292519943295) * distance * 0.5));
				if (random.Next(2) == 0) {
					for (byte j = 0; j < tendrils; j ++) {
						int x = tendrilX;
						int y = tendrilZ;
						byte direction = (byte) random.Next(4);
						for (byte b = 0; b < length; b ++) {
							switch (direction) {
								case 0: y --; if (y < 0) { y += 64; } break;
								case 1: x ++; if (x > 127) { x -= 128; } break;
								case 2: y ++; if (y > 63) { y -= 64; } break;
								case 3: x --; if (x < 0) { x += 128; } break;
							}
							int randoDoo = random.Next(160);
							if (randoDoo < 20) {
								entity.SetGroundRaw((short) x, (short) y, 98);
								entity.SetAirRaw((short) x, (short) y, 102);
							}
							else if (randoDoo < 60) {
								entity.SetGroundRaw((short) x, (short) y, mineral);
								if (mineral == 1) {
									entity.hasLithrogen = true;
								}
							}
							else {
								entity.SetGroundRaw((short) x, (short) y, 98);
							}
							direction = (byte) random.Next(4);
						}
					}
				}
				// The counter only passes 50 on the 52nd of 62 steps, so the mineral switches at
				// most once per map.
				if (changeCounter > 50) {
					mineral = minerals[random.Next(minerals.Length)];
					changeCounter = 0;
				}
				changeCounter ++;
				walkAngle += 20;
			}
			// crystals
			for (int x = 0; x < 64; x ++) {
				for (int z = 0; z < 64; z ++) {
					if (random.Next(100) == 0) {
						byte tile = entity.GetGroundRaw((short) x, (short) z);
						byte air = entity.GetAirRaw((short) x, (short) z);
						// Crystals go into the sky layer, about one cell in a hundred, only over
						// ground 98 or 99 with air 0, 15 or 239.
						if ((tile == 98 || tile == 99) && (air == 0 || air == 15 || air == 239)) {
							entity.SetSky((short) x, (short) z, 194);
						}
					}
				}
			}
		}
		public static void GenerateStationMap(System system, Entity entity, byte type) {
			int centreX = 16;
			int centreZ = 8;
			switch (type) {
				case 0: GenerateStation2001(entity, centreX, centreZ); break;
				case 1: GenerateStationDeathStar(entity, centreX, centreZ); break;
				case 2: GenerateStationDs9(entity, centreX, centreZ); break;
				case 3: GenerateStationArgusArray(entity, centreX, centreZ); break;
				case 4: GenerateStationEarthSpacedock(entity, centreX); break;
				case 5: GenerateStationIss(entity, centreZ); break;
				case 6: GenerateStationBorgHub(entity, centreX, centreZ); break;
				case 7: GenerateStationSquareBoi(entity, centreX, centreZ); break;
				case 8: GenerateStationHexagon(entity, centreX, centreZ); break;
				case 9: GenerateStationRing(entity, centreX, centreZ); break;
				case 10: GenerateStationPendant(entity, centreX, centreZ); break;
				default: GenerateStation2001(entity, centreX, centreZ); break;
			}
			// Pirate ports lose about one tile in ten across the 32 x 16 map. Tiles of value 104,
			// which every layout places, are never removed.
			if (EntityUtil.IsPiratePort(system, entity)) {
				for (int x = 0; x < 32; x ++) {
					for (int z = 0; z < 16; z ++) {
						if (random.Next(10) == 0 && entity.GetGroundRaw((short) x, (short) z) != 104) {
							entity.SetGroundRaw((short) x, (short) z, 0);
						}
					}
				}
			}
		}
		private static void GenerateStation2001(Entity entity, int centreX, int centreZ) {
			for (int angle = 0; angle < 360; angle ++) {
				for (int distance = 10; distance < 14; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dz = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					entity.SetGroundRaw((short) (centreX + dx), (short) (centreZ + dz), 134);
				}
			}
			for (int i = 1; i < 31; i ++) {
				entity.SetGroundRaw((short) i, (short) centreZ, 134);
			}
			for (int i = 1; i < 15; i ++) {
				entity.SetGroundRaw((short) centreX, (short) i, 134);
			}
			for (int angle = 0; angle < 360; angle ++) {
				int dx = (int) (Math.Sin(angle * 0.017453292519943295) * 12);
				int dz = (int) (-Math.Cos(angle * 0.017453292519943295) * 12 * 0.5);
				entity.SetGroundRaw((short) (centreX + dx), (short) (centreZ + dz), (byte) (dx % 3 == 0 && dz % 3 == 0 ? 139 : 134));
			}
			entity.SetGroundRaw(1, (short) centreZ, 104);
			entity.SetGroundRaw((short) (entity.GetWidth() - 1), (short) centreZ, 104);
			entity.SetGroundRaw((short) centreX, 1, 104);
			entity.SetGroundRaw((short) centreX, 15, 104);
		}
		private static void GenerateStationDeathStar(Entity entity, int centreX, int centreZ) {
			for (int angle = 0; angle < 360; angle += 2) {
				for (int distance = 1; distance < 16; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dz = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					entity.SetGroundRaw((short) (centreX + dx), (short) (centreZ + dz), 134);
				}
			}
			for (int angle = 0; angle < 360; angle += 2) {
				for (int distance = 1; distance < 16; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dz = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					if (dz % 4 == 0 && dz % 2 == 0 && dx % 3 == 0 && distance < 15) {
						entity.SetGroundRaw((short) (centreX + dx), (short) (centreZ + dz), 139);
					}
				}
			}
			for (int i = 0; i < 32; i ++) {
				entity.SetGroundRaw((short) i, (short) centreZ, 130);
			}
			int dishRadius = 5;
			int dishHalfRadius = dishRadius / 2;
			for (int angle = 0; angle < 360; angle += 5) {
				for (int distance = 1; distance < dishRadius; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dz = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					entity.SetGroundRaw((short) (centreX + dishRadius + dx), (short) (centreZ - dishHalfRadius + dz), 130);
				}
			}
			entity.SetGroundRaw((short) (centreX + dishRadius), (short) (centreZ - dishHalfRadius), 134);
			// The 130 row spans the whole map. Its outer tiles are then cleared, three at the west
			// end and two at the east, leaving 104 at x 3 and x 29.
			entity.SetGroundRaw(0, (short) centreZ, 0);
			entity.SetGroundRaw(1, (short) centreZ, 0);
			entity.SetGroundRaw(2, (short) centreZ, 0);
			entity.SetGroundRaw(3, (short) centreZ, 104);
			entity.SetGroundRaw(31, (short) centreZ, 0);
			entity.SetGroundRaw(30, (short) centreZ, 0);
			entity.SetGroundRaw(29, (short) centreZ, 104);
		}
		private static void GenerateStationDs9(Entity entity, int centreX, int centreZ) {
			int m = 2;
			// mirror is 14, so ring points are kept only in rows 3 to 13.
			int mirror = 16 - m;
			int radius = 15;
			for (int i = 1; i < 32; i ++) {
				entity.SetGroundRaw((short) i, (short) centreZ, 134);
			}
			for (int angle = 0; angle < 360; angle += 5) {
				int dx = centreX + (int) (Math.Sin(angle * 0.017453292519943295) * radius);
				int dz = centreZ + (int) (-Math.Cos(angle * 0.017453292519943295) * radius * 0.5);
				if (dz > m && dz < mirror) {
					entity.SetGroundRaw((short) dx, (short) dz, 130);
				}
			}
			for (int angle = 0; angle < 360; angle += 5) {
				int dx = centreX + (int) (Math.Sin(angle * 0.017453292519943295) * radius * 0.5);
				int dz = centreZ + (int) (-Math.Cos(angle * 0.017453292519943295) * radius * 0.5);
				if (dz > m && dz < mirror) {
					entity.SetGroundRaw((short) dx, (short) dz, 130);
				}
			}
			entity.SetGroundRaw((short) (m * 4), (short) m, 104);
			entity.SetGroundRaw((short) (m * 4 - 1), (short) (m + 1), 126);
			entity.SetGroundRaw((short) (entity.GetWidth() - (m * 4)), (short) m, 104);
			entity.SetGroundRaw((short) (entity.GetWidth() + 1 - (m * 4)), (short) (m + 1), 126);
			entity.SetGroundRaw((short) (m * 4), (short) mirror, 104);
			entity.SetGroundRaw((short) (entity.GetWidth() - (m * 4)), (short) mirror, 104);
		}
		private static void GenerateStationArgusArray(Entity entity, int centreX, int centreZ) {
			for (int i = 0; i < 32; i ++) {
				entity.SetGroundRaw((short) i, (short) centreZ, 134);
			}
			for (int i = 0; i < 32; i ++) {
				entity.SetGroundRaw((short) i, (short) (centreZ - 4), (byte) (i % 4 == 2 ? 110 : 0));
				entity.SetGroundRaw((short) i, (short) (centreZ - 3), (byte) (i % 4 != 0 ? 110 : 0));
				entity.SetGroundRaw((short) i, (short) (centreZ - 2), (byte) (i % 4 != 0 ? 110 : 0));
				entity.SetGroundRaw((short) i, (short) (centreZ - 1), (byte) (i % 4 == 2 ? 110 : 0));
			}
			for (int i = 3; i < 31; i ++) {
				entity.SetGroundRaw((short) i, (short) centreZ, (byte) (i % 4 == 0 ? 110 : 134));
				entity.SetGroundRaw((short) i, (short) (centreZ + 1), (byte) (i % 4 != 2 ? 110 : 0));
				entity.SetGroundRaw((short) i, (short) (centreZ + 2), (byte) (i % 4 != 2 ? 110 : 0));
				entity.SetGroundRaw((short) i, (short) (centreZ + 3), (byte) (i % 4 == 0 ? 110 : 0));
			}
			entity.SetGroundRaw(0, (short) centreZ, 104);
			entity.SetGroundRaw(31, (short) centreZ, 104);
		}
		private static void GenerateStationEarthSpacedock(Entity entity, int centreX) {
			for (int i = 0; i < 16; i ++) {
				int radius;
				switch (i) {
					case 0: radius = 0; break;
					case 1: radius = 0; break;
					case 2: radius = 8; break;
					case 3: radius = 10; break;
					case 4: radius = 12; break;
					case 7: radius = 3; break;
					case 8: radius = 4; break;
					case 9: radius = 5; break;
					case 15: radius = 1; break;
					default: radius = 2; break;
				}
				for (int j = (int) (centreX - radius); j <= centreX + radius; j ++) {
					entity.SetGroundRaw((short) j, (short) i, (byte) ((i == 3 && j % 2 == 0) || (i == 8 && j % 2 == 0) ? 139 : 134));
				}
				entity.SetGroundRaw((short) (centreX - 10), 3, 104);
				entity.SetGroundRaw((short) centreX, 3, 126);
				entity.SetGroundRaw((short) (centreX + 10), 3, 104);
			}
		}
		private static void GenerateStationIss(Entity entity, int centreZ) {
			for (int i = 2; i < 31; i ++) {
				int radius;
				switch (i) {
					case 2: radius = 2; break;
					case 4: radius = 1; break;
					case 5: radius = 1; break;
					case 7: radius = 2; break;
					case 8: radius = 2; break;
					case 9: radius = 2; break;
					case 10: radius = 2; break;
					case 11: radius = 2; break;
					case 13: radius = 6; break;
					case 15: radius = 2; break;
					case 17: radius = 1; break;
					case 20: radius = 2; break;
					case 22: radius = 6; break;
					case 24: radius = 1; break;
					case 25: radius = 1; break;
					case 26: radius = 1; break;
					case 27: radius = 1; break;
					case 28: radius = 1; break;
					case 30: radius = 2; break;
					default: radius = 0; break;
				}
				for (int j = (int) (centreZ - radius); j <= centreZ + radius; j ++) {
					if (j == centreZ) {
						entity.SetGroundRaw((short) i, (short) j, (byte) (i % 2 == 0 ? 139 : 134));
					}
					else {
						entity.SetGroundRaw((short) i, (short) j, (byte) ((i == 13 || i == 22) ? 110 : 134));
					}
				}
				entity.SetGroundRaw(2, (short) centreZ, 104);
				entity.SetGroundRaw(30, (short) centreZ, 104);
			}
		}
		private static void GenerateStationBorgHub(Entity entity, int centreX, int centreZ) {
			for (int i = 2; i < 30; i ++) {
				entity.SetGroundRaw((short) i, (short) centreZ, 134);
			}
			for (int i = 2; i < 14; i ++) {
				entity.SetGroundRaw((short) centreX, (short) i, 134);
			}
			for (int j = 6; j < 26; j ++) {
				entity.SetGroundRaw((short) j, (short) (j / 2), 134);
				entity.SetGroundRaw((short) j, (short) (16 - (j / 2)), 134);
			}
			for (int b = 0; b < 10; b ++) {
				// Hub centres stay at least 2 tiles from the side edges and use rows 2-13, so each
				// six-tile cross stays inside the 16 rows.
				int hubX = random.Next(2, entity.GetWidth() - 2);
				int hubZ = random.Next(2, 14);
				entity.SetGroundRaw((short) hubX, (short) (hubZ - 1), 130);
				entity.SetGroundRaw((short) (hubX - 1), (short) hubZ, 130);
				entity.SetGroundRaw((short) (hubX - 1), (short) (hubZ + 1), 130);
				entity.SetGroundRaw((short) (hubX + 1), (short) hubZ, 130);
				entity.SetGroundRaw((short) (hubX + 1), (short) (hubZ + 1), 130);
				entity.SetGroundRaw((short) hubX, (short) (hubZ + 2), 130);
			}
			entity.SetGroundRaw((short) centreX, (short) centreZ, 104);
		}
		private static void GenerateStationSquareBoi(Entity entity, int centreX, int centreZ) {
			for (int i = 0; i < 15; i ++) {
				for (int j = 0; j < 7; j ++) {
					entity.SetGroundRaw((short) (8 + i), (short) (4 + j), 134);
				}
			}
			for (int i = 0; i < 15; i ++) {
				for (int j = 0; j < 7; j ++) {
					if (i > 0 && i < 14 && j > 0 && j < 6) {
						entity.SetGroundRaw((short) i, (short) j, 134);
						entity.SetGroundRaw((short) (16 + i), (short) j, 134);
						entity.SetGroundRaw((short) i, (short) (8 + j), 134);
						entity.SetGroundRaw((short) (16 + i), (short) (8 + j), 134);
					}
					else {
						entity.SetGroundRaw((short) i, (short) j, 130);
						entity.SetGroundRaw((short) (16 + i), (short) j, 130);
						entity.SetGroundRaw((short) i, (short) (8 + j), 130);
						entity.SetGroundRaw((short) (16 + i), (short) (8 + j), 130);
					}
				}
			}
			entity.SetGroundRaw(7, 3, 139);
			entity.SetGroundRaw(23, 3, 139);
			entity.SetGroundRaw(7, 11, 139);
			entity.SetGroundRaw(23, 11, 139);
			entity.SetGroundRaw((short) (centreX - 5), (short) (centreZ - 1), 139);
			entity.SetGroundRaw((short) (centreX + 3), (short) (centreZ - 1), 139);
			entity.SetGroundRaw((short) (centreX - 1), (short) (centreZ - 4), 139);
			entity.SetGroundRaw((short) (centreX - 1), (short) (centreZ + 2), 139);
			entity.SetGroundRaw((short) (centreX - 8), (short) (centreZ - 1), 104);
			entity.SetGroundRaw((short) (centreX + 6), (short) (centreZ - 1), 104);
		}
		private static void GenerateStationHexagon(Entity entity, int centreX, int centreZ) {
			for (int i = 0; i < 32; i ++) {
				for (int j = 0; j < 16; j ++) {
					if (j == centreZ) {
						entity.SetGroundRaw((short) i, (short) j, 130);
					}
					else {
						entity.SetGroundRaw((short) i, (short) j, 134);
					}
				}
			}
			for (int k = 0; k < 8; k ++) {
				for (int j = 0; j < 16; j ++) {
					if (j <= k) {
						entity.SetGroundRaw((short) (8 - k - 1), (short) j, 0);
						entity.SetGroundRaw((short) (32 + k - 8), (short) j, 0);
						entity.SetGroundRaw((short) (8 - k - 1), (short) (16 - j), 0);
						entity.SetGroundRaw((short) (32 + k - 8), (short) (16 - j), 0);
					}
					if (j == k) {
						entity.SetGroundRaw((short) (8 + k), (short) j, 130);
						entity.SetGroundRaw((short) (32 - k - 8 - 1), (short) j, 130);
						entity.SetGroundRaw((short) (8 + k), (short) (16 - j), 130);
						entity.SetGroundRaw((short) (32 - k - 8 - 1), (short) (16 - j), 130);
					}
				}
			}
			entity.SetGroundRaw((short) centreX, (short) (centreZ + 3), 104);
			entity.SetGroundRaw((short) (centreX - 1), (short) (centreZ + 3), 126);
		}
		private static void GenerateStationRing(Entity entity, int centreX, int centreZ) {
			entity.SetGroundRaw(7, 1, 134);
			entity.SetGroundRaw(7, 2, 134);
			entity.SetGroundRaw(7, 3, 134);
			entity.SetGroundRaw(6, 1, 134);
			entity.SetGroundRaw(6, 2, 134);
			entity.SetGroundRaw(6, 3, 134);
			entity.SetGroundRaw(5, 2, 134);
			entity.SetGroundRaw(5, 3, 134);
			entity.SetGroundRaw(4, 3, 134);
			entity.SetGroundRaw(25, 1, 134);
			entity.SetGroundRaw(25, 2, 134);
			entity.SetGroundRaw(25, 3, 134);
			entity.SetGroundRaw(26, 1, 134);
			entity.SetGroundRaw(26, 2, 134);
			entity.SetGroundRaw(26, 3, 134);
			entity.SetGroundRaw(27, 2, 134);
			entity.SetGroundRaw(27, 3, 134);
			entity.SetGroundRaw(28, 3, 134);
			entity.SetGroundRaw(7, 15, 134);
			entity.SetGroundRaw(7, 14, 134);
			entity.SetGroundRaw(7, 13, 134);
			entity.SetGroundRaw(6, 15, 134);
			entity.SetGroundRaw(6, 14, 134);
			entity.SetGroundRaw(6, 13, 134);
			entity.SetGroundRaw(5, 14, 134);
			entity.SetGroundRaw(5, 13, 134);
			entity.SetGroundRaw(4, 13, 134);
			entity.SetGroundRaw(25, 15, 134);
			entity.SetGroundRaw(25, 14, 134);
			entity.SetGroundRaw(25, 13, 134);
			entity.SetGroundRaw(26, 15, 134);
			entity.SetGroundRaw(26, 14, 134);
			entity.SetGroundRaw(26, 13, 134);
			entity.SetGroundRaw(27, 14, 134);
			entity.SetGroundRaw(27, 13, 134);
			entity.SetGroundRaw(28, 13, 134);
			for (int i = 8; i <= 24; i ++) {
				entity.SetGroundRaw((short) i, 1, 134);
				entity.SetGroundRaw((short) i, 3, 134);
				entity.SetGroundRaw((short) i, 15, 134);
				entity.SetGroundRaw((short) i, 13, 134);
				if (i > 9 && i < 23 && i % 2 == 0) {
					entity.SetGroundRaw((short) i, 2, 139);
					entity.SetGroundRaw((short) i, 14, 139);
				}
				else {
					entity.SetGroundRaw((short) i, 2, 134);
					entity.SetGroundRaw((short) i, 14, 134);
				}
			}
			for (int j = 4; j <= 12; j ++) {
				if (j != centreZ) {
					entity.SetGroundRaw(1, (short) j, 134);
					entity.SetGroundRaw(2, (short) j, 134);
					entity.SetGroundRaw(3, (short) j, 134);
					entity.SetGroundRaw(31, (short) j, 134);
					entity.SetGroundRaw(30, (short) j, 134);
					entity.SetGroundRaw(29, (short) j, 134);
				}
				entity.SetGroundRaw(4, (short) j, 134);
				entity.SetGroundRaw(6, (short) j, 134);
				entity.SetGroundRaw(28, (short) j, 134);
				entity.SetGroundRaw(26, (short) j, 134);
				if (j > 4 && j < 11) {
					entity.SetGroundRaw(5, (short) j, 139);
					entity.SetGroundRaw(27, (short) j, 139);
				}
				else {
					entity.SetGroundRaw(5, (short) j, 134);
					entity.SetGroundRaw(27, (short) j, 134);
				}
			}
			entity.SetGroundRaw((short) (centreX - 1), (short) 0, 134);
			entity.SetGroundRaw((short) centreX, (short) 0, 104);
			entity.SetGroundRaw((short) (centreX + 1), (short) 0, 134);
		}
		private static void GenerateStationPendant(Entity entity, int centreX, int centreZ) {
			for (int i = 0; i < 32; i ++) {
				for (int j = 0; j < 16; j ++) {
					entity.SetGroundRaw((short) i, (short) j, 134);
				}
			}
			for (int k = 0; k < 8; k ++) {
				for (int j = 0; j < 16; j ++) {
					if (j <= k) {
						entity.SetGroundRaw((short) (8 - k - 1), (short) j, 0);
						entity.SetGroundRaw((short) (32 + k - 8), (short) j, 0);
						entity.SetGroundRaw((short) (8 - k - 1), (short) (16 - j), 0);
						entity.SetGroundRaw((short) (32 + k - 8), (short) (16 - j), 0);
					}
				}
			}
			for (int i = 0; i < 16; i ++) {
				for (int j = 0; j < 7; j ++) {
					entity.SetGroundRaw((short) i, (short) j, 0);
				}
			}
			for (int i = 16; i < 32; i ++) {
				for (int j = 10; j < 16; j ++) {
					entity.SetGroundRaw((short) i, (short) j, 0);
				}
			}
			for (int i = 1; i < 32; i ++) {
				entity.SetGroundRaw((short) i, (short) (centreZ - 1), 130);
				entity.SetGroundRaw((short) i, (short) (centreZ + 1), 130);
			}
			entity.SetGroundRaw((short) (centreX - 14), (short) centreZ, 104);
			entity.SetGroundRaw((short) (centreX + 14), (short) centreZ, 104);
		}
		private static void GenerateCometMap(Entity entity) {
			int centreX = 16;
			int centreY = 8;
			// surface
			for (int angle = 0; angle < 360; angle ++) {
				for (int distance = 1; distance < 16; distance ++) {
					int dx = (int) (Math.Sin(angle * 0.017453292519943295) * distance);
					int dz = (int) (-Math.Cos(angle * 0.017453292519943295) * distance * 0.5);
					entity.SetGroundRaw((short) (centreX + dx), (short) (centreY + dz), 98);
					// The second copy is shifted by GetEditableWidth rather than mirrored as on
					// the planet surfaces.
					entity.SetGroundRaw((short) (centreX + entity.GetEditableWidth() + dx), (short) (centreY + dz), 98);
					entity.SetAirRaw((short) (centreX + dx), (short) (centreY + dz), (byte) (random.Next(4) == 0 ? 102 : 0));
					entity.SetAirRaw((short) (centreX + entity.GetEditableWidth() + dx), (short) (centreY + dz), (byte) (random.Next(4) == 0 ? 102 : 0));
				}
			}
			// minerals
			int MINERAL_TYPES = 1;
			byte[] minerals = new byte[MINERAL_TYPES];
			for (int i = 0; i < MINERAL_TYPES; i ++) {
				minerals[i] = (byte) random.Next(1, 15);
			}
			// five
			int tendrils = 5;
			foreach (byte mineral in minerals) {
				int maxLength = 15;
				if (mineral == 1) {
					maxLength *= 8;
				}
				for (byte b = 0; b < tendrils; b ++) {
					int x = random.Next(0, 64);
					int y = random.Next(0, 16);
					int density = mineral == 1 ? 8 : 1;
					byte direction = (byte) random.Next(4);
					for (byte c = 0; c < maxLength; c ++) {
						switch (direction) {
							case 0: y --; if (y < 0) { y += 16; } break;
							case 1: x ++; if (x > 63) { x -= 64; } break;
							case 2: y ++; if (y > 15) { y -= 16; } break;
							case 3: x --; if (x < 0) { x += 64; } break;
						}
						if (entity.GetGroundRaw((short) x, (short) y) == 98) {
							entity.SetGroundRaw((short) x, (short) y, mineral);
							if (mineral == 1) {
								entity.hasLithrogen = true;
							}
						}
						density --;
						if (density <= 0) {
							direction = (byte) random.Next(4);
						}
					}
				}
			}
		}
		/// <summary>
		/// Each collectible gets a limited number of random system picks (128, or 1024 for scrolls)
		/// and up to 128 random tiles on each suitable entity. System 0 is never picked. When all
		/// tries fail, the flag stays false and GenerateCosmos only reports it.
		/// </summary>
		private static void PlaceCollectibles() {
			AddMessage(ProgramState.language.GetText("generateCollectibles"));
			int randomSteps;
			// urchin
			for (randomSteps = 128; ! placedUrchin && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				// An entity array of length 0 is skipped because random.Next(0) returns 0 and
				// index 0 would be out of range. Picked slots may still be null, since ship slots
				// are empty at this point.
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null && randomEntity.hasLithrogen) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT: {
								for (int b = 128; ! placedUrchin && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									// Collectibles all use air values from 240 up, so the < 240
									// test stops one from replacing another already placed.
									if (randomEntity.GetGroundRaw((short) x, (short) z) == 1 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 240);
										placedUrchin = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// socks
			for (randomSteps = 128; ! placedSocks && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								for (int b = 128; ! placedSocks && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 241);
										placedSocks = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// ship
			for (randomSteps = 128; ! placedShip && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								for (int b = 128; ! placedShip && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 243);
										placedShip = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// relics
			for (randomSteps = 128; ! placedRelic && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								for (int b = 128; ! placedRelic && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 244);
										placedRelic = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// 437
			for (randomSteps = 128; ! placed437 && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null && randomEntity.type == Entity.TYPE_COMET) {
						for (int b = 128; ! placed437 && b > 0; b --) {
							int x = random.Next(randomEntity.GetWidth());
							int z = random.Next(randomEntity.GetEditableDepth());
							if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
								randomEntity.SetAirRaw((short) x, (short) z, 245);
								placed437 = true;
							}
						}
					}
				}
			}
			// scrolls
			for (randomSteps = 1024; ! placedScrolls && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						if (randomEntity.hasCivilisation && randomEntity.type == Entity.TYPE_PLANET) {
							for (int b = 128; ! placedScrolls && b > 0; b --) {
								int x = random.Next(randomEntity.GetWidth());
								int z = random.Next(randomEntity.GetEditableDepth());
								if (randomEntity.GetGroundRaw((short) x, (short) z) == 1 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
									randomEntity.SetAirRaw((short) x, (short) z, 246);
									placedScrolls = true;
								}
							}
						}
					}
				}
			}
			// bean dog
			for (randomSteps = 128; ! placedBeandog && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								for (int b = 128; ! placedBeandog && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 247);
										placedBeandog = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// fossil
			for (randomSteps = 128; ! placedFossil && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								for (int b = 128; ! placedFossil && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 248);
										placedFossil = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// trash
			for (randomSteps = 128; ! placedTrash && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						if (randomEntity.hasLithrogen && randomEntity.type == Entity.TYPE_PLANET) {
							for (int b = 128; ! placedTrash && b > 0; b --) {
								int x = random.Next(randomEntity.GetWidth());
								int z = random.Next(randomEntity.GetEditableDepth());
								if (randomEntity.GetGroundRaw((short) x, (short) z) == 1 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
									randomEntity.SetAirRaw((short) x, (short) z, 249);
									placedTrash = true;
								}
							}
						}
					}
				}
			}
			// six-inch blade
			for (randomSteps = 128; ! placedBlade && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								for (int b = 128; ! placedBlade && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 250);
										placedBlade = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// robuddy
			for (randomSteps = 128; ! placedRobuddy && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								for (int b = 128; ! placedRobuddy && b > 0; b --) {
									int x = random.Next(randomEntity.GetWidth());
									int z = random.Next(randomEntity.GetEditableDepth());
									if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
										randomEntity.SetAirRaw((short) x, (short) z, 251);
										placedRobuddy = true;
									}
								}
							break;
							}
						}
					}
				}
			}
			// footprint
			for (randomSteps = 128; ! placedFootprint && randomSteps > 0; randomSteps --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						if (randomEntity.type == Entity.TYPE_MINOR_PLANET) {
							for (int b = 128; ! placedFootprint && b > 0; b --) {
								int x = random.Next(randomEntity.GetWidth());
								int z = random.Next(randomEntity.GetEditableDepth());
								if (randomEntity.GetGroundRaw((short) x, (short) z) != 0 && randomEntity.GetAirRaw((short) x, (short) z) < 240) {
									randomEntity.SetAirRaw((short) x, (short) z, 252);
									placedFootprint = true;
								}
							}
						}
					}
				}
			}
			// crashed ship tiles
			for (int i = 128 + random.Next(127); i > 0; i --) {
				int randomSystemIndex = random.Next(systemCount);
				System randomSystem = systems[randomSystemIndex];
				if (randomSystemIndex > 0 && randomSystem.entities.Length != 0) {
					Entity randomEntity = randomSystem.entities[random.Next(randomSystem.entities.Length)];
					if (randomEntity != null) {
						switch (randomEntity.type) {
							case Entity.TYPE_ROCKS:
							case Entity.TYPE_MINOR_PLANET:
							case Entity.TYPE_PLANET:
							case Entity.TYPE_GAS_GIANT:
							case Entity.TYPE_COMET: {
								int x = random.Next(randomEntity.GetWidth());
								int z = random.Next(randomEntity.GetEditableDepth());
								if (randomEntity.GetGroundRaw((short) x, (short) z) == 98 || randomEntity.GetGroundRaw((short) x, (short) z) == 99) {
									if (randomEntity.GetAirRaw((short) x, (short) z) == 0 || randomEntity.GetAirRaw((short) x, (short) z) == 15) {
										randomEntity.SetAirRaw((short) x, (short) z, 235);
										crashedShipCount ++;
										if (random.Next(10) == 0) {
											// Each of the four neighbours gets 137 one time in
											// ten, under the same ground and air test.
											if (randomEntity.GetGround((short) (x - 1), (short) z) == 98 || randomEntity.GetGround((short) (x - 1), (short) z) == 99) {
												if (randomEntity.GetAir((short) (x - 1), (short) z) == 0 || randomEntity.GetAir((short) (x - 1), (short) z) == 15) {
													randomEntity.SetAirRaw((short) (x - 1), (short) z, 137);
												}
											}
										}
										if (random.Next(10) == 0) {
											if (randomEntity.GetGround((short) (x + 1), (short) z) == 98 || randomEntity.GetGround((short) (x + 1), (short) z) == 99) {
												if (randomEntity.GetAir((short) (x + 1), (short) z) == 0 || randomEntity.GetAir((short) (x + 1), (short) z) == 15) {
													randomEntity.SetAirRaw((short) (x + 1), (short) z, 137);
												}
											}
										}
										if (random.Next(10) == 0) {
											if (randomEntity.GetGround((short) x, (short) (z - 1)) == 98 || randomEntity.GetGround((short) x, (short) (z - 1)) == 99) {
												if (randomEntity.GetAir((short) x, (short) (z - 1)) == 0 || randomEntity.GetAir((short) x, (short) (z - 1)) == 15) {
													randomEntity.SetAirRaw((short) x, (short) (z - 1), 137);
												}
											}
										}
										if (random.Next(10) == 0) {
											if (randomEntity.GetGround((short) x, (short) (z + 1)) == 98 || randomEntity.GetGround((short) x, (short) (z + 1)) == 99) {
												if (randomEntity.GetAir((short) x, (short) (z + 1)) == 0 || randomEntity.GetAir((short) x, (short) (z + 1)) == 15) {
													randomEntity.SetAirRaw((short) x, (short) (z + 1), 137);
												}
											}
										}
									}
								}
							break;
							}
						}
					}
				}
			}
			
		}
		
		
		public static void ClearMessages() {
			// There are twelve slots, and AddMessage needs this to have run first.
			messages = new string[12];
		}
		
		
		private static void AddMessage(string message) {
			// The newest message goes to index 0, and the twelfth is pushed out.
			for (int i = 11; i > 0; i --) {
				messages[i] = messages[i - 1];
			}
			messages[0] = message;
		}
		
		
		public static string[] GetMessages() {
			// This returns the array itself, not a copy; ClearMessages replaces it with a new one.
			return messages;
		}
	
	}
	
}
