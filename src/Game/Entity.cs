/*
 * Holds one body in a star system: its position on an elliptical orbit, its three 0–255 ratings,
 * several type-specific values, and, for the six types that have one, a layered byte tile map. The
 * type byte drives everything. CreateApplicableArrays picks the map size and layer offsets. The
 * comma-separated constructor and Serialise read and write fields in a per-type order that must
 * stay matched. Tick recomputes x and z each frame from angle. Tile access goes through
 * bounds-checked Get/Set methods or unchecked Raw ones. UpdateClearTile and HasCrystal scan the
 * map to refresh varB, subType and the cached crystal flag.
 */
using System;

namespace Game {
	public class Entity {

		public byte type;
		public byte subType;
		public byte ratingScience, ratingTourism, ratingProduction;
		/// <summary>
		/// distance is the orbit radius; angle is read as degrees by the constructors but as tenths
		/// of a degree by Tick and GetScaledAngle.
		/// </summary>
		public int distance, angle;

		/// <summary>
		/// varB doubles as the clear tile: the constructor taking clearTile sets it, GetClearTile
		/// returns it, and UpdateClearTile sets it to 15 or 0.
		/// </summary>
		public byte varB, varC, varD;
		public int x, z;
		/// <summary>
		/// Player position saved for this entity; CreateApplicableArrays resets it only for newly
		/// built entities, not for loaded ones.
		/// </summary>
		public int lastPlayerX;
		public int lastPlayerZ;

		static readonly Random random;
		byte[,] map;
		/// <summary>
		/// The map's z axis holds three stacked layers, each editableDepth rows high: ground from
		/// 0, air from airOffsetZ, sky from skyOffsetZ.
		/// </summary>
		int editableWidth, width, editableDepth, depth, airOffsetZ, skyOffsetZ;
		public byte flag;
		public string name;
		public bool visited;
		public bool hasCrystal;
		public bool hasLithrogen;
		public bool hasCivilisation;
		public bool varA;
		public bool flipSide;
		// for transient calculation purposes only
		public bool hasChargedEnergyFunnel;

		static Entity() {
			random = new Random();
		}

		public Entity(string name, byte type, byte subType, int distance, int angle) {
			this.name = name;
			this.type = type;
			this.subType = subType;
			this.distance = distance;
			this.angle = angle;
			flag = 0x00;
			visited = false;
			varB = 0;
			// x is the full orbit radius and z is halved, which flattens the orbit into an
			// ellipse; for angle 0 and distance 200, x is 0 and z is -100.
			x = (int)(Math.Sin(angle * Constant.TO_RADIANS) * distance);
			z = (int)(-Math.Cos(angle * Constant.TO_RADIANS) * 0.5 * distance);
			ratingScience = ratingTourism = ratingProduction = 0x00;
			CreateApplicableArrays(type, true);
		}

		public Entity(string name, byte type, byte subType, int distance, int angle, byte clearTile) {
			this.name = name;
			this.type = type;
			this.subType = subType;
			this.distance = distance;
			this.angle = angle;
			flag = 0x00;
			visited = false;
			varB = clearTile;
			x = (int)(Math.Sin(angle * Constant.TO_RADIANS) * distance);
			z = (int)(-Math.Cos(angle * Constant.TO_RADIANS) * 0.5 * distance);
			ratingScience = ratingTourism = ratingProduction = 0x00;
			CreateApplicableArrays(type, true);
		}

		public Entity(string name, byte type, byte subType, int distance, int angle, bool varA, byte varB, byte varC, byte varD) {
			this.name = name;
			this.type = type;
			this.subType = subType;
			this.distance = distance;
			this.angle = angle;
			this.varA = varA;
			this.varB = varB;
			this.varC = varC;
			this.varD = varD;
			flag = 0x00;
			visited = false;
			x = (int)(Math.Sin(angle * Constant.TO_RADIANS) * distance);
			z = (int)(-Math.Cos(angle * Constant.TO_RADIANS) * 0.5 * distance);
			ratingScience = ratingTourism = ratingProduction = 0x00;
			CreateApplicableArrays(type, true);
		}

		/// <summary>
		/// Field 0 is the name and fields 1–7 are shared by all types; the rest follow the per-type
		/// order that Serialise writes. A record that is too short stops at the first missing field
		/// and keeps defaults for the rest. A malformed number is not caught and still throws to
		/// the caller.
		/// </summary>
		public Entity(string serialisedEntity) {
			string[] entityData = serialisedEntity.Split(',');
			try {
				name = entityData[0];
				type = byte.Parse(entityData[1]);
				distance = int.Parse(entityData[2]);
				angle = int.Parse(entityData[3]);
				ratingScience = byte.Parse(entityData[4]);
				ratingTourism = byte.Parse(entityData[5]);
				ratingProduction = byte.Parse(entityData[6]);
				subType = byte.Parse(entityData[7]);
				if (type == 2 || type == 3 || type == 12) {
					lastPlayerX = int.Parse(entityData[8]);
					lastPlayerZ = int.Parse(entityData[9]);
					flag = byte.Parse(entityData[10]);
					visited = MathsUtil.ParseBool(entityData[11]);
					varB = byte.Parse(entityData[12]);
					flipSide = MathsUtil.ParseBool(entityData[13]);
				} else if (type == 1 || type == 4) {
					lastPlayerX = int.Parse(entityData[8]);
					lastPlayerZ = int.Parse(entityData[9]);
					flag = byte.Parse(entityData[10]);
					visited = MathsUtil.ParseBool(entityData[11]);
					varB = byte.Parse(entityData[12]);
					varC = byte.Parse(entityData[13]);
					varD = byte.Parse(entityData[14]);
				} else if (type == 7) {
					lastPlayerX = int.Parse(entityData[8]);
					lastPlayerZ = int.Parse(entityData[9]);
					varC = byte.Parse(entityData[10]);
					varD = byte.Parse(entityData[11]);
					flag = byte.Parse(entityData[12]);
					visited = MathsUtil.ParseBool(entityData[13]);
					varB = byte.Parse(entityData[14]);
				} else if (type == 8 || type == 9) {
					varA = MathsUtil.ParseBool(entityData[8]);
					varB = byte.Parse(entityData[9]);
					varC = byte.Parse(entityData[10]);
					varD = byte.Parse(entityData[11]);
					flag = byte.Parse(entityData[12]);
					visited = MathsUtil.ParseBool(entityData[13]);
				} else if (type == 6) {
					// Type 6 records are not kept as entities: the raw record is appended to
					// GameState.twiddledShips, tagged with GameState.systemCount and ended by ";".
					// The early return skips map allocation, so map stays null.
					GameState.twiddledShips = GameState.twiddledShips + GameState.systemCount + "," + serialisedEntity + ";";
					return;
				} else {
					lastPlayerX = int.Parse(entityData[8]);
					lastPlayerZ = int.Parse(entityData[9]);
					flag = byte.Parse(entityData[10]);
					visited = MathsUtil.ParseBool(entityData[11]);
				}
			} catch (IndexOutOfRangeException) {
				// do nothing
			}
			// Passing false keeps the lastPlayerX/Z just read instead of resetting them to the
			// start position.
			CreateApplicableArrays(type, false);
		}

		/// <summary>
		/// Types without a branch (for example 5, 6, 8, 9, 11, 13) get no map and keep width and
		/// depth at 0. Serialise skips the map for them, and IsEmpty and HasCrystal finish without
		/// touching the array.
		/// </summary>
		void CreateApplicableArrays(byte type, bool overwriteLastPlayerPosition) {
			if (type == 1) {
				width = 64;
				depth = 96;
				editableWidth = width;
				// Each layer is a third of the depth; for depth 96 the layers start at z 0, 32 and
				// 64.
				editableDepth = depth / 3;
				airOffsetZ = editableDepth;
				skyOffsetZ = editableDepth + editableDepth;
				map = new byte[width, depth];
				if (overwriteLastPlayerPosition) {
					lastPlayerX = lastPlayerZ = 0;
				}
			} else if (type == 2) {
				width = 128;
				depth = 96;
				// For these two-sided types (2, 3 and 12, the same set CanFlip accepts), only half
				// the width is editable. The player starts at -width/4, which is -32 for width
				// 128.
				editableWidth = width/2;
				editableDepth = depth / 3;
				airOffsetZ = editableDepth;
				skyOffsetZ = editableDepth + editableDepth;
				map = new byte[width, depth];
				if (overwriteLastPlayerPosition) {
					lastPlayerX = -width / 4;
					lastPlayerZ = 0;
				}
			} else if (type == 3) {
				width = 256;
				depth = 192;
				editableWidth = width / 2;
				editableDepth = depth / 3;
				airOffsetZ = editableDepth;
				skyOffsetZ = editableDepth + editableDepth;
				map = new byte[width, depth];
				if (overwriteLastPlayerPosition) {
					lastPlayerX = -width / 4;
					lastPlayerZ = 0;
				}
			} else if (type == 4) {
				width = 128;
				depth = 192;
				editableWidth = width;
				editableDepth = depth / 3;
				airOffsetZ = editableDepth;
				skyOffsetZ = editableDepth + editableDepth;
				map = new byte[width, depth];
				if (overwriteLastPlayerPosition) {
					lastPlayerX = lastPlayerZ = 0;
				}
			} else if (type == 7) {
				width = 32;
				depth = 48;
				editableWidth = width;
				editableDepth = depth / 3;
				airOffsetZ = editableDepth;
				skyOffsetZ = editableDepth + editableDepth;
				map = new byte[width, depth];
				if (overwriteLastPlayerPosition) {
					lastPlayerX = lastPlayerZ = 0;
				}
			} else if (type == 12) {
				width = 64;
				depth = 48;
				editableWidth = width / 2;
				editableDepth = depth / 3;
				airOffsetZ = editableDepth;
				skyOffsetZ = editableDepth + editableDepth;
				map = new byte[width, depth];
				if (overwriteLastPlayerPosition) {
					lastPlayerX = -width / 4;
					lastPlayerZ = 0;
				}
			}
		}

		/// <summary>
		/// Reads "tile,count" run pairs and fills the map row by row, using index % width for x and
		/// index / width for z. For "0,3,5,2," the split gives five items, the last one empty. The
		/// loop bound Length - 1 stops after the pairs (0,3) and (5,2), writing indices 0–4. A run
		/// with count 0 writes nothing.
		/// </summary>
		public void SetMap(string serialisedMap) {
			int index = 0;
			string[] temp = serialisedMap.Split(',');
			for (int i = 0; i < temp.Length - 1; i += 2) {
				byte type = byte.Parse(temp[i]);
				short count = short.Parse(temp[i + 1]);
				for (int j = 0; j < count; j++) {
					map[index % width, index / width] = type;
					index++;
				}
			}
		}

		/// <summary>
		/// Each branch must write the same fields in the same order that Entity(string) reads for
		/// that type; for type 7, varC and varD come before flag.
		/// </summary>
		public string Serialise() {
			string serialisedEntity = "entity:" + name + "," + type + "," + distance + "," + angle + "," + ratingScience + "," + ratingTourism + "," + ratingProduction + "," + subType + ",";
			if (type == 2 || type == 3 || type == 12) {
				serialisedEntity += lastPlayerX + ",";
				serialisedEntity += lastPlayerZ + ",";
				serialisedEntity += flag + ",";
				serialisedEntity += (visited ? "true" : "false") + ",";
				serialisedEntity += varB + ",";
				serialisedEntity += (flipSide ? "true" : "false") + "\n";
			} else if (type == 1 || type == 4) {
				serialisedEntity += lastPlayerX + ",";
				serialisedEntity += lastPlayerZ + ",";
				serialisedEntity += flag + ",";
				serialisedEntity += (visited ? "true" : "false") + ",";
				serialisedEntity += varB + ",";
				serialisedEntity += varC + ",";
				serialisedEntity += varD + "\n";
			} else if (type == 7) {
				serialisedEntity += lastPlayerX + ",";
				serialisedEntity += lastPlayerZ + ",";
				serialisedEntity += varC + ",";
				serialisedEntity += varD + ",";
				serialisedEntity += flag + ",";
				serialisedEntity += (visited ? "true" : "false") + ",";
				serialisedEntity += varB + "\n";
			} else if (type == 8 || type == 9) {
				serialisedEntity += (varA ? "true" : "false") + ",";
				serialisedEntity += varB + ",";
				serialisedEntity += varC + ",";
				serialisedEntity += varD + ",";
				serialisedEntity += flag + ",";
				serialisedEntity += (visited ? "true" : "false") + "\n";
			} else {
				serialisedEntity += lastPlayerX + ",";
				serialisedEntity += lastPlayerZ + ",";
				serialisedEntity += flag + ",";
				serialisedEntity += (visited ? "true" : "false") + "\n";
			}
			// The map goes on its own "entityMap:" line, so SetMap is fed separately from the
			// entity record.
			if (map != null && width > 0 && depth > 0) {
				serialisedEntity += "entityMap:" + SerialiseMap() + "\n";
			}
			return serialisedEntity;
		}

		/// <summary>
		/// Run-length encodes the map in the same z-outer, x-inner order SetMap fills it. It starts
		/// with a pending run of tile 0 and count 0, so a map whose first tile is non-zero begins
		/// with "0,0,". Runs are split at 32760 to stay within short, which SetMap parses. The
		/// final pending run is flushed after the loops.
		/// </summary>
		string SerialiseMap() {
			string serialisedMap = "";
			byte type = 0;
			short count = 0;
			for (int a = 0; a < depth; a++) {
				for (int b = 0; b < width; b++) {
					if (map[b, a] == type && count < 32760) {
						count++;
					} else {
						serialisedMap += type + "," + count + ",";
						type = map[b, a];
						count = 1;
					}
				}
			}
			serialisedMap += type + "," + count + ",";
			return serialisedMap;
		}

		/// <summary>
		/// Adds amount to the chosen rating and clamps the result to 0–255. For example, 250 + 10
		/// gives 255 and 5 - 10 gives 0. In range, a negative amount works through byte wraparound
		/// in the default unchecked context: for 10 - 3, (byte)-3 is 253, and 10 + 253 wraps to 7.
		/// A ratingType other than 0–2 changes nothing.
		/// </summary>
		public void ModifyRating(byte ratingType, short amount) {
			if (ratingType == 0) {
				if ((short)(ratingScience + amount) > 0xff) {
					ratingScience = 0xff;
				} else if ((short)(ratingScience + amount) < 0) {
					ratingScience = 0;
				} else {
					ratingScience += (byte)amount;
				}
			} else if (ratingType == 1) {
				if ((short)(ratingTourism + amount) > 0xff) {
					ratingTourism = 0xff;
				} else if ((short)(ratingTourism + amount) < 0) {
					ratingTourism = 0;
				} else {
					ratingTourism += (byte)amount;
				}
			} else if (ratingType == 2) {
				if ((short)(ratingProduction + amount) > 0xff) {
					ratingProduction = 0xff;
				} else if ((short)(ratingProduction + amount) < 0) {
					ratingProduction = 0;
				} else {
					ratingProduction += (byte)amount;
				}
			}
		}

		/// <summary>
		/// Checks every layer, not just the ground.
		/// </summary>
		public bool IsEmpty() {
			for (int i = 0; i < width; i++) {
				for (int j = 0; j < depth; j++) {
					if (map[i, j] != 0) {
						return false;
					}
				}
			}
			return true;
		}

		public int GetEditableWidth() {
			return editableWidth;
		}

		public int GetWidth() {
			return width;
		}

		public int GetEditableDepth() {
			return editableDepth;
		}

		public int GetDepth() {
			return depth;
		}

		/// <summary>
		/// The Raw accessors do no bounds check, so a coordinate outside the array throws.
		/// </summary>
		public void SetGroundRaw(int xCoord, int zCoord, byte tile) {
			map[xCoord, zCoord] = tile;
		}

		public void SetAirRaw(int xCoord, int zCoord, byte tile) {
			map[xCoord, zCoord + airOffsetZ] = tile;
		}

		public void SetSkyRaw(int xCoord, int zCoord, byte tile) {
			map[xCoord, zCoord + skyOffsetZ] = tile;
		}

		public byte GetGroundRaw(int xCoord, int zCoord) {
			return map[xCoord, zCoord];
		}

		public byte GetAirRaw(int xCoord, int zCoord) {
			return map[xCoord, zCoord + airOffsetZ];
		}

		public byte GetSkyRaw(int xCoord, int zCoord) {
			return map[xCoord, zCoord + skyOffsetZ];
		}

		/// <summary>
		/// The checked accessors test x against the full width but z against one layer's height. A
		/// write outside those bounds is ignored, and a read returns 0.
		/// </summary>
		public void SetGround(int xCoord, int zCoord, byte tile) {
			if (xCoord >= 0 && xCoord <= width - 1 && zCoord >= 0 && zCoord <= editableDepth - 1) {
				map[xCoord, zCoord] = tile;
			}
		}

		public void SetAir(int xCoord, int zCoord, byte tile) {
			if (xCoord >= 0 && xCoord <= width - 1 && zCoord >= 0 && zCoord <= editableDepth - 1) {
				map[xCoord, zCoord + airOffsetZ] = tile;
			}
		}

		public void SetSky(int xCoord, int zCoord, byte tile) {
			if (xCoord >= 0 && xCoord <= width - 1 && zCoord >= 0 && zCoord <= editableDepth - 1) {
				map[xCoord, zCoord + skyOffsetZ] = tile;
			}
		}

		public byte GetGround(int xCoord, int zCoord) {
			if (xCoord >= 0 && xCoord <= width - 1 && zCoord >= 0 && zCoord <= editableDepth - 1) {
				return map[xCoord, zCoord];
			} else {
				return 0;
			}
		}

		public byte GetAir(int xCoord, int zCoord) {
			if (xCoord >= 0 && xCoord <= width - 1 && zCoord >= 0 && zCoord <= editableDepth - 1) {
				return map[xCoord, zCoord + airOffsetZ];
			} else {
				return 0;
			}
		}

		public byte GetSky(int xCoord, int zCoord) {
			if (xCoord >= 0 && xCoord <= width - 1 && zCoord >= 0 && zCoord <= editableDepth - 1) {
				return map[xCoord, zCoord + skyOffsetZ];
			} else {
				return 0;
			}
		}

		/// <summary>
		/// Returns the live array, so changes made through it affect this entity.
		/// </summary>
		public byte[,] GetMap() {
			return map;
		}

		public bool HasAtmosphere() {
			return varB == 15;
		}

		/// <summary>
		/// Share of the editable area whose air tile is 15, set by UpdateClearTile for display and
		/// not saved.
		/// </summary>
		public int transientOxorineConversionPercentage;
		/// <summary>
		/// Scans the full width of the ground and air layers but compares against editableWidth ×
		/// editableDepth. For type 2 that area is 64 × 32 = 2048, so 1024 matching air tiles give
		/// 50%. varB becomes 15 only when the count reaches the area. When soil tiles (102) fall
		/// short of the area, subtypes 10–13 drop back to 0–3.
		/// </summary>
		public void UpdateClearTile() {
			if (map != null) {
				int numberOfOxorineTiles = 0;
				int numberOfSoilTiles = 0;
				for (int i = 0; i < GetWidth(); i++) {
					for (int j = 0; j < GetEditableDepth(); j++) {
						if (GetAir(i, j) == 15) {
							numberOfOxorineTiles++;
						}
						if (GetGround(i, j) == 102) {
							numberOfSoilTiles++;
						}
					}
				}
				transientOxorineConversionPercentage = (int)(100f * ((float)numberOfOxorineTiles / (float)(GetEditableWidth() * GetEditableDepth())));
				varB = (byte)(numberOfOxorineTiles >= (GetEditableWidth() * GetEditableDepth()) ? 15 : 0);
				if (numberOfSoilTiles < GetEditableWidth() * GetEditableDepth()) {
					if (subType == (byte)10) {
						subType = 0;
					} else if (subType == (byte)11) {
						subType = 1;
					} else if (subType == (byte)12) {
						subType = 2;
					} else if (subType == (byte)13) {
						subType = 3;
					}
				}
			}
		}

		public byte GetClearTile() {
			return varB;
		}

		public bool CanFlip() {
			return type == 3 || type == 2 || type == 12;
		}

		public int GetAirOffsetZ() {
			return airOffsetZ;
		}

		public int GetSkyOffsetZ() {
			return skyOffsetZ;
		}

		/// <summary>
		/// A found crystal is cached, so later calls skip the scan until ResetHasCrystal clears the
		/// flag. Only the air layer is searched for tile 125.
		/// </summary>
		public bool HasCrystal() {
			if (hasCrystal) {
				return true;
			}
			for (int i = 0; i < width; i++) {
				for (int j = 0; j < editableDepth; j++) {
					if (map[i, j + airOffsetZ] == 125) {
						hasCrystal = true;
						return true;
					}
				}
			}
			return false;
		}

		public void ResetHasCrystal() {
			hasCrystal = false;
		}

		/// <summary>
		/// Angle is read here in tenths, so an angle of 900 places the entity at 90. Type 12
		/// switches orbit shape by the parity of index: even index flattens z to 0.1 × distance,
		/// and odd index narrows x to 0.2 × distance. One tick in five on average emits a particle
		/// aimed between 100 and 81 units behind angleFloat, using one of two particle values
		/// picked at random.
		/// </summary>
		public void Tick(int index) {
			float angleFloat = angle * 0.1f;
			if (type == 12) {
				if (index % 2 == 0) {
					x = (int)(Math.Sin((angleFloat) * Constant.TO_RADIANS) * distance);
					z = (int)(-Math.Cos((angleFloat) * Constant.TO_RADIANS) * 0.1f * distance);
				} else {
					x = (int)(Math.Sin((angleFloat) * Constant.TO_RADIANS) * 0.2f * distance);
					z = (int)(-Math.Cos((angleFloat) * Constant.TO_RADIANS) * 0.5 * distance);
				}
				if (random.Next(5) == 0) {
					ParticleUtil.EmitGravityParticle(x, z, (float)(Math.Sin((angleFloat - 90 - 10 + random.Next(20)) * Constant.TO_RADIANS) * 0.5), (float)(-Math.Cos((angleFloat - 90 - 10 + random.Next(20)) * Constant.TO_RADIANS) * 0.5 * 0.5), 500, (short)(random.Next(2) == 0 ? 256 : 257));
				}
			} else {
				x = (int)(Math.Sin((angleFloat) * Constant.TO_RADIANS) * distance);
				z = (int)(-Math.Cos((angleFloat) * Constant.TO_RADIANS) * 0.5 * distance);
			}
		}

		public int GetScaledAngle() {
			return (int)(angle * 0.1f);
		}

		// Entity types (the numbering the Entity(string) loader and CreateApplicableArrays use).
		public const byte TYPE_ROCKS = 1;
		public const byte TYPE_MINOR_PLANET = 2;
		public const byte TYPE_PLANET = 3;
		public const byte TYPE_GAS_GIANT = 4;
		public const byte TYPE_MATERIALS = 5;
		public const byte TYPE_SHIP = 6;
		public const byte TYPE_SPACE_STATION = 7;
		public const byte TYPE_ARGUS_ARRAY = 8;
		public const byte TYPE_NIFRED_NOTE = 9;
		public const byte TYPE_WRECK = 11;
		public const byte TYPE_COMET = 12;
		public const byte TYPE_SPORES = 13;

		// The factions a system's ratings stand for, in the system view's colours (Constant.FACTION_*)
		public const int FACTION_SCIENCE = Constant.FACTION_KESTREL;
		public const int FACTION_TOURISM = Constant.FACTION_ARACHNID;
		public const int FACTION_PRODUCTION = Constant.FACTION_NAKRIAN;
		public const int FACTION_PIRATE = Constant.FACTION_PIRATE;
	}

}
