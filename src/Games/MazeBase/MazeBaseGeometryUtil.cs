/*
 * Turns the generated map into render geometry. After resetting the map's nodes, it scans the 20
 * by 20 grid and adds a four-corner wall block or a single-point billboard for each exposed tile,
 * by tile kind, then one billboard per entity. Before each tile and each entity it compares
 * map.lastNode with MAX_VERTEX_COORDINATES, and once the limit is reached it stops with a warning.
 * GameState.recalculating3dGeometry stays true for the whole run and is set back to false on every
 * exit path.
 */
namespace Game.MazeBase {
    internal class MazeBaseGeometryUtil {
        public static void Calculate(ref Map3D map) {
            GameState.recalculating3dGeometry = true;
            map.Reset();
            GameState.tileCount3d = 0;
            var isOverflow = false;
            int x;
            int z = 0;
            for (x = 0; x < 20 && !isOverflow; x++) {
                for (z = 0; z < 20 && !isOverflow; z++) {
                    if (map.lastNode >= MazeBaseConstant.MAX_VERTEX_COORDINATES) {
                        isOverflow = true;
                        // continue only reaches the loop increments, so x and z each end one past
                        // the tile that hit the limit, and those values go into the warning.
                        continue;
                    }
                    if (MiniGameUtil.WallIsExposed(x, z)) {
                        switch (map.wallTiles[x, z]) {
                            default:
                                continue;
                            case MazeBaseConstant.TILE_WALL_MAZE:
                                // Plain maze walls use the fancy texture where x is a multiple of
                                // 5 and z is even, e.g. (5, 4) but not (5, 3) or (4, 4).
                                AddWallTile(ref map, x, z, map.lastNode,
                                    x % 5 == 0 && z % 2 == 0
                                        ? MazeBaseConstant.TEXTURE_MAZE_WALL_FANCY
                                        : MazeBaseConstant.TEXTURE_MAZE_WALL);
                                break;
                            case MazeBaseConstant.TILE_GOAL:
                                AddBillboardTile(ref map, x, z, map.lastNode, MazeBaseConstant.TEXTURE_GOAL);
                                break;
                            case MazeBaseConstant.TILE_LOCKED_DOOR:
                                AddWallTile(ref map, x, z, map.lastNode, MazeBaseConstant.TEXTURE_LOCKED_DOOR);
                                break;
                            case MazeBaseConstant.TILE_UNLOCKED_DOOR:
                                AddWallTile(ref map, x, z, map.lastNode, MazeBaseConstant.TEXTURE_UNLOCKED_DOOR);
                                break;
                            case MazeBaseConstant.TILE_JEFFERIES_TUBE1:
                                AddWallTile(ref map, x, z, map.lastNode, MazeBaseConstant.TEXTURE_JEFFERIES_TUBE1);
                                break;
                            case MazeBaseConstant.TILE_WARP_CORE:
                                AddWallTile(ref map, x, z, map.lastNode, MazeBaseConstant.TEXTURE_WARP_CORE_BASE);
                                // map.lastNode is read again after the base's four nodes are
                                // added, so the billboard gets its own node.
                                AddBillboardTile(ref map, x, z, map.lastNode, MazeBaseConstant.TEXTURE_WARP_CORE);
                                break;
                            case MazeBaseConstant.TILE_WALL_MAZE_WALL:
                                AddWallTile(ref map, x, z, map.lastNode, MazeBaseConstant.TEXTURE_MAZE_WALL_WALL);
                                break;
                        }
                    }
                }
            }

            if (isOverflow) {
                ProgramUtil.Warn(ProgramState.language.GetText("errorNodeOverflow", x, z));
                GameState.recalculating3dGeometry = false;
                return;
            }

            // Counts array slots, empty ones included, so the warning reports the array index of
            // the entity that did not fit.
            var entityIndex = 0;
            foreach (Entity3D entity in map.entities) {
                if (entity != null) {
                    if (map.lastNode < MazeBaseConstant.MAX_VERTEX_COORDINATES) {
                        // The entity keeps the index of its billboard node.
                        entity.node = map.lastNode;
                        AddBillboardTile(ref map, entity.tileX, entity.tileZ, map.lastNode, MiniGameUtil.GetEntityTextureId(entity));
                    }
                    else {
                        isOverflow = true;
                        break;
                    }
                }
                entityIndex++;
            }

            if (isOverflow) {
                ProgramUtil.Warn(ProgramState.language.GetText("errorNodeOverflow") + "E: " + entityIndex);
                GameState.recalculating3dGeometry = false;
                return;
            }

            GameState.recalculating3dGeometry = false;
        }

        /// <summary>
        /// Adds the four corners of a 2 by 2 square centred on (2x, 2z), addressed as nodeStart
        /// plus 0 to 3 in the order added. For example, x = 3, z = 4 gives (5, 7), (7, 7), (7, 9),
        /// (5, 9). A face is then added for each side whose neighbour has a painted floor, so sides
        /// that touch other solid walls get no face.
        /// </summary>
        private static void AddWallTile(ref Map3D map, int x, int z, int nodeStart, byte texture) {
            map.AddNode(x * 2d - 1d, z * 2d - 1d, x, z);
            map.AddNode(x * 2d + 1d, z * 2d - 1d, x, z);
            map.AddNode(x * 2d + 1d, z * 2d + 1d, x, z);
            map.AddNode(x * 2d - 1d, z * 2d + 1d, x, z);
            // Render faces of walls to the inside unless the inside is empty
            // Check if you can see the north wall
            if (z > 0 && map.wallTiles[x, z - 1] > -1 &&
                map.floorTiles[x, z - 1] > 0) {
                map.AddFaceWithCull(nodeStart, 1 + nodeStart, texture);
            }

            // Check if you can see the east wall
            if (x < MazeBaseConstant.MAX_COORDINATE && map.wallTiles[x + 1, z] > -1 &&
                map.floorTiles[x + 1, z] > 0) {
                map.AddFaceWithCull(1 + nodeStart, 2 + nodeStart, texture);
            }

            // Check if you can see the south wall
            if (z < MazeBaseConstant.MAX_COORDINATE && map.wallTiles[x, z + 1] > -1 &&
                map.floorTiles[x, z + 1] > 0) {
                map.AddFaceWithCull(2 + nodeStart, 3 + nodeStart, texture);
            }

            // Check if you can see the west wall
            if (x > 0 && map.wallTiles[x - 1, z] > -1 &&
                map.floorTiles[x - 1, z] > 0) {
                map.AddFaceWithCull(3 + nodeStart, nodeStart, texture);
            }

            GameState.tileCount3d++;
        }

        /// <summary>
        /// A billboard is a single node at the tile centre (2x, 2z) with one face.
        /// </summary>
        private static void AddBillboardTile(ref Map3D map, int x, int z, int nodeStart, byte texture) {
            map.AddNode(x * 2d, z * 2d, x, z);
            map.AddFace(nodeStart, texture);
            GameState.tileCount3d++;
        }
    }
}
