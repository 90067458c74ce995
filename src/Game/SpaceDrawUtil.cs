using Math = System.Math;

namespace Game
{
    /// <summary>
    /// Draws the things of space in character cells: stars, the galaxy, system centres, orbits, spheres, planets,
    /// moons, comets, gas giants, creatures and the scaled surfaces of entities; and gives the colours of soils
    /// and gases by sub-type. Circles are round on screen: a row is twice as tall as a column is wide, so the
    /// vertical radius is half the horizontal one (as the entity maps are made).
    /// </summary>
    internal static class SpaceDrawUtil
    {
        // Space colour of a system (System.spaceColour 0..3) as a palette colour
        private static readonly short[] SPACE_COLOURS = { Colour.BLACK, Colour.BLUE, Colour.DARK_GREY, Colour.PURPLE };

        // Soil colours by sub-type % 5: planets, then everything else (the terraformer's soil swatches)
        private static readonly short[] PLANET_SOIL_COLOURS = { Colour.RED, Colour.GOLD, Colour.PURPLE, Colour.DARK_GREY, Colour.BEIGE };
        private static readonly short[] GENERAL_SOIL_COLOURS = { Colour.DARK_GREY, Colour.GOLD, Colour.PURPLE, Colour.RED, Colour.DARK_GREY };

        private static readonly short[] GAS_GIANT_COLOURS = { Colour.GOLD, Colour.RED, Colour.TURQUOISE, Colour.PURPLE, Colour.GREEN };

        // The kinds of star that make up binary systems (centre types 17..52 pair them in this order)
        private static readonly byte[] BINARY_KINDS = { 1, 8, 9, 10, 11, 12, 13, 14 };

        // Spore cluster, relative to its centre
        private static readonly int[,] SPORE_OFFSETS = { { 0, 1 }, { -15, 3 }, { 25, -5 }, { 20, -6 }, { 20, 3 }, { -9, -5 }, { 45, -10 } };

        // Star field of the system being looked at (the detail behind the system and body views)
        private static byte[,] detailBuffer;
        private static System detailSystem;

        public static void ClearDetailBuffer()
        {
            // Clearing the buffer makes the next DrawStars regenerate the field.
            detailBuffer = null;
            detailSystem = null;
        }

        /// <summary>
        /// Sets the wipe colour to the system's space colour: the renderer clears the screen with it.
        /// </summary>
        public static void SetSystemSpaceColour(byte spaceColour)
        {
            // A space colour outside 0..3 falls back to black.
            ProgramState.wipeColour = spaceColour < SPACE_COLOURS.Length ? SPACE_COLOURS[spaceColour] : Colour.BLACK;
        }

        public static short GetGasGiantColour(byte subType)
        {
            return GAS_GIANT_COLOURS[subType % GAS_GIANT_COLOURS.Length];
        }

        public static short GetGeneralSoilColour(byte subType)
        {
            // The literal 5 must match the length of both soil arrays.
            return GENERAL_SOIL_COLOURS[subType % 5];
        }

        public static short GetPlanetSoilColour(byte subType)
        {
            return PLANET_SOIL_COLOURS[subType % 5];
        }

        /// <summary>
        /// Space behind the body the player is on: the system's stars, its centre and, if wanted, the other
        /// entities of the system where they are relative to this one.
        /// </summary>
        public static void DrawBackground(System system, Entity entity, bool systemLit)
        {
            // Background stars scroll at an eighth of the camera movement (the system view uses a
            // quarter), so they move slower than the bodies.
            DrawStars(system, GameState.bodyCamPosX / 8, GameState.bodyCamPosZ / 8);

            if (!ProgramState.drawBackgroundEntities)
            {
                return;
            }

            // With this origin, every entity is drawn at its own position relative to this one,
            // and this one is centred on the screen less the scaled camera shift.
            int originX = ProgramState.midScreenX - entity.x - GameState.bodyCamPosX / 8;
            int originY = ProgramState.midScreenY - entity.z - GameState.bodyCamPosZ / 8;

            DrawCentre(system.type, originX, originY, systemLit, 1f);

            for (int i = 0; i < system.entities.Length; i++)
            {
                Entity other = system.entities[i];
                // Empty slots and the entity being stood on are skipped.
                if (other == null || other == entity)
                {
                    continue;
                }

                int x = originX + other.x;
                int y = originY + other.z;
                // The simple option draws every other entity as a shape, never as its surface.
                if (ProgramState.simple3dEntities)
                {
                    DrawSimpleEntity(other, i, x, y, systemLit, 1f);
                    continue;
                }

                switch (other.type)
                {
                    case 2:
                    case 3:
                    case 12:
                        // The scaled surface drawers take a top-left corner, so the centre is
                        // moved back by half the scaled size.
                        DrawScaledRoundEntity(
                            other,
                            x - (int)(other.GetEditableWidth() * Constant3d.ROUNDED_ENTITY_MAP_SCALE / 2),
                            y - (int)(other.GetEditableDepth() * Constant3d.ROUNDED_ENTITY_MAP_SCALE / 2),
                            systemLit,
                            Constant3d.ROUNDED_ENTITY_MAP_SCALE
                        );
                        break;

                    case 1:
                    case 7:
                        DrawScaledFlatEntity(
                            other,
                            x - (int)(other.GetEditableWidth() * Constant3d.FLAT_ENTITY_MAP_SCALE / 2),
                            y - (int)(other.GetEditableDepth() * Constant3d.FLAT_ENTITY_MAP_SCALE / 2),
                            systemLit,
                            Constant3d.FLAT_ENTITY_MAP_SCALE
                        );
                        break;

                    default:
                        DrawSimpleEntity(other, i, x, y, systemLit, 1f);
                        break;
                }
            }
        }

        public static void DrawSystemStars(System system)
        {
            DrawStars(system, GameState.systemCamPosX / 4, GameState.systemCamPosZ / 4);
        }

        /// <summary>
        /// The spiral galaxy of the cosmos view, turned by angle (degrees).
        /// </summary>
        public static void DrawGalaxy(int x, int y, int radius, float angle)
        {
            DrawSpiral(x, y, radius, angle, Colour.MAGENTA, Colour.PURPLE, Colour.BLUE);

            int coreRadius = radius / 8;
            ForEachCell(x, y, coreRadius, (cellX, cellY, distance) =>
            {
                // The inner half of the core is the brighter part.
                Graphics2D.DrawCharacter(distance < 0.5 ? Colour.WHITE : Colour.BEIGE, distance < 0.5 ? '▓' : '▒', cellX, cellY);
            });
        }

        /// <summary>
        /// The centre of a system (centre types: see Language's centre names): a star, a pair of them, a hole,
        /// a pulsar or a nebula.
        /// </summary>
        public static void DrawCentre(byte systemType, int x, int y, bool lit, float scale)
        {
            if (systemType >= 17 && systemType <= 52)
            {
                // Types 17..52 are the 36 pairs (first, second) with first <= second over the 8
                // kinds, a star paired with itself included. For example, 17 gives kinds 1 and 1,
                // 25 gives 8 and 8, 26 gives 8 and 9, and 52 gives 14 and 14.
                int pair = systemType - 17;
                int first = 0;
                while (pair >= BINARY_KINDS.Length - first)
                {
                    pair -= BINARY_KINDS.Length - first;
                    first++;
                }
                // second is always below BINARY_KINDS.Length, because the loop leaves pair <
                // Length - first.
                int second = first + pair;

                // The +1 keeps the two stars apart even when 6 * scale truncates to 0.
                int separation = (int)(6 * scale) + 1;
                double orbit = GameState.wormholeAngle * Constant.TO_RADIANS;
                int offsetX = (int)(Math.Sin(orbit) * separation);
                // The vertical offset is halved because a row is twice as tall as a column is
                // wide.
                int offsetY = (int)(-Math.Cos(orbit) * separation * 0.5);
                DrawCentre(BINARY_KINDS[first], x - offsetX, y - offsetY, lit, scale * 0.6f);
                DrawCentre(BINARY_KINDS[second], x + offsetX, y + offsetY, lit, scale * 0.6f);
                return;
            }

            switch (systemType)
            {
                case 1: // black hole
                    DrawRing(Colour.PURPLE, Colour.BLACK, x, y, Scale(2, scale), Scale(4, scale), '░');
                    DrawFilledCircle(Colour.BLACK, x, y, Scale(2, scale));
                    break;
                case 2: // white hole
                    DrawRing(Colour.WHITE, Colour.BLACK, x, y, Scale(2, scale), Scale(4, scale), '░');
                    DrawStar(Colour.WHITE, Colour.LIGHT_GREY, x, y, Scale(2, scale), lit);
                    break;
                case 3: // worm hole
                    DrawSpiral(x, y, Scale(6, scale), GameState.wormholeAngle, Colour.TEAL, Colour.CYAN, Colour.BLUE);
                    DrawFilledCircle(Colour.BLACK, x, y, Scale(1, scale));
                    break;
                case 4: // neutron star
                    DrawStar(Colour.WHITE, Colour.CYAN, x, y, Scale(1, scale), lit);
                    break;
                case 5: // pulsar
                case 6: // magnetar
                    short beamColour = systemType == 5 ? Colour.TEAL : Colour.MAGENTA;
                    int beam = Scale(10, scale);
                    double beamAngle = GameState.pulsarAngle * Constant.TO_RADIANS;
                    int beamX = (int)(Math.Sin(beamAngle) * beam);
                    int beamY = (int)(-Math.Cos(beamAngle) * beam * 0.5);
                    // The beam runs through the centre out to both sides and turns with
                    // pulsarAngle.
                    Graphics2D.DrawLine(beamColour, x - beamX, y - beamY, x + beamX, y + beamY);
                    DrawStar(beamColour, systemType == 5 ? Colour.TURQUOISE : Colour.PURPLE, x, y, Scale(1, scale), lit);
                    break;
                case 7: // nebula
                    DrawCloud(Colour.PURPLE, x - Scale(6, scale), y, Scale(8, scale));
                    DrawCloud(Colour.MAGENTA, x + Scale(5, scale), y - Scale(2, scale), Scale(7, scale));
                    DrawCloud(Colour.BLUE, x + Scale(2, scale), y + Scale(3, scale), Scale(6, scale));
                    break;
                case 8: // black dwarf
                    DrawStar(Colour.DARK_GREY, Colour.BLACK, x, y, Scale(2, scale), lit);
                    break;
                case 9: // brown dwarf
                    DrawStar(Colour.GOLD, Colour.DARK_GREY, x, y, Scale(2, scale), lit);
                    break;
                case 10: // red dwarf
                    DrawStar(Colour.PINK, Colour.RED, x, y, Scale(2, scale), lit);
                    break;
                case 11: // white dwarf
                    DrawStar(Colour.WHITE, Colour.LIGHT_GREY, x, y, Scale(1, scale), lit);
                    break;
                case 12: // yellow main sequence
                    DrawStar(Colour.BEIGE, Colour.GOLD, x, y, Scale(4, scale), lit);
                    break;
                case 13: // red main sequence
                    DrawStar(Colour.PINK, Colour.RED, x, y, Scale(4, scale), lit);
                    break;
                case 14: // blue main sequence
                    DrawStar(Colour.CYAN, Colour.BLUE, x, y, Scale(4, scale), lit);
                    break;
                case 15: // red giant
                    DrawStar(Colour.PINK, Colour.RED, x, y, Scale(7, scale), lit);
                    break;
                case 16: // blue giant
                    DrawStar(Colour.CYAN, Colour.BLUE, x, y, Scale(7, scale), lit);
                    break;
                default:
                    // For a type with no entry, TryGetValue leaves centre as the default char, and
                    // that is what gets drawn.
                    Constant.CENTRE_CHARACTERS.TryGetValue(systemType, out char centre);
                    Graphics2D.DrawCharacter(Colour.WHITE, centre, x, y);
                    break;
            }
        }

        /// <summary>
        /// A dotted orbit around (centreX, centreY): radiusX across, radiusZ down (already halved by the caller).
        /// </summary>
        public static void DrawOrbit(short colour, int centreX, int centreY, int radiusX, float radiusZ)
        {
            // The dot count is about half the circumference in cells, plus 8 so tiny orbits still
            // show a ring. For example, radiusX 10 gives 31 + 8 = 39 dots.
            int dots = (int)(Math.PI * Math.Max(radiusX, radiusZ * 2f)) + 8;
            for (int i = 0; i < dots; i++)
            {
                double angle = 2 * Math.PI * i / dots;
                Graphics2D.DrawCharacter(
                    colour,
                    '·',
                    centreX + (int)Math.Round(Math.Sin(angle) * radiusX),
                    centreY + (int)Math.Round(-Math.Cos(angle) * radiusZ)
                );
            }
        }

        /// <summary>
        /// The glow of an atmosphere: a ring from innerRadius (just inside the body's edge) out to outerRadius,
        /// thinning outwards. The body is drawn over it.
        /// </summary>
        public static void DrawAtmosphere(short colour, int x, int y, int innerRadius, int outerRadius)
        {
            // Max(1, ...) avoids dividing by zero when both radii are equal.
            double thickness = Math.Max(1, outerRadius - innerRadius);
            ForEachCell(x, y, outerRadius, (cellX, cellY, distance) =>
            {
                // ring is 0 at innerRadius and about 1 at the outer rim. Cells inside innerRadius
                // come out negative and are not drawn.
                double ring = (distance * (outerRadius + 0.5) - innerRadius) / thickness;
                if (ring >= 0)
                {
                    Graphics2D.DrawCharacter(colour, ring < 0.34 ? '▓' : ring < 0.67 ? '▒' : '░', cellX, cellY);
                }
            });
        }

        /// <summary>
        /// The vast banded sphere behind a gas giant's surface; bandOffset shifts the bands, angle (degrees) swirls them.
        /// </summary>
        public static void DrawGasGiantBackground(short frontColour, short backColour, int x, int y, int radius, float bandOffset, int angle)
        {
            double phase = angle * Constant.TO_RADIANS;
            ForEachCell(x, y, radius, (cellX, cellY, distance) =>
            {
                // down runs from -1 to 1 from top to bottom; the factor 2 undoes the halved rows.
                double down = 2.0 * (cellY - y) / (radius + 0.5);
                double band = Math.Sin((down * 6 + bandOffset) * Math.PI + 0.4 * Math.Sin((cellX - x) * 0.1 + phase));
                char character = distance > 0.95 ? '░' : band > 0.5 ? '█' : band > 0 ? '▓' : band > -0.5 ? '▒' : '░';
                Graphics2D.DrawCharacter(frontColour, backColour, character, cellX, cellY);
            });
        }

        /// <summary>
        /// The outline of a circle in full blocks.
        /// </summary>
        public static void DrawCircle(short colour, int x, int y, int radius)
        {
            DrawCircle(colour, x, y, radius, '█');
        }

        public static void DrawCircle(short colour, int x, int y, int radius, char character)
        {
            ForEachCell(x, y, radius, (cellX, cellY, distance) =>
            {
                if (IsOnOutline(cellX - x, cellY - y, radius))
                {
                    Graphics2D.DrawCharacter(colour, character, cellX, cellY);
                }
            });
        }

        public static void DrawCircle(short frontColour, short backColour, int x, int y, int radius, char character)
        {
            ForEachCell(x, y, radius, (cellX, cellY, distance) =>
            {
                if (IsOnOutline(cellX - x, cellY - y, radius))
                {
                    Graphics2D.DrawCharacter(frontColour, backColour, character, cellX, cellY);
                }
            });
        }

        public static void DrawFilledCircle(short colour, int x, int y, int radius)
        {
            ForEachCell(x, y, radius, (cellX, cellY, distance) =>
            {
                Graphics2D.DrawCharacter(colour, '█', cellX, cellY);
            });
        }

        /// <summary>
        /// The part of a filled circle from fromAngle to toAngle, degrees clockwise from the top (a progress pie).
        /// </summary>
        public static void DrawPieSlice(short colour, int x, int y, int radius, int fromAngle, int toAngle)
        {
            ForEachCell(x, y, radius, (cellX, cellY, distance) =>
            {
                int dx = cellX - x;
                int dy = cellY - y;
                // The dy is doubled for the row aspect, and Atan2(dx, -dy) measures clockwise from
                // the top. The centre cell takes fromAngle. If fromAngle >= toAngle, nothing is
                // drawn.
                double angle = dx == 0 && dy == 0 ? fromAngle : MathsUtil.WrapValue(Math.Atan2(dx, -2.0 * dy) / Constant.TO_RADIANS);
                if (angle >= fromAngle && angle < toAngle)
                {
                    Graphics2D.DrawCharacter(colour, '█', cellX, cellY);
                }
            });
        }

        /// <summary>
        /// A sphere lit from its sun: angle (degrees) is where the body sits around the sun, so the lit side
        /// (frontColour) faces back along it and the dark side is backColour; shadow (0..50) moves the edge of
        /// the shadow across, 25 halving the sphere.
        /// </summary>
        public static void DrawSphere(short frontColour, short backColour, int x, int y, int radius, int angle, int shadow)
        {
            // (lightX, lightY) is the direction whose side is lit. Angle 0 lights the lower half
            // of the sphere.
            double lightX = -Math.Sin(angle * Constant.TO_RADIANS);
            double lightY = Math.Cos(angle * Constant.TO_RADIANS);
            // The terminator maps shadow 0, 25 and 50 to -1, 0 and 1, clamped at both ends. shadow
            // 10 gives -0.6, a mostly lit sphere.
            double terminator = Math.Max(-1.0, Math.Min(1.0, shadow / 25.0 - 1.0));
            ForEachCell(x, y, radius, (cellX, cellY, distance) =>
            {
                double across = (cellX - x) / (radius + 0.5);
                double down = 2.0 * (cellY - y) / (radius + 0.5);
                DrawShade(frontColour, backColour, across * lightX + down * lightY - terminator, cellX, cellY);
            });
        }

        /// <summary>
        /// An egg standing up, narrower at the top, lit like a sphere.
        /// </summary>
        public static void DrawEgg(short frontColour, short backColour, int x, int y, int radius, int angle)
        {
            double lightX = -Math.Sin(angle * Constant.TO_RADIANS);
            double lightY = Math.Cos(angle * Constant.TO_RADIANS);
            // A height of 0.65 of the radius in rows makes the egg taller than a sphere, whose
            // height would be 0.5.
            double height = (radius + 0.5) * 0.65;
            int top = (int)Math.Ceiling(height);
            for (int dy = -top; dy <= top; dy++)
            {
                double down = dy / height;
                if (down < -1 || down > 1)
                {
                    continue;
                }
                // The upper half is narrowed, down to 0.7 of the width at the very top.
                double halfWidth = (radius + 0.5) * Math.Sqrt(1 - down * down) * (down < 0 ? 1 + 0.3 * down : 1);
                for (int dx = -radius; dx <= radius; dx++)
                {
                    if (Math.Abs(dx) <= halfWidth && IsOnScreen(x + dx, y + dy))
                    {
                        double across = dx / (radius + 0.5);
                        // The +0.2 shifts the shadow edge so more of the egg is lit.
                        DrawShade(frontColour, backColour, across * lightX + down * lightY + 0.2, x + dx, y + dy);
                    }
                }
            }
        }

        public static void DrawPlanet(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool drawHalo, float scale)
        {
            DrawRoundBody(entity, GetPlanetSoilColour(entity.subType), x, y, Scale(4, scale), hasLightSource, drawHalo);
            DrawMarkers(x, y, Scale(4, scale), isWaving, isTargeted);
        }

        public static void DrawMoon(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool drawHalo, float scale)
        {
            DrawRoundBody(entity, GetGeneralSoilColour(entity.subType), x, y, Scale(3, scale), hasLightSource, drawHalo);
            DrawMarkers(x, y, Scale(3, scale), isWaving, isTargeted);
        }

        /// <summary>
        /// A comet: its nucleus and a tail streaming away from the sun.
        /// </summary>
        public static void DrawComet(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool drawHalo, float scale)
        {
            // The tail points along the body's scaled angle around the sun.
            double away = entity.GetScaledAngle() * Constant.TO_RADIANS;
            int tail = Scale(6, scale);
            // The tail is drawn from the tip inwards, and the body is drawn last, over it.
            for (int i = tail; i > 0; i--)
            {
                Graphics2D.DrawCharacter(
                    i > tail / 2 ? Colour.BLUE : Colour.CYAN,
                    i > tail / 2 ? '░' : '▒',
                    x + (int)Math.Round(Math.Sin(away) * i),
                    y + (int)Math.Round(-Math.Cos(away) * i * 0.5)
                );
            }
            DrawRoundBody(entity, GetGeneralSoilColour(entity.subType), x, y, Scale(1, scale), hasLightSource, drawHalo);
            DrawMarkers(x, y, Scale(1, scale), isWaving, isTargeted);
        }

        /// <summary>
        /// A gas giant; index is its place in the system, which (with the system) decides whether it has a ring,
        /// as on the bridge.
        /// </summary>
        public static void DrawGasGiant(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource, bool drawHalo, int index, float scale)
        {
            short colour = GetGasGiantColour(entity.subType);
            int radius = Scale(5, scale);
            if (hasLightSource)
            {
                DrawSphere(Colour.Brighten(colour), colour, x, y, radius, entity.GetScaledAngle(), entity.distance / 10);
            }
            else
            {
                DrawFilledCircle(colour, x, y, radius);
            }
            // Whether a ring shows depends only on (inSystem + index) % 10, so a given giant keeps
            // or lacks its ring for as long as the player stays in that system.
            if (drawHalo && (GameState.inSystem + index) % 10 == 0)
            {
                // The ring sits at 9/5 of the radius, e.g. 9 cells out for radius 5.
                DrawCircle(Colour.WHITE, x, y, radius * 9 / 5, '≡');
            }
            DrawMarkers(x, y, radius, isWaving, isTargeted);
        }

        /// <summary>
        /// The guttelus: a worm of spheres wriggling behind its head, longer when it still has its tail (varA),
        /// showing its teeth (varC).
        /// </summary>
        public static void DrawGuttelus(Entity entity, int x, int y, bool isWaving, bool isTargeted, bool hasLightSource)
        {
            int segments = entity.varA ? 4 : 2;
            // Segments are drawn tail first, so the head (i == 0) ends up on top.
            for (int i = segments; i >= 0; i--)
            {
                // The head does not bob. Each following segment is 30° further along the wave, and
                // the +0.5 rounds the result for positive rows.
                int segmentY = i == 0 ? y : (int)(y + Math.Sin((GameState.wormAngle + 30f * i) * Constant.TO_RADIANS) + 0.5);
                if (hasLightSource)
                {
                    DrawSphere(Colour.PINK, Colour.RED, x + 3 * i, segmentY, i == 0 ? 3 : 2, entity.GetScaledAngle(), entity.distance / 10);
                }
                else
                {
                    DrawFilledCircle(Colour.RED, x + 3 * i, segmentY, i == 0 ? 3 : 2);
                }
            }
            // One tooth shows when varC is above 0, and a second when it is above 2.
            if (entity.varC > 0)
            {
                Graphics2D.DrawCharacter(Colour.LIGHT_GREY, '◄', x - 3, y - 1);
            }
            if (entity.varC > 2)
            {
                Graphics2D.DrawCharacter(Colour.LIGHT_GREY, '◄', x - 3, y);
            }
            DrawMarkers(x, y, 3, isWaving, isTargeted);
        }

        /// <summary>
        /// The drengelus: a whale of spheres around its flashing heart.
        /// </summary>
        public static void DrawDrengelus(Entity entity, int x, int y, bool isWaving, bool isTargeted)
        {
            for (int i = 0; i < 5; i++)
            {
                // All five segments bob 10° apart, and segments 1 and 2 are the big ones.
                int segmentY = (int)(y + Math.Sin((GameState.wormholeAngle + 10f * i) * Constant.TO_RADIANS) + 0.5);
                DrawSphere(Colour.DARK_GREY, i % 2 == 0 ? Colour.PURPLE : Colour.CYAN, x + 3 * i, segmentY, i == 1 || i == 2 ? 3 : 2, entity.GetScaledAngle(), entity.distance / 10);
            }
            Graphics2D.DrawCharacter(
                ProgramState.flash ? Colour.TURQUOISE : Colour.CYAN,
                '☼',
                x + 3,
                (int)(y + Math.Sin((GameState.wormholeAngle + 10f) * Constant.TO_RADIANS) + 0.5)
            );
            DrawMarkers(x, y, 3, isWaving, isTargeted);
        }

        public static void DrawEntityAsCharacter(Entity entity, int x, int y, bool isWaving, bool isTargeted)
        {
            Constant.ENTITY_CHARACTERS.TryGetValue(entity.type, out char character);
            Graphics2D.DrawCharacter(Colour.WHITE, character, x, y);
            DrawMarkers(x, y, 0, isWaving, isTargeted);
        }

        /// <summary>
        /// A cloud of tytopop spores; index (the entity's place in the system) mirrors some clouds.
        /// </summary>
        public static void DrawSpores(int x, int y, bool isWaving, bool isTargeted, int index, float scale)
        {
            // Odd places flip the cloud left to right.
            int mirror = index % 2 == 0 ? 1 : -1;
            for (int i = 0; i < SPORE_OFFSETS.GetLength(0); i++)
            {
                DrawSphere(
                    Colour.MAGENTA,
                    Colour.PURPLE,
                    x + (int)(SPORE_OFFSETS[i, 0] * mirror * 0.2f * scale),
                    y + (int)(SPORE_OFFSETS[i, 1] * 0.2f * scale),
                    Scale(i % 3 == 0 ? 1 : 0.5f, scale),
                    135,
                    10
                );
            }
            DrawMarkers(x, y, Scale(5, scale), isWaving, isTargeted);
        }

        /// <summary>
        /// The surface of a flat entity (rocks, station, gas giant) scaled down, its top-left at (x, y).
        /// </summary>
        public static void DrawScaledFlatEntity(Entity entity, int x, int y, bool hasLightSource, float scale)
        {
            DrawScaledSurface(entity, 0, x, y, hasLightSource, scale);
        }

        /// <summary>
        /// The side of a round entity (planet, minor planet, comet) that faces out, scaled down, its top-left at (x, y).
        /// </summary>
        public static void DrawScaledRoundEntity(Entity entity, int x, int y, bool hasLightSource, float scale)
        {
            // With flipSide, tiles are read starting one editable width in, rather than from tile
            // 0.
            DrawScaledSurface(entity, entity.flipSide ? entity.GetEditableWidth() : 0, x, y, hasLightSource, scale);
        }

        private static void DrawScaledSurface(Entity entity, int fromTileX, int x, int y, bool hasLightSource, float scale)
        {
            // Planets take the planet soil swatches; all other entities take the general ones.
            short soilColour = entity.type == 3 ? GetPlanetSoilColour(entity.subType) : GetGeneralSoilColour(entity.subType);
            // Below scale 1, tiles are skipped rather than shrunk. For example, scale 0.25 reads
            // every 4th tile; at scale 1 or more every tile is read.
            float step = scale >= 1f ? 1f : 1f / scale;
            for (float z = 0; z < entity.GetEditableDepth(); z += step)
            {
                for (float tileX = 0; tileX < entity.GetEditableWidth(); tileX += step)
                {
                    int actualTileX = fromTileX + (int)tileX;
                    TileDrawUtil.DrawScaledAirOnGround(
                        entity,
                        entity.GetAirRaw(actualTileX, (int)z),
                        entity.GetGroundRaw(actualTileX, (int)z),
                        x,
                        y,
                        tileX,
                        z,
                        actualTileX,
                        hasLightSource,
                        soilColour,
                        scale
                    );
                }
            }
        }

        // An entity as a plain shape in its colours (the simple 3D entities option, and the ones without a surface);
        // index is its place in the system
        private static void DrawSimpleEntity(Entity entity, int index, int x, int y, bool lit, float scale)
        {
            switch (entity.type)
            {
                case 2:
                    DrawMoon(entity, x, y, false, false, lit, true, scale);
                    break;
                case 3:
                    DrawPlanet(entity, x, y, false, false, lit, true, scale);
                    break;
                case 4:
                    DrawGasGiant(entity, x, y, false, false, lit, true, index, scale);
                    break;
                case 8:
                    DrawGuttelus(entity, x, y, false, false, lit);
                    break;
                case 9:
                    DrawDrengelus(entity, x, y, false, false);
                    break;
                case 12:
                    DrawComet(entity, x, y, false, false, lit, true, scale);
                    break;
                case 13:
                    DrawSpores(x, y, false, false, index, scale);
                    break;
                default:
                    DrawEntityAsCharacter(entity, x, y, false, false);
                    break;
            }
        }

        // Planet, minor planet or comet body: an atmosphere halo if it has air, then the lit sphere (or, with
        // no sun, a flat disc); the egg planets are eggs.
        private static void DrawRoundBody(Entity entity, short colour, int x, int y, int radius, bool lit, bool drawHalo)
        {
            int angle = entity.GetScaledAngle();
            // Distance sets the shadow. For example, 250 gives shadow 25 and a half-lit body, and
            // 500 or more gives the fully shadowed end.
            int shadow = entity.distance / 10;
            // The halo is drawn first, one cell larger, so the body covers all of it but its rim.
            bool halo = drawHalo && entity.HasAtmosphere();
            if (lit)
            {
                if (halo)
                {
                    DrawSphere(Colour.CYAN, Colour.BLUE, x, y, radius + 1, angle, shadow);
                }
                // Egg planets keep their fixed colours and ignore the soil colour and shadow.
                if (entity.type == 3 && entity.subType == 4)
                {
                    DrawEgg(Colour.LIGHT_GREY, Colour.BEIGE, x, y, radius, angle);
                }
                else
                {
                    DrawSphere(Colour.Brighten(colour), colour, x, y, radius, angle, shadow);
                }
            }
            else
            {
                if (halo)
                {
                    DrawFilledCircle(Colour.BLUE, x, y, radius + 1);
                }
                DrawFilledCircle(colour, x, y, radius);
            }
        }

        // Brackets around a targeted entity; a flashing wave beside one that is transmitting.
        private static void DrawMarkers(int x, int y, int radius, bool isWaving, bool isTargeted)
        {
            if (isTargeted)
            {
                // The brackets sit one cell beyond the radius; at radius 0 they sit either side of
                // the character.
                Graphics2D.DrawCharacter(Colour.WHITE, '[', x - radius - 1, y);
                Graphics2D.DrawCharacter(Colour.WHITE, ']', x + radius + 1, y);
            }
            // The wave only shows on flash frames, so it blinks.
            if (isWaving && ProgramState.flash)
            {
                Graphics2D.DrawCharacter(Colour.CYAN, ')', x + radius + 2, y - 1);
                Graphics2D.DrawCharacter(Colour.CYAN, ')', x + radius + 3, y - 1);
            }
        }

        // A self-lit star: a hot core inside its cooler rim (just the rim when the system is dark).
        private static void DrawStar(short coreColour, short rimColour, int x, int y, int radius, bool lit)
        {
            DrawFilledCircle(rimColour, x, y, radius);
            // Radius * 2 / 3 truncates, so radius 1 gets a one-cell core. At radius 0, a lit star
            // instead shows '☼' on its rim colour.
            if (lit && radius > 0)
            {
                DrawFilledCircle(coreColour, x, y, radius * 2 / 3);
            }
            else if (lit)
            {
                Graphics2D.DrawCharacter(coreColour, rimColour, '☼', x, y);
            }
        }

        private static void DrawRing(short frontColour, short backColour, int x, int y, int innerRadius, int outerRadius, char character)
        {
            ForEachCell(x, y, outerRadius, (cellX, cellY, distance) =>
            {
                if (distance * (outerRadius + 0.5) >= innerRadius)
                {
                    Graphics2D.DrawCharacter(frontColour, backColour, character, cellX, cellY);
                }
            });
        }

        private static void DrawCloud(short colour, int x, int y, int radius)
        {
            ForEachCell(x, y, radius, (cellX, cellY, distance) =>
            {
                Graphics2D.DrawCharacter(colour, distance < 0.5 ? '▒' : '░', cellX, cellY);
            });
        }

        // Two spiral arms from the centre out to radius, turned by angle (degrees), coloured inner to outer.
        private static void DrawSpiral(int x, int y, int radius, float angle, short innerColour, short middleColour, short outerColour)
        {
            // At least 8 steps, and about 6 per cell of radius, keep the arms continuous.
            int steps = Math.Max(8, radius * 6);
            for (int arm = 0; arm < 2; arm++)
            {
                for (int i = 1; i <= steps; i++)
                {
                    double along = (double)i / steps;
                    // The two arms start 180° apart, and each sweeps 300° as it goes out.
                    double turn = (angle + arm * 180 + along * 300) * Constant.TO_RADIANS;
                    Graphics2D.DrawCharacter(
                        along < 0.4 ? innerColour : along < 0.7 ? middleColour : outerColour,
                        along < 0.4 ? '▒' : '░',
                        x + (int)Math.Round(Math.Sin(turn) * along * radius),
                        y + (int)Math.Round(-Math.Cos(turn) * along * radius * 0.5)
                    );
                }
            }
        }

        // The system's star field, scrolled by (offsetX, offsetY) and wrapped round the screen
        private static void DrawStars(System system, int offsetX, int offsetY)
        {
            // The field is twice the screen width, and only the half that wraps into view is
            // drawn.
            int width = ProgramState.screenWidth * 2;
            int height = ProgramState.screenHeight;
            // Reading the field into a local once means a clear from the other thread mid-draw
            // cannot null the array under the loops.
            byte[,] stars = detailBuffer; // the processing thread clears the buffer on zooming in
            // The field is regenerated when the system changes or the screen is resized. It is
            // seeded from the system's position, so the same system always gets the same stars.
            if (stars == null || detailSystem != system || stars.GetLength(0) != width || stars.GetLength(1) != height)
            {
                stars = detailBuffer = InitialisationUtil.GenerateStarField(width, height, system.x * 1000 + system.z);
                detailSystem = system;
            }

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    byte star = stars[x, y];
                    if (star > 0)
                    {
                        // The double modulo keeps the result non-negative for negative
                        // differences. For example, x 3, offset 10 and width 160 give -7 % 160 =
                        // -7, then 153.
                        int starX = ((x - offsetX) % width + width) % width;
                        int starY = ((y - offsetY) % height + height) % height;
                        // Only cells that wrap into the visible half are drawn; the star is drawn
                        // over the wipe colour.
                        if (starX < ProgramState.screenWidth)
                        {
                            Graphics2D.DrawCharacter(
                                star == 1 ? Colour.WHITE : star == 2 ? Colour.LIGHT_GREY : Colour.DARK_GREY,
                                ProgramState.wipeColour,
                                star == 3 ? '.' : '·',
                                starX,
                                starY
                            );
                        }
                    }
                }
            }
        }

        // Lit (positive) to dark (negative) across the edge of a shadow
        private static void DrawShade(short frontColour, short backColour, double light, int x, int y)
        {
            // The shading comes in four bands: full front from 0.25, ▓ from 0, ▒ from -0.25, and
            // solid back colour below that.
            if (light >= 0.25)
            {
                Graphics2D.DrawCharacter(frontColour, backColour, '█', x, y);
            }
            else if (light >= 0)
            {
                Graphics2D.DrawCharacter(frontColour, backColour, '▓', x, y);
            }
            else if (light >= -0.25)
            {
                Graphics2D.DrawCharacter(frontColour, backColour, '▒', x, y);
            }
            else
            {
                Graphics2D.DrawCharacter(backColour, backColour, '█', x, y);
            }
        }

        private static int Scale(float radius, float scale)
        {
            // The result truncates toward zero; e.g. Scale(4, 0.6f) is 2.
            return (int)(radius * scale);
        }

        private static bool IsOnScreen(int x, int y)
        {
            return x >= 0 && y >= 0 && x < ProgramState.screenWidth && y < ProgramState.screenHeight;
        }

        private static bool IsInCircle(int dx, int dy, int radius)
        {
            // dy counts four times because rows are double height. The +0.5 takes in the rim
            // cells, so radius 0 still covers the centre cell.
            return dx * dx + 4 * dy * dy <= (radius + 0.5) * (radius + 0.5);
        }

        private static bool IsOnOutline(int dx, int dy, int radius)
        {
            // An outline cell lies inside the circle and has at least one of its four neighbours
            // outside it.
            return !IsInCircle(dx - 1, dy, radius) || !IsInCircle(dx + 1, dy, radius) || !IsInCircle(dx, dy - 1, radius) || !IsInCircle(dx, dy + 1, radius);
        }

        // Calls draw(x, y, distance) for every on-screen cell of the filled circle, distance being 0 at the
        // centre and 1 at the rim.
        private static void ForEachCell(int x, int y, int radius, global::System.Action<int, int, double> draw)
        {
            // A negative radius draws nothing.
            if (radius < 0)
            {
                return;
            }
            // The +1 row margin covers rounding at the top and bottom. The bounds are clipped to
            // the screen, so draw only ever gets on-screen cells.
            int halfHeight = radius / 2 + 1;
            int fromX = Math.Max(0, x - radius);
            int toX = Math.Min(ProgramState.screenWidth - 1, x + radius);
            int fromY = Math.Max(0, y - halfHeight);
            int toY = Math.Min(ProgramState.screenHeight - 1, y + halfHeight);
            for (int cellY = fromY; cellY <= toY; cellY++)
            {
                for (int cellX = fromX; cellX <= toX; cellX++)
                {
                    int dx = cellX - x;
                    int dy = cellY - y;
                    if (IsInCircle(dx, dy, radius))
                    {
                        // Distance is 0 at the centre and just under 1 at the rim. For example,
                        // radius 4 and dx 4 give 4 / 4.5, about 0.89.
                        draw(cellX, cellY, Math.Sqrt(dx * dx + 4 * dy * dy) / (radius + 0.5));
                    }
                }
            }
        }
    }
}
