/*
 * Runs the per-tick behaviour of tiles kept in GameState.activeTiles and keeps that list in order.
 * Slots 0..lastActiveTile-1 form the used range, and a slot with SystemIndex -1 is free. Add fills
 * the slot that firstUnusedActiveTile names, ClearActiveTile frees a slot, UpdateFirstFree
 * recomputes the pointer, and Sort orders entries by system and then entity. ProcessTile
 * dispatches on the air tile value to one handler per kind of tile. The handlers that move tiles
 * call a Pick method, which samples a nearby cell at random and fills the shared GameState.picked*
 * fields; they then check connected resources through TileUtil and place output through
 * FloodFillUtil, whose target comes back in GameState.lastFilledX/Z. These fields are shared
 * scratch state, so each Pick runs right before its handler reads them, and ProcessTile reads them
 * again after the handler to set the drawing coordinates.
 */
using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds only static members. Every method works on shared GameState fields rather than on
    /// instance state, so the values one call leaves there can be overwritten by the next call.
    /// </summary>
    internal class ActiveTileUtil
    {
        /// <summary>
        /// One generator is shared by all random offsets and chance rolls below. Next(n) returns
        /// 0..n-1, so Next(100) == 0 is a 1-in-100 chance per call, and Next(5) - 2 gives an offset
        /// from -2 to 2.
        /// </summary>
        private static global::System.Random random = new global::System.Random();

        /// <summary>
        /// Marks a slot free by writing -1 to all four fields; UpdateFirstFree recognises free
        /// slots by SystemIndex == -1. Neither lastActiveTile nor firstUnusedActiveTile changes
        /// here, so Add reuses the freed slot only after UpdateFirstFree has run.
        /// </summary>
        public static void ClearActiveTile(int activeTileIndex)
        {
            GameState.activeTiles[activeTileIndex] = new ActiveTile(-1, -1, -1, -1);
        }

        /// <summary>
        /// This value set is exactly the set of air tiles that ProcessTile's first switch
        /// dispatches on (27 values). A tile added to one list needs adding to the other, or it is
        /// either never run or tracked without any effect.
        /// </summary>
        public static bool AirTileTypeIsActive(byte tile)
        {
            // There's a more efficient way technically to code this, but I want to keep it readable,
            // so do whatever compiler optimizations you gotta do.
            switch (tile)
            {
                case 105:
                case 106:
                case 107:
                case 108:
                case 110:
                case 111:
                case 112:
                case 113:
                case 114:
                case 115:
                case 117:
                case 118:
                case 119:
                case 124:
                case 154:
                case 155:
                case 157:
                case 158:
                case 159:
                case 160:
                case 204:
                case 205:
                case 213:
                case 215:
                case 217:
                case 121:
                case 233:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Sets firstUnusedActiveTile to the lowest free slot below lastActiveTile. When the used
        /// range has no holes it points at lastActiveTile itself, which makes the next Add append.
        /// Example: slots 0..2 hold A, free, B and lastActiveTile is 3, so the result is 1; with no
        /// free slot the result would be 3.
        /// </summary>
        public static void UpdateFirstFree()
        {
            // Find the first "free" spot in the active tiles list.
            GameState.firstUnusedActiveTile = -1;
            for (int i = 0; i < GameState.lastActiveTile; i++)
            {
                if (GameState.activeTiles[i].SystemIndex == -1)
                {
                    GameState.firstUnusedActiveTile = i;
                    break;
                }
            }
            // A value of -1 after the loop means no hole was found, or the used range is empty, so
            // the code falls back to appending.
            if (GameState.firstUnusedActiveTile == -1)
            {
                GameState.firstUnusedActiveTile = GameState.lastActiveTile;
            }
        }

        /// <summary>
        /// Linear search over the used range; all four fields must match for a hit.
        /// </summary>
        public static bool TileIsInActiveTiles(int systemIndex, int entityIndex, int x, int z)
        {
            for (int i = 0; i < GameState.lastActiveTile; i++)
            {
                if (GameState.activeTiles[i].SystemIndex == systemIndex && GameState.activeTiles[i].EntityIndex == entityIndex
                    && GameState.activeTiles[i].X == x && GameState.activeTiles[i].Z == z)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Writes into the slot that firstUnusedActiveTile names. The range grows, and the pointer
        /// advances with it, only when that slot is the end of the used range. When Add reuses a
        /// hole, the pointer stays on the slot just filled, so UpdateFirstFree has to run before
        /// the next Add or that entry is overwritten. Add does not look for an existing equal
        /// entry.
        /// </summary>
        public static void Add(int systemIndex, int entityIndex, int x, int z)
        {
            GameState.activeTiles[GameState.firstUnusedActiveTile] = new ActiveTile(systemIndex, entityIndex, x, z);
            // Example: with lastActiveTile 4 and firstUnusedActiveTile 4, the entry goes into slot
            // 4 and both values become 5.
            if (GameState.firstUnusedActiveTile == GameState.lastActiveTile)
            {
                GameState.lastActiveTile++;
                GameState.firstUnusedActiveTile = GameState.lastActiveTile;
            }
        }

        /// <summary>
        /// Sorts slots 0..lastActiveTile-1 in place and clears the dirty flag, even if the
        /// recursion guard cut the sort short. Free slots have key -1 * 1000 + -1 = -1001, so they
        /// end up before every real entry; firstUnusedActiveTile is not recomputed here. With
        /// lastActiveTile 0 the call receives (0, -1), and its loop never runs.
        /// </summary>
        public static void Sort()
        {
            SortBySystemThenEntity(0, GameState.lastActiveTile - 1);
            GameState.activeTilesDirty = false;
        }

        /// <summary>
        /// Recursive quicksort on the key SystemIndex * 1000 + EntityIndex, so entries of one
        /// system stay together only while EntityIndex lies in 0..999. For example, system 2 with
        /// entity 5 gives 2005, and system 1 with entity 999 gives 1999. Entries with equal keys
        /// end up in no particular order.
        /// </summary>
        public static void SortBySystemThenEntity(int leftMostIndex, int rightMostIndex)
        {
            // ProgramState.recursion is a global depth counter. It goes up on entry and down on
            // both exit paths, including the early return below, so it is back at its starting
            // value when the outermost call finishes.
            ProgramState.recursion++;
			// This caps the recursion depth at 5000. Past the cap, the current subrange is left
			// unsorted with a warning, and the rest of the sort carries on.
			if (ProgramState.recursion >= 5000)
			{
                ProgramUtil.Warn(ProgramState.language.GetText("errorRecursion"));
                ProgramState.recursion--;
				return;
			}

            // This is a quicksort algorithm that finds the active systems in order (ha-ha)
            int l = leftMostIndex;
            int r = rightMostIndex;
            // The pivot key comes from the leftmost element and stays fixed for the whole
            // partition pass, even after that element has been swapped elsewhere.
            ActiveTile p = GameState.activeTiles[leftMostIndex];
            while (l <= r)
            {
				// The two scans stop on any element whose key equals the pivot's. The pivot's own
				// key lies in the range, so neither scan can run past the subrange on the first
				// pass; on later passes they stop at elements already swapped across.
				while (GameState.activeTiles[l].SystemIndex * 1000 + GameState.activeTiles[l].EntityIndex < p.SystemIndex * 1000 + p.EntityIndex)
				{
					l++;
				}
				while (GameState.activeTiles[r].SystemIndex * 1000 + GameState.activeTiles[r].EntityIndex > p.SystemIndex * 1000 + p.EntityIndex)
				{
					r--;
				}
                // While the scans have not crossed, swap the out-of-place pair and step past both.
                // Elements with keys equal to the pivot are swapped too.
                if (l <= r)
                {
                    ActiveTile temp = GameState.activeTiles[l];
                    GameState.activeTiles[l] = GameState.activeTiles[r];
                    GameState.activeTiles[r] = temp;
                    l++;
                    r--;
                }
            }
            // After the pass, leftMostIndex..r holds keys no greater than the pivot and
            // l..rightMostIndex holds keys no smaller. Each side is sorted only if it has at least
            // two elements.
            if (leftMostIndex < r)
            {
                SortBySystemThenEntity(leftMostIndex, r);
            }
            if (l < rightMostIndex)
            {
                SortBySystemThenEntity(l, rightMostIndex);
            }

            ProgramState.recursion--;
        }

        /// <summary>
        /// Asks FloodFillUtil for a cell reachable from (x, z) through tiles of value conduit and
        /// reads the result back from GameState.lastFilledX/Z. A -1 in either coordinate means no
        /// cell was reported, and then nothing is written.
        /// </summary>
        private static void PumpResource(Entity entity, int x, int z, byte conduit, byte resource)
        {
            FloodFillUtil.FindLocationToPlace(entity, x, z, conduit);
            if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1)
            {
                entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, resource);
            }
        }

        /// <summary>
        /// Entry point for one active tile per tick. airTile selects the handler; groundTile,
        /// emptyTile and systemLit come from the caller. activeTileIndex lets handlers move the
        /// list entry and lets the second switch check which system and entity the entry belongs
        /// to. Handlers pass results through GameState.picked* and lastFilled*, which the second
        /// switch reads right after the handler returns.
        /// </summary>
        public static void ProcessTile(System system, Entity entity, byte groundTile, byte airTile, int x, int z, byte emptyTile, bool systemLit, int activeTileIndex)
        {
            // Reset before dispatch, so a handler that never runs the flood fill leaves -1 here.
            // This keeps the placer line drawn below from pointing at a cell left over from an
            // earlier tile.
            GameState.lastFilledX = -1;
            GameState.lastFilledZ = -1;
            // An IndexOutOfRangeException from any handler, or from the drawing block, ends
            // processing of this tile with a warning that names the air tile. Changes the handler
            // had already made are kept.
            try
            {
                switch (airTile)
                {
                    case 121:
                        ProcessOccupiedDwelling(entity, x, z);
                        break;
                    case 110:
                        // The absorber produces nothing while its system is unlit, whatever its
                        // neighbours are.
                        if (systemLit)
                        {
                            ProcessSunlightAbsorber(entity, x, z);
                        }
                        break;
                    case 157:
                        ProcessHeatPump(entity, x, z, groundTile);
                        break;
                    case 111:
                        ProcessExplosionChamber(entity, x, z, emptyTile);
                        break;
                    case 105:
                        ProcessMine(entity, x, z, emptyTile);
                        break;
                    case 106:
                        ProcessExtractor(entity, x, z, emptyTile);
                        break;
                    case 107:
                        ProcessRefinery(entity, x, z, emptyTile);
                        break;
                    case 108:
                        ProcessFactory(entity, x, z, emptyTile);
                        break;
                    case 205:
                        ProcessTytopopHive(entity, x, z);
                        break;
                    case 204:
                        ProcessTytopop(system, entity, x, z, groundTile, emptyTile, activeTileIndex);
                        break;
                    case 233:
                        ProcessPigelus(entity, x, z, groundTile, emptyTile, activeTileIndex);
                        break;
                    case 112:
                        ProcessIncinerator(entity, x, z, emptyTile);
                        break;
                    case 124:
                        ProcessLab(entity, x, z, emptyTile);
                        break;
                    case 113:
                        ProcessPicker(entity, x, z, groundTile, emptyTile);
                        break;
                    case 114:
                    case 115:
                    case 118:
                    case 119:
                    case 154:
                    case 155:
                        // Plants in this group run only on ground 161 or 99; on any other ground
                        // they neither grow nor wither.
                        if (groundTile == 161 || groundTile == 99)
                        {
                            ProcessWeakGrowing(entity, x, z, airTile, emptyTile);
                        }
                        break;
                    case 158:
                    case 159:
                        // This group also accepts ground 98, and its handler makes no neighbour
                        // checks.
                        if (groundTile == 161 || groundTile == 99 || groundTile == 98)
                        {
                            ProcessStrongGrowing(entity, x, z, airTile);
                        }
                        break;
                    case 160:
                        ProcessBubblePlant(entity, x, z, emptyTile);
                        break;
                    case 213:
                        ProcessParticleAccelerator(entity, x, z);
                        break;
                    case 215:
                        ProcessTerraformer(entity);
                        break;
                    case 217:
                        // Sets the flag and does nothing else; nothing in this class clears it.
                        entity.hasChargedEnergyFunnel = true;
                        break;
                    case 117:
                        ProcessNursery(entity, x, z, emptyTile);
                        break;
                }

                // Coordinates for picker resource drawing
                switch (airTile)
                {
                    // These handlers both take from a source cell and place a result, so two lines
                    // are recorded: the picker line from this tile to the source cell, and the
                    // placer line from this tile to the flood-fill target.
                    case 105:
                    case 106:
                    case 107:
                    case 108:
                    case 113:
                    case 117:
                        // The handlers reset pickedResource to -1 when the connected resources are
                        // missing or no placement cell is found, so those cases draw nothing. A
                        // line is recorded only for the system and entity currently shown
                        // (inSystem, inEntity).
                        if (GameState.pickedResource > 0 && GameState.activeTiles[activeTileIndex].SystemIndex == GameState.inSystem && GameState.activeTiles[activeTileIndex].EntityIndex == GameState.inEntity)
                        {
                            GameState.drawPickerFromX = x;
                            GameState.drawPickerFromZ = z;
                            GameState.drawPickerToX = GameState.pickedFromX;
                            GameState.drawPickerToZ = GameState.pickedFromZ;
                            GameState.drawPlacerFromX = x;
                            GameState.drawPlacerFromZ = z;
                            GameState.drawPlacerToX = GameState.lastFilledX;
                            GameState.drawPlacerToZ = GameState.lastFilledZ;
                        }
                        break;
                    // The incinerator and lab remove a neighbour tile without placing anything, so
                    // only the picker line is set.
                    case 112:
                    case 124:
                        if (GameState.pickedResource > 0 && GameState.activeTiles[activeTileIndex].SystemIndex == GameState.inSystem && GameState.activeTiles[activeTileIndex].EntityIndex == GameState.inEntity)
                        {
                            GameState.drawPickerFromX = x;
                            GameState.drawPickerFromZ = z;
                            GameState.drawPickerToX = GameState.pickedFromX;
                            GameState.drawPickerToZ = GameState.pickedFromZ;
                        }
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                ProgramUtil.Warn("Something's going wrong processing " + ProgramState.language.GetTileName(airTile));
            }
        }

        /// <summary>
        /// If any orthogonal neighbour, in air or ground, is 17 or 140, the dwelling turns into
        /// 103, ModifyRating gets 1 and -25, and the headline is set; nothing is pumped that tick.
        /// Otherwise it pumps 97 along 192 tiles when next to ground 101 or 100, or air 94 or 122,
        /// and also on every third tick regardless. Example: with none of those neighbours,
        /// activeTileTick 6 pumps (6 % 3 == 0) and tick 7 does not.
        /// </summary>
        public static void ProcessOccupiedDwelling(Entity entity, int x, int z)
        {
            if (TileUtil.IsAdjacentToAir(entity, x, z, 17) || TileUtil.IsAdjacentToAir(entity, x, z, 140)
                || TileUtil.IsAdjacentToGround(entity, x, z, 17) || TileUtil.IsAdjacentToGround(entity, x, z, 140))
            {
                entity.SetAirRaw(x, z, 103);
                EntityUtil.ModifyRating(entity, 1, -25);
                GameState.headline = ProgramState.language.GetText("eventPollution") + entity.name;
            }
            else
            if (TileUtil.IsAdjacentToGround(entity, x, z, 101) || TileUtil.IsAdjacentToGround(entity, x, z, 100) ||
                TileUtil.IsAdjacentToAir(entity, x, z, 94) || TileUtil.IsAdjacentToAir(entity, x, z, 122) ||
                GameState.activeTileTick % 3 == 0)
            {
                PumpResource(entity, x, z, 192, 97);
            }
        }

        /// <summary>
        /// Pumps 127 along 196 tiles on every tick unless it is next to ground 101 or air 17. With
        /// such a neighbour it pumps only when activeTileTick is a multiple of 3.
        /// </summary>
        public static void ProcessSunlightAbsorber(Entity entity, int x, int z)
        {
            if ((!(TileUtil.IsAdjacentToGround(entity, x, z, 101) || TileUtil.IsAdjacentToAir(entity, x, z, 17))
                 || GameState.activeTileTick % 3 == 0))
            {
                PumpResource(entity, x, z, 196, 127);
            }
        }

        /// <summary>
        /// Pumps the same output as the absorber. It needs a 20 beside it in either layer, a 234
        /// beside it in the ground layer, or a 20 under it, and there is no tick throttle.
        /// </summary>
        public static void ProcessHeatPump(Entity entity, int x, int z, byte groundTile)
        {
            if (TileUtil.IsAdjacentToGround(entity, x, z, 20) || TileUtil.IsAdjacentToAir(entity, x, z, 20)
                || TileUtil.IsAdjacentToGround(entity, x, z, 234) || groundTile == 20)
            {
                PumpResource(entity, x, z, 196, 127);
            }
        }

        /// <summary>
        /// PickExplosionChamberResources fills pickedResource and pickedFromX/Z from the four
        /// neighbours. When the picked value is not passable per TileUtil, that neighbour is
        /// replaced by emptyTile and 127 is pumped along 196 tiles.
        /// </summary>
        public static void ProcessExplosionChamber(Entity entity, int x, int z, byte emptyTile)
        {
            PickExplosionChamberResources(entity, x, z);
            if ((GameState.pickedResource > -1 || TileUtil.IsAdjacentToGround(entity, x, z, 102)
                || TileUtil.IsAdjacentToAir(entity, x, z, 102)))
            {
                if (!TileUtil.IsPassable((byte)GameState.pickedResource))
                {
                    entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, emptyTile);
                    PumpResource(entity, x, z, 196, 127);
                }
            }
        }
        /// <summary>
        /// Looks west, east, z-1 and z+1, in that order, for a 1 in either layer, then does a
        /// separate pass for an air 32. A 32 found anywhere overrides a 1, coordinates included.
        /// Example: a 1 to the west and a 32 at z+1 give pickedResource 32 from (x, z+1).
        /// pickedFromX/Z are written only when something is found.
        /// </summary>
        private static void PickExplosionChamberResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            if (entity.GetGround(x - 1, z) == 1 || entity.GetAir(x - 1, z) == 1)
            {
                GameState.pickedFromX = x - 1;
                GameState.pickedFromZ = z;
                GameState.pickedResource = 1;
            }
            else if (entity.GetGround(x + 1, z) == 1 || entity.GetAir(x + 1, z) == 1)
            {
                GameState.pickedFromX = x + 1;
                GameState.pickedFromZ = z;
                GameState.pickedResource = 1;
            }
            else if (entity.GetGround(x, z - 1) == 1 || entity.GetAir(x, z - 1) == 1)
            {
                GameState.pickedFromX = x;
                GameState.pickedFromZ = z - 1;
                GameState.pickedResource = 1;
            }
            else if (entity.GetGround(x, z + 1) == 1 || entity.GetAir(x, z + 1) == 1)
            {
                GameState.pickedFromX = x;
                GameState.pickedFromZ = z + 1;
                GameState.pickedResource = 1;
            }

            if (entity.GetAir(x - 1, z) == 32)
            {
                GameState.pickedFromX = x - 1;
                GameState.pickedFromZ = z;
                GameState.pickedResource = 32;
            }
            else if (entity.GetAir(x + 1, z) == 32)
            {
                GameState.pickedFromX = x + 1;
                GameState.pickedFromZ = z;
                GameState.pickedResource = 32;
            }
            else if (entity.GetAir(x, z - 1) == 32)
            {
                GameState.pickedFromX = x;
                GameState.pickedFromZ = z - 1;
                GameState.pickedResource = 32;
            }
            else if (entity.GetAir(x, z + 1) == 32)
            {
                GameState.pickedFromX = x;
                GameState.pickedFromZ = z + 1;
                GameState.pickedResource = 32;
            }
        }
        /// <summary>
        /// Runs only for a non-passable pick. Both 97 and 127 must be available through
        /// UseConnectedResource, and the 127 check is made only when the 97 check succeeded. The
        /// result goes to a cell found through 109 tiles, and the mined ground is left unchanged.
        /// Resetting pickedResource to -1 on each failure keeps ProcessTile from drawing lines for
        /// a mine that produced nothing.
        /// </summary>
        private static void ProcessMine(Entity entity, int x, int z, byte emptyTile)
        {
            PickMineResources(entity, x, z);
            if (GameState.pickedResource > 0)
            {
                if (!TileUtil.IsPassable((byte)GameState.pickedResource))
                {
                    if (TileUtil.UseConnectedResource(entity, x, z, 97, emptyTile)
                        && TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                    {
                        // The flag is set as soon as both resources were obtained, even if no
                        // placement cell is found afterwards.
                        GameState.suppliedMineFlag = true;
                        FloodFillUtil.FindLocationToPlace(entity, x, z, 109);
                        if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1)
                        {
                            // The rating rises only once a placement cell exists. Sky 201 goes
                            // over the mine only when that sky cell is 0, so an existing sky tile
                            // is never replaced.
                            EntityUtil.ModifyRating(entity, 2, 1);
                            entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte)GameState.pickedResource);
                            if (entity.GetSkyRaw(x, z) == 0)
                            {
                                entity.SetSkyRaw(x, z, 201);
                            }
                        }
                        else
                        {
                            GameState.pickedResource = -1;
                        }
                    }
                    else
                    {
                        GameState.pickedResource = -1;
                    }
                }
            }
        }
        /// <summary>
        /// Samples one cell in the 5x5 square centred on the mine, the centre included; Next(5) - 2
        /// gives -2..2 per axis, so rolls 0 and 4 give (x-2, z+2). A minable ground tile yields
        /// itself, except that a 1-in-100 roll yields 144 instead.
        /// </summary>
        private static void PickMineResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(5) - 2;
            GameState.pickedFromZ = z + random.Next(5) - 2;
            byte groundTile = entity.GetGround(GameState.pickedFromX, GameState.pickedFromZ);
            if (TileUtil.IsMinable(groundTile))
            {
                if (random.Next(100) == 0)
                {
                    GameState.pickedResource = 144;
                }
                else
                {
                    GameState.pickedResource = groundTile;
                }
            }
            else
            {
                GameState.pickedResource = -1;
            }
        }
        /// <summary>
        /// Same flow as ProcessMine, plus one step. When the pick set pickedTileResult, the source
        /// air cell is overwritten with that value after placement, so the picked air tile is used
        /// up.
        /// </summary>
        private static void ProcessExtractor(Entity entity, int x, int z, byte emptyTile)
        {
            PickExtractorResources(entity, x, z);
            if (GameState.pickedResource > 0)
            {
                if (!TileUtil.IsPassable((byte)GameState.pickedResource))
                {
                    if (TileUtil.UseConnectedResource(entity, x, z, 97, emptyTile)
                        && TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                    {
                        GameState.suppliedMineFlag = true;
                        FloodFillUtil.FindLocationToPlace(entity, x, z, 109);
                        if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1)
                        {
                            EntityUtil.ModifyRating(entity, 2, 1);
                            entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte)GameState.pickedResource);
                            if (entity.GetSkyRaw(x, z) == 0)
                            {
                                entity.SetSkyRaw(x, z, 201);
                            }
                            if (GameState.pickedTileResult > -1)
                            {
                                entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, (byte)GameState.pickedTileResult);
                            }
                        }
                        else
                        {
                            GameState.pickedResource = -1;
                        }
                    }
                    else
                    {
                        GameState.pickedResource = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Ground comes first. An extractable ground tile is mapped 1→32, 11→42, 15→46, 16→142,
        /// 17→48, 12..14 unchanged and anything else to -1, and a 1-in-100 roll gives 129 instead.
        /// Otherwise a second random cell is sampled for the air check, so the air layer is not
        /// read at the cell whose ground was tested.
        /// </summary>
        private static void PickExtractorResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(5) - 2;
            GameState.pickedFromZ = z + random.Next(5) - 2;
            byte groundTile = entity.GetGround(GameState.pickedFromX, GameState.pickedFromZ);
            if (TileUtil.IsExtractable(groundTile))
            {
                if (random.Next(100) == 0)
                {
                    GameState.pickedResource = 129;
                }
                else
                {
                    // This default survives only for 12, 13 and 14, which break out without a
                    // change.
                    GameState.pickedResource = groundTile;
                    switch (groundTile)
                    {
                        case 1:
                            GameState.pickedResource = 32;
                            break;
                        case 11:
                            GameState.pickedResource = 42;
                            break;
                        case 12:
                        case 13:
                        case 14:
                            break;
                        case 15:
                            GameState.pickedResource = 46;
                            break;
                        case 16:
                            GameState.pickedResource = 142;
                            break;
                        case 17:
                            GameState.pickedResource = 48;
                            break;
                        default:
                            GameState.pickedResource = -1;
                            break;
                    }
                }
            }
            else
            {
                // Air branch: 204 or 233 yields 128 and marks the source to become the entity's
                // clear tile; 17 yields 48; any other air yields 46 only when the entity has an
                // atmosphere. This is the only branch that sets pickedTileResult.
                GameState.pickedFromX = x + random.Next(5) - 2;
                GameState.pickedFromZ = z + random.Next(5) - 2;
                switch (entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ))
                {
                    case 204:
                    case 233:
                        GameState.pickedTileResult = entity.GetClearTile();
                        GameState.pickedResource = 128;
                        break;
                    case 17:
                        GameState.pickedResource = 48;
                        break;
                    default:
                        if (entity.HasAtmosphere())
                        {
                            GameState.pickedResource = 46;
                        }
                        else
                        {
                            GameState.pickedResource = -1;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Like ProcessExtractor, but it sets suppliedRefineryFlag, adds 2 via ModifyRating(entity,
        /// 2, 2), marks sky 203, and clears the source to emptyTile instead of writing
        /// pickedTileResult there. It also calls GeneratePollution after every successful
        /// placement. pickedFromX2/Z2 are reset first, so a second source left from an earlier call
        /// is never cleared.
        /// </summary>
        private static void ProcessRefinery(Entity entity, int x, int z, byte emptyTile)
        {
            GameState.pickedFromX2 = GameState.pickedFromZ2 = -1;
            PickRefineryResources(entity, x, z);
            if (GameState.pickedResource > 0)
            {
                if (!TileUtil.IsPassable((byte)GameState.pickedResource))
                {
                    if (TileUtil.UseConnectedResource(entity, x, z, 97, emptyTile)
                        && TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                    {
                        GameState.suppliedRefineryFlag = true;
                        FloodFillUtil.FindLocationToPlace(entity, x, z, 109);
                        if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1)
                        {
                            EntityUtil.ModifyRating(entity, 2, 2);
                            entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte)GameState.pickedResource);
                            if (entity.GetSkyRaw(x, z) == 0)
                            {
                                entity.SetSkyRaw(x, z, 203);
                            }
                            if (GameState.pickedTileResult > -1)
                            {
                                // pickedTileResult is 255 for every matched input, but it only
                                // serves as a flag: the source is set to emptyTile, not to 255.
                                entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, emptyTile);
                                if (GameState.pickedFromX2 > -1 && GameState.pickedFromZ2 > -1)
                                {
                                    entity.SetAirRaw(GameState.pickedFromX2, GameState.pickedFromZ2, emptyTile);
                                }
                            }
                            TileUtil.GeneratePollution(entity, x, z);
                        }
                        else
                        {
                            GameState.pickedResource = -1;
                        }
                    }
                    else
                    {
                        GameState.pickedResource = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Samples one air cell in the 5x5 square and maps it to a product. Some inputs give an
        /// upgraded product when a partner tile is near the refinery position (x, z), not near the
        /// source. The pairs work from either side: 2 with 6 → 65, 3 with 6 → 68, 4 with 14 → 69, 5
        /// with 13 → 67, 7 with 12 → 64, 10 with 14 → 70. Example: source 2 with a 6 nearby gives
        /// 65, and without one gives 33. Unmatched air gives 0, which fails ProcessRefinery's &gt;
        /// 0 test.
        /// </summary>
        private static void PickRefineryResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(5) - 2;
            GameState.pickedFromZ = z + random.Next(5) - 2;
            switch (entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ))
            {
                case 2:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 6))
                    {
                        GameState.pickedResource = 65;
                    }
                    else
                    {
                        GameState.pickedResource = 33;
                    }
                    break;
                case 3:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 6))
                    {
                        GameState.pickedResource = 68;
                    }
                    else
                    {
                        GameState.pickedResource = 34;
                    }
                    break;
                case 4:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 14))
                    {
                        GameState.pickedResource = 69;
                    }
                    else
                    {
                        GameState.pickedResource = 35;
                    }
                    break;
                case 5:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 13))
                    {
                        GameState.pickedResource = 67;
                    }
                    else
                    {
                        GameState.pickedResource = 36;
                    }
                    break;
                // A 6 checks for a 2 before a 3, so with both nearby it yields 65.
                case 6:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 2))
                    {
                        GameState.pickedResource = 65;
                    }
                    else if (TileUtil.TileIsNearby(entity, x, z, 3))
                    {
                        GameState.pickedResource = 68;
                    }
                    else
                    {
                        GameState.pickedResource = 37;
                    }
                    break;
                case 7:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 12))
                    {
                        GameState.pickedResource = 64;
                    }
                    else
                    {
                        GameState.pickedResource = 38;
                    }
                    break;
                case 8:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 39;
                    break;
                case 9:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 40;
                    break;
                case 10:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 14))
                    {
                        GameState.pickedResource = 70;
                    }
                    else
                    {
                        GameState.pickedResource = 41;
                    }
                    break;
                case 12:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 7))
                    {
                        GameState.pickedResource = 64;
                    }
                    else
                    {
                        GameState.pickedResource = 43;
                    }
                    break;
                case 13:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 5))
                    {
                        GameState.pickedResource = 67;
                    }
                    else
                    {
                        GameState.pickedResource = 44;
                    }
                    break;
                // For a 14, the 4 partner wins over the 10 partner when both are nearby.
                case 14:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 4))
                    {
                        GameState.pickedResource = 69;
                    }
                    else if (TileUtil.TileIsNearby(entity, x, z, 10))
                    {
                        GameState.pickedResource = 70;
                    }
                    else
                    {
                        GameState.pickedResource = 45;
                    }
                    break;
                default:
                    GameState.pickedResource = 0;
                    break;
            }
        }

        /// <summary>
        /// Same flow as ProcessRefinery, but without the refinery flag or pollution, and with sky
        /// 201 instead of 203.
        /// </summary>
        private static void ProcessFactory(Entity entity, int x, int z, byte emptyTile)
        {
            GameState.pickedFromX2 = GameState.pickedFromZ2 = -1;
            PickFactoryResources(entity, x, z);
            if (GameState.pickedResource > 0)
            {
                if (!TileUtil.IsPassable((byte)GameState.pickedResource))
                {
                    if (TileUtil.UseConnectedResource(entity, x, z, 97, emptyTile)
                        && TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                    {
                        FloodFillUtil.FindLocationToPlace(entity, x, z, 109);
                        if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1)
                        {
                            EntityUtil.ModifyRating(entity, 2, 2);
                            entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte)GameState.pickedResource);
                            if (entity.GetSkyRaw(x, z) == 0)
                            {
                                entity.SetSkyRaw(x, z, 201);
                            }
                            if (GameState.pickedTileResult > -1)
                            {
                                entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, emptyTile);
                                if (GameState.pickedFromX2 > -1 && GameState.pickedFromZ2 > -1)
                                {
                                    entity.SetAirRaw(GameState.pickedFromX2, GameState.pickedFromZ2, emptyTile);
                                }
                            }
                        }
                        else
                        {
                            GameState.pickedResource = -1;
                        }
                    }
                    else
                    {
                        GameState.pickedResource = -1;
                    }
                }
            }
        }
        /// <summary>
        /// Maps one sampled air cell in the 5x5 square to a factory product. The paired inputs (70
        /// with 130, 69 with 136, 10 with 142) produce only when the partner is near the factory.
        /// For the first two pairs, pickedTileResult is set even without a partner, but
        /// pickedResource stays -1, so ProcessFactory does nothing. Unmatched air gives 0, which
        /// also fails the &gt; 0 test.
        /// </summary>
        private static void PickFactoryResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(5) - 2;
            GameState.pickedFromZ = z + random.Next(5) - 2;
            switch (entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ))
            {
                case 18:
                case 19:
                case 22:
                case 114:
                case 118:
                case 154:
                case 158:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 96;
                    break;
                case 32:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 128;
                    break;
                case 33:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 129;
                    break;
                case 34:
                case 65:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 130;
                    break;
                case 35:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 131;
                    break;
                case 36:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 132;
                    break;
                case 37:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 133;
                    break;
                case 38:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 134;
                    break;
                case 39:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 135;
                    break;
                case 40:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 136;
                    break;
                case 41:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 137;
                    break;
                case 42:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 138;
                    break;
                case 43:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 139;
                    break;
                case 44:
                case 48:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 140;
                    break;
                case 45:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 141;
                    break;
                case 47:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 209;
                    break;
                case 64:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 143;
                    break;
                case 67:
                case 68:
                    GameState.pickedTileResult = 255;
                    GameState.pickedResource = 161;
                    break;
                case 70:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 130))
                    {
                        GameState.pickedResource = 162;
                    }
                    break;
                case 130:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 70))
                    {
                        GameState.pickedResource = 162;
                    }
                    break;
                case 69:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 136))
                    {
                        GameState.pickedResource = 163;
                    }
                    break;
                case 136:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 69))
                    {
                        GameState.pickedResource = 163;
                    }
                    break;
                case 10:
                    if (TileUtil.TileIsNearby(entity, x, z, 142))
                    {
                        GameState.pickedTileResult = 255;
                        GameState.pickedResource = 66;
                    }
                    break;
                case 142:
                    if (TileUtil.TileIsNearby(entity, x, z, 10))
                    {
                        GameState.pickedTileResult = 255;
                        GameState.pickedResource = 66;
                    }
                    break;
                // Loot roll. randPartsVal is 0..99, and the table rows are read as consecutive
                // ranges: row i matches when the roll is at least the previous row's column-1
                // value and below its own. Column 0 of the matching row becomes the result. A roll
                // that no row matches leaves pickedResource at -1.
                case 49:
                    GameState.pickedTileResult = 255;
                    byte threshold = 0;
                    int randPartsVal = random.Next(100);
                    for (int i = 0; i < Constant.OLD_PARTS_LOOT_TABLE.GetLength(0); i++)
                    {
                        if (randPartsVal >= threshold && randPartsVal < Constant.OLD_PARTS_LOOT_TABLE[i, 1])
                        {
                            GameState.pickedResource = (byte)Constant.OLD_PARTS_LOOT_TABLE[i, 0];
                        }
                        threshold = (byte)Constant.OLD_PARTS_LOOT_TABLE[i, 1];
                    }
                    break;
                default:
                    GameState.pickedResource = 0;
                    break;
            }
        }

        /// <summary>
        /// With a 1-in-100 chance per tick, picks one orthogonal neighbour (0: z-1, 1: x-1, 2: z+1,
        /// 3: x+1). It places a 204 there if that cell's air is passable and the entity holds no
        /// crystal.
        /// </summary>
        private static void ProcessTytopopHive(Entity entity, int x, int z)
        {
            if (random.Next(100) == 0)
            {
                int randOffsetX = 0;
                int randOffsetZ = 0;
                switch (random.Next(4))
                {
                    case 0:
                        randOffsetX = 0;
                        randOffsetZ = -1;
                        break;
                    case 1:
                        randOffsetX = -1;
                        randOffsetZ = 0;
                        break;
                    case 2:
                        randOffsetX = 0;
                        randOffsetZ = 1;
                        break;
                    case 3:
                        randOffsetX = 1;
                        randOffsetZ = 0;
                        break;
                }
                if (TileUtil.IsPassable(entity.GetAir(x + randOffsetX, z + randOffsetZ)) && !entity.HasCrystal())
                {
                    entity.SetAir(x + randOffsetX, z + randOffsetZ, 204);
                }
            }
        }
        /// <summary>
        /// Three stages per tick: corrode the ground underneath, die if any orthogonal neighbour
        /// holds a 140 in its air, and otherwise try one random step. Corrosion turns 100, 101,
        /// 161, 192 or 196 into 98 for entity type 2, into 99 for type 3, and into emptyTile
        /// otherwise.
        /// </summary>
        private static void ProcessTytopop(System system, Entity entity, int x, int z, byte groundTile, byte emptyTile, int activeTileIndex)
        {
            bool takeResource = false;
            // First, corrosion
            switch (groundTile)
            {
                case 100:
                case 101:
                case 161:
                case 192:
                case 196:
                    if (entity.type == 2)
                    {
                        entity.SetGroundRaw(x, z, 98);
                    }
                    else if (entity.type == 3)
                    {
                        entity.SetGroundRaw(x, z, 99);
                    }
                    else
                    {
                        entity.SetGroundRaw(x, z, emptyTile);
                    }
                    break;
            }
            // Next, check for death from pollution
            if (entity.GetAir(x, z - 1) == 140 || entity.GetAir(x, z + 1) == 140
                || entity.GetAir(x - 1, z) == 140 || entity.GetAir(x + 1, z) == 140)
            {
                takeResource = true;
            }
            // Death clears only this creature's own air cell and returns; the active tile entry is
            // not touched here.
            if (takeResource)
            {
                entity.SetAirRaw(x, z, emptyTile);
                return;
            }

            bool spawnSpore = false;
            // Direction codes are 0: z-1, 1: x+1, 2: z+1, 3: x-1. Each branch checks the grid edge
            // first (z against GetEditableDepth, x against GetWidth), so the Raw accessors are
            // used only inside the entity.
            switch (random.Next(4))
            {
                case 0: // NORTH
                    if (z > 0)
                    {
                        // A step needs nonzero ground and passable air in the target. The 204
                        // moves there, and its old cell becomes emptyTile.
                        if ((entity.GetGroundRaw(x, z - 1) != 0) && TileUtil.IsPassable(entity.GetAirRaw(x, z - 1)))
                        {
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x, z - 1, 204);
                            // ChangeZ/ChangeX shift the list entry by the same step, keeping its
                            // X/Z on the cell that now holds the 204.
                            GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeZ(GameState.activeTiles[activeTileIndex], -1);
                        }
                        // Checked after the step. A successful step leaves 204 in the target, so
                        // this fires only when the target already held 205; both cells are then
                        // cleared and spores are added to the system once.
                        if (entity.GetAirRaw(x, z - 1) == 205)
                        {
                            spawnSpore = true;
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x, z - 1, emptyTile);
                        }
                    }
                    break;
                case 2: // SOUTH
                    if (z < entity.GetEditableDepth() - 1)
                    {
                        if ((entity.GetGroundRaw(x, z + 1) != 0) && TileUtil.IsPassable(entity.GetAirRaw(x, z + 1)))
                        {
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x, z + 1, 204);
                            GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeZ(GameState.activeTiles[activeTileIndex], 1);
                        }
                        if (entity.GetAirRaw(x, z + 1) == 205)
                        {
                            spawnSpore = true;
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x, z + 1, emptyTile);
                        }
                    }
                    break;
                case 1: // EAST
                    if (x < entity.GetWidth() - 1)
                    {
                        if ((entity.GetGroundRaw(x + 1, z) != 0) && TileUtil.IsPassable(entity.GetAirRaw(x + 1, z)))
                        {
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x + 1, z, 204);
                            GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeX(GameState.activeTiles[activeTileIndex], 1);
                        }
                        if (entity.GetAirRaw(x + 1, z) == 205)
                        {
                            spawnSpore = true;
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x + 1, z, emptyTile);
                        }
                    }
                    break;
                case 3: // WEST
                    if (x > 0)
                    {
                        if ((entity.GetGroundRaw(x - 1, z) != 0) && TileUtil.IsPassable(entity.GetAirRaw(x - 1, z)))
                        {
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x - 1, z, 204);
                            GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeX(GameState.activeTiles[activeTileIndex], -1);
                        }
                        if (entity.GetAirRaw(x - 1, z) == 205)
                        {
                            spawnSpore = true;
                            entity.SetAirRaw(x, z, emptyTile);
                            entity.SetAirRaw(x - 1, z, emptyTile);
                        }
                    }
                    break;
            }
            if (spawnSpore)
            {
                SystemUtil.AddSpores(system);
            }
        }

        /// <summary>
        /// Eats ground 100 or 101, converted the same way as Tytopop corrosion, then tries one
        /// random step. Eating also replaces this call's emptyTile with a drop: a roll below 70
        /// gives 96, 70..89 gives 65, and 90..99 gives 133, so a roll of 75 gives 65. The drop is
        /// written only as the cell left behind by a successful step; if the step fails, nothing is
        /// dropped, but the ground stays eaten.
        /// </summary>
        private static void ProcessPigelus(Entity entity, int x, int z, byte groundTile, byte emptyTile, int activeTileIndex)
        {
            // Nosh, first.
            switch (groundTile)
            {
                case 100:
                case 101:
                    if (entity.type == 2)
                    {
                        entity.SetGroundRaw(x, z, 98);
                    }
                    else if (entity.type == 3)
                    {
                        entity.SetGroundRaw(x, z, 99);
                    }
                    else
                    {
                        entity.SetGroundRaw(x, z, emptyTile);
                    }
                    int randFoodVal = random.Next(100);
                    if (randFoodVal < 70)
                    {
                        emptyTile = 96;
                    }
                    else if (randFoodVal < 90)
                    {
                        emptyTile = 65;
                    }
                    else
                    {
                        emptyTile = 133;
                    }
                    break;
            }
            // Move second.
            int direction = random.Next(4);
            // Same direction codes and edge limits as ProcessTytopop. Here each bounds test is
            // joined to the other checks with &&, so the Raw reads never run outside the grid.
            switch (direction)
            {
                case 0: // NORTH
                    if (z > 0 && entity.GetGroundRaw(x, z - 1) != 0 && TileUtil.IsPassable(entity.GetAirRaw(x, z - 1)))
                    {
                        entity.SetAirRaw(x, z, emptyTile); // Clear old tile
                        entity.SetAirRaw(x, z - 1, 233); // Move to new tile
                        GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeZ(GameState.activeTiles[activeTileIndex], -1);
                    }
                    break;
                case 2: // SOUTH
                    if (z < entity.GetEditableDepth() - 1 && entity.GetGroundRaw(x, z + 1) != 0 && TileUtil.IsPassable(entity.GetAirRaw(x, z + 1)))
                    {
                        entity.SetAirRaw(x, z, emptyTile);
                        entity.SetAirRaw(x, z + 1, 233);
                        GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeZ(GameState.activeTiles[activeTileIndex], 1);
                    }
                    break;
                case 1: // EAST
                    if (x < entity.GetWidth() - 1 && entity.GetGroundRaw(x + 1, z) != 0 && TileUtil.IsPassable(entity.GetAirRaw(x + 1, z)))
                    {
                        entity.SetAirRaw(x, z, emptyTile);
                        entity.SetAirRaw(x + 1, z, 233);
                        GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeX(GameState.activeTiles[activeTileIndex], 1);
                    }
                    break;
                case 3: // WEST
                    if (x > 0 && entity.GetGroundRaw(x - 1, z) != 0 && TileUtil.IsPassable(entity.GetAirRaw(x - 1, z)))
                    {
                        entity.SetAirRaw(x, z, emptyTile);
                        entity.SetAirRaw(x - 1, z, 233);
                        GameState.activeTiles[activeTileIndex] = ActiveTile.ChangeX(GameState.activeTiles[activeTileIndex], -1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Destroys one neighbour air tile chosen by PickIncineratorResources when that tile
        /// differs from emptyTile and 127 is available. It subtracts 2 via ModifyRating(entity, 2,
        /// -2) and marks sky 203 when that sky cell is 0. Nothing is placed.
        /// </summary>
        private static void ProcessIncinerator(Entity entity, int x, int z, byte emptyTile)
        {
            PickIncineratorResources(entity, x, z);
            if (GameState.pickedTileResult > -1 && GameState.pickedTileResult != emptyTile)
            {
                if (TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                {
                    EntityUtil.ModifyRating(entity, 2, -2);
                    entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, emptyTile);
                    if (entity.GetSkyRaw(x, z) == 0)
                    {
                        entity.SetSkyRaw(x, z, 203);
                    }
                }
            }
        }

        /// <summary>
        /// Samples the 3x3 square around the incinerator, since Next(3) - 1 gives -1..1. It gives
        /// up when the roll lands on the incinerator itself, so eight of nine rolls reach a
        /// neighbour. Only air below 86 or in 128..191 qualifies, so 130 does and 100 does not; the
        /// value is stored in pickedTileResult.
        /// </summary>
        private static void PickIncineratorResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(3) - 1;
            GameState.pickedFromZ = z + random.Next(3) - 1;
            if (GameState.pickedFromX == x && GameState.pickedFromZ == z)
            {
                return;
            }
            byte airTile = entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ);
            if (airTile < 86 || (airTile > 127 && airTile < 192))
            {
                GameState.pickedTileResult = airTile;
            }
        }
        /// <summary>
        /// Takes a 40 from the 3x3 square around the lab when 127 is available, adds 5 via
        /// ModifyRating(entity, 0, 5) and clears the source to emptyTile. Without 127,
        /// pickedResource is reset so no picker line is drawn.
        /// </summary>
        private static void ProcessLab(Entity entity, int x, int z, byte emptyTile)
        {
            PickLabResources(entity, x, z);
            if (GameState.pickedResource > -1)
            {
                if (TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                {
                    EntityUtil.ModifyRating(entity, 0, 5);
                    entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, emptyTile);
                }
                else
                {
                    GameState.pickedResource = -1;
                }
            }
        }

        /// <summary>
        /// Only an air 40 is accepted, and the centre cell can be sampled too.
        /// </summary>
        private static void PickLabResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(3) - 1;
            GameState.pickedFromZ = z + random.Next(3) - 1;
            byte airTile = entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ);
            switch (airTile)
            {
                case 40:
                    GameState.pickedResource = airTile;
                    break;
            }
        }

        /// <summary>
        /// Moves one item from the 5x5 square to a cell reached through 109 tiles, which needs 127.
        /// The source coordinates are passed to the flood fill through cancelFloodOnX/Z, and
        /// placement is skipped when GameState.cancelFlood is set after the fill. On success the
        /// source becomes pickedTileResult when that is set, so a harvested plant drops back one
        /// stage; otherwise it becomes emptyTile.
        /// </summary>
        private static void ProcessPicker(Entity entity, int x, int z, byte groundTile, byte emptyTile)
        {
            PickPickerResources(entity, x, z, groundTile);
            if (GameState.pickedResource > -1)
            {
                if (TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                {
                    GameState.cancelFloodOnX = GameState.pickedFromX;
                    GameState.cancelFloodOnZ = GameState.pickedFromZ;
                    FloodFillUtil.FindLocationToPlace(entity, x, z, 109);
                    if (!GameState.cancelFlood && GameState.lastFilledX > -1 && GameState.lastFilledZ > -1)
                    {
                        entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte)GameState.pickedResource);
                        entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ,
                            (GameState.pickedTileResult > -1 ? (byte)GameState.pickedTileResult : emptyTile));
                    }
                    else
                    {
                        GameState.pickedResource = -1;
                    }
                }
                else
                {
                    GameState.pickedResource = -1;
                }
            }
        }

        /// <summary>
        /// There are two ways to pick. A cell whose air equals the ground tile under the picker,
        /// and whose own ground is 109, is taken as it is if that air is below 86, equal to 97, or
        /// in 128..191; so the floor under the picker decides what it moves. Otherwise four grown
        /// plant tiles are harvested: 116 gives 18 and becomes 115, 120 gives 129 and becomes 119,
        /// 160 gives 21 and becomes 159, and 156 gives 19 and becomes 155. Each harvest reverses
        /// the +1 growth step of the growing handlers.
        /// </summary>
        private static void PickPickerResources(Entity entity, int x, int z, byte groundTile)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(5) - 2;
            GameState.pickedFromZ = z + random.Next(5) - 2;
            byte airTile = entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ);
            if (airTile == groundTile
                && entity.GetGround(GameState.pickedFromX, GameState.pickedFromZ) == 109)
            {
                if (airTile < 86 || airTile == 97 || (airTile > 127 && airTile < 192))
                {
                    GameState.pickedResource = airTile;
                    return;
                }
            }
            // Also reached when the first test matched a cell but its value lay outside the listed
            // ranges.
            switch (airTile)
            {
                case 116:
                    GameState.pickedTileResult = 115;
                    GameState.pickedResource = 18;
                    break;
                case 120:
                    GameState.pickedTileResult = 119;
                    GameState.pickedResource = 129;
                    break;
                case 160:
                    GameState.pickedTileResult = 159;
                    GameState.pickedResource = 21;
                    break;
                case 156:
                    GameState.pickedTileResult = 155;
                    GameState.pickedResource = 19;
                    break;
            }
        }

        /// <summary>
        /// Withers to emptyTile when any orthogonal neighbour in either layer is 17 or 140.
        /// Otherwise, when next to ground 1, it advances to thisTile + 1 with a 1-in-100 chance per
        /// tick, so 114 becomes 115 and 115 becomes 116, which PickPickerResources can harvest. The
        /// random roll is drawn only when the adjacency test passes.
        /// </summary>
        private static void ProcessWeakGrowing(Entity entity, int x, int z, byte thisTile, byte emptyTile)
        {
            if (TileUtil.IsAdjacentToAir(entity, x, z, 17) || TileUtil.IsAdjacentToAir(entity, x, z, 140)
                || TileUtil.IsAdjacentToGround(entity, x, z, 17) || TileUtil.IsAdjacentToGround(entity, x, z, 140))
            {
                entity.SetAir(x, z, emptyTile);
            }
            else if (TileUtil.IsAdjacentToGround(entity, x, z, 1) && random.Next(100) == 0)
            {
                entity.SetAir(x, z, (byte)(thisTile + 1));
            }
        }
        /// <summary>
        /// Advances one stage with a 1-in-100 chance per tick and no neighbour test, going 158 →
        /// 159 → 160; from 160 on, the tile is run by ProcessBubblePlant.
        /// </summary>
        private static void ProcessStrongGrowing(Entity entity, int x, int z, byte thisTile)
        {
            if (random.Next(100) == 0)
            {
                entity.SetAir(x, z, (byte)(thisTile + 1));
            }
        }
        /// <summary>
        /// With no ground 1 next to it, the plant has a 1-in-100 chance per tick of clearing its
        /// air cell and putting 194 into the sky layer at the same position.
        /// </summary>
        private static void ProcessBubblePlant(Entity entity, int x, int z, byte emptyTile)
        {
            if (!TileUtil.IsAdjacentToGround(entity, x, z, 1) && random.Next(100) == 0)
            {
                entity.SetAir(x, z, emptyTile);
                entity.SetSky(x, z, 194);
            }
        }
        /// <summary>
        /// A 1-in-20 chance per tick of pumping 142 through 109 tiles, with the flood fill starting
        /// at (x, z - 2) rather than at the accelerator's own cell.
        /// </summary>
        private static void ProcessParticleAccelerator(Entity entity, int x, int z)
        {
            if (random.Next(20) == 0)
            {
                PumpResource(entity, x, z - 2, 109, 142);
            }
        }
        /// <summary>
        /// Changes one random cell of the whole grid per tick. With an atmosphere, air 0 is skipped
        /// and air 93 becomes 15. Otherwise the ground steps 98 or 102 → 99 → 100 → 101, and the
        /// last step needs 100 on all four orthogonal neighbours. Example: ground 99 becomes 100 on
        /// one tick and turns 101 only once its four neighbours are 100 too.
        /// </summary>
        private static void ProcessTerraformer(Entity entity)
        {
            if (entity.HasAtmosphere())
            {
                int randX = random.Next(entity.GetWidth());
                int randZ = random.Next(entity.GetEditableDepth());
                byte airTile = entity.GetAir(randX, randZ);
                switch (airTile)
                {
                    case 0:
                        break;
                    case 93:
                        entity.SetAir(randX, randZ, 15);
                        break;
                    default:
                        switch (entity.GetGround(randX, randZ))
                        {
                            case 98:
                            case 102:
                                entity.SetGround(randX, randZ, 99);
                                break;
                            case 99:
                                entity.SetGround(randX, randZ, 100);
                                break;
                            case 100:
                                if (entity.GetGround(randX - 1, randZ) == 100 && entity.GetGround(randX + 1, randZ) == 100
                                    && entity.GetGround(randX, randZ - 1) == 100 && entity.GetGround(randX, randZ + 1) == 100)
                                {
                                    entity.SetGround(randX, randZ, 101);
                                }
                                break;
                        }
                        break;
                }
            }
            else
            {
                // Without an atmosphere, a cell with nonzero ground and air 0 gets air 15, and
                // then the entity's clear tile is recomputed.
                int randX = random.Next(entity.GetWidth());
                int randZ = random.Next(entity.GetEditableDepth());
                if (entity.GetGround(randX, randZ) > 0 && entity.GetAir(randX, randZ) == 0)
                {
                    entity.SetAir(randX, randZ, 15);
                    byte oldAirTile = entity.GetClearTile();
                    entity.UpdateClearTile();
                    byte newAirTile = entity.GetClearTile();
                    // oldAirTile is read before UpdateClearTile, so the whole-grid fill runs only
                    // on the tick the clear tile first turns 15, not on every later tick.
                    if (newAirTile == 15 && oldAirTile != newAirTile)
                    {
                        // Update the atmosphere if we got enough plants.
                        for (int scanX = 0; scanX < entity.GetWidth(); scanX++)
                        {
                            for (int scanZ = 0; scanZ < entity.GetEditableDepth(); scanZ++)
                            {
                                if (entity.GetGround(scanX, scanZ) > 0 && entity.GetAir(scanX, scanZ) == 0)
                                {
                                    entity.SetAir(scanX, scanZ, newAirTile);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Like ProcessFactory, but it needs only 127 and sets no sky tile. The result goes to a
        /// cell found through 109 tiles, and the source is cleared to emptyTile.
        /// </summary>
        private static void ProcessNursery(Entity entity, int x, int z, byte emptyTile)
        {
            GameState.pickedFromX2 = GameState.pickedFromZ2 = -1;
            PickNurseryResources(entity, x, z);
            if (GameState.pickedResource > -1)
            {
                if (!TileUtil.IsPassable((byte)GameState.pickedResource))
                {
                    if (TileUtil.UseConnectedResource(entity, x, z, 127, emptyTile))
                    {
                        FloodFillUtil.FindLocationToPlace(entity, x, z, 109);
                        if (GameState.lastFilledX > -1 && GameState.lastFilledZ > -1)
                        {
                            EntityUtil.ModifyRating(entity, 2, 2);
                            entity.SetAirRaw(GameState.lastFilledX, GameState.lastFilledZ, (byte)GameState.pickedResource);
                            if (GameState.pickedTileResult > -1)
                            {
                                entity.SetAirRaw(GameState.pickedFromX, GameState.pickedFromZ, emptyTile);
                                if (GameState.pickedFromX2 > -1 && GameState.pickedFromZ2 > -1)
                                {
                                    entity.SetAirRaw(GameState.pickedFromX2, GameState.pickedFromZ2, emptyTile);
                                }
                            }
                        }
                        else
                        {
                            GameState.pickedResource = -1;
                        }
                    }
                    else
                    {
                        GameState.pickedResource = -1;
                    }
                }
            }
        }

        /// <summary>
        /// 18, 19 or 22 combine with 133 into 97, from either side: the sampled cell must be one of
        /// them, and its partner must be near the nursery at (x, z). pickedTileResult is set for
        /// every listed input, but pickedResource stays -1 when the partner is missing, so
        /// ProcessNursery does nothing. Anything else gives 0.
        /// </summary>
        private static void PickNurseryResources(Entity entity, int x, int z)
        {
            GameState.pickedResource = -1;
            GameState.pickedTileResult = -1;
            GameState.pickedFromX = x + random.Next(5) - 2;
            GameState.pickedFromZ = z + random.Next(5) - 2;
            byte airTile = entity.GetAir(GameState.pickedFromX, GameState.pickedFromZ);
            switch (airTile)
            {
                case 18:
                case 19:
                case 22:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 133))
                    {
                        GameState.pickedResource = 97;
                    }
                    break;
                case 133:
                    GameState.pickedTileResult = 255;
                    if (TileUtil.TileIsNearby(entity, x, z, 18) || TileUtil.TileIsNearby(entity, x, z, 19)
                        || TileUtil.TileIsNearby(entity, x, z, 22))
                    {
                        GameState.pickedResource = 97;
                    }
                    break;
                default:
                    GameState.pickedResource = 0;
                    break;
            }
        }
    }
}
