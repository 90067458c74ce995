/*
 * Upgrades loaded game state from older saves by running a chain of one-off fixes. PerformTwiddles
 * tests the saved version against each threshold in ascending order and runs every fix whose
 * threshold is newer, so one save may receive several fixes in turn, each acting on the GameState
 * that the earlier ones left. Each fix has its own try, so a failure only stops that fix and shows
 * a warning through ProgramUtil.Warn, which replaces any earlier warning. The fixes that make
 * random choices share one Random. TwiddleV0131 stands apart from the chain and rewrites a single
 * ship line string that it is handed.
 */
using UnityEngine;

namespace Game
{
	class TwiddleUtil
    {
        /// <summary>
        /// Created once in the static constructor and reused, so every fix draws from one sequence.
        /// </summary>
        private static readonly global::System.Random random;

        static TwiddleUtil()
        {
            random = new global::System.Random();
        }
        public static void PerformTwiddles(string previousVersion)
        {
            // IsVersionBefore returns true for a missing or unparsable version, so such a save
            // runs every fix. For "v0.110", the first five checks are false and the fixes from
            // v0.111 onward run.
            if (MathsUtil.IsVersionBefore(previousVersion, "v0.92"))
            {
                TwiddleV092();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.100"))
            {
                TwiddleV0100();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.101"))
            {
                TwiddleV0101();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.107"))
            {
                TwiddleV0107();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.110"))
            {
                TwiddleV0110();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.111"))
            {
                TwiddleV0111();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.122"))
            {
                TwiddleV0122();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.128"))
            {
                TwiddleV0128();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.129"))
            {
                TwiddleV0129();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.132"))
            {
                TwiddleV0132();
            }

            if (MathsUtil.IsVersionBefore(previousVersion, "v0.133"))
            {
                TwiddleV0133();
            }
        }

		private static void TwiddleV092()
		{
			try
			{
				// Reading systems[0] throws when there is no first system, and the catch then also
				// skips GiveStartCrew, because both share this try.
				if (GameState.systems[0].name.Equals("Doggus"))
					GameState.doggos = true;

				CrewUtil.GiveStartCrew();
			}
            catch (global::System.Exception)
            {
				ProgramUtil.Warn("Warning: Failed to perform v0.92 twiddle");
			}
        }
        
		private static void TwiddleV0100()
		{
			try
            {
				InventoryUtil.Give(118, 10);
				InventoryUtil.Give(114, 10);

				// Any of the first 30 inventory slots whose column-0 value fails TileUtil.IsCargo
				// has both of its columns zeroed.
				for (int i = 0; i < 30; i++)
					if (!TileUtil.IsCargo(GameState.inventory[i, 0]))
					{
						GameState.inventory[i, 0] = 0;
						GameState.inventory[i, 1] = 0;
					}

				if (GameState.perspective > 1)
				{
					GameState.perspective = 1;
					GameState.room = 5;
				}
				
				if (GameState.player3dX <= 0 || GameState.player3dZ <= 0)
				{
					GameState.player3dX = 21;
					GameState.player3dZ = 32;
					GameState.player3dDirection = 2;
				}
			}
            catch (global::System.Exception)
            {
				ProgramUtil.Warn("Warning: Failed to perform v0.100 twiddle");
            }
        }

        private static void TwiddleV0101()
        {
	        try
	        {
		        InventoryUtil.Give(141, 10);
		        InventoryUtil.Give(135, 10);
		        InventoryUtil.Give(129, 5);
	        }
	        catch (global::System.Exception)
	        {
		        ProgramUtil.Warn("Warning: Failed to perform v0.101 twiddle");
	        }
        }

        private static void TwiddleV0107()
        {
	        try
	        {
		        foreach (var system in GameState.systems)
			    {
				    if (system != null)
				    {
					    foreach (var entity in system.entities)
					    {
						    if (entity != null && entity.type == 3)
						    {
							    entity.varB = 15;
						    }
					    }
				    }
			    }

			    if (GameState.inEntity == -1)
				    GameState.zoom = 100;
	        }
	        catch (global::System.Exception)
	        {
		        ProgramUtil.Warn("Warning: Failed to perform v0.107 twiddle");
	        }
        }

        private static void TwiddleV0110()
        {
	        try
	        {
		        foreach (var system in GameState.systems)
		        {
			        if (system != null)
			        {
				        foreach (var entity in system.entities)
				        {
					        if (entity != null)
					        {
						        // Only entity types 2, 3, 4 and 12 get a regenerated sky map, each
						        // with its own byte argument; all other types are left as they
						        // are.
						        switch (entity.type)
						        {
							        case 2:
								        CosmosGenerator.GenerateSkyMap(entity, (byte)16);
								        break;
							        case 3:
								        CosmosGenerator.GenerateSkyMap(entity, (byte)32);
								        break;
							        case 12:
								        CosmosGenerator.GenerateSkyMap(entity, (byte)4);
								        break;
							        case 4:
								        CosmosGenerator.GenerateSkyMap(entity, (byte)128);
								        break;
						        }
					        }
				        }
			        }
		        }
	        }
	        catch (global::System.Exception)
	        {
		        ProgramUtil.Warn("Warning: Failed to perform v0.110 twiddle");
	        }
        }

		private static void TwiddleV0111()
        {
            try
            {
	            // twiddledShips holds records separated by semicolons. Each record is a comma list
	            // read as system index, name, an unused third field, location and angle. Empty
	            // records, such as the one after a trailing semicolon, are skipped.
	            string[] tokens = GameState.twiddledShips.Split(';');
	            
				foreach (string token in tokens)
				{
					if (token.Length > 0)
					{
						string[] transmission = token.Split(',');

						int systemIndex = int.Parse(transmission[0]);
						string name = transmission[1];
						int location = int.Parse(transmission[3]);
						int angle = int.Parse(transmission[4]);

						int cat;

						// An even shipCount gives cat 5, and an odd one picks 3, 0, 1 or 2 with
						// equal chance. Because shipCount grows by one per record, the two cases
						// alternate.
						switch (GameState.shipCount % 2)
						{
							case 0:
								{
									cat = 5;
									break;
								}
							default:
								{
									cat = random.Next(4) switch
									{
										0 => 3,
										1 => 0,
										2 => 1,
										_ => 2
									};

									break;
								}
						}

						// One draw in six gives type 1, or 7 when doggos is set; the other draws
						// give types 2 to 6.
						int type = random.Next(6) switch
						{
							0 => GameState.doggos ? 7 : 1,
							1 => 2,
							2 => 3,
							3 => 4,
							4 => 5,
							_ => 6
						};

						// The offset from the system is built from the angle in degrees and the
						// location: x = sin(angle) × location and z = −cos(angle) × location / 2,
						// both truncated. For example, angle 0 and location 100 give x 0 and z
						// −50.
						GameState.ships[GameState.shipCount] = new Ship(name, cat, (byte)type, (short)9, GameState.systems[systemIndex].x, GameState.systems[systemIndex].z,
							(int)(global::System.Math.Sin(angle * 0.017453292519943295) * location), (int)(-global::System.Math.Cos(angle * 0.017453292519943295) * 0.5 * location), 0, 0, true);

						// When ships is full, the next assignment throws and the catch ends the
						// fix, but the ships already added stay.
						GameState.shipCount++;
					}
				}
            }
            catch (global::System.Exception)
            {
				ProgramUtil.Warn("Warning: Failed to perform v0.111 twiddle");
			}
        }

        private static void TwiddleV0122()
        {
	        try
	        {
		        // Indexed loops are used so that i and j can be passed to CheckForActiveTiles.
		        for (int i = 0; i < GameState.systems.Length; i++)
		        {
			        System system = GameState.systems[i];

			        if (system != null)
			        {
				        for (int j = 0; j < system.entities.Length; j++)
				        {
					        Entity entity = system.entities[j];
					        
					        if (entity != null && entity.type == 4)
					        {
						        for (int x = 0; x < 64; x++)
						        {
							        for (int z = 0; z < 64; z++)
							        {
								        // The 1-in-100 draw comes before the tile test, so only
								        // about 41 of a 64 × 64 map's 4096 cells are examined for
								        // each entity.
								        if (random.Next(100) == 0)
								        {
									        byte ground = entity.GetGroundRaw(x, z);
									        byte air = entity.GetAirRaw(x, z);

									        // Patterns bind tighter than &&, so this reads as
									        // (ground is 98 or 99) and (air is 0, 15 or 239).
									        if (ground is 98 or 99 && air is 0 or 15 or 239)
									        {
										        entity.SetSky(x, z, 194);
									        }
								        }
							        }
						        }

						        // Runs for each type-4 entity whether or not any cell changed.
						        EntityUtil.CheckForActiveTiles(entity, i, j);
					        }
				        }
			        }
		        }
	        }
	        catch (global::System.Exception)
	        {
		        ProgramUtil.Warn("Warning: Failed to perform v0.122 twiddle");
	        }
        }

		private static void TwiddleV0128()
		{
			try
			{
				foreach (var system in GameState.systems)
				{
					if (system != null)
					{
						foreach (var entity in system.entities)
						{
							if (entity != null)
							{
								// Scales every entity angle by ten, so 36 becomes 360. Only the
								// version check in PerformTwiddles keeps this scaling to a single
								// run.
								entity.angle = (int)(entity.angle * 10f);
							}
						}
					}
				}
			}
			catch (global::System.Exception)
			{
				ProgramUtil.Warn("Warning: Failed to perform v0.128 twiddle");
			}
		}

		private static void TwiddleV0129()
		{
			try
			{
				foreach (var system in GameState.systems)
				{
					if (system != null)
					{
						foreach (var entity in system.entities)
						{
							// A type-3 entity qualifies only when its editable area contains an
							// air value of 126 and all three ratings are under 128. One rating,
							// chosen with equal odds, is then raised to 128.
							if (entity != null && entity.type == 3 && PlanetHasPetroopPump(entity) && entity.ratingScience < 128 && entity.ratingTourism < 128 && entity.ratingProduction < 128)
							{
								switch (random.Next(3))
								{
									case 0:
									{
										entity.ratingScience = 128;
										break;
									}
									case 1:
									{
										entity.ratingTourism = 128;
										break;
									}
									default:
									{
										entity.ratingProduction = 128;
										break;
									}
								}
							}
						}
					}
				}
			}
			catch (global::System.Exception)
			{
				ProgramUtil.Warn("Warning: Failed to perform v0.129 twiddle");
			}
		}

		private static bool PlanetHasPetroopPump(Entity planet)
		{
			// Scans the editable width × depth and stops at the first cell whose raw air value is
			// 126; a zero width or depth returns false.
			int width = planet.GetEditableWidth();
			int depth = planet.GetEditableDepth();
			
			for (int x = 0; x < width; x++)
			{
				for (int z = 0; z < depth; z++)
				{
					if (planet.GetAirRaw(x, z) == 126)
					{
						return true;
					}
				}
			}

			return false;
		}
		
		public static string TwiddleV0131(string shipLine)
		{
			try
			{
				// Inserts ",off" just before the 15th comma, so "off" becomes the sixteenth field
				// and every later field shifts right by one. With fewer than 15 commas, index is
				// -1, the range slice throws, and the line comes back unchanged after a warning.
				int index = MathsUtil.IndexOfOccurence(shipLine, ',', 15);
				
				return shipLine[..index] + ",off" + shipLine[index..];
			}
			catch (global::System.Exception)
			{
				ProgramUtil.Warn("Warning: Failed to perform v0.131 twiddle");
				return shipLine;
			}
		}

		private static void TwiddleV0132()
		{
			try
			{
				for (int i = 0; i < GameState.addons.Length; i++)
				{
					// Addon codes 1, 2, 6, 7, 8 and 9 each move up by 144, while 3, 4, 5 and all
					// other codes are left alone.
					switch (GameState.addons[i])
					{
						case 1:
							GameState.addons[i] = 145;
							break;
						case 2:
							GameState.addons[i] = 146;
							break;
						case 6:
							GameState.addons[i] = 150;
							break;
						case 7:
							GameState.addons[i] = 151;
							break;
						case 8:
							GameState.addons[i] = 152;
							break;
						case 9:
							GameState.addons[i] = 153;
							break;
					}
				}
                if (GameState.player3dX > 24)
                {
                    GameState.player3dX = 21;
                    GameState.player3dZ = 32;
                }
            }
            catch (global::System.Exception)
            {
				ProgramUtil.Warn("Warning: Failed to perform v0.132 twiddle");
			}
		}
        
        private static void TwiddleV0133()
        {
            try
            {
                // This is the same position reset that ends TwiddleV0132; when both run, this one
                // finds X already at 21 and changes nothing.
                if (GameState.player3dX > 24)
                {
                    GameState.player3dX = 21;
                    GameState.player3dZ = 32;
                }
            }
            catch (global::System.Exception)
            {
                ProgramUtil.Warn("Warning: Failed to perform v0.133 twiddle");
            }
        }
    }
}
