/*
 * Static helpers that read and change an Entity's two tile layers, ground and air, each addressed
 * by x and z and holding byte tile codes. Add and Destroy place and remove single tiles. Both
 * first store the touched coordinates in GameState for a later superstructure check. Destroy works
 * out from both layers which tile to take and whether InventoryUtil.CanAdd accepts it.
 * Switch-based predicates sort codes into sets (minable, passable, cargo, canister, road, conduit
 * and others) and are reused by Destroy and CheckForSuperStructure. The pattern, sanctuary, wave
 * and pollution helpers change the entity and GameState.waveMap directly.
 */
using System;

namespace Game
{
    /// <summary>
    /// Holds no per-instance state: every member is static and the only field is the shared Random
    /// below.
    /// </summary>
    internal class TileUtil
    {
        /// <summary>
        /// A single shared generator, so repeated GeneratePollution calls draw from one sequence
        /// instead of seeding a new Random each time.
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// Writes the code to the ground layer unless IsGround puts it in the air set, using the
        /// raw setters. Before writing, it stores tileX and tileZ in GameState, so code that reads
        /// checkForSuperStructureX/Z sees the last tile changed through here.
        /// </summary>
        public static void Add(Entity entity, int tileX, int tileZ, byte type)
        {
            GameState.checkForSuperStructureX = tileX;
            GameState.checkForSuperStructureZ = tileZ;

            // IsGround works by exclusion, so any code not in its air list, 0 included, goes to
            // the ground layer.
            if (IsGround(type))
            {
                entity.SetGroundRaw(tileX, tileZ, type);
            }
            else
            {
                entity.SetAirRaw(tileX, tileZ, type);
            }
        }

        // returns the tile that was destroyed
        public static byte Destroy(Entity entity, int tileX, int tileZ)
        {
            // Stays 0 on paths that only open a canister, only clear air, only show a message or
            // find nothing to take.
            byte returnValue = (byte)0;
            // Recorded before any layer is touched, on every path, including paths that end up
            // changing nothing.
            GameState.checkForSuperStructureX = tileX;
            GameState.checkForSuperStructureZ = tileZ;

            // Both layers are read once up front with the raw getters. The branch choices below
            // test these copies, and the active-tile check at the end still uses this original air
            // code after the layers may have changed.
            byte ground = entity.GetGroundRaw(tileX, tileZ);
            byte air = entity.GetAirRaw(tileX, tileZ);

            // True only for two pairs: air 127 over ground 196, and air 97 over ground 192.
            // Neither 127 nor 97 is passable, so this pair test is what lets them into the first
            // branch.
            bool isCanister = air == 127 && ground == 196 || air == 97 && ground == 192;

            // First branch: the air tile does not block, so the work goes to the ground tile
            // underneath. Air 239 is passable but is kept out here on purpose, so it falls to the
            // last branch, where the air tile itself is taken.
            if ((IsPassable(air) || isCanister) && air != 239)
            {
                // Only the two pair codes are removed from the air layer before the ground is
                // handled. A passable air code such as 15 is left in place.
                if (air == 127 || air == 97)
                {
                    entity.SetAirRaw(tileX, tileZ, entity.GetClearTile());
                }

                // The three entity-type blocks differ in the ground code left behind after a
                // ground tile is taken: 98 for types 2 and 12, 99 for type 3, 0 for any other
                // type.
                if (entity.type == 2 || entity.type == 12)
                {
                    if (!IsPassable(ground))
                    {
                        // A canister on the ground is swapped for the code OpenCanister gives it,
                        // for example 42 becomes 11, and returnValue stays 0.
                        if (IsCanister(ground))
                        {
                            entity.SetGroundRaw(tileX, tileZ, OpenCanister(ground));
                        }
                        else
                        {
                            // returnValue is set before the inventory check, so it carries the
                            // ground code whether or not the tile is actually replaced.
                            returnValue = ground;

                            if (InventoryUtil.CanAdd(returnValue))
                            {
                                // Add sends 98 to the ground layer, since 98 is not in IsGround's
                                // air set. The same holds for 99 and 0 below.
                                Add(entity, tileX, tileZ, 98);
                            }
                            else
                            {
                                // When the inventory has no room, the ground tile stays as it was
                                // and only a localized warning is shown.
                                ProgramUtil.Warn(ProgramState.language.GetText("fullInventory"));
                            }
                        }
                    }
                }
                else if (entity.type == 3)
                {
                    if (!IsPassable(ground))
                    {
                        if (IsCanister(ground))
                        {
                            entity.SetGroundRaw(tileX, tileZ, OpenCanister(ground));
                        }
                        else
                        {
                            returnValue = ground;

                            if (InventoryUtil.CanAdd(returnValue))
                            {
                                Add(entity, tileX, tileZ, 99);
                            }
                            else
                            {
                                ProgramUtil.Warn(ProgramState.language.GetText("fullInventory"));
                            }
                        }
                    }
                }
                else
                {
                    // Unlike the two blocks above, there is no IsPassable test on the ground here.
                    // Passable ground such as 0 is still read, returned and rewritten as 0 when
                    // CanAdd accepts it.
                    if (IsCanister(ground))
                    {
                        entity.SetGroundRaw(tileX, tileZ, OpenCanister(ground));
                    }
                    else
                    {
                        returnValue = ground;

                        if (InventoryUtil.CanAdd(returnValue))
                        {
                            Add(entity, tileX, tileZ, 0);
                        }
                        else
                        {
                            ProgramUtil.Warn(ProgramState.language.GetText("fullInventory"));
                        }
                    }
                }
            }
            else if (air >= 240)
            {
                // Air codes 240 and above are never removed by this method. A localized message is
                // shown and returnValue stays 0.
                ProgramUtil.Message(ProgramState.language.GetText("collectibleWarning"));
            }
            else
            {
                // Air 113 and 87 also reset the ground under them to the picker code for the
                // entity type, 99 for type 3 and 98 otherwise. The switch then still takes the air
                // tile through its default case.
                if (air == 113 || air == 87)
                {
                    entity.SetGroundRaw(tileX, tileZ, entity.type == 3 ? (byte)99 : (byte)98);
                }

                switch (air)
                {
                    // These four codes, and 217 below, clear every air cell from tileX-2 to
                    // tileX+2 and tileZ-2 to tileZ+2, a 5x5 block of 25 cells, with SetAir. The
                    // center code is returned, and no inventory check is made for them.
                    case 212:
                    case 213:
                    case 215:
                    case 216:
                        {
                            // Read before the loop, because the loop overwrites the center cell
                            // with the clear tile.
                            returnValue = entity.GetAirRaw(tileX, tileZ);

                            for (int j = tileX - 2; j <= tileX + 2; j++)
                            {
                                for (int k = tileZ - 2; k <= tileZ + 2; k++)
                                {
                                    entity.SetAir(j, k, entity.GetClearTile());
                                }
                            }

                            break;
                        }

                    case 217:
                        {
                            returnValue = entity.GetAirRaw(tileX, tileZ);
                            // Clearing this flag matters because UseResource and
                            // UseConnectedResource treat resource 127 as always available while it
                            // is set.
                            entity.hasChargedEnergyFunnel = false;

                            for (int j = tileX - 2; j <= tileX + 2; j++)
                            {
                                for (int k = tileZ - 2; k <= tileZ + 2; k++)
                                {
                                    entity.SetAir(j, k, entity.GetClearTile());
                                }
                            }

                            break;
                        }

                    case 214:
                        {
                            // 214 clears only the 3x3 block, tileX-1 to tileX+1 and tileZ-1 to
                            // tileZ+1, that is 9 cells.
                            returnValue = entity.GetAirRaw(tileX, tileZ);

                            for (int j = tileX - 1; j <= tileX + 1; j++)
                            {
                                for (int k = tileZ - 1; k <= tileZ + 1; k++)
                                {
                                    entity.SetAir(j, k, entity.GetClearTile());
                                }
                            }

                            break;
                        }

                    default:
                        {
                            // A canister in the air is opened in place. The one exception is code
                            // 32, the only canister that OpenCanister maps to 1; it is handled
                            // separately.
                            if (IsCanister(air))
                            {
                                byte canisterOpenTile = OpenCanister(air);
                                if (canisterOpenTile == 1)
                                {
                                    // if ground tile is a picker, then clear the air and put the opened tile on the ground
                                    ground = entity.GetGroundRaw(tileX, tileZ);

                                    // Off picker ground, the 32 is not opened but taken whole. It
                                    // is returned and cleared from the air layer only if CanAdd
                                    // accepts it.
                                    if (!IsPickerGround(ground))
                                    {
                                        returnValue = entity.GetAirRaw(tileX, tileZ);

                                        if (InventoryUtil.CanAdd(returnValue))
                                        {
                                            entity.SetAirRaw(tileX, tileZ, entity.GetClearTile());
                                        }
                                        else
                                        {
                                            ProgramUtil.Warn(ProgramState.language.GetText("fullInventory"));
                                        }

                                        // Runs whether or not the inventory had room, as does the
                                        // same call in the non-canister case below.
                                        entity.ResetHasCrystal();
                                    }
                                    else
                                    {
                                        entity.SetAirRaw(tileX, tileZ, entity.GetClearTile());
                                        entity.SetGroundRaw(tileX, tileZ, canisterOpenTile);
                                    }
                                }
                                else
                                {
                                    // Other canisters are replaced in the air layer by their
                                    // opened code, for example 46 becomes 15, with nothing
                                    // returned.
                                    entity.SetAirRaw(tileX, tileZ, canisterOpenTile);
                                }
                            }
                            else
                            {
                                // Any other air code, including 239, 87 and 113, is taken: it is
                                // returned, and cleared to the entity's clear tile only when
                                // CanAdd accepts it.
                                returnValue = entity.GetAirRaw(tileX, tileZ);

                                if (InventoryUtil.CanAdd(returnValue))
                                {
                                    entity.SetAirRaw(tileX, tileZ, entity.GetClearTile());
                                }
                                else
                                {
                                    ProgramUtil.Warn(ProgramState.language.GetText("fullInventory"));
                                }

                                entity.ResetHasCrystal();
                            }

                            break;
                        }
                }
            }

            // Checked on every path from the original air code, so the flag is raised even when
            // nothing was removed.
            if (ActiveTileUtil.AirTileTypeIsActive(air))
            {
                GameState.activeTilesDirty = true;
            }

            return returnValue;
        }

        // determines whether a tile can be mined to put it in the inventory, or collected to set off a chain reaction
        public static bool IsMinableOrExtractable(byte type)
        {
            // Between them the two lists cover every code from 1 to 17, plus 204 and 233. For
            // example, 5 is minable, and 11 is extractable only.
            return IsMinable(type) || IsExtractable(type);
        }

        // determines whether a tile can be mined to put it in the inventory
        public static bool IsMinable(byte type)
        {
            switch (type)
            {
                #region minable tiles

                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:

                case 12:
                case 13:
                case 14:

                #endregion minable tiles
                    return true;

                default:
                    return false;
            }
        }

        // determines whether a tile can be collected to set off a chain reaction
        public static bool IsExtractable(byte type)
        {
            // The opened results of all five canisters (1, 11, 15, 16, 17) are in this list, so an
            // opened canister can always be extracted.
            switch (type)
            {
                #region extractable tiles

                case 1:
                case 11:

                case 15:
                case 16:
                case 17:

                case 204:
                case 233:

                #endregion extractable tiles

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Exactly five codes are passable: 0, 15, 17, 218 and 239. Destroy and
        /// CheckForSuperStructure both depend on this set.
        /// </summary>
        public static bool IsPassable(byte type)
        {
            switch (type)
            {
                #region passable tiles

                case 0:
                case 15:
                case 17:

                case 218:
                case 239:

                #endregion passable tiles

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for 98 and 99, the ground codes Destroy leaves after taking a ground tile.
        /// CheckForSuperStructure tests the same two values inline.
        /// </summary>
        public static bool IsPickerGround(byte type)
        {
            switch (type)
            {
                case 98:
                case 99:
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Decides the layer Add writes to: a code is ground unless it is in this air set. For
        /// example, 64 to 66 go to the air layer, while 67 is not listed and goes to ground. 204
        /// and 233 are air even though IsExtractable also accepts them.
        /// </summary>
        public static bool IsGround(byte type)
        {
            #region air tiles

            bool isAir =
                type == 18 || type == 19 || type == 21 || type == 22 ||
                (type >= 32 && type <= 49) ||
                (type >= 64 && type <= 66) ||
                (type >= 86 && type <= 92) ||
                (type >= 94 && type <= 97) ||
                type == 103 ||
                (type >= 105 && type <= 108) ||
                (type >= 110 && type <= 125) ||
                (type >= 127 && type <= 160) ||
                (type >= 162 && type <= 165) ||
                type == 204 ||
                (type >= 206 && type <= 217) ||
                type == 233 ||
                (type >= 235 && type <= 253);

            #endregion air tiles

            return !isAir;
        }

        /// <summary>
        /// False only for 109, 161, 192 and 196. Every other code, 0 included, reports that it
        /// needs ground.
        /// </summary>
        public static bool NeedsGround(byte type)
        {
            switch (type)
            {
                case 109:
                case 161:
                case 192:
                case 196:
                    {
                        return false;
                    }

                default:
                    {
                        return true;
                    }
            }
        }

        /// <summary>
        /// Eleven codes connect roads. Among them, 89 to 92 and 105 to 108 also connect conduits.
        /// </summary>
        public static bool ConnectsRoad(byte type)
        {
            switch (type)
            {
                #region roads

                case 89:
                case 90:
                case 91:
                case 92:

                case 103:

                case 105:
                case 106:
                case 107:
                case 108:

                case 121:
                case 192:
                {
                    #endregion roads

                    return true;
                }

                default:
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Nineteen codes connect conduits. 87 is togglable but not in this set, while 196 is here
        /// and is also one of the ground codes in Destroy's pair test.
        /// </summary>
        public static bool ConnectsConduit(byte type)
        {
            switch (type)
            {
                #region conduits

                case 86:

                case 88:
                case 89:
                case 90:
                case 91:
                case 92:

                case 105:
                case 106:
                case 107:
                case 108:

                case 110:
                case 111:
                case 112:
                case 113:

                case 117:
                case 124:
                case 125:
                case 157:
                case 196:

                #endregion conduits

                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Places pattern with its corner at (x, z) and returns false at the first cell that leaves
        /// the map or fails to match. Otherwise it returns true, and an empty pattern matches
        /// anywhere. The pattern is read as pattern[j, i] against map[x + i, z + j], so its first
        /// index runs along z.
        /// </summary>
        public static bool CheckForSuperStructure
        (
            byte[,] map,
            byte[,] pattern,
            int x,
            int z
        )
        {
            int mapWidth = map.GetLength(0);
            int mapHeight = map.GetLength(1);

            int patternWidth = pattern.GetLength(0);
            int patternHeight = pattern.GetLength(1);

            for (int i = 0; i < patternWidth; i++)
            {
                for (int j = 0; j < patternHeight; j++)
                {
                    // The bounds test is per cell, so a pattern that would match inside the map
                    // but sticks out anywhere still fails.
                    if (x + i < 0 || x + i >= mapWidth ||
                        z + j < 0 || z + j >= mapHeight)
                    {
                        return false;
                    }

                    bool isFalsy = false;

                    // Pattern value 254 accepts only map codes 98 or 99. Value 255 accepts any
                    // passable code, 127, 97, 98 or 99. Any other pattern value must equal the map
                    // code exactly. For example, 255 over map 0 passes because IsPassable(0) is
                    // true.
                    if (pattern[j, i] == 254)
                    {
                        if (map[x + i, z + j] == 98 ||
                            map[x + i, z + j] == 99)
                        {
                            isFalsy = true;
                        }
                    }
                    else if (pattern[j, i] == 255)
                    {
                        if (IsPassable(map[x + i, z + j]) ||
                            map[x + i, z + j] == 127 ||
                            map[x + i, z + j] == 97 ||
                            map[x + i, z + j] == 98 ||
                            map[x + i, z + j] == 99)
                        {
                            isFalsy = true;
                        }
                    }
                    else if (map[x + i, z + j] == pattern[j, i])
                    {
                        isFalsy = true;
                    }

                    if (!isFalsy)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the four orthogonal neighbours in the order west, east, north, south, and
        /// replaces only the first one holding resource with replaceWith. It returns whether
        /// something was used. While hasChargedEnergyFunnel is set, resource 127 counts as used
        /// without any tile changing.
        /// </summary>
        public static bool UseConnectedResource(Entity entity, int x, int z, byte resource, byte replaceWith)
        {
            if (resource == 127 && entity.hasChargedEnergyFunnel)
            {
                return true;
            }

            if (entity.GetAir(x - 1, z) == resource) // west
            {
                entity.SetAirRaw(x - 1, z, replaceWith);
                return true;
            }

            if (entity.GetAir(x + 1, z) == resource) // east
            {
                entity.SetAirRaw(x + 1, z, replaceWith);
                return true;
            }

            if (entity.GetAir(x, z - 1) == resource) // north
            {
                entity.SetAirRaw(x, z - 1, replaceWith);
                return true;
            }

            if (entity.GetAir(x, z + 1) == resource) // south
            {
                entity.SetAirRaw(x, z + 1, replaceWith);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same rule as UseConnectedResource, but it searches the 25 cells of the 5x5 square around
        /// (x, z), center included. x is the outer loop and z the inner, so the match with the
        /// lowest x wins, then the lowest z. At most one tile is replaced per call.
        /// </summary>
        public static bool UseResource(Entity entity, int x, int z, byte resource, byte replaceWith)
        {
            if (resource == 127 && entity.hasChargedEnergyFunnel)
            {
                return true;
            }

            for (int i = x - 2; i <= x + 2; i++)
            {
                for (int j = z - 2; j <= z + 2; j++)
                {
                    if (entity.GetAir(i, j) == resource)
                    {
                        entity.SetAirRaw(i, j, replaceWith);
                        return true;
                    }
                }
            }

            return false;
        }

        // anything that the colony personnel need to take from a source and transport to a destination
        public static bool IsCargo(short tile)
        {
            // Takes a short, but every range here lies within 1 to 238, so any value outside the
            // byte range returns false.
            return
                (tile >= 1 && tile <= 10) ||
                (tile >= 12 && tile <= 14) ||
                tile == 18 || tile == 19 ||
                tile == 21 || tile == 22 ||
                (tile >= 32 && tile <= 49) ||
                (tile >= 64 && tile <= 70) ||
                tile == 96 || tile == 97 ||
                tile == 114 || tile == 118 || tile == 126 ||
                (tile >= 128 && tile <= 154) ||
                tile == 158 ||
                (tile >= 161 && tile <= 163) ||
                (tile >= 206 && tile <= 210) ||
                tile == 233 ||
                (tile >= 236 && tile <= 238);
        }

        /// <summary>
        /// Exactly five codes are canisters: 32, 42, 46, 48 and 142. OpenCanister must have a case
        /// for each of them.
        /// </summary>
        public static bool IsCanister(short tile)
        {
            switch (tile)
            {
                case 32:
                case 42:
                case 46:
                case 48:
                case 142:
                    {
                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        // this will fail if a canister tile is not included in the switch above
        public static byte OpenCanister(short tile)
        {
            // Maps 32 to 1, 42 to 11, 46 to 15, 48 to 17 and 142 to 16. Any other code gives 0.
            // Destroy treats a result of 1 differently from the rest.
            switch (tile)
            {
                case 32:
                    {
                        return 1;
                    }

                case 42:
                    {
                        return 11;
                    }

                case 46:
                    {
                        return 15;
                    }

                case 48:
                    {
                        return 17;
                    }

                case 142:
                    {
                        return 16;
                    }

                default:
                    {
                        return 0;
                    }
            }
        }

        public static bool IsTogglable(byte tile)
        {
            // Fourteen codes: 86 to 92, 105 to 108, 112, 113 and 117.
            switch (tile)
            {
                case 86:
                case 87:
                case 88:
                case 89:
                case 90:
                case 91:
                case 92:
                case 105:
                case 106:
                case 107:
                case 108:
                case 112:
                case 113:
                case 117:
                {
                    return true;
                }

                default:
                {
                    return false;
                }
            }
        }

        // decides whether the editor draws air tiles with large images instead of small image over ground tile
        public static bool AirDrawsSpecial(byte tile)
        {
            // Includes 211 and the superstructure codes 212 to 217, but not 218, which
            // IsSuperStructure accepts.
            switch (tile)
            {
                case 4:
                case 16:
                case 17:
                case 35:
                case 93:
                case 97:

                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 112:
                case 113:
                case 117:

                case 127:
                case 131:
                case 140:
                case 142:
                case 157:
                case 192:
                case 196:

                case 204:
                case 205:

                case 211:
                case 212:
                case 213:
                case 214:
                case 215:
                case 216:
                case 217:

                case 233:
                case 235:
                case 239:
                {
                    return true;
                }

                default:
                {
                    return false;
                }
            }
        }

        // decides whether the editor draws small image on top of ground tile
        public static bool IsAddon(short tile)
        {
            // Eleven codes, all of them inside IsGround's air set: 145 to 153 fall within 127 to
            // 160, and 162 to 163 within 162 to 165.
            switch (tile)
            {
                case 145:
                case 146:
                case 147:
                case 148:
                case 149:
                case 150:
                case 151:
                case 152:
                case 153:

                case 162:
                case 163:
                {
                    return true;
                }

                default:
                {
                    return false;
                }
            }
        }

        public static bool IsSuperStructure(short tile)
        {
            // 212 to 217 are the codes Destroy clears an area for. 218 is also passable.
            // FindSuperStructure can return 206, which is not in this set.
            switch (tile)
            {
                case 212:
                case 213:
                case 214:
                case 215:
                case 216:
                case 217:
                case 218:

                {
                    return true;
                }

                default:
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Only the four orthogonal neighbours are checked, never diagonals or the tile itself. At
        /// a map edge, coordinates such as -1 are passed to GetGround unchanged.
        /// </summary>
        public static bool IsAdjacentToGround(Entity entity, int x, int z, byte groundTile)
        {
            if (entity.GetGround(x - 1, z) == groundTile) // west
            {
                return true;
            }

            if (entity.GetGround(x + 1, z) == groundTile) // east
            {
                return true;
            }

            if (entity.GetGround(x, z - 1) == groundTile) // north
            {
                return true;
            }

            if (entity.GetGround(x, z + 1) == groundTile) // south
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same neighbour order and edge handling as IsAdjacentToGround, but on the air layer.
        /// </summary>
        public static bool IsAdjacentToAir(Entity entity, int x, int z, byte airTile)
        {
            if (entity.GetAir(x - 1, z) == airTile) // west
            {
                return true;
            }

            if (entity.GetAir(x + 1, z) == airTile) // east
            {
                return true;
            }

            if (entity.GetAir(x, z - 1) == airTile) // north
            {
                return true;
            }

            if (entity.GetAir(x, z + 1) == airTile) // south
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Tries six structures in a fixed order and returns the code of the first whose ground
        /// pattern matches at (x, z) and whose air pattern matches at (x, z + GetEditableDepth())
        /// in the same GetMap array. It returns 0 when none match. Because of the order, the
        /// earlier structure wins if two ever match at once.
        /// </summary>
        public static byte FindSuperStructure(Entity entity, int x, int z)
        {
            if (CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_VERSE_PORTAL_GROUND,
                x, z
            ) && CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_VERSE_PORTAL_AIR,
                x, z + entity.GetEditableDepth()
            ))
            {
                return 212;
            }
            else if (CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND,
                x, z
            ) && CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR,
                x, z + entity.GetEditableDepth()
            ))
            {
                return 213;
            }
            else if (CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_SHIP_FACTORY_GROUND,
                x, z
            ) && CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_SHIP_FACTORY_AIR,
                x, z + entity.GetEditableDepth()
            ))
            {
                return 214;
            }
            else if (CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_TERRAFORMER_GROUND,
                x,
                z
            ) && CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_TERRAFORMER_AIR,
                x,
                z + entity.GetEditableDepth()
            ))
            {
                return 215;
            }
            else if (CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND,
                x,
                z
            ) && CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_AIR,
                x,
                z + entity.GetEditableDepth()
            ))
            {
                return 216;
            }
            else if (CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_ORB_GROUND,
                x, z
            ) && CheckForSuperStructure
            (
                entity.GetMap(),
                Constant.SUPER_STRUCTURE_ORB_AIR,
                x, z + entity.GetEditableDepth()
            ))
            {
                // The last structure returns 206, outside the 212 to 216 run returned by the other
                // five.
                return 206;
            }

            return 0;
        }

        public static bool IsSanctuary(Entity entity)
        {
            // Only entity type 1 qualifies, and all five fixed positions, (32,8), (16,16),
            // (48,16), (24,24) and (40,24), must hold ground 130.
            return entity.type == 1 &&
                entity.GetGround(32, 8) == 130 &&
                entity.GetGround(16, 16) == 130 &&
                entity.GetGround(48, 16) == 130 &&
                entity.GetGround(24, 24) == 130 &&
                entity.GetGround(40, 24) == 130;
        }

        public static bool SanctuaryCompleted(Entity entity)
        {
            // The starting offset into the winding comes from the length of GameState.cosmosName,
            // so the required order depends on that name. For example, with a 5-entry winding and
            // a 12-character name, the offset is 2, and the five positions must hold entries 2, 3,
            // 4, 0 and 1.
            int sanctuaryPattern = GameState.cosmosName.Length % Constant.SANCTUARY_ORB_WINDING.Length;

            bool orbPattern = entity.type == 1 &&
                entity.GetAir(32, 8) == Constant.SANCTUARY_ORB_WINDING[sanctuaryPattern % Constant.SANCTUARY_ORB_WINDING.Length] &&
                entity.GetAir(16, 16) == Constant.SANCTUARY_ORB_WINDING[(sanctuaryPattern + 1) % Constant.SANCTUARY_ORB_WINDING.Length] &&
                entity.GetAir(48, 16) == Constant.SANCTUARY_ORB_WINDING[(sanctuaryPattern + 2) % Constant.SANCTUARY_ORB_WINDING.Length] &&
                entity.GetAir(24, 24) == Constant.SANCTUARY_ORB_WINDING[(sanctuaryPattern + 3) % Constant.SANCTUARY_ORB_WINDING.Length] &&
                entity.GetAir(40, 24) == Constant.SANCTUARY_ORB_WINDING[(sanctuaryPattern + 4) % Constant.SANCTUARY_ORB_WINDING.Length];

            // Completion needs both the ground test of IsSanctuary and the air order above.
            return IsSanctuary(entity) && orbPattern;
        }

        public static void ClearSanctuary(Entity entity)
        {
            // Writes 16 to both layers at the same five positions IsSanctuary reads. Since 16 is
            // not 130, IsSanctuary is false afterwards.
            entity.SetGround(32, 8, 16);
            entity.SetGround(16, 16, 16);
            entity.SetGround(48, 16, 16);
            entity.SetGround(24, 24, 16);
            entity.SetGround(40, 24, 16);

            entity.SetAir(32, 8, 16);
            entity.SetAir(16, 16, 16);
            entity.SetAir(48, 16, 16);
            entity.SetAir(24, 24, 16);
            entity.SetAir(40, 24, 16);
        }

        // planets only
        public static void GenerateSanctuaryCloud(Entity entity, int x, int z)
        {
            // Walks 360 whole-degree angles at radii 1 to 5. At each hit cell, air 16 becomes 0
            // and any other air becomes 16. Nearby angles often land on the same cell, so a cell
            // is toggled once per hit, and its final state depends on whether that count is odd or
            // even. The center is set to 211 last.
            for (int i = 0; i < 360; i++)
            {
                for (int j = 1; j < 6; j++)
                {
                    // The cast truncates toward zero, so a point at x = -0.5 becomes 0 and still
                    // passes the bounds test. Only x 0 to 62 and z 0 to 30 are written.
                    int toX = (int)(x + Math.Cos(i * (Math.PI / 180.0)) * j);
                    int toZ = (int)(z + Math.Sin(i * (Math.PI / 180.0)) * j);

                    if (toX >= 0 && toX < 63 && toZ >= 0 && toZ < 31)
                    {
                        if (entity.GetAir(toX, toZ) == 16)
                        {
                            entity.SetAir(toX, toZ, 0);
                        }
                        else
                        {
                            entity.SetAir(toX, toZ, 16);
                        }
                    }
                }
            }

            entity.SetAir(x, z, 211);
        }

        public static void SpawnWave(Entity entity, int x, int z)
        {
            bool stop = false;

            // A cell is considered only while its waveMap entry is 0 and its ground is 1. Each
            // mark is written before recursing, so a revisit sees a non-zero entry and stops,
            // which ends the chain.
            if (GameState.waveMap[x, z] == 0 && entity.GetGround(x, z) == 1)
            {
                // Runs of four are tested before runs of two, and stop only skips later groups.
                // Both tests inside one group can fire; in that case the second mark overwrites
                // the first, and both recursions run.
                if (!stop && entity.GetGround(x, z - 1) == 1 && entity.GetGround(x, z + 1) == 1)
                {
                    // For example, ground 1 at x+1 to x+4 with x+5 not 1, and ground 1 directly
                    // above and below, marks 4 and continues at (x, z-1).
                    if
                    (
                        entity.GetGround(x + 1, z) == 1 &&
                        entity.GetGround(x + 2, z) == 1 &&
                        entity.GetGround(x + 3, z) == 1 &&
                        entity.GetGround(x + 4, z) == 1 &&
                        entity.GetGround(x + 5, z) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 4;
                        SpawnWave(entity, x, z - 1);
                        stop = true;
                    }

                    if
                    (
                        entity.GetGround(x - 1, z) == 1 &&
                        entity.GetGround(x - 2, z) == 1 &&
                        entity.GetGround(x - 3, z) == 1 &&
                        entity.GetGround(x - 4, z) == 1 &&
                        entity.GetGround(x - 5, z) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 3;
                        SpawnWave(entity, x, z + 1);
                        stop = true;
                    }
                }

                if (!stop && entity.GetGround(x - 1, z) == 1 && entity.GetGround(x + 1, z) == 1)
                {
                    if
                    (
                        entity.GetGround(x, z + 1) == 1 &&
                        entity.GetGround(x, z + 2) == 1 &&
                        entity.GetGround(x, z + 3) == 1 &&
                        entity.GetGround(x, z + 4) == 1 &&
                        entity.GetGround(x, z + 5) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 2;
                        SpawnWave(entity, x + 1, z);
                        stop = true;
                    }

                    if
                    (
                        entity.GetGround(x, z - 1) == 1 &&
                        entity.GetGround(x, z - 2) == 1 &&
                        entity.GetGround(x, z - 3) == 1 &&
                        entity.GetGround(x, z - 4) == 1 &&
                        entity.GetGround(x, z - 5) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 1;
                        SpawnWave(entity, x - 1, z);
                        stop = true;
                    }
                }

                // The two-cell runs use the same pairing as above, with marks 8, 7, 6 and 5 in
                // place of 4, 3, 2 and 1. A cell takes one of these only when no four-cell run
                // matched.
                if (!stop && entity.GetGround(x, z - 1) == 1 && entity.GetGround(x, z + 1) == 1)
                {
                    if
                    (
                        entity.GetGround(x + 1, z) == 1 &&
                        entity.GetGround(x + 2, z) == 1 &&
                        entity.GetGround(x + 3, z) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 8;
                        SpawnWave(entity, x, z - 1);
                        stop = true;
                    }

                    if
                    (
                        entity.GetGround(x - 1, z) == 1 &&
                        entity.GetGround(x - 2, z) == 1 &&
                        entity.GetGround(x - 3, z) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 7;
                        SpawnWave(entity, x, z + 1);
                        stop = true;
                    }
                }

                if (!stop && entity.GetGround(x - 1, z) == 1 && entity.GetGround(x + 1, z) == 1)
                {
                    if
                    (
                        entity.GetGround(x, z + 1) == 1 &&
                        entity.GetGround(x, z + 2) == 1 &&
                        entity.GetGround(x, z + 3) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 6;
                        SpawnWave(entity, x + 1, z);
                        stop = true;
                    }

                    if
                    (
                        entity.GetGround(x, z - 1) == 1 &&
                        entity.GetGround(x, z - 2) == 1 &&
                        entity.GetGround(x, z - 3) != 1
                    )
                    {
                        GameState.waveMap[x, z] = 5;
                        SpawnWave(entity, x - 1, z);
                        stop = true;
                    }
                }
            }
        }

        public static void ProcessWaves(Entity entity)
        {
            // Moves every mark one cell per call in two sweeps. Each sweep handles only the marks
            // whose step lands in a cell it has already visited, so no mark moves twice in one
            // call.
            for (int i = 0; i < entity.GetWidth(); i++)
            {
                for (int j = 0; j < entity.GetEditableDepth(); j++)
                {
                    if
                    (
                        i >= 0 && i < entity.GetWidth() &&
                        j >= 0 && j < entity.GetEditableDepth()
                    )
                    {
                        // A cell whose ground is not 1 is cleared in both sweeps, so a mark that
                        // lands on other ground is removed when a sweep reaches that cell.
                        if (entity.GetGround(i, j) == 1)
                        {
                            switch (GameState.waveMap[i, j])
                            {
                                case 0:
                                {
                                    continue;
                                }

                                // The upward sweep steps 1 and 5 to j-1, and 3 and 7 to i-1. A
                                // mark already at index 0 is simply dropped.
                                case 1:
                                case 5:
                                {
                                    if (j > 0)
                                    {
                                        GameState.waveMap[i, j - 1] = GameState.waveMap[i, j];
                                    }

                                    GameState.waveMap[i, j] = 0;

                                    continue;
                                }

                                case 3:
                                case 7:
                                {
                                    if (i > 0)
                                    {
                                        GameState.waveMap[i - 1, j] = GameState.waveMap[i, j];
                                    }

                                    GameState.waveMap[i, j] = 0;

                                    continue;
                                }
                            }
                        }
                        else
                        {
                            GameState.waveMap[i, j] = 0;
                        }
                    }
                }
            }

            // The downward sweep steps 2 and 6 to j+1, and 4 and 8 to i+1, dropping marks at the
            // last index. Values with no case here, such as 3, 5 and 7, are left untouched.
            for (int i = entity.GetWidth() - 1; i >= 0; i--)
            {
                for (int j = entity.GetEditableDepth() - 1; j >= 0; j--)
                {
                    if
                    (
                        i >= 0 && i < entity.GetWidth() &&
                        j >= 0 && j < entity.GetEditableDepth()
                    )
                    {
                        if (entity.GetGround(i, j) == 1)
                        {
                            switch (GameState.waveMap[i, j])
                            {
                                case 0:
                                {
                                    continue;
                                }

                                case 1:
                                {
                                    continue;
                                }

                                case 2:
                                case 6:
                                {
                                    if (j < entity.GetEditableDepth() - 1)
                                    {
                                        GameState.waveMap[i, j + 1] = GameState.waveMap[i, j];
                                    }

                                    GameState.waveMap[i, j] = 0;

                                    continue;
                                }

                                case 4:
                                case 8:
                                {
                                    if (i < entity.GetWidth() - 1)
                                    {
                                        GameState.waveMap[i + 1, j] = GameState.waveMap[i, j];
                                    }

                                    GameState.waveMap[i, j] = 0;

                                    continue;
                                }
                            }
                        }
                        else
                        {
                            GameState.waveMap[i, j] = 0;
                        }
                    }
                }
            }
        }

        public static bool TileIsNearby(Entity entity, int x, int z, byte tile)
        {
            // Searches the 5x5 square in the same order as UseResource. On the first match it
            // stores the coordinates in GameState.pickedFromX2/Z2; with no match, those fields
            // keep their previous values.
            for (int i = x - 2; i <= x + 2; i++)
            {
                for (int j = z - 2; j <= z + 2; j++)
                {
                    if (entity.GetAir(i, j) == tile)
                    {
                        GameState.pickedFromX2 = i;
                        GameState.pickedFromZ2 = j;

                        return true;
                    }
                }
            }

            return false;
        }

        public static void GeneratePollution(Entity entity, int x, int z)
        {
            // Random.Next(-2, 3) returns -2 to 2, so one cell of the 5x5 square around (x, z), the
            // center included, is picked per call.
            int dx = x + random.Next(-2, 3);
            int dz = z + random.Next(-2, 3);

            // With an atmosphere, air 15 or 239 at the picked cell becomes 17,
            // EntityUtil.ModifyRating is called with 1 and -2, and the method returns.
            if (entity.HasAtmosphere())
            {
                if (entity.GetAir(dx, dz) == 15 ||
                    entity.GetAir(dx, dz) == 239)
                {
                    entity.SetAir(dx, dz, 17);
                    EntityUtil.ModifyRating(entity, 1, -2);

                    return;
                }
            }

            // Reached when there is no atmosphere or the cell held neither 15 nor 239. An existing
            // 17 is cleared, and ModifyRating with 1 and 2 is called only while ratingTourism is
            // above 0.
            if (entity.GetAir(dx, dz) == 17)
            {
                entity.SetAir(dx, dz, entity.GetClearTile());

                if (entity.ratingTourism > 0)
                {
                    EntityUtil.ModifyRating(entity, 1, 2);
                }
            }
        }
    }
}
