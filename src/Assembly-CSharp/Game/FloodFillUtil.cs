namespace Game
{
	class FloodFillUtil
	{
		
		/// <summary>
		/// Clears the flood fill map.
		/// </summary>
		public static void Reset()
		{
			// Clears a fixed 256 by 192 area and counts the reset.
			for ( int x = 0; x < 256; x ++ )
			{
				for ( int z = 0; z < 192; z ++ )
				{
					GameState.floodFillMap[x, z] = false;
				}
			}

			// Record a reset.
			GameState.floodFillResets ++;
		}

		/// <summary>
		/// Flood fills from the neighbouring tiles, until a location is found.
		/// </summary>
		/// <param name="entity"> The entity.</param>
		/// <param name="x"> Tile X.</param>
		/// <param name="z"> Tile Z.</param>
		/// <param name="floodableType"> The floodable.</param>
		public static void FindLocationToPlace ( Entity entity, int x, int z, byte floodableType )
		{
			// Up.
			if ( entity.GetGround ( x, z - 1 ) == floodableType )
			{
				// A passable neighbour starts a strict fill. An impassable one starts a fill that
				// walks over blocked tiles but records only passable ones.
				if ( TileUtil.IsPassable ( entity.GetAir ( x, z - 1 ) ) )
				{
					FindFloodable ( entity, x, z - 1, false, floodableType );
				}
				else if ( ! TileUtil.IsPassable ( entity.GetAir ( x, z - 1 ) ) )
				{
					FindFloodable ( entity, x, z - 1, true, floodableType );
				}
			}

			// Quit here if flood filled.
			if ( GameState.lastFilledX != -1 && GameState.lastFilledZ != -1 )
			{
				// lastFilledX and lastFilledZ must both be -1 on entry, or this returns after the
				// first direction.
				return;
			}


			// Right.
			if ( entity.GetGround ( x + 1, z ) == floodableType )
			{
				if ( TileUtil.IsPassable ( entity.GetAir ( x + 1, z ) ) )
				{
					FindFloodable ( entity, x + 1, z, false, floodableType );
				}
				else if ( ! TileUtil.IsPassable ( entity.GetAir ( x + 1, z ) ) )
				{
					FindFloodable ( entity, x + 1, z, true, floodableType );
				}
			}
			
			// Quit here if flood filled.
			if ( GameState.lastFilledX != -1 && GameState.lastFilledZ != -1 )
			{
				return;
			}

			// Down.
			if ( entity.GetGround ( x, z + 1 ) == floodableType )
			{
				if ( TileUtil.IsPassable ( entity.GetAir ( x, z + 1 ) ) )
				{
					FindFloodable ( entity, x, z + 1, false, floodableType );
				}
				else if ( ! TileUtil.IsPassable ( entity.GetAir ( x, z + 1 ) ) )
				{
					FindFloodable ( entity, x, z + 1, true, floodableType );
				}
			}			
			
			// Quit here if flood filled.
			if ( GameState.lastFilledX != -1 && GameState.lastFilledZ != -1 )
			{
				return;
			}

			// Left.
			if ( entity.GetGround ( x - 1, z ) == floodableType )
			{
				if ( TileUtil.IsPassable ( entity.GetAir ( x - 1, z ) ) )
				{
					FindFloodable ( entity, x - 1, z, false, floodableType );
				}
				else if ( ! TileUtil.IsPassable ( entity.GetAir ( x - 1, z ) ) )
				{
					FindFloodable ( entity, x - 1, z, true, floodableType );
				}
			}
		}


		/// <summary>
		/// Finds floodable squares that are available.
		/// </summary>
		/// <param name="entity"> The entity.</param>
		/// <param name="x"> Tile X.</param>
		/// <param name="z"> Tile Z.</param>
		/// <param name="floodableType"> The floodable.</param>
		public static void FindFloodable ( Entity entity, int x, int z, bool overlookResources, byte floodableType )
		{
			// Track depth.
			ProgramState.recursion ++;
			// Caps the depth at 5000 calls with a warning. Every return path undoes the increment,
			// so the counter stays balanced.
			if ( ProgramState.recursion >= 5000 )
			{
				ProgramUtil.Warn ( ProgramState.language.GetText ( "errorRecursion" ) );
				ProgramState.recursion --;

				return;
			}

			// Got to the location that was needed, to conclude.
			if ( x == GameState.cancelFloodOnX && z == GameState.cancelFloodOnZ || GameState.cancelFlood )
			{
				// Once set, every later call returns at once, which unwinds the whole fill. This
				// test comes before the ground check, so the cancel tile need not be floodable.
				GameState.cancelFlood = true;
				ProgramState.recursion --;
				return;
			}

			// This tile is not usable.
			else if ( entity.GetGround ( x, z ) != floodableType || ( ! overlookResources && ! TileUtil.IsPassable ( entity.GetAir ( x, z ) ) ) || GameState.floodFillMap[x, z] == true )
			{ 
				// Visited tiles, wrong ground, and impassable tiles in strict mode all end this
				// branch.
				ProgramState.recursion --;
				return; 
			} 

			// Mark location.
			GameState.floodFillMap[x, z] = true;

			// The last filled tile.
			if ( overlookResources )
			{
				// Keeps the most recently visited usable tile, so the result is the last one
				// reached in the order z+1, z-1, x-1, x+1.
				if ( TileUtil.IsPassable ( entity.GetAirRaw ( x, z ) ) )
				{
					GameState.lastFilledX = x;
					GameState.lastFilledZ = z;
				}
			}
			else 
			{
				GameState.lastFilledX = x;
				GameState.lastFilledZ = z;
			} 

			// Continue.
            		FindFloodable ( entity, x, z + 1, overlookResources, floodableType );
			FindFloodable ( entity, x, z - 1, overlookResources, floodableType );
			FindFloodable ( entity, x - 1, z, overlookResources, floodableType );
			FindFloodable ( entity, x + 1, z, overlookResources, floodableType );

			// Recursion.
			ProgramState.recursion --;
		}
		
		/// <summary>
		/// Empties every tile of the connected yard that holds the resource, counting them.
		/// </summary>
		/// <param name="entity"> The entity.</param>
		/// <param name="x"> Tile X.</param>
		/// <param name="z"> Tile Z.</param>
		public static void SearchYardForResource ( Entity entity, int x, int z, short resource, byte empty )
		{
			// Track depth.
			ProgramState.recursion ++;
			if ( ProgramState.recursion >= 5000 )
			{
				ProgramUtil.Warn ( ProgramState.language.GetText ( "errorRecursion" ) );
				ProgramState.recursion --;

				return;
			}

			// This tile is not usable.
			if ( entity.GetGroundRaw ( x, z ) != 109 || GameState.floodFillMap[x, z] == true )
			{ 
				ProgramState.recursion --;
				return; 
			} 

			// Mark location.
			GameState.floodFillMap[x, z] = true;
			// The count is never reset here, so it carries over between searches unless cleared
			// first.
			if ( entity.GetAirRaw ( x, z ) == resource ) 
			{
				entity.SetAirRaw ( x, z, empty );
				GameState.transientResourceCount ++;
			}

			// Continue.
            		SearchYardForResource ( entity, x, z + 1, resource, empty );
			SearchYardForResource ( entity, x, z - 1, resource, empty );
			SearchYardForResource ( entity, x - 1, z, resource, empty );
			SearchYardForResource ( entity, x + 1, z, resource, empty );

			// Recursion.
			ProgramState.recursion --;
		}

	}
}
