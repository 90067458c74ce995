/*
 * Runs the player's time inside a ship or space station, called over and over on one instance
 * whose timer and last-position fields carry state between calls. Process reads shared GameState
 * and moves the player on a tile grid. It eases the camera toward the player's tile and facing,
 * then hands control to the processor for the current room. Movement comes either from keys
 * (ProcessMovementControls, AttemptToMoveInDirection) or from waypoint path finding started by
 * SeekRoom; path finding is idle while roomToPathTo is 255. Once the camera settles,
 * DetectWaypoint changes GameState.room at a room's waypoint, and DetectTile plus DetectAvatar may
 * start a patron conversation.
 */
using System;

namespace Game
{
	internal class InteriorProcessor
	{
		/// <summary>
		/// Set when a key move is tried and cleared by ProcessMovement once the camera reaches the
		/// player's tile, so keys give one tile per glide.
		/// </summary>
		private bool playerMoving = false;
		/// <summary>
		/// True if the last ProcessMovementTimer tick still stepped the camera; path finding waits
		/// for false before it treats a waypoint as reached.
		/// </summary>
		private bool cameraMoving = false;
		/// <summary>
		/// Facing at the end of the previous ProcessMovementControls call; a change triggers the
		/// airlock check.
		/// </summary>
		private byte lastPlayerDirection;
		/// <summary>
		/// Tile at the start of a key move; AttemptToMoveInDirection compares against it to tell
		/// whether the player really moved.
		/// </summary>
		private int lastPlayerX;
		private int lastPlayerZ;
		/// <summary>
		/// Camera position at the last settle, so detection runs once per settle rather than on
		/// every tick.
		/// </summary>
		private int lastCamera3dX;
		private int lastCamera3dZ;
		/// <summary>
		/// Camera angle at the last settle, cut to an int.
		/// </summary>
		private int lastCameraAngleY;
		/// <summary>
		/// Millisecond stamps of each timer's last tick, compared with ProgramUtil.GetMillis.
		/// </summary>
		private long lastMoveTime;
		private long lastTurnTime;
		private long lastSystemEntityAngleTime;

		/// <summary>
		/// Shared source for patron frames, conversation topics and the nonsense chance.
		/// </summary>
		private global::System.Random random = new global::System.Random();

		private Beeper beeper = null;
		private Input input = null;

		BridgeProcessor bridgeProcessor = null;
		CargoBayProcessor cargoBayProcessor = null;
		EngineeringProcessor engineeringProcessor = null;
		ReadyroomProcessor readyroomProcessor = null;
		QuartersProcessor quartersProcessor = null;
		ShopProcessor shopProcessor = null;
		DatabaseProcessor databaseProcessor = null;
		BarProcessor barProcessor = null;
		BankProcessor bankProcessor = null;
		AdministrationProcessor administrationProcessor = null;
		RockBlaster.RockBlasterProcessor rockBlasterProcessor = null;
		MazeBase.MazeBaseProcessor mazeBaseProcessor = null;
		Spacejack.SpacejackProcessor spacejackProcessor = null;

		/// <summary>
		/// Every room processor gets the same input and beeper as this class.
		/// </summary>
		public InteriorProcessor (Input input, Beeper beeper)
		{
			this.input = input;
			this.beeper = beeper;

			bridgeProcessor = new BridgeProcessor (input, beeper);
			cargoBayProcessor = new CargoBayProcessor (input, beeper);
			engineeringProcessor = new EngineeringProcessor (input, beeper);
			readyroomProcessor = new ReadyroomProcessor (input, beeper);
			quartersProcessor = new QuartersProcessor (input, beeper);
			shopProcessor = new ShopProcessor (input, beeper);
			databaseProcessor = new DatabaseProcessor (input, beeper);
			barProcessor = new BarProcessor (input, beeper);
			bankProcessor = new BankProcessor (input, beeper);
			administrationProcessor = new AdministrationProcessor (input, beeper);
			rockBlasterProcessor = new RockBlaster.RockBlasterProcessor (input, beeper);
			mazeBaseProcessor = new MazeBase.MazeBaseProcessor (input, beeper);
			spacejackProcessor = new Spacejack.SpacejackProcessor (input, beeper);
		}

		public void Process ()
		{
			long currentTime = ProgramUtil.GetMillis ();
			System currentSystem = PlayerUtil.GetCurrentSystem ();
			Entity currentEntity = PlayerUtil.GetCurrentEntity (currentSystem);
			// The bar keeps running with a conversation open; in every other room an open
			// conversation replaces all room handling.
			if (GameState.conversation == null || GameState.room == (byte)1) {
				// Room 11 skips movement and timers, so the 3D interior stays frozen while that
				// game runs.
				if (GameState.room != (byte)11) {
					ProcessMovement (currentEntity);
					ProcessTimers (currentTime, currentSystem);
				}
				// Sdars.Reset runs once per room change because lastRoom is updated right after
				// it.
				if (GameState.room != GameState.lastRoom) {
					Sdars.Reset ();
					GameState.lastRoom = GameState.room;
				}
				switch (GameState.room) {
					case (byte)0: // database computer
						databaseProcessor.Process (currentSystem, currentEntity);
						break;
					case (byte)1: // bar
						barProcessor.Process (currentSystem, currentEntity);
						break;
					case (byte)3: // parts shop
					case (byte)4: // addons shop
					case (byte)6: // scrapyard
					case (byte)8: // pirate shop
						shopProcessor.Process (currentEntity);
						break;
					case (byte)2: // channel
					case (byte)5: // ship exterior
					// Rooms 2 and 5, and any number without its own case, show the corridor menu;
					// whether the current entity can be docked at picks the station or ship
					// version.
					default:
						if (EntityUtil.CanDockAt (currentEntity)) {
							HandleSpaceStationInterior ();
						} else {
							HandleShipInterior ();
						}
						break;
					case (byte)7: // rockblaster
						rockBlasterProcessor.Process ();
						// Leaving returns to room 1 with menuChoice 0; ResetGame makes the next
						// visit start afresh, which spacejack below does not do.
						if (input.lKey || input.escapeKey) {
							GameState.menuChoice = (byte)0;
							GameState.room = (byte)1;
							rockBlasterProcessor.ResetGame ();
						}
						break;
					case (byte)9: // spacejack
						spacejackProcessor.Process ();
						if (input.lKey || input.escapeKey) {
							GameState.menuChoice = (byte)0;
							GameState.room = (byte)1;
						}
						break;
					case (byte)10: // bank
						bankProcessor.Process ();
						break;
					case (byte)11: // mazebase
						mazeBaseProcessor.Process ();
						if (input.lKey || input.escapeKey) {
							// Because room 11 skipped movement and timers, the interior and
							// station are rebuilt from the entity's varD and the player is placed
							// on room 1's waypoint before play resumes.
							InteriorUtil.SetUp3dInterior ();
							InteriorUtil.InitialiseStation (currentEntity.varD);
							GameState.menuChoice = (byte)0;
							GameState.room = (byte)1;
							InteriorUtil.PutPlayerOnWaypoint (Waypoint.FindWaypointForRoom (GameState.shipAndStationMap.waypoints, GameState.room));
						}
						break;
					case (byte)12: // administration
						administrationProcessor.Process ();
						break;
					case (byte)13: // bridge
						bridgeProcessor.Process ();
						break;
					case (byte)14: // cargobay
						cargoBayProcessor.Process ();
						break;
					case (byte)15: // engineering
						engineeringProcessor.Process ();
						break;
					case (byte)16: // crew quarters
						quartersProcessor.Process ();
						break;
					case (byte)17: // readyroom
						readyroomProcessor.Process ();
						break;
				}
			} else {
				HandleConversation ();
			}
		}

		/// <summary>
		/// Runs the station corridor menu, doing nothing while typing or keyLock is set; each
		/// chosen action becomes a SeekRoom target or a departure.
		/// </summary>
		private void HandleSpaceStationInterior ()
		{
			if (!ProgramState.typing && !ProgramState.keyLock) {
				System currentSystem = PlayerUtil.GetCurrentSystem ();
				Entity currentEntity = PlayerUtil.GetCurrentEntity (currentSystem);
				bool isPiratePort = EntityUtil.IsPiratePort (currentSystem, currentEntity);
				// The parity of inSystem + inEntity offers exactly one shop: system 3 with entity
				// 4 sums to 7, odd, so only the parts shop is offered.
				Sdars.availableActions [(int)Sdars.ACTION_ADDONS_SHOP] = ((GameState.inSystem + GameState.inEntity) % 2) == 0;
				Sdars.availableActions [(int)Sdars.ACTION_PARTS_SHOP] = ((GameState.inSystem + GameState.inEntity) % 2) == 1;
				// Back is hidden while the destruction system is on, so undocking cannot be chosen
				// from the menu then.
				Sdars.availableActions [(int)Sdars.ACTION_BACK] = !GameState.destructionSystemOn;
				// Pirate shop and administration are offered by opposite values of isPiratePort,
				// never together.
				Sdars.availableActions [(int)Sdars.ACTION_PIRATE_SHOP] = isPiratePort;
				Sdars.availableActions [(int)Sdars.ACTION_ADMINISTRATION] = !isPiratePort;
				switch (Sdars.GetAction (Sdars.INTERIOR_STATION_MENU)) {
					case (byte)Sdars.ACTION_BRIDGE: // bridge
						SeekRoom (13);
						break;
					case (byte)Sdars.ACTION_CARGO_BAY: // cargo bay
						SeekRoom (14);
						break;
					case (byte)Sdars.ACTION_READYROOM: // readyroom
						SeekRoom (17);
						break;
					case (byte)Sdars.ACTION_ENGINEERING: // engineering
						SeekRoom (15);
						break;
					case (byte)Sdars.ACTION_QUARTERS: // crew quarters
						SeekRoom (16);
						break;
					case (byte)Sdars.ACTION_JOHN: // computer
						SeekRoom (16);
						break;
					case (byte)Sdars.ACTION_DATABASE: // back to ship
						SeekRoom (0);
						break;
					case (byte)Sdars.ACTION_BAR_SHOP: // enter bar
						SeekRoom (1);
						break;
					case (byte)Sdars.ACTION_PARTS_SHOP: // enter shop/exchange/dump
					case (byte)Sdars.ACTION_ADDONS_SHOP:
						SeekRoom (3);
						break;
					case (byte)Sdars.ACTION_SCRAP_SHOP: // enter scrapyard
						SeekRoom (6);
						break;
					case (byte)Sdars.ACTION_BANK: // enter bank
						SeekRoom (10);
						break;
					case (byte)Sdars.ACTION_ADMINISTRATION: // enter administration
						SeekRoom (12);
						break;
					case (byte)Sdars.ACTION_PIRATE_SHOP: // enter pirate shop
						SeekRoom (8);
						break;
					case (byte)Sdars.ACTION_BACK: // undock
						if (EntityUtil.CanDockAt (currentEntity)) {
							// With a fine above zero at a non-pirate port, choosing to undock
							// sends the player to administration instead.
							if (GameState.fine <= 0 | isPiratePort) {
								// Below column 22 the player leaves at once; otherwise path
								// finding heads for room 254 first.
								if (GameState.player3dX < 22) {
									Leave (); // leave via airlock at north end of bridge corridor
								} else {
									SeekRoom (254); // hidden airlock room in docking bay
								}
							} else {
								SeekRoom (12); // administration
							}
						} else {
							Leave ();
						}
						break;
				}
				// An exit key with destruct on only shows the refusal text, since the menu's back
				// action is disabled.
				if (input.lKey || input.escapeKey) {
					if (GameState.destructionSystemOn) {
						ProgramUtil.Message (ProgramState.language.GetText ("cannotLeaveDestructOn"));
					}
				}
			}
		}

		/// <summary>
		/// Ship version of the corridor menu: no shops, bank, bar or administration, and back
		/// always calls Leave.
		/// </summary>
		private void HandleShipInterior ()
		{
			if (!ProgramState.typing && !ProgramState.keyLock) {
				Sdars.availableActions [(int)Sdars.ACTION_BACK] = !GameState.destructionSystemOn;
				switch (Sdars.GetAction (Sdars.INTERIOR_SHIP_MENU)) {
					case (byte)Sdars.ACTION_BRIDGE: // bridge
						SeekRoom (13);
						break;
					case (byte)Sdars.ACTION_CARGO_BAY: // cargo bay
						SeekRoom (14);
						break;
					case (byte)Sdars.ACTION_READYROOM: // readyroom
						SeekRoom (17);
						break;
					case (byte)Sdars.ACTION_ENGINEERING: // engineering
						SeekRoom (15);
						break;
					case (byte)Sdars.ACTION_QUARTERS: // crew quarters
						SeekRoom (16);
						break;
					case (byte)Sdars.ACTION_JOHN: // computer
						SeekRoom (16);
						break;
					case (byte)Sdars.ACTION_DATABASE: // back to ship
						SeekRoom (0);
						break;
					case (byte)Sdars.ACTION_BACK: // undock
						Leave ();
						break;
				}
				if (input.lKey || input.escapeKey) {
					if (GameState.destructionSystemOn) {
						ProgramUtil.Message (ProgramState.language.GetText ("cannotLeaveDestructOn"));
					}
				}
			}
		}

		/// <summary>
		/// Picking a room once sets it as the target and lets path finding walk there. Picking the
		/// same room again while it is still the target places the player straight onto that room's
		/// waypoint, enters it through DetectWaypoint and clears the target.
		/// </summary>
		private void SeekRoom (byte room)
		{
			if (GameState.roomToPathTo == room) {
				if (room == (byte)0) {
					// For room 0 the waypoint lookup depends on which side of column 24 the player
					// stands, passing 24 only from the east side.
					if (GameState.player3dX < 24) {
						InteriorUtil.PutPlayerOnWaypoint (Waypoint.FindWaypointForRoom (GameState.shipAndStationMap.waypoints, room));
					} else {
						InteriorUtil.PutPlayerOnWaypoint (Waypoint.FindWaypointForRoom (GameState.shipAndStationMap.waypoints, room, 24));
					}
				} else {
					InteriorUtil.PutPlayerOnWaypoint (Waypoint.FindWaypointForRoom (GameState.shipAndStationMap.waypoints, room));
				}
				DetectWaypoint ();
				GameState.roomToPathTo = 255;
			} else {
				GameState.roomToPathTo = room;
				// With a target set, DetectWaypoint acts only if the waypoint under the player
				// already belongs to that room.
				DetectWaypoint ();
			}
		}

		private void ProcessMovement (Entity entity)
		{
			// Any key marks the looked-at tile as -1 until DetectTile sets it again after the next
			// settle.
			if (input.GetAnyKey ()) {
				GameState.player3dLookingAtX = -1;
				GameState.player3dLookingAtZ = -1;
			}
			if (!ProgramState.typing) {
				// Movement keys cancel any walk in progress; turning keys cancel theirs in
				// ProcessMovementControls.
				if (input.upKey || input.wKey || input.downKey || input.sKey || input.aKey || input.dKey) {
					GameState.waypointToMoveTo = null;
					GameState.roomToPathTo = 255;
				}
			}
			// The camera uses 8 units per tile, so player tile (3, 5) is reached at camera (24,
			// 40); only then is the player treated as stopped.
			if (MathsUtil.IsSimilar (GameState.camera3dX, 8.0 * GameState.player3dX) && MathsUtil.IsSimilar (GameState.camera3dZ, 8.0 * GameState.player3dZ)) {
				playerMoving = false;
				// Keys work only in room 5 and once the camera faces direction × 45, e.g.
				// direction 3 needs angle 135.
				if (GameState.room == 5 && GameState.camera3dAngleY == MathsUtil.WrapValue (GameState.player3dDirection * 45)) {
					ProcessMovementControls (entity);
				}
				ProcessPathFinding ();
			}
			// GameState.magic is set by DetectWaypoint's room 18 case; reaching column 39 at these
			// varD values changes two tiles and clears the flag, so this runs once per setting.
			if (GameState.magic && GameState.player3dX >= 39) {
				if (entity.varD == 0 || entity.varD == 2 || entity.varD == 9 || entity.varD == 10) {
					InteriorUtil.ChangeTile (GameState.shipAndStationMap, 41, 32, 0, 73);
					InteriorUtil.ChangeTile (GameState.shipAndStationMap, 14, 41, 16);
					GameState.magic = false;
				}
			}
		}

		private void ProcessMovementControls (Entity entity)
		{
			if (!ProgramState.typing) {
				if (!playerMoving) {
					// Records the starting tile so AttemptToMoveInDirection can tell a real move
					// from a blocked one.
					if (lastPlayerX != GameState.player3dX || lastPlayerZ != GameState.player3dZ) {
						lastPlayerX = GameState.player3dX;
						lastPlayerZ = GameState.player3dZ;
					}
					// Only one move per call, with priority up, down, a, then d; the offsets 4, 6
					// and 2 turn the facing to backwards, left and right among the eight
					// directions.
					if (input.upKey || input.wKey) {
						AttemptToMoveInDirection (entity, GameState.player3dDirection);
					} else if (input.downKey || input.sKey) {
						AttemptToMoveInDirection (entity, MathsUtil.WrapDirection (GameState.player3dDirection + 4));
					} else if (input.aKey) {
						AttemptToMoveInDirection (entity, MathsUtil.WrapDirection (GameState.player3dDirection + 6));
					} else if (input.dKey) {
						AttemptToMoveInDirection (entity, MathsUtil.WrapDirection (GameState.player3dDirection + 2));
					}
				}
				// Turning changes the facing at once, even mid-move; ProcessTurnTimer then swings
				// the camera after it.
				if (input.leftKey) {
					GameState.waypointToMoveTo = null;
					GameState.roomToPathTo = 255;
					if (GameState.player3dDirection > (byte)0) {
						GameState.player3dDirection--;
					} else {
						GameState.player3dDirection = 7;
					}
				}
				if (input.rightKey) {
					GameState.waypointToMoveTo = null;
					GameState.roomToPathTo = 255;
					if (GameState.player3dDirection < (byte)7) {
						GameState.player3dDirection++;
					} else {
						GameState.player3dDirection = 0;
					}
				}
				if (lastPlayerDirection != GameState.player3dDirection) {
					DetectAirlock (entity);
				}
				lastPlayerDirection = GameState.player3dDirection;
			}
		}

		/// <summary>
		/// Tries one step in a direction from 0 (north) clockwise to 7. playerMoving is set even
		/// when blocked; the camera is then already on the tile, so ProcessMovement clears it on
		/// the next call.
		/// </summary>
		private void AttemptToMoveInDirection (Entity entity, byte direction)
		{
			playerMoving = true;
			GameState.waypointToMoveTo = null;
			switch (direction) {
				case (byte)0: // n
					if (InteriorUtil.TileIsPassable (GameState.player3dX, GameState.player3dZ + 1)) {
						GameState.player3dZ++;
					}
					break;
				case (byte)1: // ne
					// A diagonal step needs both side neighbours passable or diagonal and the
					// target passable, so corners of walls cannot be cut: north-east from (10, 10)
					// checks (10, 11) and (11, 10), then (11, 11).
					if (((InteriorUtil.TileIsPassable (GameState.player3dX, GameState.player3dZ + 1)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX, GameState.player3dZ + 1))) && ((InteriorUtil.TileIsPassable (GameState.player3dX + 1, GameState.player3dZ)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX + 1, GameState.player3dZ)))) {
						if (InteriorUtil.TileIsPassable (GameState.player3dX + 1, GameState.player3dZ + 1)) {
							GameState.player3dX++;
							GameState.player3dZ++;
						}
					}
					break;
				case (byte)2: // e
					if (InteriorUtil.TileIsPassable (GameState.player3dX + 1, GameState.player3dZ)) {
						GameState.player3dX++;
					}
					break;
				case (byte)3: // se
					if (((InteriorUtil.TileIsPassable (GameState.player3dX, GameState.player3dZ - 1)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX, GameState.player3dZ - 1))) && ((InteriorUtil.TileIsPassable (GameState.player3dX + 1, GameState.player3dZ)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX + 1, GameState.player3dZ)))) {
						if (InteriorUtil.TileIsPassable (GameState.player3dX + 1, GameState.player3dZ - 1)) {
							GameState.player3dX++;
							GameState.player3dZ--;
						}
					}
					break;
				case (byte)4: // s
					if (InteriorUtil.TileIsPassable (GameState.player3dX, GameState.player3dZ - 1)) {
						GameState.player3dZ--;
					}
					break;
				case (byte)5: // sw
					if (((InteriorUtil.TileIsPassable (GameState.player3dX, GameState.player3dZ - 1)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX, GameState.player3dZ - 1))) && ((InteriorUtil.TileIsPassable (GameState.player3dX - 1, GameState.player3dZ)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX - 1, GameState.player3dZ)))) {
						if (InteriorUtil.TileIsPassable (GameState.player3dX - 1, GameState.player3dZ - 1)) {
							GameState.player3dX--;
							GameState.player3dZ--;
						}
					}
					break;
				case (byte)6: // w
					if (InteriorUtil.TileIsPassable (GameState.player3dX - 1, GameState.player3dZ)) {
						GameState.player3dX--;
					}
					break;
				case (byte)7: // nw
					if (((InteriorUtil.TileIsPassable (GameState.player3dX, GameState.player3dZ + 1)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX, GameState.player3dZ + 1))) && ((InteriorUtil.TileIsPassable (GameState.player3dX - 1, GameState.player3dZ)) || (InteriorUtil.TileIsDiagonal (GameState.player3dX - 1, GameState.player3dZ)))) {
						if (InteriorUtil.TileIsPassable (GameState.player3dX - 1, GameState.player3dZ + 1)) {
							GameState.player3dX--;
							GameState.player3dZ++;
						}
					}
					break;
			}
			// Airlock and DetectMagic checks run only after the tile really changed.
			if (lastPlayerX != GameState.player3dX || lastPlayerZ != GameState.player3dZ) {
				DetectAirlock (entity);
				DetectMagic ();
			}
		}

		/// <summary>
		/// Looks up the waypoint under the player for the current facing and acts only if it
		/// belongs to the target room or no target is set. Room guards below stop a repeated
		/// detection from beeping or resetting again.
		/// </summary>
		private void DetectWaypoint ()
		{
			System currentSystem = PlayerUtil.GetCurrentSystem ();
			Entity currentEntity = PlayerUtil.GetCurrentEntity (currentSystem);
			bool isPiratePort = EntityUtil.IsPiratePort (currentSystem, currentEntity);
			Waypoint waypoint = Waypoint.FindWaypointAtPosition (GameState.shipAndStationMap.waypoints, GameState.player3dX, GameState.player3dZ, GameState.player3dDirection);
			if (waypoint != null) {
				if (waypoint.room == GameState.roomToPathTo || GameState.roomToPathTo == 255) {
					GameState.waypointToMoveTo = null;
					switch (waypoint.room) {
						// These rooms have no entry action from a waypoint.
						case (byte)2: // channel
						case (byte)5: // ship exterior
						case (byte)7: // rockblaster
						case (byte)9: // spacejack
						case (byte)11: // mazebase
							break;
						case (byte)13: // bridge
							if (GameState.room != (byte)13) {
								beeper.BeepAcknowledge ();
								ShipUtil.ResetBridge ();
								GameState.room = (byte)13;
							}
							break;
						case (byte)17: // cargo bay
							if (GameState.room != (byte)17) {
								beeper.BeepAcknowledge ();
								GameState.room = (byte)17;
							}
							break;
						case (byte)18: // readyroom
							// At a pirate port with these varD values, the room 18 waypoint shows
							// a message, changes two tiles and sets GameState.magic for
							// ProcessMovement to act on.
							if (isPiratePort && (currentEntity.varD == 0 || currentEntity.varD == 2 || currentEntity.varD == 9 || currentEntity.varD == 10)) {
								ProgramUtil.Message (ObfuscationUtil.Deobfuscate (ProgramState.language.GetText ("wrongTowards")));
								InteriorUtil.ChangeTile (GameState.shipAndStationMap, 41, 32, 14, 78);
								InteriorUtil.ChangeTile (GameState.shipAndStationMap, 14, 41, 82);
								GameState.magic = true;
							}
							break;
						case (byte)14: // engineering
							if (GameState.room != (byte)14) {
								beeper.BeepAcknowledge ();
								GameState.room = (byte)14;
							}
							break;
						case (byte)0: // database computer
							EnterDatabase ();
							break;
						case (byte)16: // crew quarters
							if (GameState.room != (byte)16) {
								beeper.BeepAcknowledge ();
								CrewUtil.Process ();
								GameState.room = (byte)16;
							}
							break;
						case (byte)15: // computer
							if (GameState.room != (byte)15) {
								beeper.BeepAcknowledge ();
								GameState.room = (byte)15;
							}
							break;
						case (byte)3: // parts emporium/ dump emporium
						case (byte)4:
							// Same parity rule as the station menu, so the waypoint opens
							// whichever shop the menu offered.
							if (((GameState.inSystem + GameState.inEntity) % 2) == 0) {
								EnterAddonsShop ();
							} else if (((GameState.inSystem + GameState.inEntity) % 2) == 1) {
								EnterPartsShop ();
							}
							break;
						case (byte)1: // bar
							EnterBar ();
							break;
						case (byte)10: // bank
							EnterBank ();
							break;
						case (byte)6: // scrapyard
							EnterScrapyard ();
							break;
						case (byte)8: // pirate shop
							EnterPirateShop ();
							break;
						case (byte)12: // administration
							if (!isPiratePort) {
								EnterAdministration ();
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Sets the looked-at tile to the neighbour in the facing direction; facing 5 at (10, 10)
		/// gives (9, 9). The default also covers 8 and treats it as north.
		/// </summary>
		private void DetectTile ()
		{
			switch (GameState.player3dDirection) {
				case (byte)0: // n
				default:
					GameState.player3dLookingAtX = GameState.player3dX;
					GameState.player3dLookingAtZ = GameState.player3dZ + 1;
					break;
				case (byte)1: // ne
					GameState.player3dLookingAtX = GameState.player3dX + 1;
					GameState.player3dLookingAtZ = GameState.player3dZ + 1;
					break;
				case (byte)2: // e
					GameState.player3dLookingAtX = GameState.player3dX + 1;
					GameState.player3dLookingAtZ = GameState.player3dZ;
					break;
				case (byte)3: // se
					GameState.player3dLookingAtX = GameState.player3dX + 1;
					GameState.player3dLookingAtZ = GameState.player3dZ - 1;
					break;
				case (byte)4: // s
					GameState.player3dLookingAtX = GameState.player3dX;
					GameState.player3dLookingAtZ = GameState.player3dZ - 1;
					break;
				case (byte)5: // sw
					GameState.player3dLookingAtX = GameState.player3dX - 1;
					GameState.player3dLookingAtZ = GameState.player3dZ - 1;
					break;
				case (byte)6: // w
					GameState.player3dLookingAtX = GameState.player3dX - 1;
					GameState.player3dLookingAtZ = GameState.player3dZ;
					break;
				case (byte)7: // nw
					GameState.player3dLookingAtX = GameState.player3dX - 1;
					GameState.player3dLookingAtZ = GameState.player3dZ + 1;
					break;
			}
		}

		private void DetectAvatar ()
		{
			// Each patron tile value picks a block of four frames as base + Next(4): 65 gives 12
			// to 15, 68 gives 27 to 30; other values start nothing.
			switch (GameState.shipAndStationMap.textureTiles [GameState.player3dLookingAtX, GameState.player3dLookingAtZ]) {
				case 62: // m
					Converse ((byte)random.Next (4));
					break;
				case 68: // bk
					Converse ((byte)(27 + random.Next (4)));
					break;
				case 63: // f
					Converse ((byte)(4 + random.Next (4)));
					break;
				case 64: // l
					Converse ((byte)(8 + random.Next (4)));
					break;
				case 65: // w
					Converse ((byte)(12 + random.Next (4)));
					break;
				case 66: // x
					Converse ((byte)(16 + random.Next (4)));
					break;
				case 67: // s
					Converse ((byte)(20 + random.Next (4)));
					break;
			}
		}

		/// <summary>
		/// Opens a patron conversation with the given frame and random text, which makes Process
		/// route input to HandleConversation.
		/// </summary>
		private void Converse (byte frame)
		{
			// Topic 0 is kept only for frames 4 to 7 (tile 63); any other frame redraws from 1 to
			// 32.
			int category = random.Next (33);
			if (category == 0 && (frame < 4 || frame > 7)) {
				category = 1 + random.Next (32);
			}
			// With doggos set, frames 0 to 3 move to 27 to 30, the same block tile 68 uses.
			if (GameState.doggos && frame >= 0 && frame <= 3) {
				frame += 27;
			}
			// One draw in five from Next(5) uses random nonsense instead of the patronConversation
			// text for the topic.
			GameState.conversation = new Transmission (frame, -1, -1, -1, -1,
				(random.Next (5) == 0) ? LanguageUtil.GetRandomNonsense () : ProgramState.language.GetText ("patronConversation" + category.ToString ()));
			GameState.conversationCanBeRecruited = false;
		}

		/// <summary>
		/// Any of l, space, enter or escape closes the conversation and clears jobIndex to -1 and
		/// the recruit flag.
		/// </summary>
		private void HandleConversation ()
		{
			if (input.lKey || input.spaceKey || input.enterKey || input.escapeKey) {
				beeper.BeepMessage ();
				GameState.jobIndex = -1;
				GameState.conversation = null;
				GameState.conversationCanBeRecruited = false;
			}
		}

		private void DetectAirlock (Entity entity)
		{
			// Fires only at tile (21, 32) facing east (2) aboard an entity that cannot be docked
			// at.
			if (GameState.player3dX == 21 && GameState.player3dZ == 32 && GameState.player3dDirection == 2 && !EntityUtil.CanDockAt (entity)) {
				beeper.BeepMessage ();
				ProgramUtil.Message (ProgramState.language.GetText ("airlockDoor"));
			}
		}

		private void DetectMagic ()
		{
			// Runs on every key move onto these tiles, so the messages and the tile change at (30,
			// 19) repeat on each return.
			if (GameState.player3dX == 29 && GameState.player3dZ == 19) { // first warning
				beeper.BeepMessage ();
				ProgramUtil.Message (ObfuscationUtil.Deobfuscate (ProgramState.language.GetText ("directionalCluster")));
				InteriorUtil.ChangeTile (GameState.shipAndStationMap, 30, 19, 4, 6);
			}
			if (GameState.player3dX == 29 && GameState.player3dZ == 20) { // final warning
				beeper.BeepMessage ();
				ProgramUtil.Message (ObfuscationUtil.Deobfuscate (ProgramState.language.GetText ("directionalClusterFinal")));
			}
		}

		/// <summary>
		/// Called only while the camera sits on the player's tile, so each step is one tile
		/// followed by a full glide. Without a next waypoint it picks one; with one it faces it and
		/// steps toward it.
		/// </summary>
		private void ProcessPathFinding ()
		{
			if (GameState.roomToPathTo != 255) {
				if (GameState.waypointToMoveTo == null) {
					// Direction 8 is passed here instead of the facing.
					Waypoint currentWaypoint = Waypoint.FindWaypointAtPosition (GameState.shipAndStationMap.waypoints, GameState.player3dX, GameState.player3dZ, 8);
					if (currentWaypoint == null) {
						// Off the waypoint graph, the player first heads for the closest waypoint.
						GameState.waypointToMoveTo = Waypoint.FindClosestWaypointToPosition (GameState.shipAndStationMap.waypoints, GameState.player3dX, GameState.player3dZ);
					} else {
						if (currentWaypoint.room == GameState.roomToPathTo) {
							GameState.roomToPathTo = 255;
							GameState.waypointToMoveTo = null;
						} else {
							GameState.waypointToMoveTo = Waypoint.FindPathFromWaypointToRoom (currentWaypoint, GameState.roomToPathTo);
						}
					}
				} else {
					int waypointX = GameState.waypointToMoveTo.x;
					int waypointZ = GameState.waypointToMoveTo.z;
					// Facing comes from the signs of the waypoint's offsets: waypoint (12, 8) from
					// (10, 10) gives direction 3, and the step below moves to (11, 9).
					if (waypointX == GameState.player3dX) {
						if (waypointZ < GameState.player3dZ) {
							GameState.player3dDirection = 4;
						}
						if (waypointZ > GameState.player3dZ) {
							GameState.player3dDirection = 0;
						}
					}
					if (waypointX < GameState.player3dX) {
						if (waypointZ == GameState.player3dZ) {
							GameState.player3dDirection = 6;
						}
						if (waypointZ < GameState.player3dZ) {
							GameState.player3dDirection = 5;
						}
						if (waypointZ > GameState.player3dZ) {
							GameState.player3dDirection = 7;
						}
					}
					if (waypointX > GameState.player3dX) {
						if (waypointZ == GameState.player3dZ) {
							GameState.player3dDirection = 2;
						}
						if (waypointZ < GameState.player3dZ) {
							GameState.player3dDirection = 3;
						}
						if (waypointZ > GameState.player3dZ) {
							GameState.player3dDirection = 1;
						}
					}
					if (waypointX < GameState.player3dX) {
						GameState.player3dX--;
					}
					if (waypointX > GameState.player3dX) {
						GameState.player3dX++;
					}
					if (waypointZ < GameState.player3dZ) {
						GameState.player3dZ--;
					}
					if (waypointZ > GameState.player3dZ) {
						GameState.player3dZ++;
					}
					// Arrival also needs the camera to have stopped on the last tick. At the
					// destination, the waypoint's own facing is taken if below 8, so
					// DetectWaypoint's facing-based lookup finds it.
					if (!cameraMoving && GameState.player3dX == waypointX && GameState.player3dZ == waypointZ) {
						if (GameState.waypointToMoveTo.room == GameState.roomToPathTo && GameState.waypointToMoveTo.direction < 8) {
							GameState.player3dDirection = GameState.waypointToMoveTo.direction;
						}
						GameState.waypointToMoveTo = null;
						DetectWaypoint ();
					}
				}
			}
		}

		private void ProcessTimers (long currentTime, System system)
		{
			ProcessMovementTimer (currentTime);
			ProcessTurnTimer (currentTime);
			// With no current system the system tick is skipped.
			if (system != null) {
				ProcessSystemTimer (system, currentTime);
			}
		}

		private void ProcessMovementTimer (long currentTime)
		{
			// Every 50 ms the camera moves one unit per axis toward 8 × the player's tile, so one
			// tile takes 8 ticks, about 400 ms.
			if (currentTime >= lastMoveTime + 50) {
				cameraMoving = false;
				if (GameState.camera3dX < 8.0 * GameState.player3dX) {
					GameState.camera3dX++;
					cameraMoving = true;
				}
				if (GameState.camera3dX > 8.0 * GameState.player3dX) {
					GameState.camera3dX--;
					cameraMoving = true;
				}
				if (GameState.camera3dZ < 8.0 * GameState.player3dZ) {
					GameState.camera3dZ++;
					cameraMoving = true;
				}
				if (GameState.camera3dZ > 8.0 * GameState.player3dZ) {
					GameState.camera3dZ--;
					cameraMoving = true;
				}
				if (!cameraMoving) {
					if (lastCamera3dX != GameState.camera3dX || lastCamera3dZ != GameState.camera3dZ) {
						// During path finding, detection is left to ProcessPathFinding, which
						// calls DetectWaypoint on arrival.
						if (GameState.roomToPathTo == 255) {
							DetectWaypoint ();
							DetectTile ();
							DetectAvatar ();
						}
						lastCamera3dX = (int)GameState.camera3dX;
						lastCamera3dZ = (int)GameState.camera3dZ;
					}
				}
				lastMoveTime = currentTime;
			}
		}

		private void ProcessTurnTimer (long currentTime)
		{
			// Direction 8 is folded to 0 before the target angle is worked out.
			if (currentTime >= lastTurnTime + 2) {
				if (GameState.player3dDirection == (byte)8) {
					GameState.player3dDirection = 0;
				}
				double cameraAngle = MathsUtil.WrapValue (GameState.camera3dAngleY);
				bool cameraTurning = false;
				double playerAngle = GameState.player3dDirection * 45;
				// Turns 5 degrees the shorter way: camera at 10 with player at 315 goes down
				// through 0 rather than up. Steps of 5 land exactly on any multiple of 45 when the
				// angle starts on a multiple of 5.
				if (cameraAngle < 180 && playerAngle > cameraAngle + 180) {
					cameraAngle -= 5;
					cameraTurning = true;
				} else if (cameraAngle > 180 && playerAngle < cameraAngle - 180) {
					cameraAngle += 5;
					cameraTurning = true;
				} else if (playerAngle > cameraAngle) {
					cameraAngle += 5;
					cameraTurning = true;
				} else if (playerAngle < cameraAngle) {
					cameraAngle -= 5;
					cameraTurning = true;
				}
				GameState.camera3dAngleY = cameraAngle;
				if (!cameraTurning) {
					if (lastCameraAngleY != (int)GameState.camera3dAngleY) {
						if (GameState.roomToPathTo == 255) {
							DetectWaypoint ();
							DetectTile ();
							DetectAvatar ();
						}
						lastCameraAngleY = (int)GameState.camera3dAngleY;
					}
				}
				lastTurnTime = currentTime;
			}
		}

		private void ProcessSystemTimer (System system, long currentTime)
		{
			// Ticks the current system at most once per 100 ms.
			if (currentTime >= lastSystemEntityAngleTime + 100) {
				system.Tick ();
				lastSystemEntityAngleTime = currentTime;
			}
		}

		private void EnterDatabase ()
		{
			if (GameState.room != 0) {
				beeper.BeepAcknowledge ();
				GameState.room = 0;
				// The database clears currentMenu rather than loading a room menu.
				GameState.currentMenu = null;
				Graphics2D.RefreshDatabaseFade ();
			}
		}

		private void Leave ()
		{
			beeper.BeepAcknowledge ();
			// Room 5 is set even with destruct on; only the transition out is withheld.
			GameState.room = 5;
			GameState.roomToPathTo = 255;
			GameState.waypointToMoveTo = null;
			if (GameState.destructionSystemOn) {
				ProgramUtil.Message (ProgramState.language.GetText ("cannotLeaveDestructOn"));
			} else {
				GameUtil.Transition (GameState.zoom, 0);
			}
		}

		private void EnterAddonsShop ()
		{
			// The room guard stops a repeated detection from beeping again or rebuilding the menu;
			// the shop, scrapyard and bar entries below follow the same pattern.
			if (GameState.room != 4) {
				beeper.BeepAcknowledge ();
				GameState.room = 4;
				GameState.currentMenu = GameUtil.GetRoomMenu (GameState.room);
			}
		}

		private void EnterPartsShop ()
		{
			if (GameState.room != 3) {
				beeper.BeepAcknowledge ();
				GameState.room = 3;
				GameState.currentMenu = GameUtil.GetRoomMenu (GameState.room);
			}
		}

		private void EnterScrapyard ()
		{
			if (GameState.room != 6) {
				beeper.BeepAcknowledge ();
				GameState.room = 6;
				GameState.currentMenu = GameUtil.GetRoomMenu (GameState.room);
			}
		}

		private void EnterBar ()
		{
			if (GameState.room != 1) {
				beeper.BeepAcknowledge ();
				GameState.room = 1;
				GameState.currentMenu = GameUtil.GetRoomMenu (GameState.room);
			}
		}

		private void EnterBank ()
		{
			// Unlike the shops, the bank sets no menu here.
			if (GameState.room != 10) {
				beeper.BeepAcknowledge ();
				GameState.room = 10;
			}
		}

		private void EnterPirateShop ()
		{
			if (GameState.room != 8) {
				beeper.BeepAcknowledge ();
				Entity currentEntity = PlayerUtil.GetCurrentEntity (PlayerUtil.GetCurrentSystem ());
				// Collectible 253 is granted on the first pirate shop visit only, with a message
				// and a headline naming the entity.
				if (!AttributeUtil.Contains (GameState.collectibles, 253)) {
					AttributeUtil.Add (GameState.collectibles, (byte)253);
					GameUtil.CheckCollectibles ();
					ProgramUtil.Message (ProgramState.language.GetText ("collectedCollectible", ProgramState.language.GetTileName (253)));
					GameState.headline = ProgramState.language.GetText ("eventCollectible") + currentEntity.name;
				}
				GameState.room = 8;
				GameState.currentMenu = GameUtil.GetRoomMenu (GameState.room);
			}
		}

		private void EnterAdministration ()
		{
			// Bounty ships are refreshed before entering, with no beep.
			if (GameState.room != 12) {
				InterfaceUtil.UpdateBountyShips ();
				GameState.room = 12;
			}
		}
	}
}
