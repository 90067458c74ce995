/*
 * Builds and updates the shared 3D interior map in GameState.shipAndStationMap, a 64x64 tile grid
 * whose first 24 rows always come from ShipMap; a station visit fills the remaining 40 rows from
 * one of three station templates. Each initialiser fills the tile arrays, calls
 * GeometryUtil.Calculate to build nodes and faces, and only then calls ChangeTile, because
 * ChangeTile retextures the faces that Calculate produced. The Update methods later retexture
 * faces or wall textures in place from inventory, collectibles, crew and the destruction
 * countdown. Passability, diagonal tests and camera placement read the same map and player fields.
 */
namespace Game;

class InteriorUtil
{
    /// <summary>
    /// Shared generator used only at the end of InitialiseStation, to pick one of the textures 74,
    /// 75 or 76 for each matching tile outside a pirate port.
    /// </summary>
    private static readonly global::System.Random random = new();

    /// <summary>
    /// Picks a station template from stationType, joins it to the ship rows, builds geometry, then
    /// restyles doors, windows, lights, cables and NPC tiles depending on whether the current port
    /// is a pirate port. Each run allocates the tile and entity arrays anew, so any earlier
    /// interior state is discarded.
    /// </summary>
    public static void InitialiseStation(int stationType)
    {
        GameState.magic = false;

        // The scratch arrays are sized from template 1's WALLS for every station type, so the
        // other templates' texture and wall arrays must be at least this large or the copy loops
        // will index past their bounds.
        int wallRows = StationTemplate1.WALLS.GetLength(0);
        int wallColumns = StationTemplate1.WALLS.GetLength(1);
        byte[,] wallTextures = new byte[wallRows, wallColumns];
        byte[,] floorTextures = new byte[wallRows, wallColumns];
        byte[,] ceilingTextures = new byte[wallRows, wallColumns];
        short[,] walls = new short[wallRows, wallColumns];

        // Types 3, 5 and 6 use template 2; 1, 4, 7 and 8 use template 3; 0, 2, 9, 10 and any other
        // value fall through to template 1. Within each case the texture copy must run first,
        // because wallRows and wallColumns are then overwritten with each feature array's size.
        switch (stationType)
        {
            case 3:
            case 5:
            case 6:
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        wallTextures[x, z] = StationTemplate2.WALL_TEXTURES[x, z];
                        floorTextures[x, z] = StationTemplate2.FLOOR_TEXTURES[x, z];
                        ceilingTextures[x, z] = StationTemplate2.CEILING_TEXTURES[x, z];
                        walls[x, z] = StationTemplate2.WALLS[x, z];
                    }
                }

                // Door and arcade coordinates are absolute positions in the joined 64x64 map, not
                // template-relative, and ChangeTile uses them later without adding the 24-row
                // offset.
                GameState.shipAndStationMap.arcadeMachineX = 43;
                GameState.shipAndStationMap.arcadeMachineZ = 27;
                GameState.shipAndStationMap.partsDoorX = 36;
                GameState.shipAndStationMap.partsDoorZ = 27;
                GameState.shipAndStationMap.pirateDoorX = 36;
                GameState.shipAndStationMap.pirateDoorZ = 37;
                GameState.shipAndStationMap.adminDoorX = 28;
                GameState.shipAndStationMap.adminDoorZ = 37;
                // The waypoint array is taken from the template as a whole rather than copied
                // element by element, and its entries get their index fields assigned further
                // down.
                GameState.shipAndStationMap.waypoints = StationTemplate2.WAYPOINTS;

                // Each feature array holds one tile per row, with the x coordinate in column 0 and
                // the z coordinate in column 1; the later loops read only those two columns.
                wallRows = StationTemplate2.SCRATCHED_WALL_WINDOWS.GetLength(0);
                wallColumns = StationTemplate2.SCRATCHED_WALL_WINDOWS.GetLength(1);
                GameState.shipAndStationMap.scratchedWallWindows = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedWallWindows[x, z] = StationTemplate2.SCRATCHED_WALL_WINDOWS[x, z];
                    }
                }

                wallRows = StationTemplate2.SCRATCHED_DOORS.GetLength(0);
                wallColumns = StationTemplate2.SCRATCHED_DOORS.GetLength(1);
                GameState.shipAndStationMap.scratchedDoors = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedDoors[x, z] = StationTemplate2.SCRATCHED_DOORS[x, z];
                    }
                }

                wallRows = StationTemplate2.SCRATCHED_CEILING_WINDOWS.GetLength(0);
                wallColumns = StationTemplate2.SCRATCHED_CEILING_WINDOWS.GetLength(1);
                GameState.shipAndStationMap.scratchedCeilingWindows = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedCeilingWindows[x, z] = StationTemplate2.SCRATCHED_CEILING_WINDOWS[x, z];
                    }
                }

                wallRows = StationTemplate2.BROKEN_LIGHTS.GetLength(0);
                wallColumns = StationTemplate2.BROKEN_LIGHTS.GetLength(1);
                GameState.shipAndStationMap.brokenLights = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.brokenLights[x, z] = StationTemplate2.BROKEN_LIGHTS[x, z];
                    }
                }

                wallRows = StationTemplate2.BROKEN_CABLES.GetLength(0);
                wallColumns = StationTemplate2.BROKEN_CABLES.GetLength(1);
                GameState.shipAndStationMap.brokenCables = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.brokenCables[x, z] = StationTemplate2.BROKEN_CABLES[x, z];
                    }
                }

                wallRows = StationTemplate2.NPCS.GetLength(0);
                wallColumns = StationTemplate2.NPCS.GetLength(1);
                GameState.shipAndStationMap.npcs = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.npcs[x, z] = StationTemplate2.NPCS[x, z];
                    }
                }
                break;
            // Same steps as the template 2 case, reading from template 3 with its own door and
            // arcade positions.
            case 1:
            case 4:
            case 7:
            case 8:
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        wallTextures[x, z] = StationTemplate3.WALL_TEXTURES[x, z];
                        floorTextures[x, z] = StationTemplate3.FLOOR_TEXTURES[x, z];
                        ceilingTextures[x, z] = StationTemplate3.CEILING_TEXTURES[x, z];
                        walls[x, z] = StationTemplate3.WALLS[x, z];
                    }
                }

                GameState.shipAndStationMap.arcadeMachineX = 25;
                GameState.shipAndStationMap.arcadeMachineZ = 22;
                GameState.shipAndStationMap.partsDoorX = 33;
                GameState.shipAndStationMap.partsDoorZ = 20;
                GameState.shipAndStationMap.pirateDoorX = 39;
                GameState.shipAndStationMap.pirateDoorZ = 14;
                GameState.shipAndStationMap.adminDoorX = 35;
                GameState.shipAndStationMap.adminDoorZ = 29;
                GameState.shipAndStationMap.waypoints = StationTemplate3.WAYPOINTS;

                wallRows = StationTemplate3.SCRATCHED_WALL_WINDOWS.GetLength(0);
                wallColumns = StationTemplate3.SCRATCHED_WALL_WINDOWS.GetLength(1);
                GameState.shipAndStationMap.scratchedWallWindows = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedWallWindows[x, z] = StationTemplate3.SCRATCHED_WALL_WINDOWS[x, z];
                    }
                }

                wallRows = StationTemplate3.SCRATCHED_DOORS.GetLength(0);
                wallColumns = StationTemplate3.SCRATCHED_DOORS.GetLength(1);
                GameState.shipAndStationMap.scratchedDoors = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedDoors[x, z] = StationTemplate3.SCRATCHED_DOORS[x, z];
                    }
                }

                wallRows = StationTemplate3.SCRATCHED_CEILING_WINDOWS.GetLength(0);
                wallColumns = StationTemplate3.SCRATCHED_CEILING_WINDOWS.GetLength(1);
                GameState.shipAndStationMap.scratchedCeilingWindows = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedCeilingWindows[x, z] = StationTemplate3.SCRATCHED_CEILING_WINDOWS[x, z];
                    }
                }

                wallRows = StationTemplate3.BROKEN_LIGHTS.GetLength(0);
                wallColumns = StationTemplate3.BROKEN_LIGHTS.GetLength(1);
                GameState.shipAndStationMap.brokenLights = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.brokenLights[x, z] = StationTemplate3.BROKEN_LIGHTS[x, z];
                    }
                }

                wallRows = StationTemplate3.BROKEN_CABLES.GetLength(0);
                wallColumns = StationTemplate3.BROKEN_CABLES.GetLength(1);
                GameState.shipAndStationMap.brokenCables = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.brokenCables[x, z] = StationTemplate3.BROKEN_CABLES[x, z];
                    }
                }

                wallRows = StationTemplate3.NPCS.GetLength(0);
                wallColumns = StationTemplate3.NPCS.GetLength(1);
                GameState.shipAndStationMap.npcs = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.npcs[x, z] = StationTemplate3.NPCS[x, z];
                    }
                }
                break;
            // Same steps again with template 1; this is also where any unlisted stationType ends
            // up.
            case 0:
            case 2:
            case 9:
            case 10:
            default:
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        wallTextures[x, z] = StationTemplate1.WALL_TEXTURES[x, z];
                        floorTextures[x, z] = StationTemplate1.FLOOR_TEXTURES[x, z];
                        ceilingTextures[x, z] = StationTemplate1.CEILING_TEXTURES[x, z];
                        walls[x, z] = StationTemplate1.WALLS[x, z];
                    }
                }

                GameState.shipAndStationMap.arcadeMachineX = 33;
                GameState.shipAndStationMap.arcadeMachineZ = 45;
                GameState.shipAndStationMap.partsDoorX = 30;
                GameState.shipAndStationMap.partsDoorZ = 41;
                GameState.shipAndStationMap.pirateDoorX = 36;
                GameState.shipAndStationMap.pirateDoorZ = 23;
                GameState.shipAndStationMap.adminDoorX = 32;
                GameState.shipAndStationMap.adminDoorZ = 23;
                GameState.shipAndStationMap.waypoints = StationTemplate1.WAYPOINTS;

                wallRows = StationTemplate1.SCRATCHED_WALL_WINDOWS.GetLength(0);
                wallColumns = StationTemplate1.SCRATCHED_WALL_WINDOWS.GetLength(1);
                GameState.shipAndStationMap.scratchedWallWindows = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedWallWindows[x, z] = StationTemplate1.SCRATCHED_WALL_WINDOWS[x, z];
                    }
                }

                wallRows = StationTemplate1.SCRATCHED_DOORS.GetLength(0);
                wallColumns = StationTemplate1.SCRATCHED_DOORS.GetLength(1);
                GameState.shipAndStationMap.scratchedDoors = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedDoors[x, z] = StationTemplate1.SCRATCHED_DOORS[x, z];
                    }
                }

                wallRows = StationTemplate1.SCRATCHED_CEILING_WINDOWS.GetLength(0);
                wallColumns = StationTemplate1.SCRATCHED_CEILING_WINDOWS.GetLength(1);
                GameState.shipAndStationMap.scratchedCeilingWindows = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.scratchedCeilingWindows[x, z] = StationTemplate1.SCRATCHED_CEILING_WINDOWS[x, z];
                    }
                }

                wallRows = StationTemplate1.BROKEN_LIGHTS.GetLength(0);
                wallColumns = StationTemplate1.BROKEN_LIGHTS.GetLength(1);
                GameState.shipAndStationMap.brokenLights = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.brokenLights[x, z] = StationTemplate1.BROKEN_LIGHTS[x, z];
                    }
                }

                wallRows = StationTemplate1.BROKEN_CABLES.GetLength(0);
                wallColumns = StationTemplate1.BROKEN_CABLES.GetLength(1);
                GameState.shipAndStationMap.brokenCables = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.brokenCables[x, z] = StationTemplate1.BROKEN_CABLES[x, z];
                    }
                }

                wallRows = StationTemplate1.NPCS.GetLength(0);
                wallColumns = StationTemplate1.NPCS.GetLength(1);
                GameState.shipAndStationMap.npcs = new byte[wallRows, wallColumns];
                for (int x = 0; x < wallRows; x++)
                {
                    for (int z = 0; z < wallColumns; z++)
                    {
                        GameState.shipAndStationMap.npcs[x, z] = StationTemplate1.NPCS[x, z];
                    }
                }
                break;
        }

        // Fresh arrays replace the previous interior; the 128-slot entity array starts with every
        // slot null.
        GameState.shipAndStationMap.wallTiles = new short[64, 64];
        GameState.shipAndStationMap.floorTiles = new byte[64, 64];
        GameState.shipAndStationMap.ceilingTiles = new byte[64, 64];
        GameState.shipAndStationMap.textureTiles = new byte[64, 64];
        GameState.shipAndStationMap.entities = new Entity3D[128];

        // Each waypoint's index is set to its array position, so index matches its place in
        // waypoints.
        for (int i = 0; i < GameState.shipAndStationMap.waypoints.Length; i++)
        {
            GameState.shipAndStationMap.waypoints[i].index = i;
        }

        // Rows 0 to 23 come from ShipMap and rows 24 to 63 from the chosen template shifted by 24;
        // for example, x = 30 reads walls[6, z]. The template must therefore supply at least 40
        // rows and 64 columns.
        for (int x = 0; x < 64; x++)
        {
            for (int z = 0; z < 64; z++)
            {
                GameState.shipAndStationMap.wallTiles[x, z] = x < 24 ? ShipMap.WALLS[x, z] : walls[x - 24, z];
                GameState.shipAndStationMap.floorTiles[x, z] = x < 24 ? ShipMap.FLOOR_TEXTURES[x, z] : floorTextures[x - 24, z];
                GameState.shipAndStationMap.ceilingTiles[x, z] = x < 24 ? ShipMap.CEILING_TEXTURES[x, z] : ceilingTextures[x - 24, z];
                GameState.shipAndStationMap.textureTiles[x, z] = x < 24 ? ShipMap.WALL_TEXTURES[x, z] : wallTextures[x - 24, z];
            }
        }

        // Nodes and faces are built here from the freshly joined tiles; every ChangeTile below
        // depends on them.
        GeometryUtil.Calculate(ref GameState.shipAndStationMap);

        // Tile (22, 32) lies in the ship rows and is set to wall 4, which WallIsPassable accepts,
        // while InitialiseShip sets it to wall 2. The parts door then gets texture 6 when inSystem
        // + inEntity is even and 13 when odd; for example, 3 + 4 = 7 gives 13.
        ChangeTile(GameState.shipAndStationMap, 22, 32, 4, 84);

        // parts shop
        ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.partsDoorX, GameState.shipAndStationMap.partsDoorZ, (GameState.inSystem + GameState.inEntity) % 2 == 0 ? (byte)6 : (byte)13);

        // arcade machine
        if ((GameState.inSystem + GameState.inEntity) % 3 == 2)
        {
            // Texture 73 is chosen only when inSystem + inEntity leaves remainder 2 mod 3; for
            // example, a sum of 5 gives 73 and a sum of 6 gives 11.
            ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.arcadeMachineX, GameState.shipAndStationMap.arcadeMachineZ, 73);
        }
        else
        {
            ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.arcadeMachineX, GameState.shipAndStationMap.arcadeMachineZ, 11);
        }

        // pirate/admin
        System currentSystem = PlayerUtil.GetCurrentSystem();
        // The pirate-port flag found here drives every remaining restyling step, including the NPC
        // placement further down.
        Entity currentEntity = PlayerUtil.GetCurrentEntity(currentSystem);
        bool piratePort = EntityUtil.IsPiratePort(currentSystem, currentEntity);
        // In a pirate port the door's current wall value goes up by 2 and it gets texture 15;
        // otherwise the wall value is written back unchanged with texture 5. The wall value is
        // read before ChangeTile writes, so the offset applies to the template's original value.
        ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.pirateDoorX, GameState.shipAndStationMap.pirateDoorZ, piratePort ? (short)(GameState.shipAndStationMap.wallTiles[GameState.shipAndStationMap.pirateDoorX, GameState.shipAndStationMap.pirateDoorZ] + 2) : GameState.shipAndStationMap.wallTiles[GameState.shipAndStationMap.pirateDoorX, GameState.shipAndStationMap.pirateDoorZ], piratePort ? (byte)15 : (byte)5);
        // The admin door mirrors the pirate door: its wall value drops by 2 and it gets texture 8
        // in a pirate port, or keeps its wall value and gets texture 6.
        ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.adminDoorX, GameState.shipAndStationMap.adminDoorZ, piratePort ? (short)(GameState.shipAndStationMap.wallTiles[GameState.shipAndStationMap.adminDoorX, GameState.shipAndStationMap.adminDoorZ] - 2) : GameState.shipAndStationMap.wallTiles[GameState.shipAndStationMap.adminDoorX, GameState.shipAndStationMap.adminDoorZ], piratePort ? (byte)8 : (byte)6);

        // windows and lights
        for (int x = 24; x < 64; x++)
        {
            // Only station rows 24 to 63 are scanned. Tiles with texture 23 become 80 in a pirate
            // port; otherwise 23 is rewritten, which still refreshes the faces' texture and
            // transparency.
            for (int z = 0; z < 64; z++)
            {
                if (GameState.shipAndStationMap.textureTiles[x, z] == 23)
                {
                    ChangeTile(GameState.shipAndStationMap, x, z, piratePort ? (byte)80 : (byte)23);
                }
            }
        }
        // Template coordinates go straight into ChangeTile, so each pair must fall within the
        // 64x64 map.
        for (int i = 0; i < GameState.shipAndStationMap.scratchedWallWindows.GetLength(0); i++)
        {
            ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.scratchedWallWindows[i, 0], GameState.shipAndStationMap.scratchedWallWindows[i, 1], piratePort ? (byte)7 : (byte)3);
        }
        for (int i = 0; i < GameState.shipAndStationMap.scratchedDoors.GetLength(0); i++)
        {
            ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.scratchedDoors[i, 0], GameState.shipAndStationMap.scratchedDoors[i, 1], piratePort ? (byte)8 : (byte)5);
        }
        // Unlike the other features, ceiling windows change only the ceilingTiles array; no faces
        // are retextured here, so the effect depends on how ceilingTiles is read elsewhere.
        for (int i = 0; i < GameState.shipAndStationMap.scratchedCeilingWindows.GetLength(0); i++)
        {
            GameState.shipAndStationMap.ceilingTiles[GameState.shipAndStationMap.scratchedCeilingWindows[i, 0], GameState.shipAndStationMap.scratchedCeilingWindows[i, 1]] = piratePort ? (byte)8 : (byte)2;
        }
        // Broken lights use 70 in a pirate port and cables use 71; outside one, both become 73.
        for (int i = 0; i < GameState.shipAndStationMap.brokenLights.GetLength(0); i++)
        {
            ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.brokenLights[i, 0], GameState.shipAndStationMap.brokenLights[i, 1], piratePort ? (byte)70 : (byte)73);
        }
        for (int i = 0; i < GameState.shipAndStationMap.brokenCables.GetLength(0); i++)
        {
            ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.brokenCables[i, 0], GameState.shipAndStationMap.brokenCables[i, 1], piratePort ? (byte)71 : (byte)73);
        }
        // NPC tiles change only in pirate ports, where each one gets wall value 0, which
        // TileIsPassable treats as passable, plus texture 73.
        if (piratePort) // NPCS
        {
            for (int i = 0; i < GameState.shipAndStationMap.npcs.GetLength(0); i++)
            {
                ChangeTile(GameState.shipAndStationMap, GameState.shipAndStationMap.npcs[i, 0], GameState.shipAndStationMap.npcs[i, 1], 0, 73);
            }
        }

        // This scan runs after every edit above, so it also catches tiles that received 74, 75 or
        // 76 earlier.
        for (int x = 24; x < 64; x++)
        {
            for (int z = 0; z < 64; z++)
            {
                if (GameState.shipAndStationMap.textureTiles[x, z] == 74 || GameState.shipAndStationMap.textureTiles[x, z] == 75 || GameState.shipAndStationMap.textureTiles[x, z] == 76)
                {
                    // random.Next(3) returns 0 to 2, so each such tile independently becomes 74,
                    // 75 or 76; in a pirate port all of them become 77.
                    ChangeTile(GameState.shipAndStationMap, x, z, piratePort ? (byte)77 : (byte)(74 + random.Next(3)));
                }
            }
        }
    }

    /// <summary>
    /// Loads only the ship: rows 0 to 23 come from ShipMap and rows 24 to 63 are zero-filled, then
    /// geometry is built before the one tile change, as ChangeTile requires.
    /// </summary>
    public static void InitialiseShip()
    {
        GameState.shipAndStationMap.wallTiles = new short[64, 64];
        GameState.shipAndStationMap.floorTiles = new byte[64, 64];
        GameState.shipAndStationMap.ceilingTiles = new byte[64, 64];
        GameState.shipAndStationMap.textureTiles = new byte[64, 64];
        GameState.shipAndStationMap.entities = new Entity3D[128];

        GameState.shipAndStationMap.waypoints = ShipMap.WAYPOINTS;
        for (int i = 0; i < GameState.shipAndStationMap.waypoints.Length; i++)
        {
            GameState.shipAndStationMap.waypoints[i].index = i;
        }

        for (int x = 0; x < 64; x++)
        {
            for (int z = 0; z < 64; z++)
            {
                GameState.shipAndStationMap.wallTiles[x, z] = x < 24 ? ShipMap.WALLS[x, z] : (short)0;
                GameState.shipAndStationMap.floorTiles[x, z] = x < 24 ? ShipMap.FLOOR_TEXTURES[x, z] : (byte)0;
                GameState.shipAndStationMap.ceilingTiles[x, z] = x < 24 ? ShipMap.CEILING_TEXTURES[x, z] : (byte)0;
                GameState.shipAndStationMap.textureTiles[x, z] = x < 24 ? ShipMap.WALL_TEXTURES[x, z] : (byte)0;
            }
        }

        GeometryUtil.Calculate(ref GameState.shipAndStationMap);

        // Wall value 2 is not one of the values WallIsPassable accepts, whereas InitialiseStation
        // gives this same tile wall 4, which it does accept.
        ChangeTile(GameState.shipAndStationMap, 22, 32, 2, 85);
    }

    /// <summary>
    /// Shows cargo on single-node faces in the tile block x 6 to 14, z 36 to 40. Each tile column
    /// picks a base inventory slot and tileZ - 36 adds 0 to 4, so the block covers slots 0 to 29.
    /// For example, tileX 12 and tileZ 38 give slot 20 + 2 = 22.
    /// </summary>
    public static void UpdateInteriorCargoBay()
    {
        // The faces array is treated as filled from the start, with the first null ending the
        // list, which is why the loop breaks instead of skipping.
        foreach (Face3D face in GameState.shipAndStationMap.faces)
        {
            if (face == null)
            {
                break;
            }
            // Only faces whose nodeIndexB is -1 are retextured; the tile position comes from node
            // A alone.
            if (face.nodeIndexB == -1)
            {
                int tileX = GameState.shipAndStationMap.nodes[face.nodeIndexA].tileX;
                int tileZ = GameState.shipAndStationMap.nodes[face.nodeIndexA].tileZ;
                if (tileX >= 6 && tileZ >= 36 && tileX <= 14 && tileZ <= 40)
                {
                    switch (tileX)
                    {
                        case 6:
                        case 7:
                            // Column 0 of the inventory row is used as an index into
                            // CARGO_TEXTURES, so its value must lie within that array.
                            face.textureIndex = Constant.CARGO_TEXTURES[GameState.inventory[tileZ - 36, 0]];
                            break;
                        case 8:
                            face.textureIndex = Constant.CARGO_TEXTURES[GameState.inventory[5 + tileZ - 36, 0]];
                            break;
                        case 9:
                            face.textureIndex = Constant.CARGO_TEXTURES[GameState.inventory[10 + tileZ - 36, 0]];
                            break;
                        case 10:
                        case 11:
                            face.textureIndex = Constant.CARGO_TEXTURES[GameState.inventory[15 + tileZ - 36, 0]];
                            break;
                        case 12:
                            face.textureIndex = Constant.CARGO_TEXTURES[GameState.inventory[20 + tileZ - 36, 0]];
                            break;
                        case 13:
                        case 14:
                            face.textureIndex = Constant.CARGO_TEXTURES[GameState.inventory[25 + tileZ - 36, 0]];
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Redraws the three shelf textures 40 to 42 from a blank copy each call, so items no longer
    /// held disappear. Collectibles 240 to 255 map to shelf slots: i / 3 picks the texture in the
    /// cycle 40, 41, 42, 40, and so on, i % 3 * 11 gives x 0, 11 or 22, and y is 14 for i below 9,
    /// else 0. For example, i = 7 draws on texture 42 at (11, 14).
    /// </summary>
    public static void UpdateInteriorReadyroomShelves()
    {
        Resource.wallTextures[40] = new Texture(Resource.emptyShelves);
        Resource.wallTextures[41] = new Texture(Resource.emptyShelves);
        Resource.wallTextures[42] = new Texture(Resource.emptyShelves);

        bool empty = true;
        // A byte counter is enough because i + 240 peaks at 255 when i is 15.
        for (byte i = 0; i < 16; i++)
        {
            if (AttributeUtil.Contains(GameState.collectibles, (byte)(i + 240)))
            {
                empty = false;
                if (i < 3)
                { // row 0, cells 0-2
                    Resource.wallTextures[40].DrawOn(Resource.items[i + 240], i % 3 * 11, 14);
                }
                else if (i < 6)
                { // row 0, cells 3-5
                    Resource.wallTextures[41].DrawOn(Resource.items[i + 240], i % 3 * 11, 14);
                }
                else if (i < 9)
                { // row 0, cells 6-8
                    Resource.wallTextures[42].DrawOn(Resource.items[i + 240], i % 3 * 11, 14);
                }
                else if (i < 12)
                { // row 1, cells 0-2
                    Resource.wallTextures[40].DrawOn(Resource.items[i + 240], i % 3 * 11, 0);
                }
                else if (i < 15)
                { // row 1, cells 3-5
                    Resource.wallTextures[41].DrawOn(Resource.items[i + 240], i % 3 * 11, 0);
                }
                else
                { // row 1, cells 6-8
                    Resource.wallTextures[42].DrawOn(Resource.items[i + 240], i % 3 * 11, 0);
                }
            }
        }
        // Cobwebs are drawn only when none of the 16 collectibles is held, one per shelf texture
        // at differing positions.
        if (empty)
        {
            Resource.wallTextures[40].DrawOn(Resource.cobweb, 0, 0);
            Resource.wallTextures[41].DrawOn(Resource.cobweb, 11, 14);
            Resource.wallTextures[42].DrawOn(Resource.cobweb, 22, 0);
        }
    }

    /// <summary>
    /// While the destruction system is on and the countdown is positive, wall texture 34 is rebuilt
    /// from a blank wall with the digits drawn on it, and animation on textures 12, 16 and 34 is
    /// toggled. Otherwise the safe versions come back. It rebuilds on each call, so stale digits
    /// never remain.
    /// </summary>
    public static void UpdateInteriorCountdownReadout()
    {
        if (GameState.destructionSystemOn && GameState.destructionCountdown > 0)
        {
            Resource.wallTextures[34] = new Texture(Resource.emptyShipWall2);
            // Two-digit values draw the tens at x 12 and the units at x 16; for example, 37 draws
            // numbers[3] and then numbers[7]. A single digit goes only in the units position.
            if (GameState.destructionCountdown > 9)
            {
                Resource.wallTextures[34].DrawOn(Resource.numbers[GameState.destructionCountdown / 10], 12, 3);
                Resource.wallTextures[34].DrawOn(Resource.numbers[GameState.destructionCountdown % 10], 16, 3);
            }
            else
            {
                Resource.wallTextures[34].DrawOn(Resource.numbers[GameState.destructionCountdown], 16, 3);
            }
            Resource.wallTextures[34].animated = false;
            Resource.wallTextures[12].animated = true;
            Resource.wallTextures[16].animated = true;
            // Slot 31 is given the same object as slot 81 rather than a new copy, and the else
            // branch restores it from safeShipCentreView.
            Resource.wallTextures[31] = Resource.wallTextures[81];
        }
        else
        {
            Resource.wallTextures[34] = new Texture(Resource.safeShipWall2);
            Resource.wallTextures[34].animated = true;
            Resource.wallTextures[12].animated = false;
            Resource.wallTextures[16].animated = false;
            Resource.wallTextures[31] = Resource.safeShipCentreView;
        }
    }

    /// <summary>
    /// Shows each crew member's portrait on single-node faces in the quarters block x 11 to 13, z
    /// 25 to 29. QUARTERS_MAP rows hold tile x, tile z and a crew index; a crew entry whose column
    /// 0 is 0 gets texture 73 instead of a portrait.
    /// </summary>
    public static void UpdateInteriorQuarters()
    {
        foreach (Face3D face in GameState.shipAndStationMap.faces)
        {
            if (face == null)
            {
                break;
            }
            if (face.nodeIndexB == -1)
            {
                int tileX = GameState.shipAndStationMap.nodes[face.nodeIndexA].tileX;
                int tileZ = GameState.shipAndStationMap.nodes[face.nodeIndexA].tileZ;
                if (tileX >= 11 && tileZ >= 25 && tileX <= 13 && tileZ <= 29)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        // The first matching row of the six wins, and the break stops the scan for
                        // this face.
                        if (tileX == ShipMap.QUARTERS_MAP[i, 0] && tileZ == ShipMap.QUARTERS_MAP[i, 1])
                        {
                            if (GameState.crew[ShipMap.QUARTERS_MAP[i, 2], 0] == 0)
                            {
                                face.textureIndex = 73;
                            }
                            else
                            {
                                face.textureIndex = CrewUtil.GetCrewTexture(GameState.crew[ShipMap.QUARTERS_MAP[i, 2], 0]);
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Centres a 120x60 3D viewport on the screen; for example, a 320x200 screen gives an offset of
    /// (100, 70). fovOverlap is fov + 2 and doubleFov is twice fov, so changing one means changing
    /// all three together.
    /// </summary>
    public static void SetUp3dInterior()
    {
        Graphics3D.SetUp(120, 60, (ProgramState.screenWidth - 120) / 2, (ProgramState.screenHeight - 60) / 2);
        GameState.fov = 100.62241826252883;
        GameState.fovOverlap = 102.62241826252883;
        GameState.doubleFov = 201.24483652505765;
    }

    /// <summary>
    /// Wall values 6 to 10 count as diagonal; no bounds check is made, so x and z must lie within 0
    /// to 63.
    /// </summary>
    public static bool TileIsDiagonal(int x, int z)
    {
        short tile = GameState.shipAndStationMap.wallTiles[x, z];
        if (tile == 6 || tile == 7 || tile == 8 || tile == 9 || tile == 10)
        {
            return true;
        }
        return false;
    }

    public static bool TileIsPassable(int x, int z)
    {
        return WallIsPassable(GameState.shipAndStationMap.wallTiles[x, z]);
    }

    /// <summary>
    /// Only wall values 0, 4, 5 and 14 allow movement; InitialiseStation relies on this when it
    /// sets NPC tiles to 0 in pirate ports.
    /// </summary>
    public static bool WallIsPassable(short wall)
    {
        if (wall == 0 || wall == 4 || wall == 5 || wall == 14)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Retextures one tile without touching its wall value. Every face whose node A lies on (x, z)
    /// gets the new texture and copies isTransparent from that wall texture. textureTiles may be
    /// null, and the face array ends at its first null entry.
    /// </summary>
    public static void ChangeTile(Map3D map, int x, int z, byte newTexture)
    {
        if (map.textureTiles != null)
        {
            map.textureTiles[x, z] = newTexture;
        }
        foreach (Face3D face in map.faces)
        {
            if (face == null)
            {
                break;
            }
            if (map.nodes[face.nodeIndexA].tileX == x && map.nodes[face.nodeIndexA].tileZ == z)
            {
                face.textureIndex = newTexture;
                face.isTransparent = Resource.wallTextures[face.textureIndex].isTransparent;
            }
        }
    }

    /// <summary>
    /// Same as the texture-only overload, but also writes wallTiles. Geometry is not recalculated,
    /// so faces keep their shape; the new wall value matters to code that reads wallTiles, such as
    /// TileIsPassable and TileIsDiagonal.
    /// </summary>
    public static void ChangeTile(Map3D map, int x, int z, short newTile, byte newTexture)
    {
        map.wallTiles[x, z] = newTile;
        if (map.textureTiles != null)
        {
            map.textureTiles[x, z] = newTexture;
        }
        foreach (Face3D face in map.faces)
        {
            if (face == null)
            {
                break;
            }
            if (map.nodes[face.nodeIndexA].tileX == x && map.nodes[face.nodeIndexA].tileZ == z)
            {
                face.textureIndex = newTexture;
                face.isTransparent = Resource.wallTextures[face.textureIndex].isTransparent;
            }
        }
    }

    /// <summary>
    /// Direction 8 acts as a marker meaning keep the current heading; any other value replaces it.
    /// The camera is then resynced, so callers need no separate UpdateCamera call.
    /// </summary>
    public static void PutPlayerOnWaypoint(Waypoint waypoint)
    {
        GameState.player3dX = waypoint.x;
        GameState.player3dZ = waypoint.z;
        if (waypoint.direction != 8)
        {
            GameState.player3dDirection = waypoint.direction;
        }

        UpdateCamera();
    }

    /// <summary>
    /// World coordinates are eight times the player's tile coordinates, and each direction step is
    /// 45 degrees; for example, player (3, 5) facing direction 2 gives camera (24, 40) at 90
    /// degrees.
    /// </summary>
    public static void UpdateCamera()
    {
        GameState.camera3dX = 8 * GameState.player3dX;
        GameState.camera3dZ = 8 * GameState.player3dZ;
        GameState.camera3dAngleY = GameState.player3dDirection * 45;
    }
}
