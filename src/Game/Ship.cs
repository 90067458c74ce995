/*
 * Moves a ship through a looping list of orders, each an int[5] of system index, entity index,
 * tile x, tile z and action. Process, called once per update, steps one unit per axis at three
 * levels in turn. First it moves cosmos coordinates to the target system, then system coordinates
 * to within 5 of the target entity, then entity tile coordinates to the order's tile. There
 * ExecuteCurrentOrder performs the action and NextOrder moves to the following order. The class
 * reads and writes shared GameState (systems, the viewed system and entity, flood-fill results),
 * and Serialise renumbers entity indices to match entities removed from a system.
 */
using System;
using System.Collections.Generic;

namespace Game {

	class Ship {

		static readonly Random random = new Random();

		public bool active, warnings, markedForBounty;
		public byte direction, species, currentAction;
		public short engineColour;
		public int faction, cosmosX, cosmosZ, systemX, systemZ, entityX, entityZ, orderIndex, cargoType, cargoAmount;
		public string name;
		/// <summary>
		/// Each entry is {systemIndex, entityIndex, x, z, action}; action 1 picks up, 2 delivers, 3
		/// clears cargo.
		/// </summary>
		public List<int[]> orders = new List<int[]>();
		public System currentSystem;
		public Entity currentEntity;
		/// <summary>
		/// Positions from the last update; a change from these marks movement, which triggers an
		/// engine particle.
		/// </summary>
		int lastSystemX;
		int lastSystemZ;
		int lastEntityX;
		int lastEntityZ;

		public int transientIndex;

		/// <summary>
		/// The last positions start equal to the current ones, so no particle is emitted before the
		/// ship first moves.
		/// </summary>
		public Ship(string name, int faction, byte species, short engineColour, int cosmosX, int cosmosZ, int systemX, int systemZ, int entityX, int entityZ, bool active) {
			this.name = name;
			this.faction = faction;
			this.species = species;
			this.engineColour = engineColour;
			this.cosmosX = cosmosX;
			this.cosmosZ = cosmosZ;
			this.systemX = systemX;
			this.systemZ = systemZ;
			this.entityX = entityX;
			this.entityZ = entityZ;
			lastSystemX = systemX;
			lastSystemZ = systemZ;
			lastEntityX = entityX;
			lastEntityZ = entityZ;
			this.active = active;
			warnings = true;
			markedForBounty = false;
		}

		/// <summary>
		/// Reads the 16 fixed fields, then groups of five order values from field 16. The bound
		/// Length - 1 skips the empty item left by Serialise's trailing comma. With one order the
		/// split has 22 items, so i = 16 reads fields 16–20 and i = 21 stops. On a parse or length
		/// failure, the fields read so far are kept.
		/// </summary>
		public Ship(string serialisedShip) {
			string[] shipData = serialisedShip.Split(',');
			try {
				name = shipData[0];
				faction = int.Parse(shipData[1]);
				species = byte.Parse(shipData[2]);
				engineColour = short.Parse(shipData[3]);
				cosmosX = int.Parse(shipData[4]);
				cosmosZ = int.Parse(shipData[5]);
				systemX = int.Parse(shipData[6]);
				systemZ = int.Parse(shipData[7]);
				lastSystemX = int.Parse(shipData[6]);
				lastSystemZ = int.Parse(shipData[7]);
				entityX = int.Parse(shipData[8]);
				entityZ = int.Parse(shipData[9]);
				lastEntityX = int.Parse(shipData[8]);
				lastEntityZ = int.Parse(shipData[9]);
				orderIndex = int.Parse(shipData[10]);
				cargoType = int.Parse(shipData[11]);
				cargoAmount = int.Parse(shipData[12]);
				active = MathsUtil.ParseBool(shipData[13]);
				warnings = MathsUtil.ParseBool(shipData[14]);
				markedForBounty = MathsUtil.ParseBool(shipData[15]);
				orders = new List<int[]>();
				if (shipData.Length > 16) {
					for (int i = 16; i < shipData.Length - 1; i = i + 5) {
						AddOrder(int.Parse(shipData[i]), int.Parse(shipData[i + 1]), int.Parse(shipData[i + 2]), int.Parse(shipData[i + 3]), int.Parse(shipData[i + 4]));
					}
				}
			} catch (IndexOutOfRangeException) {
				// do nothing
			} catch (OverflowException) {
				// do nothing
			} catch (FormatException) {
				// do nothing
			}
		}

		public void AddOrder(int targetSystemId, int targetEntityId, int targetX, int targetZ, int actionId) {
			orders.Add(new int[] { targetSystemId, targetEntityId, targetX, targetZ, actionId });
		}

		/// <summary>
		/// Orders whose entity slot is now null are dropped. Each removed index below the target
		/// shifts the target down by one, so it matches the compacted entity list. For example, a
		/// target of 5 with removals {1, 3} is written as 3. An index of -1 is below every removal,
		/// so it is never shifted and is skipped.
		/// </summary>
		public string Serialise() {
			string serialisedShip = "ship:" + name + "," + faction + "," + species + "," + engineColour + "," + cosmosX + "," + cosmosZ + "," + systemX + "," + systemZ + "," + entityX + "," + entityZ + "," + orderIndex + "," + cargoType + "," + cargoAmount + "," + (active ? "on" : "off") + "," + (warnings ? "on" : "off") + "," + (markedForBounty ? "on" : "off") + ",";
			foreach (int[] order in orders) {
				int targetSystem = order[0];
				System system = GameState.systems[targetSystem];
				int targetEntity = order[1];
				if (targetEntity < system.entities.Length && system.entities[targetEntity] == null) { // entity has been removed
					targetEntity = -1;
				}
				foreach (int i in system.entityRemovals) {
					if (i != targetEntity && i < targetEntity) {
						targetEntity--;
					}
				}
				if (targetEntity > -1) {
					serialisedShip += targetSystem + ",";
					serialisedShip += targetEntity + ",";
					serialisedShip += order[2] + ",";
					serialisedShip += order[3] + ",";
					serialisedShip += order[4] + ",";
				}
			}
			return serialisedShip;
		}

		/// <summary>
		/// When both axes move in one step, the z direction overwrites the x direction.
		/// currentAction is 5 while travelling between systems, 6 within a system and 7 on an
		/// entity.
		/// </summary>
		public void Process() {
			try {
				if (active && orders.Count > 0) {
					// Orders can be removed, so the index is wrapped back to the first order
					// before use.
					if (orderIndex >= orders.Count) {
						orderIndex = 0;
					}
					int[] currentOrder = orders[orderIndex];
					System targetSystem = GameState.systems[currentOrder[0]];
					// if not at the target system
					if (cosmosX < targetSystem.x) {
						cosmosX++;
						direction = 2;
						currentAction = 5;
					} else if (cosmosX > targetSystem.x) {
						cosmosX--;
						direction = 6;
						currentAction = 5;
					}
					if (cosmosZ < targetSystem.z) {
						cosmosZ++;
						direction = 4;
						currentAction = 5;
					} else if (cosmosZ > targetSystem.z) {
						cosmosZ--;
						direction = 0;
						currentAction = 5;
					}
					// if at the target system
					if (cosmosX == targetSystem.x && cosmosZ == targetSystem.z) {
						currentSystem = targetSystem;
						int orderEntityIndex = currentOrder[1];
						if (orderEntityIndex >= targetSystem.entities.Length) {
							if (orders.Count > 0) {
								// The index is not advanced after a removal, so the next order
								// slides into this slot and runs on the next call.
								orders.RemoveAt(orderIndex);
							}
						} else {
							Entity targetEntity = targetSystem.entities[orderEntityIndex];
							if (targetEntity == null) { // entity has been removed
								if (orders.Count > 0) {
									orders.RemoveAt(orderIndex);
								}
							} else {
								// if not at the target system entity
								if (systemX < targetEntity.x) {
									systemX++;
									direction = 2;
									currentAction = 6;
								} else if (systemX > targetEntity.x) {
									systemX--;
									direction = 6;
									currentAction = 6;
								}
								if (systemZ < targetEntity.z) {
									systemZ++;
									direction = 4;
									currentAction = 6;
								} else if (systemZ > targetEntity.z) {
									systemZ--;
									direction = 0;
									currentAction = 6;
								}
								if (systemX != lastSystemX || systemZ != lastSystemZ) {
									if (currentOrder[0] == GameState.inSystem) {
										// Engine particles appear only for the system being
										// viewed: at system level when zoom is at most 400, and on
										// the entity itself when zoom is above 400 and it is the
										// entity being viewed.
										if (GameState.zoom <= 400) {
											ParticleUtil.EmitShipParticle(8, systemX, systemZ, random.Next(50), engineColour);
										}
									}
									lastSystemX = systemX;
									lastSystemZ = systemZ;
								}
								// if at the target system entity
								if (systemX >= (targetEntity.x - 5) && systemX <= (targetEntity.x + 5) && systemZ >= (targetEntity.z - 5) && systemZ <= (targetEntity.z + 5)) {
									currentEntity = targetEntity;
									int orderEntityX = currentOrder[2];
									int orderEntityZ = currentOrder[3];
									if (entityX < orderEntityX) {
										entityX++;
										direction = 2;
										currentAction = 7;
									} else if (entityX > orderEntityX) {
										entityX--;
										direction = 6;
										currentAction = 7;
									}
									if (entityZ < orderEntityZ) {
										entityZ++;
										direction = 4;
										currentAction = 7;
									} else if (entityZ > orderEntityZ) {
										entityZ--;
										direction = 0;
										currentAction = 7;
									}
									if (entityX != lastEntityX || entityZ != lastEntityZ) {
										if (currentOrder[0] == GameState.inSystem && currentOrder[1] == GameState.inEntity) {
											if (GameState.zoom > 400) {
												ParticleUtil.EmitShipParticle(8, entityX, entityZ, random.Next(50), engineColour);
											}
										}
										lastEntityX = entityX;
										lastEntityZ = entityZ;
									}
									// if at the target entity x and z position
									if (entityX == orderEntityX && entityZ == orderEntityZ) {
										ExecuteCurrentOrder(targetEntity, orderEntityX, orderEntityZ);
										if (faction == 5) {
											StealCrayons(currentOrder[0], currentOrder[1]);
										}
										NextOrder();
									}
								} else {
									currentEntity = null;
								}
							}
						}
					} else {
						currentSystem = null;
					}
				}
			} catch (Exception) {
				ProgramUtil.Warn(ProgramState.language.GetText("errorShipOrder", name));
				try {
					orders.RemoveAt(orderIndex);
				} catch (Exception) {
					// continue regardless
					ProgramUtil.Warn(ProgramState.language.GetText("errorShipOrder", name));
				}
			}
		}



		/// <summary>
		/// Warnings are shown only when the ship's warnings flag is set and either faction is 4 or
		/// debug display is on.
		/// </summary>
		private void ExecuteCurrentOrder(Entity entity, int x, int z) {
			int orderType = orders[orderIndex][4];
			// pickup
			if (orderType == 1) {
				byte tile = entity.GetGround(x, z);
				byte tile2 = entity.GetAir(x, z);
				if (cargoType != 0 && cargoType != tile2 && !TileUtil.IsPassable(tile2)) {
					if (warnings) {
						if (faction == 4 || ProgramState.showDebug) {
							ProgramUtil.Warn(ProgramState.language.GetText("shipCargoPresent", name));
						}
					}
					return;
				}
				// if is resource yard
				if (tile == 109) {
					if (TileUtil.IsPassable(tile2)) {
						if (warnings) {
							if (faction == 4 || ProgramState.showDebug) {
								ProgramUtil.Warn(ProgramState.language.GetText("shipNothingToBeam", name, entity.name));
							}
						}
						return;
					}
					FloodFillUtil.Reset();
					GameState.transientResourceCount = 0;
					FloodFillUtil.SearchYardForResource(entity, x, z, tile2, entity.GetClearTile());
					cargoType = tile2;
					cargoAmount += GameState.transientResourceCount;
					return;
				}
				if (TileUtil.IsCargo(tile2)) {
					if (tile2 != 97 || (tile2 == 97 && tile != 192)) { // text cargo on a platform is unmovable
						// Picking up a tile of the type already carried adds one; any other type
						// starts a new load of 1. The air tile is then set to the entity's clear
						// tile.
						cargoAmount = (cargoType == tile2 && cargoAmount > 0) ? cargoAmount + 1 : 1;
						cargoType = tile2;
						entity.SetAirRaw(x, z, entity.GetClearTile());
						return;
					}
				}
				if (warnings) {
					if (faction == 4 || ProgramState.showDebug) {
						ProgramUtil.Warn(ProgramState.language.GetText("shipNothingToBeam", name, entity.name));
					}
				}
				return;
			}
			// delivery
			if (orderType == 2) {
				if (cargoType != 0 && cargoAmount > 0) {
					if (entity.GetGround(x, z) == 109) {
						if (TileUtil.IsPassable(entity.GetAirRaw(x, z))) {
							// Each pass resets the flood fill and uses -1 as the "nothing found"
							// value for lastFilled. The loop ends when no free spot is found, and
							// any remaining unit goes on the target tile itself if it is still
							// free.
							while (cargoAmount > 0) { // better collision algorithm for large loads / donations
								FloodFillUtil.Reset();
								GameState.lastFilledX = -1;
								GameState.lastFilledZ = -1;
								FloodFillUtil.FindLocationToPlace(entity, x, z, 109); // because not all tiles are identical
								if (GameState.lastFilledX == -1 || GameState.lastFilledZ == -1) {
									break;
								} else {
									entity.SetAir(GameState.lastFilledX, GameState.lastFilledZ, (byte) cargoType);
									cargoAmount--;
								}
							}
							if (cargoAmount > 0 && TileUtil.IsPassable(entity.GetAirRaw(x, z))) {
								entity.SetAir(x, z, (byte) cargoType);
								GameState.lastFilledX = x;
								GameState.lastFilledZ = z;
								cargoAmount--;
							}
							if (cargoAmount <= 0) {
								cargoType = 0;
							}
						} else {
							if (warnings) {
								if (faction == 4 || ProgramState.showDebug) {
									ProgramUtil.Warn(ProgramState.language.GetText("shipBlockedBeam", name, entity.name));
								}
							}
						}
					} else {
						// one piece of cargo - not a load
						if (cargoAmount == 1) {
							if (TileUtil.IsPassable(entity.GetAirRaw(x, z))) {
								entity.SetAir(x, z, (byte) cargoType);
								if (ActiveTileUtil.AirTileTypeIsActive((byte) cargoType)) {
									GameState.activeTilesDirty = true;
								}
								cargoType = 0;
								cargoAmount = 0;
							} else {
								if (warnings) {
									if (faction == 4 || ProgramState.showDebug) {
										ProgramUtil.Warn(ProgramState.language.GetText("shipBlockedBeam", name, entity.name));
									}
								}
							}
						} else {
							if (warnings) {
								if (faction == 4 || ProgramState.showDebug) {
									ProgramUtil.Warn(ProgramState.language.GetText("shipNoYard", name, entity.name));
								}
							}
						}
					}
				} else {
					if (warnings) {
						if (faction == 4 || ProgramState.showDebug) {
							ProgramUtil.Warn(ProgramState.language.GetText("shipNoCargo", name, entity.name));
						}
					}
				}
				return;
			}
			// clear cargo
			if (orderType == 3) {
				cargoType = 0;
				cargoAmount = 0;
				return;
			}
			// tourism cargo gift drop
			if (faction != 4 && entity.ratingTourism >= 250) {
				byte tile = entity.GetGround(x, z);
				byte tile2 = entity.GetAir(x, z);
				if (((tile == 99 || tile == 98 || tile == 109) && (tile2 == 0 || tile2 == 15 || tile2 == 239))) {
					entity.SetAir(x, z, Constant.TOURISM_GIFTS[random.Next(Constant.TOURISM_GIFTS.Length)]);
				}
			}
		}

		/// <summary>
		/// Wraps to the first order after the last, so the order list repeats.
		/// </summary>
		private void NextOrder() {
			if (orderIndex < orders.Count - 1) {
				orderIndex++;
			} else {
				orderIndex = 0;
			}
		}

		/// <summary>
		/// Applies only while the player views this ship's target system and entity, and calls
		/// InventoryUtil.Take(133) only if the inventory contains that item.
		/// </summary>
		private void StealCrayons(int systemIndex, int entityIndex) {
			if (systemIndex == GameState.inSystem && entityIndex == GameState.inEntity) {
				if (InventoryUtil.Contains(133)) {
					InventoryUtil.Take(133);
					ProgramUtil.Message(ProgramState.language.GetText("pirateSteal"));
				}
			}
		}

		// concise methods

		public bool HasOrders() {
			return (orders != null) && (orders.Count > 0);
		}

	}

}
