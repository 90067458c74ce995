/*
 * Generates a random 20 by 20 maze level into MazeBaseGameState.map, passes it to
 * MazeBaseGeometryUtil.Calculate and switches the game into play. A digger starts at the centre
 * and moves two tiles at a time for 1000 steps, carving floor. Along the way it sometimes widens
 * into rooms, marks locked doors and, above level 0, drops baddies. Doors and the goal go into a
 * scratch grid first and are copied onto floor cells of the wall grid only after every placement
 * test has read that grid. The goal, points, keys, warp cores and health are spread over up to 10
 * passes, and the whole generation restarts if the quotas can't be met; floors, ceilings and a
 * per-tile overview bitmap are painted last. All working state is held in static fields that each
 * run resets and reuses.
 */
using System;

namespace Game.MazeBase {
    internal class MazeBaseGenerationUtil {
        /// <summary>
        /// Set once AttemptToPlaceGoal puts the goal down; the placement loop keeps running until
        /// it is true.
        /// </summary>
        private static bool goalPlaced;
        /// <summary>
        /// Scratch grid for locked doors (17) and the goal (16). While these are here, the cell
        /// still reads as floor in wallTiles for the digger and the placers; they are copied onto
        /// floor cells near the end of CreateNewMap.
        /// </summary>
        private static byte[,] temporaryTiles;
        /// <summary>
        /// Points placed so far, compared against POINTS_PER_LEVEL for the current level.
        /// </summary>
        private static int placedPoints;
        /// <summary>
        /// Number of locked doors that survive CleanDoor; keys are placed until placedKeys reaches
        /// it.
        /// </summary>
        private static int placedDoors;
        /// <summary>
        /// Keys placed so far on this level.
        /// </summary>
        private static int placedKeys;
        /// <summary>
        /// Current digger cell, shared by Dig, AttemptToDigRoom, AttemptToPlaceDoor and
        /// AttemptToPlaceBaddies, which all act at this position.
        /// </summary>
        private static int diggerX;
        private static int diggerZ;

        private static readonly Random random = new Random();

        public static void CreateNewMap() {
            // Every counter and grid is reset because the fields are static and a retry from the
            // placement loop reenters this method.
            goalPlaced = false;
            placedPoints = 0;
            placedKeys = 0;
            MazeBaseGameState.keys = 0;
            // Fresh arrays replace the previous level's grids and entity list; together with
            // entityCount3d = 0, this drops all entities from the old level.
            MazeBaseGameState.map.wallTiles = new short[20, 20];
            temporaryTiles = new byte[20, 20];
            MazeBaseGameState.map.floorTiles = new byte[20, 20];
            MazeBaseGameState.map.ceilingTiles = new byte[20, 20];
            MazeBaseGameState.map.entities = new Entity3D[128];
            GameState.entityCount3d = 0;
            MazeBaseGameState.vignetteTicks = 0;
            // The player starts on the centre tile (10,10) facing direction 0, the same tile the
            // digger starts from, so the start is always carved.
            GameState.player3dX = GameState.player3dZ = 10;
            GameState.player3dDirection = 0;
            InteriorUtil.UpdateCamera();
            // wall and ceiling width/depth of 20 tiles
            for (int x = 0; x < 20; x++) {
                for (int z = 0; z < 20; z++) {
                    // The outer ring gets tile 21 and every inner tile gets 15, so the maze starts
                    // solid and only Dig turns tiles into floor (0).
                    if (x == 0 || x == 19 || z == 0 || z == 19) {
                        MazeBaseGameState.map.wallTiles[x, z] = 21; // Wall Maze Wall
                    }
                    else {
                        MazeBaseGameState.map.wallTiles[x, z] = 15; // Maze Wall
                    }

                    temporaryTiles[x, z] = 0; // Empty
                    MazeBaseGameState.map.floorTiles[x, z] = 0;
                    MazeBaseGameState.map.ceilingTiles[x, z] = 0;
                }
            }
            // Direction of the previous step. Reversing (north after south, east after west) may
            // open a room, and repeating the same direction may place a door.
            var directionOfLastTurn = 0;
            // start digging from the center
            diggerX = 10;
            diggerZ = 10;
            Dig();

            for (int iterations = 0; iterations < 1000; iterations++) {
                // A step moves only when the tile one ahead equals the tile two ahead, meaning
                // both are still solid or both are already open. Example: at (10,10) heading north
                // with (10,11) and (10,12) both 15, both are carved and the digger ends on
                // (10,12).
                var direction = (byte)random.Next(4);
                switch (direction) {
                    case 0: // North
                        // diggerZ < 18 keeps diggerZ + 2 at 19 at most, inside the array.
                        if (diggerZ < 18 && MazeBaseGameState.map.wallTiles[diggerX, diggerZ + 1] ==
                            MazeBaseGameState.map.wallTiles[diggerX, diggerZ + 2]) {
                            diggerZ++;
                            Dig();
                            diggerZ++;
                            Dig();
                            // The room and door hooks run at the new digger cell, after both tiles
                            // are carved.
                            if (directionOfLastTurn == 2) {
                                AttemptToDigRoom();
                            }
                            if (directionOfLastTurn == 0) {
                                AttemptToPlaceDoor(iterations);
                            }
                        }
                        else {
                            // A blocked step sends the digger back to the centre rather than
                            // turning, so the next step branches from carved floor.
                            diggerX = 10;
                            diggerZ = 10;
                        }
                        break;
                    case 1: // East
                        if (diggerX < 18 && MazeBaseGameState.map.wallTiles[diggerX + 1, diggerZ] ==
                            MazeBaseGameState.map.wallTiles[diggerX + 2, diggerZ]) {
                            diggerX++;
                            Dig();
                            diggerX++;
                            Dig();
                            if (directionOfLastTurn == 3) {
                                AttemptToDigRoom();
                            }
                            if (directionOfLastTurn == 1) {
                                AttemptToPlaceDoor(iterations);
                            }
                        }
                        else {
                            diggerX = 10;
                            diggerZ = 10;
                        }

                        break;
                    case 2: // South
                        if (diggerZ > 1 && MazeBaseGameState.map.wallTiles[diggerX, diggerZ - 1] ==
                            MazeBaseGameState.map.wallTiles[diggerX, diggerZ - 2]) {
                            diggerZ--;
                            Dig();
                            diggerZ--;
                            Dig();
                            if (directionOfLastTurn == 0) {
                                AttemptToDigRoom();
                            }
                            if (directionOfLastTurn == 2) {
                                AttemptToPlaceDoor(iterations);
                            }
                        }
                        else {
                            diggerX = 10;
                            diggerZ = 10;
                        }

                        break;
                    case 3: // West
                        if (diggerX > 1 && MazeBaseGameState.map.wallTiles[diggerX - 1, diggerZ] ==
                            MazeBaseGameState.map.wallTiles[diggerX - 2, diggerZ]) {
                            diggerX--;
                            Dig();
                            diggerX--;
                            Dig();
                            if (directionOfLastTurn == 1) {
                                AttemptToDigRoom();
                            }
                            if (directionOfLastTurn == 3) {
                                AttemptToPlaceDoor(iterations);
                            }
                        }
                        else {
                            diggerX = 10;
                            diggerZ = 10;
                        }

                        break;
                }

                // Digging only places baddies from level 1 up; on level 0 AttemptToPlaceGoal may
                // put one beside the goal instead.
                if (MazeBaseGameState.level > 0) {
                    AttemptToPlaceBaddies();
                }

                directionOfLastTurn = direction;
            }

            // Doors are counted only after CleanDoor has erased those whose corridor was opened by
            // later digging, so the key quota matches the doors that remain.
            placedDoors = 0;
            
            for (int x = 1; x < 19; ++x) {
                for (int z = 1; z < 19; ++z) {
                    CleanDoor(x, z);
                    if (temporaryTiles[x, z] == 17) {
                        placedDoors++;
                    }
                }
            }

            var placementPasses = 0;
            // Each pass retries every placer on every inner cell, so cells skipped by chance get
            // later tries. Health packs can pile up across passes because they have no quota.
            while (!goalPlaced || placedPoints < MazeBaseConstant.POINTS_PER_LEVEL[MazeBaseGameState.level] || placedKeys < placedDoors) {
                    // The test compares the count before incrementing it, so 10 full passes run
                    // before the restart. The recursive call rebuilds and finishes the level
                    // itself, so this call must return without running the rest.
                    if (placementPasses++ == 10) {
                        // this layout cannot hold everything, generate a new one
                        CreateNewMap();
                        return;
                    }
                    for (int i = 1; i < 19; i++) {
                    for (int k = 1; k < 19; k++) {
                        // Both coordinates must differ, which skips the whole row x = 10 and
                        // column z = 10, not just the player's tile.
                        if (i != GameState.player3dX && k != GameState.player3dZ) {
                            AttemptToPlaceGoal(i, k);
                            AttemptToPlacePoint(i, k);
                            AttemptToPlaceKeys(i, k);
                            AttemptToPlaceWarpCores(i, k);
                            AttemptToPlaceHealths(i, k);
                        }
                    }
                }
            }


            // Tubes are chosen from plain maze walls before the scratch tiles are copied in.
            AttemptToPlaceJefferiesTubes();
            for (int z = 0; z < 20; z++) {
                for (int x = 0; x < 20; x++) {
                    // Scratch tiles land only on cells that are still floor, so a door or goal on
                    // a cell later made into a warp core (20) is dropped.
                    if (MazeBaseGameState.map.wallTiles[x, z] == 0 && temporaryTiles[x, z] != 0) {
                        MazeBaseGameState.map.wallTiles[x, z] = temporaryTiles[x, z];
                    }
                }
            }

            // Forces the player's start cell to open floor.
            MazeBaseGameState.map.wallTiles[10, 10] = 0;
            
            // Tube (19) or outer-ring (21) tiles next to the goal (16) are turned back into plain
            // maze wall 15, so the goal is framed by ordinary walls.
            for (int x = 1; x < 19; x++) {
                for (int z = 1; z < 19; z++) {
                    if (MazeBaseGameState.map.wallTiles[x, z] == 16) {
                        if (MazeBaseGameState.map.wallTiles[x - 1, z] == 19 ||
                            MazeBaseGameState.map.wallTiles[x - 1, z] == 21) {
                            MazeBaseGameState.map.wallTiles[x - 1, z] = 15;
                        }

                        if (MazeBaseGameState.map.wallTiles[x + 1, z] == 19 ||
                            MazeBaseGameState.map.wallTiles[x + 1, z] == 21) {
                            MazeBaseGameState.map.wallTiles[x + 1, z] = 15;
                        }

                        if (MazeBaseGameState.map.wallTiles[x, z - 1] == 19 ||
                            MazeBaseGameState.map.wallTiles[x, z - 1] == 21) {
                            MazeBaseGameState.map.wallTiles[x, z - 1] = 15;
                        }

                        if (MazeBaseGameState.map.wallTiles[x, z + 1] == 19 ||
                            MazeBaseGameState.map.wallTiles[x, z + 1] == 21) {
                            MazeBaseGameState.map.wallTiles[x, z + 1] = 15;
                        }
                    }
                }
            }

            // Every cell that isn't a solid maze wall gets a floor and a ceiling. Cells whose
            // ceiling is already set (warp cores, tubes) keep the floor they were given. Levels 1
            // to 4 get floor 2 to 5 and any other level gets 1; for example, level 3 gives floor
            // 4. AddWallTile later reads these floors to decide which wall faces are visible.
            for (int x = 0; x < 20; ++x) {
                for (int z = 0; z < 20; ++z) {
                    if (MazeBaseGameState.map.wallTiles[x, z] != 15 && MazeBaseGameState.map.wallTiles[x, z] != 21) {
                        if (MazeBaseGameState.map.ceilingTiles[x, z] == 0) {
                            switch (MazeBaseGameState.level) {
                                default:
                                    MazeBaseGameState.map.floorTiles[x, z] = 1;
                                    break;
                                case 1:
                                    MazeBaseGameState.map.floorTiles[x, z] = 2;
                                    break;
                                case 2:
                                    MazeBaseGameState.map.floorTiles[x, z] = 3;
                                    break;
                                case 3:
                                    MazeBaseGameState.map.floorTiles[x, z] = 4;
                                    break;
                                case 4:
                                    MazeBaseGameState.map.floorTiles[x, z] = 5;
                                    break;
                            }
                        }

                        if (MazeBaseGameState.map.ceilingTiles[x, z] == 0) {
                            MazeBaseGameState.map.ceilingTiles[x, z] = random.Next(2) == 0 ? (byte)1 : (byte)2;
                        }
                    }
                }
            }
            
            // Writes one value per tile into the bitmap of wall texture 51, mirrored along x: tile
            // (i, k) goes to row 25 - i, column k + 6, so i = 0 maps to row 25 and i = 19 to row
            // 6. Plain walls and tubes share a value, while goal, locked door, warp core and
            // everything else each get their own.
            for (byte i = 0; i < 20; ++i) {
                for (byte k = 0; k < 20; ++k) {
                    switch (MazeBaseGameState.map.wallTiles[i, k]) {
                        case 15:
                        case 19:
                            Resource.wallTextures[51].bitmap[25 - i, k + 6] = 0;
                            break;
                        case 16:
                            Resource.wallTextures[51].bitmap[25 - i, k + 6] = 1;
                            break;
                        case 17:
                            Resource.wallTextures[51].bitmap[25 - i, k + 6] = 4;
                            break;
                        case 20:
                            Resource.wallTextures[51].bitmap[25 - i, k + 6] = 5;
                            break;
                        default:
                            Resource.wallTextures[51].bitmap[25 - i, k + 6] = 15;
                            break;
                    }
                }
            }

            // Entities of type 0 are marked over their tiles, then the player marker is written
            // last so it overwrites anything on the start cell.
            foreach (Entity3D entity in MazeBaseGameState.map.entities) {
                if (entity != null) {
                    if (entity.type == 0) {
                        Resource.wallTextures[51].bitmap[25 - entity.tileX, entity.tileZ + 6] = 10;
                    }
                }
            }

            Resource.wallTextures[51].bitmap[25 - GameState.player3dX, GameState.player3dZ + 6] = 6;

            // Geometry is built only after walls, floors and entities are final, because it reads
            // all three.
            MazeBaseGeometryUtil.Calculate(ref MazeBaseGameState.map);
            MazeBaseGameState.state = MazeBaseConstant.STATE_GAME;
        }

        /// <summary>
        /// Carves the digger cell to floor. A cell on the outer ring is never carved and instead
        /// sends the digger back to the centre (10,10).
        /// </summary>
        private static void Dig() {
            if (diggerX == 0 || diggerX == 19 || diggerZ == 0 || diggerZ == 19) {
                diggerX = 10;
                diggerZ = 10;
            }
            else {
                MazeBaseGameState.map.wallTiles[diggerX, diggerZ] = 0;
            }
        }

        /// <summary>
        /// With a 1 in 10 chance, and only outside the central box, clears the three cells of the
        /// column to the left, the three cells of the column to the right, and the cells directly
        /// above and below, giving up to a 3 by 3 room. Each offset is undone after its Dig, so the
        /// digger returns to its start unless a Dig on the outer ring has reset it to the centre.
        /// </summary>
        private static void AttemptToDigRoom() {
            if (random.Next(10) == 0)
            {
                // Middle room has a 15x15 border around it
                if (diggerX > 15 || diggerX < 5 || diggerZ > 15 || diggerZ < 5)
                {
                    if (diggerX > 0)
                    {
                        diggerX--;
                        Dig();
                        if (diggerZ > 0)
                        {
                            diggerZ--;
                            Dig();
                            diggerZ++;
                        }

                        if (diggerZ < 19)
                        {
                            diggerZ++;
                            Dig();
                            diggerZ--;
                        }

                        diggerX++;
                    }

                    if (diggerX < 19)
                    {
                        diggerX++;
                        Dig();
                        if (diggerZ > 0)
                        {
                            diggerZ--;
                            Dig();
                            diggerZ++;
                        }

                        if (diggerZ < 19)
                        {
                            diggerZ++;
                            Dig();
                            diggerZ--;
                        }

                        diggerX--;
                    }

                    if (diggerZ > 0)
                    {
                        diggerZ--;
                        Dig();
                        diggerZ++;
                    }

                    if (diggerZ < 19)
                    {
                        diggerZ++;
                        Dig();
                        diggerZ--;
                    }
                }
            }
        }

        /// <summary>
        /// Each digging step has a 1 in 100 chance to add a baddy at the digger cell, never with x
        /// or z equal to 10 and never on a cell that already holds an entity.
        /// </summary>
        private static void AttemptToPlaceBaddies() {
            if (random.Next(100) == 0 && diggerX != 10 && diggerZ != 10) {
                foreach (Entity3D entity in MazeBaseGameState.map.entities) {
                    if (entity != null && entity.tileX == diggerX && entity.tileZ == diggerZ) {
                        return;
                    }
                }

                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, diggerX, diggerZ);
            }
        }

        /// <summary>
        /// Doors appear only after iteration 500, with a 1 in 2 chance, outside the central box,
        /// and only on a straight corridor cell: maze walls (15) on both sides along one axis and
        /// floor on both sides along the other. The mark goes into the scratch grid, so the cell
        /// stays floor for further digging.
        /// </summary>
        private static void AttemptToPlaceDoor(int iterations) {
            if (iterations > 500 && random.Next(2) == 0) {
                if (diggerX > 15 || diggerX < 5 || diggerZ > 15 || diggerZ < 5) {
                    if ((
                            MazeBaseGameState.map.wallTiles[diggerX - 1, diggerZ] == 15 &&
                            MazeBaseGameState.map.wallTiles[diggerX + 1, diggerZ] == 15 &&
                            MazeBaseGameState.map.wallTiles[diggerX, diggerZ - 1] == 0 &&
                            MazeBaseGameState.map.wallTiles[diggerX, diggerZ + 1] == 0
                        ) || (
                            MazeBaseGameState.map.wallTiles[diggerX, diggerZ - 1] == 15 &&
                            MazeBaseGameState.map.wallTiles[diggerX, diggerZ + 1] == 15 &&
                            MazeBaseGameState.map.wallTiles[diggerX - 1, diggerZ] == 0 &&
                            MazeBaseGameState.map.wallTiles[diggerX + 1, diggerZ] == 0)){
                        temporaryTiles[diggerX, diggerZ] = 17; // Locked Door
                    }
                }
            }
        }

        /// <summary>
        /// Rechecks a marked door with the negated corridor test from AttemptToPlaceDoor. If later
        /// carving has broken the corridor shape, the mark is erased.
        /// </summary>
        private static void CleanDoor(int i, int k) {
            if (temporaryTiles[i, k] == 17) {
                if ((
                        MazeBaseGameState.map.wallTiles[i - 1, k] != 15 ||
                        MazeBaseGameState.map.wallTiles[i + 1, k] != 15 ||
                        MazeBaseGameState.map.wallTiles[i, k - 1] != 0 ||
                        MazeBaseGameState.map.wallTiles[i, k + 1] != 0
                    ) && (
                        MazeBaseGameState.map.wallTiles[i, k - 1] != 15 ||
                        MazeBaseGameState.map.wallTiles[i, k + 1] != 15 ||
                        MazeBaseGameState.map.wallTiles[i - 1, k] != 0 ||
                        MazeBaseGameState.map.wallTiles[i + 1, k] != 0
                    )) {
                    temporaryTiles[i, k] = 0;
                }
            }
        }

        /// <summary>
        /// A 1 in 10 chance on an open, unmarked cell, until the level's point quota is reached.
        /// </summary>
        private static void AttemptToPlacePoint(int i, int k) {
            if (MazeBaseGameState.map.wallTiles[i, k] == 0 && temporaryTiles[i, k] == 0 && random.Next(10) == 0 && placedPoints < MazeBaseConstant.POINTS_PER_LEVEL[MazeBaseGameState.level]) {
                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_POINT, i, k);
                placedPoints++;
            }
        }

        /// <summary>
        /// Keys go only on cells 6 to 14 on both axes, never with either coordinate equal to 10,
        /// with a 1 in 3 chance, and never beyond the number of doors; with no doors, no key is
        /// placed.
        /// </summary>
        private static void AttemptToPlaceKeys(int i, int k) {
            if (MazeBaseGameState.map.wallTiles[i, k] == 0 && 
                temporaryTiles[i, k] == 0 && 
                i < 15 && i > 5 &&
                k < 15 && k > 5 && 
                i != 10 && k != 10 && 
                random.Next(3) == 0 && 
                placedKeys < placedDoors) {
                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_KEY, i, k);
                placedKeys++;
            }
        }

        /// <summary>
        /// A 1 in 20 chance on any open, unmarked cell with no upper limit, so the number of health
        /// packs depends on how many passes the placement loop makes.
        /// </summary>
        private static void AttemptToPlaceHealths(int i, int k) {
            if (MazeBaseGameState.map.wallTiles[i, k] == 0 && temporaryTiles[i, k] == 0 && random.Next(20) == 0) {
                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_HEALTH, i, k);
            }
        }

        /// <summary>
        /// With a 1 in 2 chance, turns a cell into a warp core when it and all eight neighbours are
        /// floor and no entity stands on it. It writes straight into wallTiles, so later placers
        /// see the cell as non-floor.
        /// </summary>
        private static void AttemptToPlaceWarpCores(int i, int k) {
            if (i > 0 && i < 19 && k > 0 && k < 19 && random.Next(2) == 0) {
                if (MazeBaseGameState.map.wallTiles[i - 1, k - 1] == 0 &&
                    MazeBaseGameState.map.wallTiles[i, k - 1] == 0 &&
                    MazeBaseGameState.map.wallTiles[i + 1, k - 1] == 0 &&
                    MazeBaseGameState.map.wallTiles[i - 1, k] == 0 &&
                    MazeBaseGameState.map.wallTiles[i, k] == 0 &&
                    MazeBaseGameState.map.wallTiles[i + 1, k] == 0 &&
                    MazeBaseGameState.map.wallTiles[i - 1, k + 1] == 0 &&
                    MazeBaseGameState.map.wallTiles[i, k + 1] == 0 &&
                    MazeBaseGameState.map.wallTiles[i + 1, k + 1] == 0) {
                    foreach (Entity3D entity in MazeBaseGameState.map.entities) {
                        if (entity != null && entity.tileX == i && entity.tileZ == k) {
                            return;
                        }
                    }

                    MazeBaseGameState.map.wallTiles[i, k] = 20; // Warp Core
                    MazeBaseGameState.map.floorTiles[i, k] = 6;
                    MazeBaseGameState.map.ceilingTiles[i, k] = 3;
                }
            }
        }

        /// <summary>
        /// Scans inner maze walls (15) and, with a 1 in 10 chance each, turns one into a tube (19)
        /// with floor 6 and ceiling 1 when its neighbours pass the test below.
        /// </summary>
        private static void AttemptToPlaceJefferiesTubes() {
            for (int middleX = 1; middleX < 19; middleX++) {
                for (int middleZ = 1; middleZ < 19; middleZ++) {
                    if (MazeBaseGameState.map.wallTiles[middleX, middleZ] == 15) {
                        // Cells already turned into 19 no longer count as wall for cells scanned
                        // after them.
                        var westIsWallTile = MazeBaseGameState.map.wallTiles[middleX - 1, middleZ] == 15;
                        var eastIsWallTile = MazeBaseGameState.map.wallTiles[middleX + 1, middleZ] == 15;
                        var northIsWallTile = MazeBaseGameState.map.wallTiles[middleX, middleZ - 1] == 15;
                        var southIsWallTile = MazeBaseGameState.map.wallTiles[middleX, middleZ + 1] == 15;
                        var westIsFloorTile = MazeBaseGameState.map.wallTiles[middleX - 1, middleZ] == 0;
                        var eastIsFloorTile = MazeBaseGameState.map.wallTiles[middleX + 1, middleZ] == 0;
                        var northIsFloorTile = MazeBaseGameState.map.wallTiles[middleX, middleZ - 1] == 0;
                        var southIsFloorTile = MazeBaseGameState.map.wallTiles[middleX, middleZ + 1] == 0;
                        var westIsDoor = MiniGameUtil.WallIsDoor(MazeBaseGameState.map.wallTiles[middleX - 1, middleZ]);
                        var eastIsDoor = MiniGameUtil.WallIsDoor(MazeBaseGameState.map.wallTiles[middleX + 1, middleZ]);
                        var northIsDoor = MiniGameUtil.WallIsDoor(MazeBaseGameState.map.wallTiles[middleX, middleZ - 1]);
                        var southIsDoor = MiniGameUtil.WallIsDoor(MazeBaseGameState.map.wallTiles[middleX, middleZ + 1]);
                        
                        if (random.Next(10) == 0) {
                            if ((
                                    westIsWallTile && eastIsWallTile && (
                                    (northIsFloorTile && !northIsDoor && southIsFloorTile && !southIsDoor) ||
                                    (southIsWallTile && southIsFloorTile && !southIsDoor) ||
                                    (northIsWallTile && northIsFloorTile && !northIsDoor))) || (
                                    northIsWallTile && southIsWallTile && (
                                    (westIsFloorTile && !westIsDoor && eastIsFloorTile && !eastIsDoor) ||
                                    (westIsWallTile && eastIsFloorTile && !eastIsDoor) ||
                                    (eastIsWallTile && westIsFloorTile && !westIsDoor))))
                            {
                                MazeBaseGameState.map.wallTiles[middleX, middleZ] = 19;
                                MazeBaseGameState.map.floorTiles[middleX, middleZ] = 6;
                                MazeBaseGameState.map.ceilingTiles[middleX, middleZ] = 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places the goal at most once, with a 1 in 5 chance, on an open unmarked cell outside the
        /// central box. The cell must be a dead end, with three of its four neighbours equal to
        /// TILE_WALL_MAZE; for example, walls at west, east and k + 1 with floor at k - 1
        /// qualifies.
        /// </summary>
        private static void AttemptToPlaceGoal(int i, int k) {
            if (!goalPlaced && random.Next(5) == 0 && MazeBaseGameState.map.wallTiles[i, k] == 0 && temporaryTiles[i, k] == 0) {
                // 15x15 border around 5x5 center
                if (i > 15 || i < 5 || k > 15 ||
                    k < 5) {
                    if (((MazeBaseGameState.map.wallTiles[i - 1, k] == MazeBaseConstant.TILE_WALL_MAZE &&
                          MazeBaseGameState.map.wallTiles[i + 1, k] == MazeBaseConstant.TILE_WALL_MAZE &&
                          MazeBaseGameState.map.wallTiles[i, k + 1] == MazeBaseConstant.TILE_WALL_MAZE) || (
                             MazeBaseGameState.map.wallTiles[i - 1, k] == MazeBaseConstant.TILE_WALL_MAZE &&
                             MazeBaseGameState.map.wallTiles[i + 1, k] == MazeBaseConstant.TILE_WALL_MAZE &&
                             MazeBaseGameState.map.wallTiles[i, k - 1] == MazeBaseConstant.TILE_WALL_MAZE)) || ((
                             MazeBaseGameState.map.wallTiles[i, k - 1] == MazeBaseConstant.TILE_WALL_MAZE &&
                             MazeBaseGameState.map.wallTiles[i, k + 1] == MazeBaseConstant.TILE_WALL_MAZE &&
                             MazeBaseGameState.map.wallTiles[i + 1, k] == MazeBaseConstant.TILE_WALL_MAZE) || (
                             MazeBaseGameState.map.wallTiles[i, k - 1] == MazeBaseConstant.TILE_WALL_MAZE &&
                             MazeBaseGameState.map.wallTiles[i, k + 1] == MazeBaseConstant.TILE_WALL_MAZE &&
                             MazeBaseGameState.map.wallTiles[i - 1, k] == MazeBaseConstant.TILE_WALL_MAZE))) {
                        // Held in the scratch grid, so wallTiles still shows floor here until the
                        // copy step, while the other placers skip the cell.
                        temporaryTiles[i, k] = 16; // Goal
                        goalPlaced = true;
                        // On level 0 a baddy goes on the open side of the dead end. The cases are
                        // tried in order: wall at k - 1, wall at k + 1, wall at i - 1, wall at i +
                        // 1. For example, wall at k - 1 and open at k + 1 puts it at (i, k + 1).
                        if (MazeBaseGameState.level == 0) {
                            if (MazeBaseGameState.map.wallTiles[i, k - 1] == MazeBaseConstant.TILE_WALL_MAZE &&
                                MazeBaseGameState.map.wallTiles[i, k + 1] != MazeBaseConstant.TILE_WALL_MAZE) {
                                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i, k + 1);
                            }
                            else if (MazeBaseGameState.map.wallTiles[i, k - 1] != MazeBaseConstant.TILE_WALL_MAZE &&
                                     MazeBaseGameState.map.wallTiles[i, k + 1] == MazeBaseConstant.TILE_WALL_MAZE) {
                                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i, k - 1);
                            }
                            else if (MazeBaseGameState.map.wallTiles[i - 1, k] == MazeBaseConstant.TILE_WALL_MAZE &&
                                     MazeBaseGameState.map.wallTiles[i + 1, k] != MazeBaseConstant.TILE_WALL_MAZE) {
                                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i + 1, k);
                            }
                            else if (MazeBaseGameState.map.wallTiles[i - 1, k] != MazeBaseConstant.TILE_WALL_MAZE &&
                                     MazeBaseGameState.map.wallTiles[i + 1, k] == MazeBaseConstant.TILE_WALL_MAZE) {
                                MiniGameUtil.AddEntity(MazeBaseConstant.ENT_BADDY, i - 1, k);
                            }
                        }
                    }
                }
            }
        }
    }
}
