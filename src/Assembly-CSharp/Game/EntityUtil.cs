/*
 * Static helpers that update one Entity's sky, ground and air tile layers and the shared
 * GameState. ProcessClouds moves each sky row one column toward x = 0 per call, wraps the first
 * column to the last, and then applies per-tile effects. SmashMeteorInto rewrites a 5x5 area
 * around a random tile. The other methods give orbit sizes, the player's tile position, docking
 * and pirate-port tests, flag cycling and rating headlines. Every random draw comes from one
 * static Random built in the static constructor.
 */
using System;

namespace Game
{
	class EntityUtil
	{
		// Random numbers.
		private static readonly Random random;

		// Static constructer.
		static EntityUtil ()
		{
			// One instance serves every random draw in this class, so draws made by different
			// methods share one sequence.
			random = new Random ();
		}

		public static void ProcessClouds ( Entity entity )
		{
			int width = entity.GetWidth();
			int depth = entity.GetEditableDepth();
			for ( int z = 0; z < depth; z ++ )
			{
				// Saved before the row shifts, because the x = 0 step overwrites column 0, and
				// this value is what wraps round to the last column.
				byte firstSky = entity.GetSkyRaw ( 0, z );
				for ( int x = 0; x < width; x ++ )
				{
					// Move clouds along.
					if ( x < width - 1 )
					{
						entity.SetSkyRaw ( x, z, entity.GetSkyRaw ( x + 1, z ) );
					} else {
						// Next(3) gives 0 to 2, so the offset is -1, 0 or +1.
						int offsetZ = random.Next ( 3 ) - 1;
						// The wrapped value moves to a neighbouring row only if that row exists
						// and both it and this row's last cell are 0. The condition needs this
						// row's last cell to be 0, so it stays empty. Example: at z = 0 with an
						// offset of -1 the target row is -1, so the value stays on row 0.
						if ( z + offsetZ >= 0 && z + offsetZ < depth && entity.GetSkyRaw ( width - 1, z ) == 0 && entity.GetSkyRaw ( width - 1, z + offsetZ ) == 0 )
						{
							entity.SetSkyRaw ( width - 1, z + offsetZ, firstSky );
						} else {
							entity.SetSkyRaw ( width - 1, z, firstSky );
						}
					}

					// Do effects.
					byte sky = entity.GetSkyRaw ( x, z );
					// Read after the shift, so the effects act on the value that has just moved
					// into column x.
					switch ( sky )
					{
						case 193:

							// Cumulonimbus over clear.
							if ( entity.GetGroundRaw ( x, z ) == 101 ) entity.SetSkyRaw ( x, z, 0 );
							break;
						
						case 194:

							// Aurora.
							if ( random.Next ( 100 ) == 0 )
							{
								byte ground = entity.GetGroundRaw ( x, z );
								byte air = entity.GetAirRaw ( x, z );
								if ( ground == 98 || ground == 99 || ground == 161 )
								{
									if ( air == 0 || air == 15 || air == 239 )
									{
										entity.SetSkyRaw ( x, z, 0 );
										entity.SetAirRaw ( x, z, 158 );
										GameState.activeTilesDirty = true;
									}
								}
							}
							break;

						case 200:
						case 201:
						case 202:
						case 203:

							// Ash Cloud.
							if ( random.Next ( 3 ) == 0 )
							{
								// The values 203 to 200 count down with a 1 in 3 chance per call.
								// 200 becomes 199, which the lightning case clears, so the chain
								// runs 203, 202, 201, 200, 199, then 0.
								entity.SetSkyRaw ( x, z, (byte)(entity.GetSkyRaw ( x, z ) - 1) );
							}
							if ( random.Next ( 4 ) == 0 )
							{
								// The value read here may already have been lowered above. It is
								// copied only into empty diagonal tiles in column x + 1.
								if ( entity.GetSky ( x + 1, z - 1 ) == 0 ) entity.SetSky ( x + 1, z - 1, entity.GetSkyRaw ( x, z ) );
								if ( entity.GetSky ( x + 1, z + 1 ) == 0 ) entity.SetSky ( x + 1, z + 1, entity.GetSkyRaw ( x, z ) );
							}
							break;

						case 199:

							// Lightning.
							if ( random.Next ( 3 ) == 0 )
							{
								entity.SetSkyRaw ( x, z, 0 );
							}
							break;

						// Reached for any other sky value, including 0 and 197, so ground-driven
						// effects and the 197 movement share this branch.
						default:

							// Ash rising from the ground.
							switch ( entity.GetGroundRaw ( x, z ) )
							{
								case 20:

									// A 1 in 10 chance starts the countdown chain at its top
									// value.
									if ( random.Next ( 10 ) == 0 ) entity.SetSkyRaw ( x, z, 203 );
									break;

								case 234:

									if ( random.Next ( 4 ) == 0 )
									{
										// Writes 201 to the tile and its four edge neighbours, one
										// step lower in the countdown than 203.
										entity.SetSkyRaw ( x, z, 201 );
										entity.SetSky ( x + 1, z, 201 );
										entity.SetSky ( x - 1, z, 201 );
										entity.SetSky ( x, z + 1, 201 );
										entity.SetSky ( x, z - 1, 201 );
									}
									break;

								default:

									// Organizer.
									if ( sky == 197 && x > 1 && x < width - 2 && z > 1 && z < depth - 2 && random.Next ( 10 ) == 0 )
									{
										// Handle West.
										if ( entity.GetSkyRaw ( x - 2, z ) == 197 && entity.GetSkyRaw ( x - 1, z ) == 0 )
										{
											entity.SetSkyRaw ( x - 2, z, 0 );
											entity.SetSkyRaw ( x - 1, z, 197 );
										}

										// Handle East.
										if ( entity.GetSkyRaw ( x + 2, z ) == 197 && entity.GetSkyRaw ( x + 1, z ) == 0 )
										{
											entity.SetSkyRaw ( x + 2, z, 0 );
											entity.SetSkyRaw ( x + 1, z, 197 );
										}

										// Handle North.
										if ( entity.GetSkyRaw ( x, z - 2 ) == 197 && entity.GetSkyRaw ( x, z - 1 ) == 0 )
										{
											entity.SetSkyRaw ( x, z - 2, 0 );
											entity.SetSkyRaw ( x, z - 1, 197 );
										}

										// Handle South.
										if ( entity.GetSkyRaw ( x, z + 2 ) == 197 && entity.GetSkyRaw ( x, z + 1 ) == 0 )
										{
											entity.SetSkyRaw ( x, z + 2, 0 );
											entity.SetSkyRaw ( x, z + 1, 197 );
										}

										// Handle North West.
										if ( entity.GetSkyRaw ( x - 2, z - 2 ) == 197 && entity.GetSkyRaw ( x - 1, z - 1 ) == 0 )
										{
											entity.SetSkyRaw ( x - 2, z - 2, 0 );
											entity.SetSkyRaw ( x - 1, z - 1, 197 );
										}

										// Handle North East.
										if ( entity.GetSkyRaw ( x + 2, z - 2 ) == 197 && entity.GetSkyRaw ( x + 1, z - 1 ) == 0 )
										{
											entity.SetSkyRaw ( x + 2, z - 2, 0 );
											entity.SetSkyRaw ( x + 1, z - 1, 197 );
										}

										// Handle South West.
										if ( entity.GetSkyRaw ( x - 2, z + 2 ) == 197 && entity.GetSkyRaw ( x - 1, z + 1 ) == 0 )
										{
											entity.SetSkyRaw ( x - 2, z + 2, 0 );
											entity.SetSkyRaw ( x - 1, z + 1, 197 );
										}

										// Handle South East.
										if ( entity.GetSkyRaw ( x + 2, z + 2 ) == 197 && entity.GetSkyRaw ( x + 1, z + 1 ) == 0 )
										{
											entity.SetSkyRaw ( x + 2, z + 2, 0 );
											entity.SetSkyRaw ( x + 1, z + 1, 197 );
										}

									}
									break;
							}
							break;
						
					}
				}
			}
		}
		

		/// <summary>
		/// Sets the headline only when the amount is positive and the stored rating is already 255
		/// before entity.ModifyRating applies the change. Rating types other than 0 and 1 only pass
		/// the change through.
		/// </summary>
		public static void ModifyRating ( Entity entity, byte ratingType, short amount )
		{
			if ( amount > 0 )
			{
				switch ( ratingType )
				{
					case 0:

						if ( entity.ratingScience == 255 )
						{
							GameState.headline = ProgramState.language.GetText ( "eventScience" ) + entity.name;
						}
						break;

					case 1:

						if ( entity.ratingTourism == 255 )
						{
							GameState.headline = ProgramState.language.GetText ( "eventTourism" ) + entity.name;
						}
						break;
				}
			}

			entity.ModifyRating ( ratingType, amount );
		}


		/// <summary>
		/// Gets the size of the orbit of the entity type.
		/// </summary>
		public static int GetOrbitSize ( short type )
		{
			// Types 3 and 4 give 9, types 1, 5 and 7 give 2, type 12 gives 5, and any other type
			// gives 7.
			switch ( type )
			{
				case 3:
				case 4:

					return 9;

				case 1:
				case 5:
				case 7:

					return 2;

				case 12:

					return 5;
			}

			// All others.
			return 7;
		}


		/// <summary>
		/// Checks if the entity is a pirate port.
		/// </summary>
		public static bool IsPiratePort ( System system, Entity entity )
		{
			if ( entity == null ) return false;

			if ( entity.type == 7 )
			{
				// The comparisons are strict on each axis. Example: a system at x = 60, z = 0
				// passes, while one at x = 50, z = -50 does not.
				if ( system.x > 50 || system.x < -50 || system.z > 50 || system.z < -50 )
				{
					return system.type == 1 || system.type == 3 || system.type == 7 || system.type == 17;
				}
			}

			return false;
		}


		/// <summary>
		/// Looks for anything active.
		/// </summary>
		public static void CheckForActiveTiles ( Entity entity, int s, int e )
		{
			if ( entity != null )
			{
				// Only these five entity types are scanned. The s and e values go unchanged to
				// ActiveTileUtil.
				if ( entity.type == 1 || entity.type == 2 || entity.type == 3 || entity.type == 4 || entity.type == 12 )
				{
					for ( int x = 0; x < entity.GetWidth(); x ++ )
					{
						for ( int z = 0; z < entity.GetEditableDepth(); z ++ )
						{
							if ( ActiveTileUtil.AirTileTypeIsActive ( entity.GetAirRaw ( x, z ) ) )
							{
								// The membership test keeps a tile from being added twice when
								// this scan runs again.
								if ( ! ActiveTileUtil.TileIsInActiveTiles ( s, e, x, z ) ) ActiveTileUtil.Add ( s, e, x, z );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Flags up an entity.
		/// </summary>
		public static void Flag ( Entity entity )
		{
			// Cycles through 0 to 7: a flag of 7 becomes 8 and then resets to 0.
			entity.flag ++;
			if ( entity.flag > 7 ) entity.flag = 0;
		}

		/// <summary>
		/// Checks if the player can dock at the entity.
		/// </summary>
		public static bool CanDockAt ( Entity entity )
		{
			// All four conditions must hold. The tile checked is the transient player position in
			// GameState, so it must already be set for this entity.
			return entity != null && entity.type == 7 && GameState.zoom == 500 && entity.GetGround ( GameState.transientPlayerTileX, GameState.transientPlayerTileZ ) == 104;
		}

		/// <summary>
		/// Updates where the player is on the entity, by its type.
		/// </summary>
		public static void UpdateTransientPosition ( Entity entity )
		{
			// Each type adds its own offset to the body position. For types 2, 3 and 12, flipSide
			// doubles the X offset. Example: type 3 with bodyPosX 10 and flipSide set gives 10 +
			// 128 + 128 = 266.
			switch ( entity.type )
			{
				case 1:
				
					GameState.transientPlayerTileX = GameState.bodyPosX + 32;
					GameState.transientPlayerTileZ = GameState.bodyPosZ + 16;
					break;
				
				case 2:
				
					GameState.transientPlayerTileX = GameState.bodyPosX + 64 + ( GameState.flipSide ? 64 : 0 );
					GameState.transientPlayerTileZ = GameState.bodyPosZ + 16;
					break;
				
				case 3:
				
					GameState.transientPlayerTileX = GameState.bodyPosX + 128 + ( GameState.flipSide ? 128 : 0 );
					GameState.transientPlayerTileZ = GameState.bodyPosZ + 32;
					break;
				
				case 4:
				
					GameState.transientPlayerTileX = GameState.bodyPosX + 64;
					GameState.transientPlayerTileZ = GameState.bodyPosZ + 32;
					break;
				
				case 12:
				
					GameState.transientPlayerTileX = GameState.bodyPosX + 32 + ( GameState.flipSide ? 32 : 0 );
					GameState.transientPlayerTileZ = GameState.bodyPosZ + 8;
					break;
				
				default:
	
					// All others.
					GameState.transientPlayerTileX = GameState.bodyPosX + 16;
					GameState.transientPlayerTileZ = GameState.bodyPosZ + 8;
					break;
			}
		}

		/// <summary>
		/// Smashes a meteor or comet into the specified entity.
		/// </summary>
		public static bool SmashMeteorInto ( Entity entity )
		{
			// Returns false when nothing is hit. In that case, and on the early returns below, no
			// tile is changed.
			if ( entity == null ) return false;

			// Get a random position.
			int x = random.Next ( entity.GetWidth() );
			int z = random.Next ( entity.GetEditableDepth() );

			// Never crush protected tiles around.
			for ( int x1 = -2; x1 <= 2; x1 ++ ) for ( int z1 = -2; z1 <= 2; z1 ++ )
			{
				// Any air value of 240 or more within two tiles cancels the whole impact before
				// any write.
				if ( entity.GetAir ( x + x1, z + z1 ) >= 240 ) return false;
			}

			// Never crash into the void.
			if ( entity.GetGroundRaw ( x, z ) <= 0 ) return false;

			// Crush more stuff around.
			byte air = entity.GetAir ( x, z );
			// Some air values widen the clearing. 212, 213, 215, 216 and 217 clear the full 5x5
			// area, and 217 also drops the entity's charged energy funnel. 214 clears only the 3x3
			// area.
			switch ( air )
			{
				case 212:
				case 213:
				case 215:
				case 216:
					for ( int x1 = x - 2; x1 <= x + 2; x1 ++ ) for ( int z1 = z - 2; z1 <= z + 2; z1 ++ )
					{
						entity.SetAir ( x1, z1, entity.GetClearTile() );
					}
					break;

				case 217:
					entity.hasChargedEnergyFunnel = false;
					for ( int x1 = x - 2; x1 <= x + 2; x1 ++ ) for ( int z1 = z - 2; z1 <= z + 2; z1 ++ )
					{
						entity.SetAir ( x1, z1, entity.GetClearTile() );
					}
					break;

				case 214:
					for ( int x1 = x - 1; x1 <= x + 1; x1 ++ ) for ( int z1 = z - 1; z1 <= z + 1; z1 ++ )
					{
						entity.SetAir ( x1, z1, entity.GetClearTile() );
					}
					break;
			}

			// The Crash bit!
			for ( int x1 = -2; x1 <= 2; x1 ++ ) for ( int z1 = -2; z1 <= 2; z1 ++ )
			{
				// The four checks skip the corners of the 5x5 square and leave 21 tiles. Each has
				// its air cleared, and its ground set to 98 unless the ground is 0.
				if ( x1 != 2 || z1 != 2 )
				{
					if ( x1 != -2 || z1 != 2 )
					{
						if ( x1 != 2 || z1 != -2 )
						{
							if ( x1 != -2 || z1 != -2 )
							{
								if ( entity.GetGround ( x + x1, z + z1 ) != 0 ) entity.SetGround ( x + x1, z + z1, 98 );
								entity.SetAir ( x + x1, z + z1, entity.GetClearTile() );
							}
						}
					}
				}
			}

			// Fires around.
			if ( entity.GetGround ( x - 1, z - 2 ) != 0 ) entity.SetAir ( x - 1, z - 2, 93 );
			// These twelve tiles form the border of the 5x5 square minus its corners. They were
			// cleared just above and get value 93 only where the ground is not 0.
			if ( entity.GetGround ( x, z - 2 ) != 0 ) entity.SetAir ( x, z - 2, 93 );
			if ( entity.GetGround ( x + 1, z - 2 ) != 0 ) entity.SetAir ( x + 1, z - 2, 93 );
			if ( entity.GetGround ( x - 1, z + 2 ) != 0 ) entity.SetAir ( x - 1, z + 2, 93 );
			if ( entity.GetGround ( x, z + 2 ) != 0 ) entity.SetAir ( x, z + 2, 93 );
			if ( entity.GetGround ( x + 1, z + 2 ) != 0 ) entity.SetAir ( x + 1, z + 2, 93 );
			if ( entity.GetGround ( x - 2, z - 1 ) != 0 ) entity.SetAir ( x - 2, z - 1, 93 );
			if ( entity.GetGround ( x - 2, z ) != 0 ) entity.SetAir ( x - 2, z, 93 );
			if ( entity.GetGround ( x - 2, z + 1 ) != 0 ) entity.SetAir ( x - 2, z + 1, 93 );
			if ( entity.GetGround ( x + 2, z - 1 ) != 0 ) entity.SetAir ( x + 2, z - 1, 93 );
			if ( entity.GetGround ( x + 2, z ) != 0 ) entity.SetAir ( x + 2, z, 93 );
			if ( entity.GetGround ( x + 2, z + 1 ) != 0 ) entity.SetAir ( x + 2, z + 1, 93 );

			// Meteor rubble.
			entity.SetAirRaw ( x, z, 47 );

			// Reached only after the whole area has been rewritten and the centre air holds 47.
			return true;
		}

	}
}
