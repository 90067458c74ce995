/*
 * Builds the 3D node-and-face geometry for a 64 by 64 tile map from its wall and texture grids,
 * then adds one billboard for each non-null entity. Calculate resets the map, scans every tile and
 * picks an Add helper by wall code; each helper appends nodes through AddNode and faces that refer
 * to them as nodeStart plus their order of addition. Tile (x, z) is centred at (2x, 2z) in node
 * space, so its corners sit one unit away on each axis. GameState.recalculating3dGeometry stays
 * true for the whole rebuild, and GameState.tileCount3d goes up once per helper call.
 */
namespace Game;


internal class GeometryUtil
{
    public static void Calculate(ref Map3D map)
    {
        // Set before any work; each of the three exits below sets it back to false.
        GameState.recalculating3dGeometry = true;

        // The map is reset and tileCount3d restarts at zero before anything is added, so the count
        // covers only this pass.
        map.Reset();
        GameState.tileCount3d = 0;

        // walls

        bool exception = false;
        // x and z are declared outside the loops so their last values can go into the overflow
        // warning.
        int x;
        int z = 0;

        for (x = 0; x < 64 && !exception; x++)
        {
            for (z = 0; z < 64 && !exception; z++)
            {
                // The 2,048 node limit is checked once per tile, before its helper runs. Once it
                // is reached, the flag ends both loops at their next condition test. Both loop
                // increments still run first, so the warning gets coordinates one past the tile
                // where the limit was seen: stopping at (5, 10) reports (6, 11).
                if (map.lastNode >= 2_048)
                {
                    exception = true;
                }
                else
                {
                    short tile = map.wallTiles[x, z];
                    // The wall code chooses the shape, and codes not listed add nothing. A code
                    // below zero also makes neighbouring blocks skip their face toward this tile,
                    // because their neighbour tests require a code above -1.
                    switch (tile)
                    {
                        case 1:

                            // A solid wall with texture 0 adds no geometry. Texture 26 gets the
                            // single-edge variant instead of the four-sided block.
                            if (map.textureTiles[x, z] != 0)
                            {
                                if (map.textureTiles[x, z] == 26)
                                {
                                    AddMagicWallTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                                }
                                else
                                {
                                    AddWallTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                                }
                            }
                            break;
                        case 2:
                        case 4:
                            AddHorizontalTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 3:
                        case 5:
                            AddLongitudinalTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 6:
                            AddNorthEastTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 7:
                            AddSouthEastTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 8:
                            AddSouthWestTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 9:
                            AddNorthWestTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 10:
                            AddBillboardTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 11:
                            // Texture 22 selects 25 for the unculled block and any other texture
                            // selects 21. The tile's own texture then goes on a billboard at the
                            // same centre.
                            byte southTex = map.textureTiles[x, z] != 22 ? (byte)21 : (byte)25;
                            AddWallTileWithoutCulling(ref map, x, z, map.lastNode, southTex);
                            AddBillboardTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 12:
                            AddWallTileWithoutCulling(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 13:
                            byte tex = map.textureTiles[x, z];
                            switch (tex)
                            {
                                case 62:
                                case 63:
                                case 64:
                                case 65:
                                case 66:
                                case 67:
                                case 68:
                                    AddWallTileWithoutCulling(ref map, x, z, map.lastNode, 17);
                                    break;
                                default:
                                    AddWallTileWithoutCulling(ref map, x, z, map.lastNode, 17);
                                    break;
                            }
                            // The billboard uses the tile's own texture, on top of the unculled
                            // block added just above.
                            AddBillboardTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        case 14:
                            AddBillboardTile(ref map, x, z, map.lastNode, map.textureTiles[x, z]);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        if (exception)
        {
            ProgramUtil.Warn(ProgramState.language.GetText("errorNodeOverflow", x, z));

            GameState.recalculating3dGeometry = false;
            return;
        }

        // entities

        int i = 0;
        // Entities are added after all walls, so their nodes follow the wall nodes and count
        // against the same 2,048 limit. Each entity records the node index where its billboard
        // starts.
        foreach (Entity3D entity in map.entities)
        {
            if (entity != null)
            {
                if (map.lastNode >= 2_048)
                {
                    exception = true;
                    break;
                }
                else
                {
                    entity.node = map.lastNode;
                    AddBillboardEntity(ref map, entity.tileX, entity.tileZ, map.lastNode, MiniGameUtil.GetEntityTextureId(entity));
                }
            }
            // i counts null slots as well, so the warning reports the entity's position in the
            // collection, not how many billboards were added.
            i++;
        }

        if (exception)
        {
            ProgramUtil.Warn(ProgramState.language.GetText("errorNodeOverflow") + "E: " + i.ToString());

            GameState.recalculating3dGeometry = false;
            return;
        }

        GameState.recalculating3dGeometry = false;
    }

    /// <summary>
    /// Places the entity's single billboard node at its tile centre (2x, 2z) and adds one face that
    /// refers only to that node.
    /// </summary>
    private static void AddBillboardEntity(ref Map3D geometry, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        geometry.AddNode(x * 2, z * 2, x, z);

        // faces
        geometry.AddFace(nodeStart, texture);

        GameState.tileCount3d++;
    }

    /// <summary>
    /// Corners are added in the order (-1,-1), (+1,-1), (+1,+1), (-1,+1) around the centre. The
    /// node pairs 0-1, 1-2, 2-3 and 3-0 are therefore the edges facing z-1, x+1, z+1 and x-1. For
    /// tile (3, 5) the corners are (5, 9), (7, 9), (7, 11) and (5, 11).
    /// </summary>
    private static void AddWallTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2) - 1, (z * 2) - 1, x, z);
        map.AddNode((x * 2) + 1, (z * 2) - 1, x, z);
        map.AddNode((x * 2) + 1, (z * 2) + 1, x, z);
        map.AddNode((x * 2) - 1, (z * 2) + 1, x, z);

        // faces
        if (z > 0 && map.wallTiles[x, z - 1] > -1)
        {
            // An edge face is added only when the neighbour lies inside the 64 by 64 grid and has
            // a wall code of zero or more. The bounds test comes first in each condition, which
            // keeps the array index in range at the map edges.
            map.AddFaceWithCull(nodeStart, 1 + nodeStart, texture);
        }

        if (x < 63 && map.wallTiles[x + 1, z] > -1)
        {
            map.AddFaceWithCull(1 + nodeStart, 2 + nodeStart, texture);
        }

        if (z < 63 && map.wallTiles[x, z + 1] > -1)
        {
            map.AddFaceWithCull(2 + nodeStart, 3 + nodeStart, texture);
        }

        if (x > 0 && map.wallTiles[x - 1, z] > -1)
        {
            map.AddFaceWithCull(3 + nodeStart, nodeStart, texture);
        }

        GameState.tileCount3d++;
    }

    /// <summary>
    /// Same corners and neighbour tests as AddWallTile, but the faces go through AddFace instead of
    /// AddFaceWithCull.
    /// </summary>
    private static void AddWallTileWithoutCulling(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2) - 1, (z * 2) - 1, x, z);
        map.AddNode((x * 2) + 1, (z * 2) - 1, x, z);
        map.AddNode((x * 2) + 1, (z * 2) + 1, x, z);
        map.AddNode((x * 2) - 1, (z * 2) + 1, x, z);

        // faces
        if (z > 0 && map.wallTiles[x, z - 1] > -1)
        {
            map.AddFace(nodeStart, 1 + nodeStart, texture);
        }

        if (x < 63 && map.wallTiles[x + 1, z] > -1)
        {
            map.AddFace(1 + nodeStart, 2 + nodeStart, texture);
        }

        if (z < 63 && map.wallTiles[x, z + 1] > -1)
        {
            map.AddFace(2 + nodeStart, 3 + nodeStart, texture);
        }

        if (x > 0 && map.wallTiles[x - 1, z] > -1)
        {
            map.AddFace(3 + nodeStart, nodeStart, texture);
        }

        GameState.tileCount3d++;
    }

    /// <summary>
    /// Adds only the two corners of the edge facing z-1 and at most that one face. The tile still
    /// counts in tileCount3d even when the neighbour test adds no face.
    /// </summary>
    private static void AddMagicWallTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes

        // these different
        map.AddNode((x * 2) - 1, (z * 2) - 1, x, z);
        map.AddNode((x * 2) + 1, (z * 2) - 1, x, z);

        // faces
        if (z > 0 && map.wallTiles[x, z - 1] > -1)
        {
            map.AddFaceWithCull(nodeStart, 1 + nodeStart, texture);
        }

        GameState.tileCount3d++;
    }

    /// <summary>
    /// One node at the tile centre and a one-node face, built the same way as an entity billboard.
    /// </summary>
    private static void AddBillboardTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2), (z * 2), x, z);

        // faces
        map.AddFace(nodeStart, texture);

        GameState.tileCount3d++;
    }

    /// <summary>
    /// A thin panel along z through the tile centre, from (2x, 2z-1) to (2x, 2z+1). Its two faces
    /// use opposite node order, one in each direction.
    /// </summary>
    private static void AddHorizontalTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2), (z * 2) - 1, x, z);
        map.AddNode((x * 2), (z * 2) + 1, x, z);

        // faces
        map.AddFace(nodeStart, 1 + nodeStart, texture);
        map.AddFace(1 + nodeStart, nodeStart, texture);

        GameState.tileCount3d++;
    }

    /// <summary>
    /// The same two-face panel turned to run along x, from (2x-1, 2z) to (2x+1, 2z).
    /// </summary>
    private static void AddLongitudinalTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2) - 1, (z * 2), x, z);
        map.AddNode((x * 2) + 1, (z * 2), x, z);

        // faces
        map.AddFace(nodeStart, 1 + nodeStart, texture);
        map.AddFace(1 + nodeStart, nodeStart, texture);
    
        GameState.tileCount3d++;
    }

    /// <summary>
    /// A diagonal panel from the (+1,+1) corner to the (-1,-1) corner. AddSouthWestTile uses the
    /// same two corners in the opposite order.
    /// </summary>
    private static void AddNorthEastTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2) + 1, (z * 2) + 1, x, z);
        map.AddNode((x * 2) - 1, (z * 2) - 1, x, z);

        // faces
        map.AddFace(nodeStart, 1 + nodeStart, texture);
        map.AddFace(1 + nodeStart, nodeStart, texture);
    
        GameState.tileCount3d++;
    }

    /// <summary>
    /// A diagonal across the other pair of corners, from (+1,-1) to (-1,+1). AddNorthWestTile uses
    /// the same pair reversed.
    /// </summary>
    private static void AddSouthEastTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2) + 1, (z * 2) - 1, x, z);
        map.AddNode((x * 2) - 1, (z * 2) + 1, x, z);

        // faces
        map.AddFace(nodeStart, 1 + nodeStart, texture);
        map.AddFace(1 + nodeStart, nodeStart, texture);

        GameState.tileCount3d++;
    }

    private static void AddNorthWestTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2) - 1, (z * 2) + 1, x, z);
        map.AddNode((x * 2) + 1, (z * 2) - 1, x, z);

        // faces
        map.AddFace(nodeStart, 1 + nodeStart, texture);
        map.AddFace(1 + nodeStart, nodeStart, texture);

        GameState.tileCount3d++;
    }

    private static void AddSouthWestTile(ref Map3D map, int x, int z, int nodeStart, byte texture)
    {
        // nodes
        map.AddNode((x * 2) - 1, (z * 2) - 1, x, z);
        map.AddNode((x * 2) + 1, (z * 2) + 1, x, z);

        // faces
        map.AddFace(nodeStart, 1 + nodeStart, texture);
        map.AddFace(1 + nodeStart, nodeStart, texture);

        GameState.tileCount3d++;
    }
}
