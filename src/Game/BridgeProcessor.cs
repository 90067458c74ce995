/*
 * Drives the ship's bridge screen once per frame: Process reads the shared game state, handles the
 * room-wide keys, then runs either the self-destruct code entry or the controls of whichever of
 * three bridge interfaces is showing, and finally advances two timers. The interfaces are stats,
 * actions against the entity the ship is at, and the list of ships in the current system. Most
 * actions report through bridge chat lines attributed to a crew member from ActionUtil. Nearly all
 * state lives in the static GameState, so the results of one action, such as a creature's varB,
 * steer later actions and later frames.
 */
using System;
using System.Collections.Generic;

namespace Game
{
	internal class BridgeProcessor
	{
		/// <summary>
		/// Time of the last 50 ms encounter-animation step; starts at 0, so the first frame with a
		/// clock at or past 50 runs a step at once.
		/// </summary>
		private long lastEncounterTick;

		/// <summary>
		/// Time of the last 200 ms cloud update for the current entity; starts at 0 like
		/// lastEncounterTick.
		/// </summary>
		private long lastCloudsUpdate;

		/// <summary>
		/// One generator per processor, used only by Grab for collectible chances and loot rolls.
		/// </summary>
		private readonly Random random;

		private Beeper beeper;

		private Input input;

		public BridgeProcessor(Input input, Beeper beeper)
		{
			this.input = input;
			this.beeper = beeper;
			this.random = new Random();
		}

		/// <summary>
		/// Reads the clock, system and entity once and hands them down, so every handler in a frame
		/// works on the same snapshot.
		/// </summary>
		public void Process()
		{
			long millis = ProgramUtil.GetMillis();
			System currentSystem = PlayerUtil.GetCurrentSystem();
			Entity currentEntity = PlayerUtil.GetCurrentEntity(currentSystem);
			ProcessGeneralControls();
			// The three context-cycling actions (40-42, used in ProcessContextControls) are
			// switched off while the destruction system is on, so the interface cannot be changed
			// during code entry.
			Sdars.availableActions[41] = Sdars.availableActions[42] = Sdars.availableActions[40] = !GameState.destructionSystemOn;
			if (GameState.destructionSystemOn)
			{
				ProcessSelfDestructControls();
			}
			else
			{
				// bridgeInterface only takes 0, 1 or 2 here because ProcessContextControls wraps
				// it; any other value falls back to the stats interface.
				switch (GameState.bridgeInterface)
				{
				case 0:
				default:
					ProcessContextControls(Sdars.BRIDGE_STATS_CONTEXT_MENU);
					break;
				case 1:
					ProcessContextControls(Sdars.BRIDGE_ACTIONS_CONTEXT_MENU);
					ProcessActionControls(currentSystem, currentEntity);
					break;
				case 2:
					ProcessContextControls(Sdars.BRIDGE_LOCAL_SHIPS_CONTEXT_MENU);
					ProcessLocalShipsControls(currentSystem);
					break;
				}
			}
			// A lastBridgeMessageTime of -1 means nothing is pending; otherwise the bridge is
			// reset 30000 ms after the message, e.g. a message at 100000 clears on the first frame
			// at 130000 or later.
			if (GameState.lastBridgeMessageTime > -1 && millis >= GameState.lastBridgeMessageTime + 30000)
			{
				ShipUtil.ResetBridge();
			}
			ProcessTimers(millis, currentEntity);
		}

		/// <summary>
		/// Handles the keys that work in every bridge interface; the destruction system being on
		/// blocks every way out of the room except Leave.
		/// </summary>
		private void ProcessGeneralControls()
		{
			if (ProgramState.typing || ProgramState.keyLock)
			{
				return;
			}
			Sdars.availableActions[39] = !GameState.destructionSystemOn;
			switch (Sdars.GetAction(Sdars.ROOM_GENERAL_MENU))
			{
			// Action 39 is made unavailable just above while the destruction system is on; the b
			// key below gets the same rule by message.
			case 39:
				GameUtil.Transition(GameState.zoom, 0);
				break;
			case 19:
				Leave();
				break;
			}
			// The v key is not handled here beyond the refusal message.
			if (input.vKey && GameState.destructionSystemOn)
			{
				ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
			}
			if (input.bKey)
			{
				if (GameState.destructionSystemOn)
				{
					ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
				}
				else
				{
					GameUtil.Transition(GameState.zoom, 0);
				}
			}
		}

		/// <summary>
		/// Code entry runs only while no countdown is active: the keys d, e, a, d must arrive in
		/// that order, each one beeping and moving destructionCode forward from 0 to 3. A wrong key
		/// does nothing and does not reset the code.
		/// </summary>
		private void ProcessSelfDestructControls()
		{
			if (ProgramState.keyLock || ProgramState.typing)
			{
				return;
			}
			// The o key is checked before the code keys, so an abort in the same frame clears
			// destructionCode before it could advance.
			if (input.oKey)
			{
				AbortSelfDestruct();
			}
			// Once InitiateSelfDestruct has set a positive countdown, further code keys are
			// ignored until the countdown is back at 0 or aborted.
			if (GameState.destructionCountdown <= 0)
			{
				switch (GameState.destructionCode)
				{
				case 0:
				default:
					if (input.dKey)
					{
						beeper.BeepAcknowledge();
						GameState.destructionCode++;
					}
					break;
				case 1:
					if (input.eKey)
					{
						beeper.BeepAcknowledge();
						GameState.destructionCode++;
					}
					break;
				case 2:
					if (input.aKey)
					{
						beeper.BeepAcknowledge();
						GameState.destructionCode++;
					}
					break;
				// The fourth key (d again) finishes the sequence; InitiateSelfDestruct sets
				// destructionCode back to 0 rather than 4.
				case 3:
					if (input.dKey)
					{
						beeper.BeepAcknowledge();
						InitiateSelfDestruct();
					}
					break;
				}
			}
		}

		/// <summary>
		/// Turns the whole system off and clears both the countdown and the partial code, then
		/// refreshes the interior readout so it matches the cleared state.
		/// </summary>
		private void AbortSelfDestruct()
		{
			GameState.destructionSystemOn = false;
			GameState.destructionCountdown = 0;
			GameState.destructionCode = 0;
			InteriorUtil.UpdateInteriorCountdownReadout();
		}

		/// <summary>
		/// Starts a countdown of 30 and clears the code so a later entry begins from d again; the
		/// destruction system flag stays on.
		/// </summary>
		private void InitiateSelfDestruct()
		{
			GameState.destructionCountdown = 30;
			GameState.destructionCode = 0;
			InteriorUtil.UpdateInteriorCountdownReadout();
		}

		/// <summary>
		/// Cycles the bridge interface 0 to 1 to 2 and back to 0 when any of actions 40-42 is
		/// chosen, whichever menu is passed in.
		/// </summary>
		private void ProcessContextControls(SdarsButton[] menu)
		{
			if (ProgramState.typing || ProgramState.keyLock)
			{
				return;
			}
			switch (Sdars.GetAction(menu))
			{
			case 40:
			case 41:
			case 42:
				// Sdars is reset before the interface changes so the next menu does not start with
				// the old selection.
				Sdars.Reset();
				GameState.bridgeInterface++;
				// Entering the local-ships interface (2) resets the bridge display; the wrap to 0
				// happens only after this check, so going from 2 to 0 does not reset it.
				switch (GameState.bridgeInterface)
				{
				case 2:
					ShipUtil.ResetBridge();
					break;
				}
				if (GameState.bridgeInterface > 2)
				{
					GameState.bridgeInterface = 0;
				}
				break;
			case 107:
				InterfaceUtil.InitialiseSearchForShip();
				break;
			}
		}

		/// <summary>
		/// Availability flags are set before the menu is read, so the choice made in this frame
		/// uses the current entity and addons. Ram, back away, evade and zap need an entity and
		/// bodyAvailable; grab also needs addon 145; the long-range scan depends only on addon 163.
		/// </summary>
		private void ProcessActionControls(System system, Entity entity)
		{
			if (ProgramState.keyLock || ProgramState.typing)
			{
				return;
			}
			bool canInteract = entity != null && GameState.bodyAvailable;
			Sdars.availableActions[49] = canInteract;
			Sdars.availableActions[50] = canInteract;
			Sdars.availableActions[51] = canInteract;
			Sdars.availableActions[53] = canInteract;
			Sdars.availableActions[48] = canInteract && AttributeUtil.Contains(GameState.addons, 145);
			Sdars.availableActions[45] = AttributeUtil.Contains(GameState.addons, 163);
			switch (Sdars.GetAction(Sdars.BRIDGE_ACTIONS_MENU))
			{
			case 43:
				Jam(entity);
				break;
			case 44:
				Scan(entity);
				break;
			case 45:
				LongRangeScan(system);
				break;
			case 46:
				BeamIn(entity);
				break;
			case 49:
				PrepareForRam(entity);
				break;
			case 50:
				BackAway(entity);
				break;
			case 51:
				EvasiveManeuvers(entity);
				break;
			case 52:
				FireFutons(entity);
				break;
			case 53:
				Zap(entity);
				break;
			case 48:
				Grab(entity);
				break;
			case 54:
				ToggleShields(entity);
				break;
			case 55:
				ToggleParkingOrbit();
				break;
			case 56:
				ToggleDampeners();
				break;
			case 113:
				ActivateDestructionSystem();
				break;
			}
		}

		/// <summary>
		/// Each creature branch may change the entity's state. A type 8 entity with varB 5 destroys
		/// the ship unless shields are up, and a type 9 entity gets varB 60, which makes a later
		/// Zap count as an attack. Unlisted types return without any message.
		/// </summary>
		private void Jam(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(10))
			{
				if (currentEntity != null)
				{
					switch (currentEntity.type)
					{
					default:
						return;
					case 1:
					case 5:
					case 10:
					case 11:
					case 12:
					case 13:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("jamInanimate"), ActionUtil.GetCrewMemberWhoCanPerform(10));
						return;
					case 2:
					case 3:
					case 4:
					case 7:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("jamLargeObject"), ActionUtil.GetCrewMemberWhoCanPerform(10));
						return;
					case 8:
						// This varB 5 with shields down check recurs in most actions below;
						// EvasiveManeuvers and Zap set varB to 5, so either one followed by any
						// action here without shields ends the ship.
						if (currentEntity.varB == 5 && !GameState.shields)
						{
							ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
							ShipUtil.Destroy(3);
						}
						else
						{
							ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("jamGuttelus"), ActionUtil.GetCrewMemberWhoCanPerform(10));
						}
						return;
					case 9:
						currentEntity.varB = 60;
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("jamDrengelus"), ActionUtil.GetCrewMemberWhoCanPerform(10));
						return;
					}
				}
				ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("nothingToJam"), ActionUtil.GetCrewMemberWhoCanPerform(10));
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Picks one chat line by entity type, uses capability 9 for both the check and the
		/// speaking crew member, and, like Jam, falls through to the nothing-to-scan line only when
		/// there is no entity.
		/// </summary>
		private void Scan(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(9))
			{
				if (currentEntity != null)
				{
					switch (currentEntity.type)
					{
					default:
						return;
					case 1:
						{
							string rocksKey;
							// varD selects the rock variant (1, 2, 3, anything else generic), then
							// a name ending in X overrides it whatever varD was.
							switch (currentEntity.varD)
							{
							case 1:
								rocksKey = "scanLargeRocks";
								break;
							case 2:
								rocksKey = "scanSmallRocks";
								break;
							case 3:
								rocksKey = "scanShardsRocks";
								break;
							default:
								rocksKey = "scanRocks";
								break;
							}
							if (currentEntity.name.EndsWith("X"))
							{
								rocksKey = "scanSanctuaryRocks";
							}
							ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText(rocksKey), ActionUtil.GetCrewMemberWhoCanPerform(9));
							return;
						}
					case 2:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanMoon"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 3:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanPlanet"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 4:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanGasGiant"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 5:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanMaterial"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 7:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanStation"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 8:
						if (currentEntity.varB == 5 && !GameState.shields)
						{
							ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
							ShipUtil.Destroy(3);
						}
						else
						{
							ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanGuttelus"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						}
						return;
					case 9:
						// Scanning a type 9 entity sets varB 30, the state in which Zap turns it
						// into a glowing heart instead of destroying it outright.
						currentEntity.varB = 30;
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanDrengelus", currentEntity.varD), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 10:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanHeart"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 11:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanHusk"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 12:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanComet"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					case 13:
						ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("scanSpores"), ActionUtil.GetCrewMemberWhoCanPerform(9));
						return;
					}
				}
				ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("nothingToScan"), ActionUtil.GetCrewMemberWhoCanPerform(9));
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Reports on one neighbouring system, chosen by cosmosClock % 4 as n, e, s or w; an even
		/// neighbour index gives a resource report and an odd one an entity report. For example
		/// clock 10 gives 2, so system.s is used; if s is 12 the resource scan runs. An index of -1
		/// gives -1 % 2 == -1 in C#, so it takes the entity branch, which then reports nothing
		/// found.
		/// </summary>
		private void LongRangeScan(System system)
		{
			if (ActionUtil.CanPerform(9))
			{
				switch (GameState.cosmosClock % 4L)
				{
				case 0L:
				default:
					if (system.n % 2 == 0)
					{
						GenerateResourceScan(system.n);
					}
					else
					{
						GenerateEntityScan(system.n);
					}
					break;
				case 1L:
					if (system.e % 2 == 0)
					{
						GenerateResourceScan(system.e);
					}
					else
					{
						GenerateEntityScan(system.e);
					}
					break;
				case 2L:
					if (system.s % 2 == 0)
					{
						GenerateResourceScan(system.s);
					}
					else
					{
						GenerateEntityScan(system.s);
					}
					break;
				case 3L:
					if (system.w % 2 == 0)
					{
						GenerateResourceScan(system.w);
					}
					else
					{
						GenerateEntityScan(system.w);
					}
					break;
				}
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// The entity sampled is cosmosClock % entity count, e.g. clock 7 with 3 entities picks
		/// index 1, so the report changes as the clock moves. Only the listed body types are
		/// searched, and any miss, null slot or empty system ends in the single no-resource line.
		/// </summary>
		private void GenerateResourceScan(int systemIndex)
		{
			if (systemIndex > -1)
			{
				System system = GameState.systems[systemIndex];
				if (system.entities != null && system.entities.Length != 0)
				{
					Entity entity = system.entities[GameState.cosmosClock % system.entities.Length];
					if (entity != null)
					{
						switch (entity.type)
						{
						case 1:
						case 2:
						case 3:
						case 4:
						case 7:
						case 12:
							{
								byte rawResource = FindRawResource(entity);
								if (rawResource > 0)
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanResource", ProgramState.language.GetTileName(rawResource), entity.name, system.name), 0);
									return;
								}
								break;
							}
						}
					}
				}
			}
			ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanNoResource"), 0);
		}

		/// <summary>
		/// Walks the entities in order and reports the first one of a listed type (7, 8, 9 or 13),
		/// so a system with both a station and a creature always reports whichever comes first in
		/// the array.
		/// </summary>
		private void GenerateEntityScan(int systemIndex)
		{
			if (systemIndex > -1)
			{
				System system = GameState.systems[systemIndex];
				if (system.entities != null && system.entities.Length != 0)
				{
					int entityIndex = 0;
					Entity[] entities = system.entities;
					foreach (Entity entity in entities)
					{
						if (entity != null)
						{
							switch (entity.type)
							{
							case 7:
								if (EntityUtil.IsPiratePort(system, entity))
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanPirateStation", system.name), 0);
								}
								else
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanStation", system.name), 0);
								}
								return;
							case 8:
								ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanGuttelus"), 0);
								return;
							case 9:
								ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanDrengelus"), 0);
								return;
							case 13:
								ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanSpores", system.name), 0);
								return;
							}
						}
						entityIndex++;
					}
				}
			}
			ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("longRangeScanNoEntity"), 0);
		}

		/// <summary>
		/// Beaming needs capability 7, an entity, bodyAvailable and addon 145; every other path
		/// shows the same not-beamable message.
		/// </summary>
		private void BeamIn(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(7))
			{
				if (currentEntity != null)
				{
					if (GameState.bodyAvailable && AttributeUtil.Contains(GameState.addons, 145))
					{
						switch (currentEntity.type)
						{
						default:
							ProgramUtil.Message(ProgramState.language.GetText("notBeamable"));
							break;
						case 8:
							if (currentEntity.varB == 5 && !GameState.shields)
							{
								ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
								ShipUtil.Destroy(3);
							}
							else
							{
								ProgramUtil.Message(ProgramState.language.GetText("notBeamable"));
							}
							break;
						case 9:
							ProgramUtil.Message(ProgramState.language.GetText("notBeamable"));
							break;
						case 10:
							beeper.BeepAcknowledge();
							// The slot is cleared through inSystem and inEntity rather than the
							// entity reference, so those indices must point at currentEntity for
							// the right slot to empty.
							GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
							ProgramUtil.Message(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(207), 1));
							InventoryUtil.Give(207);
							break;
						case 11:
							beeper.BeepAcknowledge();
							GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
							ProgramUtil.Message(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(208), 1));
							InventoryUtil.Give(208);
							break;
						}
					}
					else
					{
						ProgramUtil.Message(ProgramState.language.GetText("notBeamable"));
					}
				}
				else
				{
					ProgramUtil.Message(ProgramState.language.GetText("notBeamable"));
				}
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Does no capability check of its own; ProcessActionControls only offers action 48 when an
		/// entity exists, which Grab relies on when it reads currentEntity.type.
		/// </summary>
		private void Grab(Entity currentEntity)
		{
			switch (currentEntity.type)
			{
			default:
				ProgramUtil.Message(ProgramState.language.GetText("nothingToGrab"));
				break;
			case 8:
				if (currentEntity.varB == 5 && !GameState.shields)
				{
					ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
					ShipUtil.Destroy(3);
				}
				else
				{
					ProgramUtil.Message(ProgramState.language.GetText("nothingToGrab"));
				}
				break;
			case 10:
				beeper.BeepAcknowledge();
				// Types 10 and 11 give the same items as BeamIn does, so grabbing and beaming lead
				// to one result.
				GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
				ProgramUtil.Message(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(207), 1));
				InventoryUtil.Give(207);
				break;
			case 11:
				beeper.BeepAcknowledge();
				GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
				ProgramUtil.Message(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(208), 1));
				InventoryUtil.Give(208);
				break;
			case 5:
				beeper.BeepAcknowledge();
				GameState.systems[GameState.inSystem].entities[GameState.inEntity] = null;
				// With a type 5 entity removed, there is first a 1 in 10 chance (random.Next(10)
				// == 0) of the collectible 242 if it is not owned yet; that path breaks out and
				// gives no loot.
				if (!AttributeUtil.Contains(GameState.collectibles, 242) && random.Next(10) == 0)
				{
					AttributeUtil.Add(GameState.collectibles, 242);
					GameUtil.CheckCollectibles();
					ProgramUtil.Message(ProgramState.language.GetText("collectedCollectible", ProgramState.language.GetTileName(242)));
					GameState.headline = ProgramState.language.GetText("eventCollectible") + currentEntity.name;
					break;
				}
				string receivedText = "";
				// Four independent rolls of 0-99 each walk MATERIAL_LOOT_TABLE, whose columns are
				// used as material id, maximum amount and upper roll bound. A row matches when the
				// roll lies strictly between the last matched bound and that row's bound. Each
				// match gives 1 to the row's maximum inclusive and adds one line to the message.
				for (int i = 0; i < 4; i++)
				{
					byte lastThreshold = 0;
					int roll = random.Next(100);
					for (int j = 0; j < Constant.MATERIAL_LOOT_TABLE.GetLength(0); j++)
					{
						if (roll > lastThreshold && roll < Constant.MATERIAL_LOOT_TABLE[j, 2])
						{
							byte material = (byte)Constant.MATERIAL_LOOT_TABLE[j, 0];
							// random.Next(1, max + 1) has an exclusive upper bound, so a maximum
							// of 3 yields 1, 2 or 3.
							short amount = (byte)random.Next(1, Constant.MATERIAL_LOOT_TABLE[j, 1] + 1);
							InventoryUtil.Give(material, amount);
							receivedText = receivedText + "<br/>" + ProgramState.language.GetTileName(material) + " (x" + amount + ")";
							lastThreshold = (byte)Constant.MATERIAL_LOOT_TABLE[j, 2];
						}
					}
				}
				ProgramUtil.Message(ProgramState.language.GetText("received", receivedText));
				break;
			}
		}

		/// <summary>
		/// Materials and pickups (5, 10, 11) are destroyed by the ram, and large bodies and spores
		/// only produce a message. Creatures are rammed in place and take damage-side effects
		/// through Ram.
		/// </summary>
		private void PrepareForRam(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(12))
			{
				if (currentEntity != null)
				{
					switch (currentEntity.type)
					{
					default:
						return;
					case 5:
					case 10:
					case 11:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("ramMaterials"), ActionUtil.GetCrewMemberWhoCanPerform(12));
						PlayerUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
						Ram();
						return;
					case 1:
					case 2:
					case 3:
					case 4:
					case 7:
					case 12:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("ramLargeObject"), ActionUtil.GetCrewMemberWhoCanPerform(12));
						return;
					case 8:
						if (currentEntity.varB == 5 && !GameState.shields)
						{
							ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
							ShipUtil.Destroy(3);
						}
						else
						{
							// varA on a type 8 entity is cleared by the first ram, so later rams
							// use the plain message.
							if (currentEntity.varA)
							{
								ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("ramGuttelusTail"), ActionUtil.GetCrewMemberWhoCanPerform(12));
								currentEntity.varA = false;
							}
							else
							{
								ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("ramGuttelus"), ActionUtil.GetCrewMemberWhoCanPerform(12));
							}
							Ram();
						}
						return;
					case 9:
						// varB 60 is the same state Jam sets, so a following Zap is treated as an
						// attack.
						currentEntity.varB = 60;
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("ramDrengelus"), ActionUtil.GetCrewMemberWhoCanPerform(12));
						Ram();
						return;
					case 13:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("ramSpores"), ActionUtil.GetCrewMemberWhoCanPerform(12));
						return;
					}
				}
				ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("nothingToRam"), ActionUtil.GetCrewMemberWhoCanPerform(12));
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Switches the view to the ram animation: evasion off, ram lines on, the picture nudged 2
		/// left and 2 down from centre for 5 encounter ticks (about 250 ms at the 50 ms step), plus
		/// an error beep and one point of random damage.
		/// </summary>
		private void Ram()
		{
			GameState.drawEvasion = false;
			GameState.drawRamLines = true;
			GameState.bridgeDrawOffsetX = (short)(ProgramState.midScreenX - 2);
			GameState.bridgeDrawOffsetY = (short)(ProgramState.midScreenY + 2);
			GameState.encounterCountdown = 5;
			beeper.BeepError();
			ShipUtil.AddRandomDamage(1);
		}

		/// <summary>
		/// Backing off a type 8 entity sets varB to 2, which takes it out of the varB 5 state that
		/// lets it eat an unshielded ship.
		/// </summary>
		private void BackAway(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(13))
			{
				if (currentEntity != null)
				{
					switch (currentEntity.type)
					{
					default:
						return;
					case 5:
					case 10:
					case 11:
					case 13:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("backAwayMaterials"), ActionUtil.GetCrewMemberWhoCanPerform(13));
						return;
					case 1:
					case 2:
					case 3:
					case 4:
					case 7:
					case 12:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("backAwayLargeObject"), ActionUtil.GetCrewMemberWhoCanPerform(13));
						return;
					case 8:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("backAwayGuttelus"), ActionUtil.GetCrewMemberWhoCanPerform(13));
						currentEntity.varB = 2;
						return;
					case 9:
						currentEntity.varB = 20;
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("backAwayDrengelus"), ActionUtil.GetCrewMemberWhoCanPerform(13));
						// The extra item 154 is given only with addon 145 and when neither item
						// 154 nor item 19 is already held, so repeated back-aways give at most
						// one.
						if (AttributeUtil.Contains(GameState.addons, 145) && !InventoryUtil.Contains(154) && !InventoryUtil.Contains(19))
						{
							ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("drengSeedGrab"), ActionUtil.GetCrewMemberWhoCanPerform(13));
							InventoryUtil.Give(154);
						}
						return;
					}
				}
				ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("nothingToBackAway"), ActionUtil.GetCrewMemberWhoCanPerform(13));
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Evading a type 8 entity sets varB to 5, the state in which the next unshielded action
		/// against it destroys the ship; type 9 goes to varB 30 instead.
		/// </summary>
		private void EvasiveManeuvers(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(14))
			{
				if (currentEntity != null)
				{
					switch (currentEntity.type)
					{
					default:
						return;
					case 1:
					case 5:
					case 7:
					case 10:
					case 11:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("evadeStatic"), ActionUtil.GetCrewMemberWhoCanPerform(14));
						return;
					case 2:
					case 3:
					case 4:
					case 12:
					case 13:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("evadeLargeObject"), ActionUtil.GetCrewMemberWhoCanPerform(14));
						return;
					case 8:
						if (currentEntity.varB == 5 && !GameState.shields)
						{
							ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
							ShipUtil.Destroy(3);
						}
						else
						{
							currentEntity.varB = 5;
							Evade();
						}
						return;
					case 9:
						currentEntity.varB = 30;
						Evade();
						return;
					}
				}
				ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("nothingToEvade"), ActionUtil.GetCrewMemberWhoCanPerform(14));
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Starts the sway animation for 20 encounter ticks; at 18 per tick the angle turns through
		/// 360 over those 20 ticks, one full swing in about a second.
		/// </summary>
		private void Evade()
		{
			ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("evadeObject"), ActionUtil.GetCrewMemberWhoCanPerform(14));
			GameState.drawRamLines = false;
			GameState.drawEvasion = true;
			GameState.encounterCountdown = 20;
		}

		/// <summary>
		/// The real futon message needs 30000 ms since lastFutonJoke, but lastFutonJoke is written
		/// on every use, so a press at 10 s and another at 35 s both give the no-futons line and
		/// the timer restarts from 35 s.
		/// </summary>
		private void FireFutons(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(16))
			{
				long millis = ProgramUtil.GetMillis();
				if (millis > GameState.lastFutonJoke + 30000)
				{
					if (currentEntity != null)
					{
						switch (currentEntity.type)
						{
						case 8:
							if (currentEntity.varB == 5 && !GameState.shields)
							{
								ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
								ShipUtil.Destroy(3);
							}
							break;
						case 9:
							currentEntity.varB = 30;
							break;
						}
					}
					// The futons-fired line is sent for any entity or none, including after the
					// ship was just destroyed in the type 8 branch.
					ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("futonsFired"), ActionUtil.GetCrewMemberWhoCanPerform(16));
				}
				else
				{
					ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("noFutonsFired"), ActionUtil.GetCrewMemberWhoCanPerform(16));
				}
				GameState.lastFutonJoke = millis;
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Outcomes depend on type and prior state: small objects and spores are removed, a type 8
		/// entity loses one of its varC teeth and goes to varB 5, and a type 9 entity's result
		/// depends on varB as set by Scan, Jam, BackAway, EvasiveManeuvers, FireFutons or
		/// ToggleShields. With no entity nothing happens.
		/// </summary>
		private void Zap(Entity currentEntity)
		{
			if (ActionUtil.CanPerform(17))
			{
				if (currentEntity != null)
				{
					switch (currentEntity.type)
					{
					case 5:
					case 10:
					case 11:
					case 13:
						PlayerUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("zapDestroy"), ActionUtil.GetCrewMemberWhoCanPerform(17));
						break;
					case 8:
						if (currentEntity.varB == 5 && !GameState.shields)
						{
							ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
							ShipUtil.Destroy(3);
						}
						else if (currentEntity.varC > 0)
						{
							currentEntity.varB = 5;
							currentEntity.varC--;
							ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("guttelusToothLoss"), ActionUtil.GetCrewMemberWhoCanPerform(17));
						}
						else
						{
							ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("guttelusNoTeeth"), ActionUtil.GetCrewMemberWhoCanPerform(17));
						}
						break;
					case 9:
						// varB 30 replaces the creature with a type 10 glowing heart at the same
						// distance and angle, which Grab or BeamIn can then collect. It also sends
						// a transmission and adds 5000 to the fine.
						if (currentEntity.varB == 30)
						{
							PlayerUtil.GetCurrentSystem().entities[GameState.inEntity] = new Entity(ProgramState.language.GetText("glowingHeart"), 10, 0, currentEntity.distance, currentEntity.angle);
							ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("zapHeart"), ActionUtil.GetCrewMemberWhoCanPerform(17));
							TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("primeDirective2"));
							GameState.fine += 5000;
						}
						else if (currentEntity.varB == 60)
						{
							PlayerUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
							ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("zapAttacked"), ActionUtil.GetCrewMemberWhoCanPerform(17));
							GameState.drawEvasion = false;
							GameState.drawRamLines = true;
							GameState.bridgeDrawOffsetX = (short)(ProgramState.midScreenX - 2);
							GameState.bridgeDrawOffsetY = (short)(ProgramState.midScreenY + 2);
							GameState.encounterCountdown = 5;
							if (!GameState.shields)
							{
								beeper.BeepError();
								ShipUtil.AddRandomDamage(1);
							}
						}
						else
						{
							PlayerUtil.GetCurrentSystem().entities[GameState.inEntity] = null;
							ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("zapDestroy"), ActionUtil.GetCrewMemberWhoCanPerform(17));
							TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("primeDirective2"));
							GameState.fine += 5000;
						}
						break;
					default:
						ShipUtil.AddRightBridgeChat(ProgramState.language.GetText("zapNoEffect"), ActionUtil.GetCrewMemberWhoCanPerform(17));
						break;
					}
				}
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Shields toggle with no capability check; switching them on while at a type 9 entity puts
		/// it into varB 30.
		/// </summary>
		private void ToggleShields(Entity currentEntity)
		{
			GameState.shields = !GameState.shields;
			if (GameState.shields && currentEntity != null)
			{
				switch (currentEntity.type)
				{
				case 8:
					if (currentEntity.varB == 5 && !GameState.shields)
					{
						ProgramUtil.Warn(ProgramState.language.GetText("guttelusEat"));
						ShipUtil.Destroy(3);
					}
					break;
				case 9:
					currentEntity.varB = 30;
					break;
				}
			}
		}

		/// <summary>
		/// Both toggles below flip a GameState flag after a capability check and beep via
		/// FlagCannotPerform otherwise.
		/// </summary>
		private void ToggleParkingOrbit()
		{
			if (ActionUtil.CanPerform(15))
			{
				GameState.parkingOrbit = !GameState.parkingOrbit;
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		private void ToggleDampeners()
		{
			if (ActionUtil.CanPerform(2))
			{
				GameState.dampeners = !GameState.dampeners;
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Only turns the destruction system on; the countdown is started later by the four-key
		/// code in ProcessSelfDestructControls.
		/// </summary>
		private void ActivateDestructionSystem()
		{
			if (ActionUtil.CanPerform(19))
			{
				GameState.destructionSystemOn = true;
			}
			else
			{
				ActionUtil.FlagCannotPerform(beeper);
			}
		}

		/// <summary>
		/// Works on GameState.transientSystemShips with selectedShip and selectedOrder as cursors.
		/// Ships cycle first, then orders, then either the fleet menus for a faction 4 ship (the
		/// faction Buy assigns) or hail and buy for any other.
		/// </summary>
		private void ProcessLocalShipsControls(System system)
		{
			if (ProgramState.keyLock || ProgramState.typing || GameState.transientSystemShips == null || GameState.transientSystemShips.Count <= 0)
			{
				return;
			}
			switch (Sdars.GetAction(Sdars.VERTICAL_MENU))
			{
			// Cursor moves wrap at both ends, e.g. with 3 ships action 2 at index 0 goes to 2 and
			// action 3 at index 2 goes to 0. Each move starts 500 ms of transmission static,
			// resets selectedOrder to 0 and resets Sdars.
			case 2:
				beeper.BeepMessage();
				GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
				GameState.selectedOrder = 0;
				if (GameState.selectedShip > 0)
				{
					GameState.selectedShip--;
				}
				else
				{
					GameState.selectedShip = GameState.transientSystemShips.Count - 1;
				}
				Sdars.Reset();
				break;
			case 3:
				beeper.BeepMessage();
				GameState.transmissionStaticUpdate = ProgramUtil.GetMillis() + 500;
				GameState.selectedOrder = 0;
				if (GameState.selectedShip < GameState.transientSystemShips.Count - 1)
				{
					GameState.selectedShip++;
				}
				else
				{
					GameState.selectedShip = 0;
				}
				Sdars.Reset();
				break;
			}
			// selectedShip is used without a bounds check here, so it has to have been kept inside
			// the list by the wrapping above or by other code when the list changes.
			Ship ship = GameState.transientSystemShips[GameState.selectedShip];
			if (ship == null)
			{
				return;
			}
			if (!GameState.transmissionsOpen)
			{
				// Orders can only be stepped while transmissions are closed. With an empty order
				// list the up action sets selectedOrder to -1, which DeleteCurrentOrder later
				// clamps back to 0.
				switch (Sdars.GetAction(Sdars.CTRL_VERTICAL_MENU))
				{
				case 6:
					beeper.BeepMessage();
					if (GameState.selectedOrder > 0)
					{
						GameState.selectedOrder--;
					}
					else
					{
						GameState.selectedOrder = ship.orders.Count - 1;
					}
					break;
				case 7:
					beeper.BeepMessage();
					if (GameState.selectedOrder < ship.orders.Count - 1)
					{
						GameState.selectedOrder++;
					}
					else
					{
						GameState.selectedOrder = 0;
					}
					break;
				}
			}
			if (ship.faction == 4)
			{
				// Orders can be placed only at an entity (inEntity > -1) at zoom 500, and
				// SetCurrentOrderHere also needs existing orders because it writes into
				// orders[selectedOrder].
				Sdars.availableActions[57] = GameState.inEntity > -1 && GameState.zoom == 500;
				Sdars.availableActions[58] = GameState.inEntity > -1 && GameState.zoom == 500 && ship.HasOrders();
				switch (Sdars.GetAction(Sdars.BRIDGE_FLEET_MANAGEMENT_FRIEND_LEFT_MENU))
				{
				case 57:
					AddOrderAfterCurrentOrder(ship);
					break;
				case 58:
					SetCurrentOrderHere(ship);
					break;
				case 60:
					ship.warnings = !ship.warnings;
					break;
				}
				switch (Sdars.GetAction(Sdars.BRIDGE_FLEET_MANAGEMENT_FRIEND_RIGHT_MENU))
				{
				case 20:
					DeleteCurrentOrder(ship);
					break;
				case 59:
					ChangeOrderType(ship);
					break;
				case 61:
					ship.active = !ship.active;
					break;
				}
				return;
			}
			// Hail and buy are offered only while shipComponents[2] is false.
			Sdars.availableActions[62] = !GameState.shipComponents[2];
			Sdars.availableActions[81] = !GameState.shipComponents[2];
			switch (Sdars.GetAction(Sdars.BRIDGE_FLEET_MANAGEMENT_NON_FRIEND_LEFT_MENU))
			{
			case 62:
				Hail(system, ship);
				break;
			case 81:
				Buy(ship);
				break;
			}
		}

		/// <summary>
		/// Each order is an int[5] of system, entity, tile X, tile Z and order type (starting at
		/// 0). It goes just after the selected order, or at 0 when the list is empty. For example
		/// with 3 orders and selection 1 the new order lands at 2 and the selection moves to 2. The
		/// first order leaves the selection at 0.
		/// </summary>
		private void AddOrderAfterCurrentOrder(Ship ship)
		{
			beeper.BeepAcknowledge();
			ship.orders.Insert((ship.orders.Count > 0) ? (GameState.selectedOrder + 1) : 0, new int[5] { GameState.inSystem, GameState.inEntity, GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 0 });
			if (ship.orders.Count > 1)
			{
				GameState.selectedOrder++;
			}
		}

		/// <summary>
		/// Resets the ship's own orderIndex to 0, removes the selected order if the index is in
		/// range, then pulls the selection back by one and clamps it into the list. For example 3
		/// orders with selection 2 leaves 2 orders with selection 1, and deleting the only order
		/// leaves selection 0.
		/// </summary>
		private void DeleteCurrentOrder(Ship ship)
		{
			beeper.BeepAcknowledge();
			ship.orderIndex = 0;
			if (GameState.selectedOrder < ship.orders.Count)
			{
				ship.orders.RemoveAt(GameState.selectedOrder);
			}
			if (GameState.selectedOrder > 0)
			{
				GameState.selectedOrder--;
			}
			if (GameState.selectedOrder < 0)
			{
				GameState.selectedOrder = 0;
			}
			if (ship.orders.Count > 0)
			{
				if (GameState.selectedOrder > ship.orders.Count - 1)
				{
					GameState.selectedOrder = ship.orders.Count - 1;
				}
			}
			else
			{
				GameState.selectedOrder = 0;
			}
		}

		/// <summary>
		/// Overwrites the location fields of the selected order with the player's current position
		/// and keeps its type in slot 4.
		/// </summary>
		private void SetCurrentOrderHere(Ship ship)
		{
			beeper.BeepAcknowledge();
			ship.orders[GameState.selectedOrder][0] = GameState.inSystem;
			ship.orders[GameState.selectedOrder][1] = GameState.inEntity;
			ship.orders[GameState.selectedOrder][2] = GameState.transientPlayerTileX;
			ship.orders[GameState.selectedOrder][3] = GameState.transientPlayerTileZ;
		}

		/// <summary>
		/// Cycles the order type in slot 4 through 0, 1, 2, 3, 4 and back to 0.
		/// </summary>
		private void ChangeOrderType(Ship ship)
		{
			beeper.BeepAcknowledge();
			if (ship.orders[GameState.selectedOrder][4] < 4)
			{
				ship.orders[GameState.selectedOrder][4]++;
			}
			else
			{
				ship.orders[GameState.selectedOrder][4] = 0;
			}
		}

		/// <summary>
		/// Faction 4 ships are not hailed, faction 5 gets the pirate exchange, and every other
		/// faction gets a report on a neighbouring system.
		/// </summary>
		private void Hail(System system, Ship ship)
		{
			switch (ship.faction)
			{
			case 4:
				break;
			case 5:
				GeneratePirateTransmission(system, ship);
				break;
			default:
				GenerateRandomShipTransmission(system, ship);
				break;
			}
		}

		/// <summary>
		/// Same neighbour choice as LongRangeScan but keyed on ship.transientIndex instead of the
		/// clock, so a given ship always talks about the same direction. For example index 5 gives
		/// 1, so system.e is used.
		/// </summary>
		private void GenerateRandomShipTransmission(System system, Ship ship)
		{
			switch (ship.transientIndex % 4)
			{
			case 0:
			default:
				if (system.n % 2 == 0)
				{
					GenerateResourceTransmission(system.n, ship);
				}
				else
				{
					GenerateEntityTransmission(system.n, ship);
				}
				break;
			case 1:
				if (system.e % 2 == 0)
				{
					GenerateResourceTransmission(system.e, ship);
				}
				else
				{
					GenerateEntityTransmission(system.e, ship);
				}
				break;
			case 2:
				if (system.s % 2 == 0)
				{
					GenerateResourceTransmission(system.s, ship);
				}
				else
				{
					GenerateEntityTransmission(system.s, ship);
				}
				break;
			case 3:
				if (system.w % 2 == 0)
				{
					GenerateResourceTransmission(system.w, ship);
				}
				else
				{
					GenerateEntityTransmission(system.w, ship);
				}
				break;
			}
		}

		private void GenerateResourceTransmission(int systemIndex, Ship ship)
		{
			if (systemIndex > -1)
			{
				System system = GameState.systems[systemIndex];
				if (system.entities != null && system.entities.Length != 0)
				{
					// The entity reported is also fixed per ship: transientIndex % entity count,
					// e.g. index 5 with 3 entities gives index 1.
					int entityIndex = ship.transientIndex % system.entities.Length;
					Entity entity = system.entities[entityIndex];
					if (entity != null)
					{
						switch (entity.type)
						{
						case 1:
						case 2:
						case 3:
						case 4:
						case 7:
						case 12:
						{
							byte rawResource = FindRawResource(entity);
							if (rawResource > 0)
							{
								string text = ProgramState.language.GetText("pilotTransmissionResource", ship.name, ProgramState.language.GetTileName(rawResource), entity.name, system.name);
								Transmission current = TransmissionUtil.GetCurrent();
								// A transmission is sent only when one is already current and its
								// text differs, so hailing twice in a row does not resend the same
								// report; with no current transmission nothing is sent.
								if (current != null && !current.text.Equals(text))
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
									TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), systemIndex, entityIndex, text);
								}
								return;
							}
							break;
						}
						}
					}
				}
			}
			string noResourceText = ProgramState.language.GetText("pilotTransmissionNoResource", ship.name);
			Transmission currentTransmission = TransmissionUtil.GetCurrent();
			if (currentTransmission != null && !currentTransmission.text.Equals(noResourceText))
			{
				ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
				TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), GameState.inSystem, noResourceText);
			}
		}

		/// <summary>
		/// Returns the first ground value between 1 and 31 on the entity's editable area, or 0 if
		/// there is none. It samples in four passes by coordinate parity: even/even, odd/even,
		/// even/odd, odd/odd. The whole surface is thus covered on a coarse grid before the cells
		/// between are tried. On a 4 by 4 area the first pass checks only (0,0), (0,2), (2,0) and
		/// (2,2).
		/// </summary>
		private byte FindRawResource(Entity entity)
		{
			int editableWidth = entity.GetEditableWidth();
			int editableDepth = entity.GetEditableDepth();
			for (int i = 0; i < editableWidth; i += 2)
			{
				for (int j = 0; j < editableDepth; j += 2)
				{
					byte groundRaw = entity.GetGroundRaw(i, j);
					if (groundRaw > 0 && groundRaw < 32)
					{
						return groundRaw;
					}
				}
			}
			for (int k = 1; k < editableWidth; k += 2)
			{
				for (int l = 0; l < editableDepth; l += 2)
				{
					byte groundRaw2 = entity.GetGroundRaw(k, l);
					if (groundRaw2 > 0 && groundRaw2 < 32)
					{
						return groundRaw2;
					}
				}
			}
			for (int m = 0; m < editableWidth; m += 2)
			{
				for (int n = 1; n < editableDepth; n += 2)
				{
					byte groundRaw3 = entity.GetGroundRaw(m, n);
					if (groundRaw3 > 0 && groundRaw3 < 32)
					{
						return groundRaw3;
					}
				}
			}
			for (int x = 1; x < editableWidth; x += 2)
			{
				for (int z = 1; z < editableDepth; z += 2)
				{
					byte groundRaw4 = entity.GetGroundRaw(x, z);
					if (groundRaw4 > 0 && groundRaw4 < 32)
					{
						return groundRaw4;
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Mirrors GenerateEntityScan: the first entity of type 7, 8, 9 or 13 decides the message,
		/// sent as a transmission from the ship's species portrait and tied to that entity's index.
		/// </summary>
		private void GenerateEntityTransmission(int systemIndex, Ship ship)
		{
			if (systemIndex > -1)
			{
				System system = GameState.systems[systemIndex];
				if (system.entities != null && system.entities.Length != 0)
				{
					int entityIndex = 0;
					string text;
					Transmission current;
					Entity[] entities = system.entities;
					foreach (Entity entity in entities)
					{
						if (entity != null)
						{
							switch (entity.type)
							{
							case 7:
								if (EntityUtil.IsPiratePort(system, entity))
								{
									text = ProgramState.language.GetText("pilotTransmissionPirateStation", ship.name, system.name);
								}
								else
								{
									text = ProgramState.language.GetText("pilotTransmissionStation", ship.name, system.name);
								}
								current = TransmissionUtil.GetCurrent();
								if (current != null && !current.text.Equals(text))
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
									TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), systemIndex, entityIndex, text);
								}
								return;
							case 8:
								text = ProgramState.language.GetText("pilotTransmissionGuttelus", ship.name);
								current = TransmissionUtil.GetCurrent();
								if (current != null && !current.text.Equals(text))
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
									TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), systemIndex, entityIndex, text);
								}
								return;
							case 9:
								text = ProgramState.language.GetText("pilotTransmissionDrengelus", ship.name);
								current = TransmissionUtil.GetCurrent();
								if (current != null && !current.text.Equals(text))
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
									TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), systemIndex, entityIndex, text);
								}
								return;
							case 13:
								text = ProgramState.language.GetText("pilotTransmissionSpores", ship.name, system.name);
								current = TransmissionUtil.GetCurrent();
								if (current != null && !current.text.Equals(text))
								{
									ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
									TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), systemIndex, entityIndex, text);
								}
								return;
							}
						}
						entityIndex++;
					}
				}
			}
			string noEntityText = ProgramState.language.GetText("pilotTransmissionNoEntity", ship.name);
			Transmission currentTransmission = TransmissionUtil.GetCurrent();
			if (currentTransmission != null && !currentTransmission.text.Equals(noEntityText))
			{
				ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
				TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), GameState.inSystem, noEntityText);
			}
		}

		/// <summary>
		/// A ship that is both in GameState.bounties and markedForBounty apologises and gives item
		/// 236. It then becomes faction 3, sets the headline and is removed from the bounty list,
		/// so this can happen only once per ship. Any other pirate gives the clue.
		/// </summary>
		private void GeneratePirateTransmission(System system, Ship ship)
		{
			Transmission current = TransmissionUtil.GetCurrent();
			if (GameState.bounties.Contains(ship.transientIndex) && ship.markedForBounty)
			{
				ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
				TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), ProgramState.language.GetText("bountyApology"));
				InventoryUtil.Give(236);
				ship.faction = 3;
				GameState.headline = ProgramState.language.GetText("eventBounty") + system.name + ProgramState.language.GetText("eventSystem");
				GameState.bounties.Remove(ship.transientIndex);
				return;
			}
			string text = ProgramState.language.GetText("pirateClue");
			if (current != null && !current.text.Equals(text))
			{
				ShipUtil.AddLeftBridgeChat(ProgramState.language.GetText("hailedTransmission"), 0);
				TransmissionUtil.Send(CrewUtil.GetPortraitFrame(ship.species), text);
				// The clue moves story point 6 to 7 only when the clue is actually sent, so
				// hailing again while the clue is still the current transmission does not advance
				// the story.
				switch (GameState.storyPoint)
				{
				case 6:
					GameState.storyPoint = 7;
					break;
				}
			}
		}

		private void Buy(Ship ship)
		{
			// Pirates (faction 5) cost 30000. A ship whose species matches the player's side (7
			// with doggos, otherwise 1) costs 20000, and anything else 25000. For example, with
			// doggos off, a species 1 trader costs 20000.
			int price = ((ship.faction == 5) ? 30000 : ((ship.species == (GameState.doggos ? 7 : 1)) ? 20000 : 25000));
			if (GameState.chits < price && !GameState.unlimitedMode)
			{
				beeper.BeepError();
				ProgramUtil.Warn(ProgramState.language.GetText("noFunds"));
				return;
			}
			beeper.BeepAcknowledge();
			// Unlimited mode skips both the funds check and the deduction; either way the ship
			// becomes faction 4 and gets the friendly fleet menus.
			if (!GameState.unlimitedMode)
			{
				GameState.chits -= price;
			}
			ship.faction = 4;
			ProgramUtil.Message(ProgramState.language.GetText("shipBought", ship.name));
		}

		private void ProcessTimers(long currentTime, Entity entity)
		{
			ProcessEncounterTimer(currentTime);
			ProcessCloudsTimer(entity, currentTime);
		}

		/// <summary>
		/// Runs at most once per 50 ms. While encounterCountdown is positive it counts down, and
		/// moves the evasion sway if one is active. At zero it clears the ram lines and puts the
		/// view back at screen centre. That return to centre also ends the offsets set by Ram and
		/// the Zap attack.
		/// </summary>
		private void ProcessEncounterTimer(long currentTime)
		{
			if (currentTime >= lastEncounterTick + 50)
			{
				if (GameState.encounterCountdown > 0)
				{
					if (GameState.drawEvasion)
					{
						GameState.evasionAngle = MathsUtil.WrapValue(GameState.evasionAngle + 18);
						// The angle in degrees is converted to radians and the picture shifts by
						// up to 5 either side of midScreenX; only X moves, Y keeps its previous
						// value.
						GameState.bridgeDrawOffsetX = (short)((double)(int)ProgramState.midScreenX + Math.Sin((double)(int)GameState.evasionAngle * 0.017453292519943295) * 5.0);
					}
					GameState.encounterCountdown--;
				}
				else
				{
					GameState.drawRamLines = false;
					GameState.bridgeDrawOffsetX = ProgramState.midScreenX;
					GameState.bridgeDrawOffsetY = ProgramState.midScreenY;
				}
				lastEncounterTick = currentTime;
			}
		}

		/// <summary>
		/// Cloud processing runs for the current entity at most every 200 ms, and the timer still
		/// advances when there is no entity.
		/// </summary>
		private void ProcessCloudsTimer(Entity entity, long currentTime)
		{
			if (currentTime >= lastCloudsUpdate + 200)
			{
				if (entity != null)
				{
					EntityUtil.ProcessClouds(entity);
				}
				lastCloudsUpdate = currentTime;
			}
		}

		/// <summary>
		/// Leaves the bridge by setting the room to 5 with menuChoice 0; ProcessGeneralControls
		/// only reaches this through action 19.
		/// </summary>
		private void Leave()
		{
			beeper.BeepAcknowledge();
			GameState.menuChoice = 0;
			GameState.room = 5;
		}
	}
}
