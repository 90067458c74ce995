/*
 * Shared helpers for the mini-games, all working on static state. For Spacejack it resets
 * SpacejackGameState, picks crew frames and scores hands, counting each ace as 1 or 11 across
 * every combination. For the maze it resets the 3D camera and view and answers tile questions on
 * MazeBaseGameState.map. Those answers drive entity movement, wall exposure and entity textures.
 */
using Game.MazeBase;
using Game.Spacejack;
using Math = System.Math;

namespace Game {
	internal class MiniGameUtil {
		/// <summary>
		/// Maps a card 0–51 to its blackjack value: 1–10 by face, with the three highest faces
		/// capped at 10. An ace gives 1 here; the 11 is handled in GetTotal.
		/// </summary>
		public static byte GetCardValue(byte card) {
			int cardValue = (card % 13) + 1;
			return (byte) (cardValue > 10 ? 10 : cardValue);
		}

		/// <summary>
		/// Puts Spacejack back in its starting state. New arrays replace the deck, cards-in-play
		/// flags and the four 5-card hands, so references to the old arrays no longer match the
		/// game state.
		/// </summary>
		public static void ResetSpacejack() {
			SpacejackGameState.mode = 0;
			SpacejackGameState.dealCounter = 0;
			SpacejackGameState.pot = 0;
			SpacejackGameState.playerBottomFold = false;
			SpacejackGameState.playerLeftFold = false;
			SpacejackGameState.playerTopFold = false;
			SpacejackGameState.playerRightFold = false;
			// -1 marks a player who has not bet yet this round.
			SpacejackGameState.playerBottomBet = -1;
			SpacejackGameState.playerLeftBet = -1;
			SpacejackGameState.playerTopBet = -1;
			SpacejackGameState.playerRightBet = -1;
			SpacejackGameState.lastHighestBet = 1;
			SpacejackGameState.lastCard = 0;
			SpacejackGameState.playerBottomLastCard = 0;
			SpacejackGameState.playerLeftLastCard = 0;
			SpacejackGameState.playerTopLastCard = 0;
			SpacejackGameState.playerRightLastCard = 0;
			SpacejackGameState.cardsInPlay = new bool[52];
			SpacejackGameState.cards = new Card[52];
			SpacejackGameState.playerBottomHand = new Card[5];
			SpacejackGameState.playerLeftHand = new Card[5];
			SpacejackGameState.playerTopHand = new Card[5];
			SpacejackGameState.playerRightHand = new Card[5];
			SpacejackGameState.playerBetting = 0;
			SpacejackGameState.playerWon = 4;
			// Picks new frames for the left, top and right seats; the bottom seat has no frame
			// here.
			Fidget(1);
			Fidget(2);
			Fidget(3);
		}

		public static void ResetRockBlaster() {
			RockBlaster.RockBlasterGameState.endGameCount = 200;
		}

		/// <summary>
		/// Sets an 80x40 3D view centred on the screen; a screen 120 wide gives an x offset of 20.
		/// </summary>
		public static void ResetMazeBase() {
			GameState.camera3dAngleY = 0;
			GameState.camera3dY = 0;
			Graphics3D.SetUp(80, 40, (ProgramState.screenWidth - 80) / 2, (ProgramState.screenHeight - 40) / 2);
			GameState.fov = 67.08161217501922;
			// fovOverlap is fov plus 10, and doubleFov is twice fov.
			GameState.fovOverlap = 77.08161217501922;
			GameState.doubleFov = 134.16322435003843;
			MazeBaseGameState.state = 0;
		}

		/// <summary>
		/// Player 1 is the left seat, 2 the top and 3 the right; any other value does nothing.
		/// GameState.doggos changes the frame set used for the left seat.
		/// </summary>
		public static void Fidget(byte player) {
			switch (player) {
				case 1:
					SpacejackGameState.leftFrame = CrewUtil.GetRandomFrame(GameState.doggos ? (byte) 7 : (byte) 1);
					break;
				case 2:
					SpacejackGameState.topFrame = CrewUtil.GetRandomFrame(4);
					break;
				case 3:
					SpacejackGameState.rightFrame = CrewUtil.GetRandomFrame(2);
					break;
			}
		}

		/// <summary>
		/// Each bit of i (0–15) picks one suit: bit 0 hearts, 1 diamonds, 2 clubs, 3 spades. A
		/// clear bit counts that suit's ace as 11. With an ace of hearts and a 7, even i gives 18
		/// and odd i gives 8. Totals repeat when the hand lacks some aces.
		/// </summary>
		public static int[] GetTotalsWithAces(Card[] hand) {
			int[] totals = new int[16];
			for (byte i = 0; i < 16; i++) {
				totals[i] = GetTotal(hand, (i & 1) == 0, (i & 2) == 0, (i & 4) == 0, (i & 8) == 0);
			}
			return totals;
		}

		/// <summary>
		/// Only the four ace faces (0, 13, 26, 39) can score 11. Null slots are skipped, so partly
		/// dealt hands can be scored.
		/// </summary>
		private static int GetTotal(Card[] hand, bool heartsAceHigh, bool diamondsAceHigh, bool clubsAceHigh,
			bool spadesAceHigh) {
			int total = 0;
			foreach (Card card in hand) {
				if (card != null) {
					if ((heartsAceHigh && card.face == 0)
					    || (diamondsAceHigh && card.face == 13)
					    || (clubsAceHigh && card.face == 26)
					    || (spadesAceHigh && card.face == 39)) {
						total += 11;
					} else {
						total += GetCardValue(card.face);
					}
				}
			}
			return total;
		}

		/// <summary>
		/// Distance is absolute, so overshooting the goal counts the same as falling short. Ties
		/// keep the earlier total: with goal 21, 18 wins over a later 24. An empty array returns 0.
		/// </summary>
		public static int GetClosestTotal(int[] totals, int goal) {
			int closestTotal = 0;
			int closestDistance = int.MaxValue;
			foreach (int total in totals) {
				int distance = Math.Abs(total - goal);
				if (distance < closestDistance) {
					closestTotal = total;
					closestDistance = distance;
				}
			}
			return closestTotal;
		}

		/// <summary>
		/// Returns int.MaxValue for an empty array.
		/// </summary>
		public static int GetLowestTotal(int[] totals) {
			int lowestTotal = int.MaxValue;
			foreach (int total in totals) {
				if (total < lowestTotal) {
					lowestTotal = total;
				}
			}
			return lowestTotal;
		}

		/// <summary>
		/// Stores the entity at index GameState.entityCount3d, then advances that counter.
		/// </summary>
		public static void AddEntity(byte type, int x, int z) {
			MazeBaseGameState.map.entities[GameState.entityCount3d] = new Entity3D((short) x, (short) z, type);
			GameState.entityCount3d++;
		}

		/// <summary>
		/// Clears every entity on the tile, not just the first one, and leaves
		/// GameState.entityCount3d unchanged.
		/// </summary>
		public static void RemoveEntity(int x, int z) {
			for (int i = 0; i < MazeBaseGameState.map.entities.Length; i++) {
				Entity3D entity = MazeBaseGameState.map.entities[i];
				if (entity != null && entity.tileX == x && entity.tileZ == z) {
					MazeBaseGameState.map.entities[i] = null;
				}
			}
		}

		/// <summary>
		/// Wall code 18 is both passable and a door, by WallIsDoor.
		/// </summary>
		public static bool WallIsPassable(short wall) {
			return wall == 0 || wall == 18;
		}

		public static bool WallIsDoor(short wall) {
			return wall == 17 || wall == 18;
		}

		public static bool FloorIsPassable(byte floor) {
			return true;
		}

		/// <summary>
		/// Tiles outside the wall grid count as impassable, so the map edge stops movement.
		/// FloorIsPassable always returns true, so only the wall value decides.
		/// </summary>
		public static bool TileIsPassable(int x, int z) {
			if (x < 0 || x >= MazeBaseGameState.map.wallTiles.GetLength(0) || z < 0
			    || z >= MazeBaseGameState.map.wallTiles.GetLength(1)) {
				return false;
			}
			return WallIsPassable(MazeBaseGameState.map.wallTiles[x, z])
			       && FloorIsPassable(MazeBaseGameState.map.floorTiles[x, z]);
		}

		public static bool TileIsBlocked(int x, int z) {
			return !TileIsPassable(x, z);
		}

		public static bool TileIsTransparent(short tile) {
			return tile == 0 || tile == 16 || tile == 18;
		}

		/// <summary>
		/// True if any of the four neighbours is transparent or a door. Neighbours are skipped at x
		/// or z of 0 and of 19.
		/// </summary>
		public static bool WallIsExposed(int x, int z) {
			return (x > 0
			        && (TileIsTransparent(MazeBaseGameState.map.wallTiles[x - 1, z])
			            || WallIsDoor(MazeBaseGameState.map.wallTiles[x - 1, z])))
			       || (x < 19
			           && (TileIsTransparent(MazeBaseGameState.map.wallTiles[x + 1, z])
			               || WallIsDoor(MazeBaseGameState.map.wallTiles[x + 1, z])))
			       || (z > 0
			           && (TileIsTransparent(MazeBaseGameState.map.wallTiles[x, z - 1])
			               || WallIsDoor(MazeBaseGameState.map.wallTiles[x, z - 1])))
			       || (z < 19
			           && (TileIsTransparent(MazeBaseGameState.map.wallTiles[x, z + 1])
			               || WallIsDoor(MazeBaseGameState.map.wallTiles[x, z + 1])));
		}

		/// <summary>
		/// Copies the entity's real position into its scene node at a quarter scale: realX 10
		/// becomes 2.5.
		/// </summary>
		public static void UpdateEntity(Entity3D entity) {
			Node3D entityNode = MazeBaseGameState.map.nodes[entity.node];
			entityNode.x = entity.realX / 4.0;
			entityNode.z = entity.realZ / 4.0;
		}

		/// <summary>
		/// Directions 0–7 step in eight directions: 0 is z+1, 2 is x+1, 4 is z−1, 6 is x−1, and odd
		/// values are the diagonals between them. A diagonal needs both side tiles as well as the
		/// target to be passable, so entities cannot cut corners. A blocked move or an unknown
		/// direction leaves the entity where it is.
		/// </summary>
		public static void AttemptToMoveEntityInDirection(Entity3D entity, byte direction) {
			switch (direction) {
				case 0:
					if (TileIsPassable(entity.tileX, entity.tileZ + 1)) {
						entity.tileZ++;
					}
					break;
				case 1:
					if (TileIsPassable(entity.tileX, entity.tileZ + 1) && TileIsPassable(entity.tileX + 1, entity.tileZ)
					                                                   && TileIsPassable(entity.tileX + 1,
						                                                   entity.tileZ + 1)) {
						entity.tileX++;
						entity.tileZ++;
					}
					break;
				case 2:
					if (TileIsPassable(entity.tileX + 1, entity.tileZ)) {
						entity.tileX++;
					}
					break;
				case 3:
					if (TileIsPassable(entity.tileX, entity.tileZ - 1) && TileIsPassable(entity.tileX + 1, entity.tileZ)
					                                                   && TileIsPassable(entity.tileX + 1,
						                                                   entity.tileZ - 1)) {
						entity.tileX++;
						entity.tileZ--;
					}
					break;
				case 4:
					if (TileIsPassable(entity.tileX, entity.tileZ - 1)) {
						entity.tileZ--;
					}
					break;
				case 5:
					if (TileIsPassable(entity.tileX, entity.tileZ - 1) && TileIsPassable(entity.tileX - 1, entity.tileZ)
					                                                   && TileIsPassable(entity.tileX - 1,
						                                                   entity.tileZ - 1)) {
						entity.tileX--;
						entity.tileZ--;
					}
					break;
				case 6:
					if (TileIsPassable(entity.tileX - 1, entity.tileZ)) {
						entity.tileX--;
					}
					break;
				case 7:
					if (TileIsPassable(entity.tileX, entity.tileZ + 1) && TileIsPassable(entity.tileX - 1, entity.tileZ)
					                                                   && TileIsPassable(entity.tileX - 1,
						                                                   entity.tileZ + 1)) {
						entity.tileX--;
						entity.tileZ++;
					}
					break;
			}
		}

		/// <summary>
		/// Entity types 0–3 get their own texture ids; any other type gets 73.
		/// </summary>
		public static byte GetEntityTextureId(Entity3D entity) {
			switch (entity.type) {
				case 0:
					return 58;
				case 1:
					return 59;
				case 2:
					return 61;
				case 3:
					return 90;
				default:
					return 73;
			}
		}
	}
}
