using System;
using System.Collections.Generic;

namespace Game {
	public class System {
		public bool visited;
		public bool hasStation;
		public byte type;
		public byte flag;
		public byte spaceColour;
		public int x;
		public int z;
		public int n;
		public int s;
		public int e;
		public int w;
		public List<int> entityRemovals;
		public string name;
		public Entity[] entities;

		public System(string name, byte type, byte flag, int x, int z) {
			this.name = name;
			this.type = type;
			this.flag = flag;
			this.x = x;
			this.z = z;
			// All four direction fields start at -1 rather than zero.
			this.n = this.s = this.e = this.w = -1;
		}

		/// <summary>
		/// Field order must match Serialise after the "system:" prefix is removed. On a parse
		/// failure, earlier fields keep their values, and entities may stay null.
		/// </summary>
		public System(string serialisedSystem) {
			string[] serialisedSystemItems = serialisedSystem.Split(',');
			try {
				name = serialisedSystemItems[0];
				type = byte.Parse(serialisedSystemItems[1]);
				x = int.Parse(serialisedSystemItems[2]);
				z = int.Parse(serialisedSystemItems[3]);
				n = int.Parse(serialisedSystemItems[4]);
				s = int.Parse(serialisedSystemItems[5]);
				e = int.Parse(serialisedSystemItems[6]);
				w = int.Parse(serialisedSystemItems[7]);
				int entityCount = int.Parse(serialisedSystemItems[8]);
				// The count only sizes the array; every entry starts null.
				entities = new Entity[entityCount];
				flag = byte.Parse(serialisedSystemItems[9]);
				visited = MathsUtil.ParseBool(serialisedSystemItems[10]);
				spaceColour = byte.Parse(serialisedSystemItems[11]);
			} catch (IndexOutOfRangeException) {
				// Ignore
			} catch (OverflowException) {
				// Ignore
			} catch (FormatException) {
				// Ignore
			}
		}
		/// <summary>
		/// Records any null entries so when serialising, references can be updated accordingly
		/// </summary>
		public void CheckForEntityRemovals() {
			// offset counts the non-null entities seen so far, so each removal records how many
			// survivors come before it. For example, [A, null, B, null] gives [1, 2].
			int offset = 0;
			entityRemovals = new List<int>();
			foreach (Entity entity in entities) {
				if (entity == null) {
					entityRemovals.Add(offset);
				} else {
					offset++;
				}
			}
		}
		/// <summary>
		/// Removes references to null entities, to save space
		/// </summary>
		public string Serialise() {
			// counter holds only the non-null entities, so the count written matches the entities
			// serialised.
			int counter = 0;
			string entityString = "";
			foreach (Entity entity in entities) {
				if (entity != null) {
					entityString += entity.Serialise();
					counter++;
				}
			}
			// The header ends with a newline, and the entity strings follow it directly.
			return "system:" + name + "," + type + "," + x + "," + z + "," + n + "," + s + "," + e + "," + w + "," + counter + "," +
																					flag + "," + (visited ? "true" : "false") + "," + spaceColour + "\n" + entityString;
		}
		/// <summary>
		/// For destruction when hyperspace targets are too low
		/// </summary>
		public void Downgrade() {
			// type indexes the decay table, so it must lie within that table's bounds.
			type = Constant.SYSTEM_CENTRE_DECAY_RESULT[type];
		}
		/// <summary>
		/// Computes the distance between two systems
		/// </summary>
		public static float DistanceBetween(System systemA, System systemB) {
			// The differences are squared in int, so very large gaps can overflow before the
			// square root. For example, (0, 0) to (3, 4) gives 5.
			int diffX = systemA.x - systemB.x, diffZ = systemA.z - systemB.z;
			return MathF.Sqrt((diffX * diffX) + (diffZ * diffZ));
		}
		/// <summary>
		/// Determines whether a system contains an entity of the specified type
		/// </summary>
		public bool Contains(byte type) {
			foreach (Entity entity in entities) {
				if (entity != null && entity.type == type) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Ticks each entity in the system
		/// </summary>
		public void Tick() {
			int index = 0;
			foreach (Entity entity in entities) {
				if (entity != null) {
					// The angle advances one step per tick and wraps at 3600.
					entity.angle++;
					if (entity.angle >= 3600) {
						entity.angle -= 3600;
					}
					// Angles still advance while a wormhole target is set; only entity ticks
					// pause.
					if (GameState.wormholeTargetSystem == -1) {
						entity.Tick(index);
					}
				}
				// index counts null slots as well, so it stays the entity's array position.
				index++;
			}
		}
	}
}
