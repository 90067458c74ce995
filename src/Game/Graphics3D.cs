using Math = System.Math;

namespace Game
{
    /// <summary>
    /// The first-person view of a Map3D (the ship and station interiors, the Maze Base game), cast column by
    /// column from GameState's 3D camera into a box of the screen.
    /// Map units: a tile is 2 node units wide with its centre at node (2 * tileX, 2 * tileZ); the camera moves in
    /// camera units, 8 to a tile (4 to a node unit). Walls stand from -1 to +1 node units high, the camera's eye
    /// at camera3dY (0: half way). Angle 0 looks along +z, 90 along +x. Each face a ray meets becomes a
    /// BufferedShard for its column; the shards are drawn far to near so see-through texels (colour 16) show
    /// what is behind them.
    /// </summary>
    internal static class Graphics3D
    {
        // Camera units the fog takes to darken a colour one step (3 tiles)
        private const int FOG_STEP = 24;

        // Nothing nearer than this (node units) is drawn
        private const double NEAR = 0.05;

        private static int viewWidth;
        private static int viewHeight;
        private static int viewOffsetX;
        private static int viewOffsetY;

        private static readonly BufferedShard[] shards = new BufferedShard[Constant3d.VERTICAL_WALL_SHARD_MAX];

        // Nodes in camera space (across to the right, ahead), node units
        private static double[] nodeAcross;
        private static double[] nodeAhead;

        // Faces that can be seen this frame, in camera space
        private static double[] faceAcrossA;
        private static double[] faceAheadA;
        private static double[] faceAcrossB;
        private static double[] faceAheadB;
        private static int[] faceTexture;
        private static bool[] faceTransparent;
        private static int visibleFaces;

        /// <summary>
        /// Places the view: width x height characters with its top-left corner at (offsetX, offsetY).
        /// </summary>
        public static void SetUp(int width, int height, int offsetX, int offsetY)
        {
            viewWidth = width;
            viewHeight = height;
            viewOffsetX = offsetX;
            viewOffsetY = offsetY;
        }

        /// <summary>
        /// Draws the map from the camera. With drawStarField the view is first filled with stars (turning with
        /// the camera) that show wherever no wall, floor or ceiling is; otherwise those cells are left as they
        /// are. The fog ranges (camera units) are added to the distance of walls and of floors and ceilings
        /// before the fog darkens them (when fog is on): negative keeps them clear for longer.
        /// </summary>
        public static void Render3D(Map3D map, bool drawStarField, int wallFogRange, int floorFogRange)
        {
            if (viewWidth <= 0 || viewHeight <= 0)
            {
                return;
            }

            double angle = GameState.camera3dAngleY * Constant.TO_RADIANS;
            double sin = Math.Sin(angle);
            double cos = Math.Cos(angle);
            double cameraX = GameState.camera3dX / 4.0;
            double cameraZ = GameState.camera3dZ / 4.0;
            double cameraY = GameState.camera3dY / 4.0;
            double focal = viewWidth / 2.0 / Math.Tan(GameState.fov / 2.0 * Constant.TO_RADIANS);
            double horizon = viewHeight / 2.0;

            PlaceNodes(map, cameraX, cameraZ, sin, cos, focal);
            FindVisibleFaces(map, Math.Tan(GameState.fovOverlap / 2.0 * Constant.TO_RADIANS));

            int step = ProgramState.renderMode3d == Constant3d.RENDER_MODE_3D_CHUNKY ? 2 : 1;
            bool antiAliased = ProgramState.renderMode3d == Constant3d.RENDER_MODE_3D_ANTI_ALIASED;

            for (int column = 0; column < viewWidth; column += step)
            {
                double slope = (column + step / 2.0 - viewWidth / 2.0) / focal;

                if (drawStarField)
                {
                    DrawStarColumn(column, step);
                }

                DrawFloorAndCeilingColumn(map, column, step, slope, sin, cos, cameraX, cameraY, cameraZ, focal, horizon, floorFogRange);

                int nearestOpaque;
                int count = CastRay(column, slope, focal, out nearestOpaque);
                for (int i = 0; i < count; i++)
                {
                    if (shards[i].Distance <= nearestOpaque)
                    {
                        DrawShard(shards[i], step, antiAliased, cameraY, horizon, wallFogRange);
                    }
                }
            }
        }

        // Every node's place relative to the camera; the nodes keep their distance, angle and scale
        private static void PlaceNodes(Map3D map, double cameraX, double cameraZ, double sin, double cos, double focal)
        {
            if (nodeAcross == null || nodeAcross.Length < map.lastNode)
            {
                nodeAcross = new double[map.maxNodes];
                nodeAhead = new double[map.maxNodes];
            }

            for (int i = 0; i < map.lastNode; i++)
            {
                Node3D node = map.nodes[i];
                if (node == null)
                {
                    continue; // removed, as MazeBaseProcessor.RemoveEntity does with a collected entity
                }
                double dx = node.x - cameraX;
                double dz = node.z - cameraZ;
                nodeAcross[i] = dx * cos - dz * sin;
                nodeAhead[i] = dx * sin + dz * cos;
                node.distance = Math.Sqrt(dx * dx + dz * dz);
                node.angleToNode = Math.Atan2(nodeAcross[i], nodeAhead[i]) / Constant.TO_RADIANS;
                node.horizontalScale = nodeAhead[i] > NEAR ? focal / nodeAhead[i] : 0;
            }
        }

        // The faces turned towards the camera and not wholly outside the widened field of view. A billboard
        // (a face of one node) always turns to the camera and is a tile wide.
        private static void FindVisibleFaces(Map3D map, double edge)
        {
            if (faceTexture == null || faceTexture.Length < map.lastFace)
            {
                faceAcrossA = new double[map.maxFaces];
                faceAheadA = new double[map.maxFaces];
                faceAcrossB = new double[map.maxFaces];
                faceAheadB = new double[map.maxFaces];
                faceTexture = new int[map.maxFaces];
                faceTransparent = new bool[map.maxFaces];
            }

            visibleFaces = 0;
            for (int i = 0; i < map.lastFace; i++)
            {
                Face3D face = map.faces[i];
                if (face == null)
                {
                    continue;
                }
                double acrossA;
                double aheadA;
                double acrossB;
                double aheadB;
                if (face.nodeIndexB == -1)
                {
                    acrossA = nodeAcross[face.nodeIndexA] - 1;
                    acrossB = nodeAcross[face.nodeIndexA] + 1;
                    aheadA = aheadB = nodeAhead[face.nodeIndexA];
                }
                else
                {
                    acrossA = nodeAcross[face.nodeIndexA];
                    aheadA = nodeAhead[face.nodeIndexA];
                    acrossB = nodeAcross[face.nodeIndexB];
                    aheadB = nodeAhead[face.nodeIndexB];
                    if (aheadB * acrossA - acrossB * aheadA >= 0)
                    {
                        continue; // its back is to the camera
                    }
                }

                if ((aheadA < NEAR && aheadB < NEAR)
                    || (acrossA < -aheadA * edge && acrossB < -aheadB * edge)
                    || (acrossA > aheadA * edge && acrossB > aheadB * edge))
                {
                    continue;
                }

                faceAcrossA[visibleFaces] = acrossA;
                faceAheadA[visibleFaces] = aheadA;
                faceAcrossB[visibleFaces] = acrossB;
                faceAheadB[visibleFaces] = aheadB;
                faceTexture[visibleFaces] = face.textureIndex;
                faceTransparent[visibleFaces] = face.isTransparent;
                visibleFaces++;
            }
        }

        // Buffers a shard for every visible face the column's ray meets, sorted far to near; nearestOpaque is
        // the distance of the nearest face that cannot be seen through.
        private static int CastRay(int column, double slope, double focal, out int nearestOpaque)
        {
            int count = 0;
            nearestOpaque = int.MaxValue;
            for (int i = 0; i < visibleFaces && count < shards.Length; i++)
            {
                double alongAcross = faceAcrossB[i] - faceAcrossA[i];
                double alongAhead = faceAheadB[i] - faceAheadA[i];
                double denominator = alongAcross - slope * alongAhead;
                if (Math.Abs(denominator) < 1e-9)
                {
                    continue;
                }
                double along = (slope * faceAheadA[i] - faceAcrossA[i]) / denominator;
                if (along < 0 || along > 1)
                {
                    continue;
                }
                double depth = faceAheadA[i] + along * alongAhead;
                if (depth < NEAR)
                {
                    continue;
                }

                BufferedShard shard = new BufferedShard(
                    (int)Math.Round(depth * 4),
                    Math.Min(Constant3d.TEXTURE_WIDTH - 1, (int)(along * Constant3d.TEXTURE_WIDTH)),
                    faceTexture[i],
                    (int)Math.Ceiling(focal / depth),
                    column
                );
                if (!faceTransparent[i] && shard.Distance < nearestOpaque)
                {
                    nearestOpaque = shard.Distance;
                }

                int place = count;
                while (place > 0 && shards[place - 1].Distance < shard.Distance)
                {
                    shards[place] = shards[place - 1];
                    place--;
                }
                shards[place] = shard;
                count++;
            }
            return count;
        }

        private static void DrawShard(BufferedShard shard, int step, bool antiAliased, double cameraY, double horizon, int wallFogRange)
        {
            Texture texture = Resource.wallTextures[shard.TextureId];
            double height = Math.Max(1, shard.Height);
            double top = horizon - height * (1 - cameraY) / 2;
            int fromRow = Math.Max(0, (int)Math.Floor(top));
            int toRow = Math.Min(viewHeight, (int)Math.Ceiling(top + height));
            for (int row = fromRow; row < toRow; row += step)
            {
                if (antiAliased)
                {
                    short upper = SampleWall(texture, shard, (row + 0.25 - top) / height);
                    short lower = SampleWall(texture, shard, (row + 0.75 - top) / height);
                    if (upper != Colour.TRANSPARENT && lower != Colour.TRANSPARENT && upper != lower)
                    {
                        Graphics2D.DrawCharacter(
                            Fog(upper, shard.Distance, wallFogRange),
                            Fog(lower, shard.Distance, wallFogRange),
                            '▒',
                            viewOffsetX + shard.DrawX,
                            viewOffsetY + row
                        );
                        continue;
                    }
                }
                short colour = SampleWall(texture, shard, (row + step / 2.0 - top) / height);
                if (colour != Colour.TRANSPARENT)
                {
                    Plot(shard.DrawX, row, step, Fog(colour, shard.Distance, wallFogRange));
                }
            }
        }

        // Colour of a wall texture at the shard's column, down (0..1) from its top. A texture without a bitmap
        // is drawn in its Constant3d colours: panels of its back colour edged in its front colour.
        private static short SampleWall(Texture texture, BufferedShard shard, double down)
        {
            if (down < 0 || down >= 1)
            {
                return Colour.TRANSPARENT;
            }
            if (texture == null || texture.bitmap == null)
            {
                int texelY = (int)(down * Constant3d.TEXTURE_HEIGHT);
                bool edge = shard.TextureX == 0 || shard.TextureX == Constant3d.TEXTURE_WIDTH - 1 || texelY == 0 || texelY == Constant3d.TEXTURE_HEIGHT_MINUS_ONE;
                return edge ? Constant3d.TEXTURE_3D_FRONT_COLOURS[shard.TextureId] : Constant3d.TEXTURE_3D_BACK_COLOURS[shard.TextureId];
            }
            return Sample(texture, shard.TextureX / (double)Constant3d.TEXTURE_WIDTH, down);
        }

        // Colour of a texture at (across, down), each 0..1; animated textures show their second frame on the flash
        private static short Sample(Texture texture, double across, double down)
        {
            short[,] bitmap = texture.animated && texture.secondFrame != null && ProgramState.flash ? texture.secondFrame : texture.bitmap;
            int x = Math.Min(texture.width - 1, Math.Max(0, (int)(across * texture.width)));
            int y = Math.Min(texture.height - 1, Math.Max(0, (int)(down * texture.height)));
            return bitmap[x, y];
        }

        // The floor below the horizon and the ceiling above it, where the map has tiles for them
        private static void DrawFloorAndCeilingColumn(Map3D map, int column, int step, double slope, double sin, double cos, double cameraX, double cameraY, double cameraZ, double focal, double horizon, int floorFogRange)
        {
            for (int row = 0; row < viewHeight; row += step)
            {
                double middle = row + step / 2.0;
                bool isFloor = middle > horizon;
                double rise = isFloor ? middle - horizon : horizon - middle;
                if ((isFloor ? !map.drawFloor : !map.drawCeiling) || rise <= 0)
                {
                    continue;
                }

                double depth = focal / 2 * (isFloor ? 1 + cameraY : 1 - cameraY) / rise;
                double x = cameraX + depth * (sin + slope * cos);
                double z = cameraZ + depth * (cos - slope * sin);
                int tileX = (int)Math.Floor((x + 1) / 2);
                int tileZ = (int)Math.Floor((z + 1) / 2);
                byte[,] tiles = isFloor ? map.floorTiles : map.ceilingTiles;
                if (tileX < 0 || tileZ < 0 || tileX >= tiles.GetLength(0) || tileZ >= tiles.GetLength(1) || tiles[tileX, tileZ] == 0)
                {
                    continue;
                }

                Texture texture = (isFloor ? Resource.floorTextures : Resource.ceilingTextures)[tiles[tileX, tileZ]];
                if (texture == null || texture.bitmap == null)
                {
                    continue;
                }
                short colour = Sample(texture, (x + 1 - 2 * tileX) / 2, 1 - (z + 1 - 2 * tileZ) / 2);
                if (colour != Colour.TRANSPARENT)
                {
                    Plot(column, row, step, Fog(colour, depth * 4, floorFogRange));
                }
            }
        }

        // Black space with the stars of GameState.stars, turning with the camera
        private static void DrawStarColumn(int column, int step)
        {
            int starsWidth = GameState.stars.GetLength(0);
            int starsHeight = GameState.stars.GetLength(1);
            int turn = (int)GameState.camera3dAngleY * 3;
            for (int row = 0; row < viewHeight; row++)
            {
                for (int i = 0; i < step && column + i < viewWidth; i++)
                {
                    int starX = ((column + i + turn) % starsWidth + starsWidth) % starsWidth;
                    byte star = GameState.stars[starX, row % starsHeight];
                    Graphics2D.DrawCharacter(
                        star == 1 ? Colour.WHITE : star == 2 ? Colour.LIGHT_GREY : Colour.DARK_GREY,
                        Colour.BLACK,
                        star > 0 ? '·' : ' ',
                        viewOffsetX + column + i,
                        viewOffsetY + row
                    );
                }
            }
        }

        // A solid block of colour, step x step cells, kept inside the view
        private static void Plot(int column, int row, int step, short colour)
        {
            for (int i = 0; i < step && column + i < viewWidth; i++)
            {
                for (int j = 0; j < step && row + j < viewHeight; j++)
                {
                    Graphics2D.DrawCharacter(colour, colour, '█', viewOffsetX + column + i, viewOffsetY + row + j);
                }
            }
        }

        // The colour darkened a step for every FOG_STEP of distance (plus the range), when fog is on
        private static short Fog(short colour, double distance, int range)
        {
            if (!ProgramState.fogOn3d)
            {
                return colour;
            }
            int level = (int)((distance + range) / FOG_STEP);
            for (int i = 0; i < level && colour != Colour.BLACK; i++)
            {
                colour = Colour.Darken(colour);
            }
            return colour;
        }
    }
}
