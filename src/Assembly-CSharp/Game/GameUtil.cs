using System;


namespace Game
{
	/// <summary>
	/// Useful game utility methods.
	/// </summary>
	class GameUtil {

		/// <summary>
		/// Random numbers.
		/// </summary>
		private static readonly Random random;

		// Static constructer.
		static GameUtil ()
		{
			random = new Random ();
		}

		/// <summary>
		/// Runs the shooting star.
		/// </summary>
		public static void ProcessShootingStar ()
		{
			// Both move one step per call. Past 512, X restarts somewhere in -256 to 511; past
			// 256, Y restarts at 0.
			GameState.shootingStarX ++;
			GameState.shootingStarY ++;
			if ( GameState.shootingStarX > 512 ) GameState.shootingStarX = ( -256 + random.Next ( 768 ) );
			if ( GameState.shootingStarY > 256 ) GameState.shootingStarY = 0;
		}

		/// <summary>
		/// Sets the specified room, where the player is to end up afterwards.
		/// Also handles the zoom, and set the perspective for all perspectives. This makes it a little bit safer.
		/// </summary>
		/// <param name="zoom">The zoom level.</param>
		/// <param name="perspective">The perspective.</param>
		public static void Transition ( int zoom, byte perspective )
		{
			// Room 13 is used when none is given.
			Transition ( zoom, perspective, 13 );
		}

		/// <summary>
		/// Sets the specified room, where the player is to end up afterwards.
		/// Also handles the zoom, and set the perspective for all perspectives. This makes it a little bit safer.
		/// </summary>
		/// <param name="zoom"> The zoom level.</param>
		/// <param name="perspective"> The perspective.</param>
		/// <param name="room"> The room.</param>
		public static void Transition ( int zoom, byte perspective, byte room )
		{
			// Turn off info for tiles.
			GameState.showInfoForTile = -1;
			GameState.showInfoForCrew = -1;

			// Reposition crew who are in rooms.
			CrewUtil.Process ();
			
			// Switch modes.
			switch ( ProgramState.transitionCinematicsMode )
			{
				// Mode 0 and any unknown mode apply room, zoom and perspective at once.
				case 0:
				default:

					// No cinematics.
					SetRoom ( room );
					ProgramState.transitionStage = 0;

					// Sets up upcoming values for use.
					GameState.transitioningToPerspective = perspective;
					GameState.transitioningToRoom = room;

					// Zoom and perspective.
					SetZoom ( zoom );
					GameState.perspective = perspective;
					break;
                
				case 1:

					// Fast transition.
					if ( ProgramState.transitionStage == 0 )
					{
						// Starts only when no transition is running, so repeated calls
						// mid-transition are ignored. The room is only stored here, not set.
						ProgramState.transitionStage = 1;
						
						// Sets up upcoming values for use.
						GameState.seekingZoom =  zoom;
						GameState.transitioningToPerspective = perspective;
						GameState.transitioningToRoom = room;
					}
					break;

				case 2:

					// Orthodox.
					SetRoom ( room );
					// Only the target zoom changes; zoom itself keeps its value.
					GameState.targetZoom = zoom;
					GameState.perspective = perspective;
					break;
			}
		}



		/// <summary>
		/// When the player is to arrive in a room, this sets up the interior and puts the player on the room's waypoint.
		/// </summary>
		/// <param name="room">The room.</param>
		public static void SetRoom ( byte room )
		{
			Entity entity = PlayerUtil.GetCurrentEntity();

            // Readd to merchant ship only if needed.
            if (entity != null && entity.type == 7)
			{
				// Configure position.
				GameState.transientPlayerTileX = GameState.bodyPosX + 16;
				GameState.transientPlayerTileZ = GameState.bodyPosZ + 8;

				// The position is set just above because CanDockAt reads it.
				if ( EntityUtil.CanDockAt ( entity ) )
				{
					InteriorUtil.InitialiseStation ( entity.varD );
				}
				else
				{
					InteriorUtil.InitialiseShip ();
				}
			}
			else
			{
				InteriorUtil.InitialiseShip ();
			}

			// Place the player.
			switch ( room )
			{
				// Rooms 1, 7, 9 and 11 share waypoint 1, and rooms 3 and 4 share waypoint 3. Rooms
				// not listed get no waypoint placement.
				case 0:
				case 6:
				case 8:
				case 10:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:

					InteriorUtil.PutPlayerOnWaypoint ( Waypoint.FindWaypointForRoom ( GameState.shipAndStationMap.waypoints, room ) );
					break;

				case 1:
				case 7:
				case 9:
				case 11:

					InteriorUtil.PutPlayerOnWaypoint ( Waypoint.FindWaypointForRoom ( GameState.shipAndStationMap.waypoints, 1 ) );
					break;

				case 3:
				case 4:

					InteriorUtil.PutPlayerOnWaypoint ( Waypoint.FindWaypointForRoom ( GameState.shipAndStationMap.waypoints, 3 ) );
					break;
			}

			// Set state to active.
			GameState.room = room;

			// Make some changes.
			InteriorUtil.UpdateInteriorCargoBay ();
			InteriorUtil.UpdateInteriorReadyroomShelves();
			InteriorUtil.UpdateInteriorCountdownReadout();
			InteriorUtil.UpdateInteriorQuarters ();
		}


		/// <summary>
		/// Sets the zoom at once, disposing of an empty entity when the zoom decreases.
		/// </summary>
		/// <param name="zoom">The zoom.</param>
		public static void SetZoom ( int zoom )
		{
			// Handle disposing unwanted things.
			if ( zoom < GameState.zoom && GameState.inSystem > -1 && GameState.inEntity > -1 && GameState.systems[GameState.inSystem].entities.Length != 0 )
			{
				// Only a zoom decrease can clear the slot; an empty entity of type 7 or 1 is then
				// removed from the system.
				Entity entity = GameState.systems[GameState.inSystem].entities[GameState.inEntity];
				if ( entity != null )
				{
					if ( entity.type == 7 || entity.type == 1 )
					{
						if ( entity.IsEmpty () )
						{
							GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
						}
					}
				}
			}
			
			// Re-set.
			GameState.zoom = zoom;
			GameState.targetZoom = zoom;
			// zoomReal and targetZoom are snapped too, so no gradual change follows.
			GameState.zoomReal = GameState.zoom;
		}

		/// <summary>
		/// Simplifies a room entry. Some rooms can be treated as others. This prevents recurring duplication.
		/// </summary>
		/// <param name="room">The room.</param>
		public static byte SimplifyRoom ( byte room )
		{
			switch ( room )
			{
                case 7:
				case 9:
				case 11:

					// The same grouping SetRoom uses for waypoint 1.
					return 1;
			}

			return room;
		}

		/// <summary>
		/// Returns a menu of shop items for each room of the game.
		/// </summary>
		public static ShopItem[] GetRoomMenu ( byte room )
		{
			switch ( room )
			{
				case 1:

					// Bar.
					return Constant.BAR_MENU;

				case 3:

					// Parts.
					return Constant.PARTS_MENU;

				case 4:

					// Addons.
					return Constant.ADDONS_MENU;

				case 6:

					// Scrap.
					return Constant.SCRAP_MENU;

				case 8:

					// Pirates.
					return Constant.PIRATE_MENU;
			}

			// Rooms without a shop give null.
			return null;
		}

		/// <summary>
		/// Checks all collectibles, and if we have them, gives a gift.
		/// </summary>
		public static void CheckCollectibles ()
		{
			// Update them.
			InteriorUtil.UpdateInteriorReadyroomShelves ();

			// Needs every value from 240 to 253 and returns at the first one missing; the shelves
			// are updated even then.
			for ( byte i = 0; i < 14; i ++ )
			{
				if ( ! AttributeUtil.Contains ( GameState.collectibles, (byte) ( i + 240 ) ) ) return;
			}

			// Give reward.
			TransmissionUtil.Send ( (byte) ( GameState.doggos ? 27 : 0 ), ProgramState.language.GetText ( "allCollectibles", (short) 25000 ) );
			// Reached on every call made while all 14 are held, adding 25000 chits each time.
			GameState.chits += 25000;
		}
	}
}
