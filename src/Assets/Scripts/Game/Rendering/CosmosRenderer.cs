/*
 * Renders the text-mode star map each frame. Draw is the only public entry point; it combines the
 * stored cosmos position with the current pan offset and passes that to every private helper, so
 * all of them share one viewpoint. Most helpers map world coordinates to screen cells the same
 * way, (world − view) × scale + screen midpoint, while the wrapped starfield and the transmission
 * marker apply no scale. The helpers read GameState and ProgramState directly and keep no state of
 * their own. The order of the calls in Draw sets which layer is drawn after which.
 */
using System;

namespace Game
{
    /// <summary>
    /// Has a single field, the starfield, which is filled when the renderer is constructed and only
    /// read afterwards.
    /// </summary>
    class CosmosRenderer
    {

        /// <summary>
        /// Built once by the field initialiser, so ProgramState screen size and
        /// GameState.cosmosName must already be set when the renderer is constructed, and a later
        /// change to either is not picked up. DrawStars reads every cell from [0,0] to
        /// [screenWidth−1, screenHeight−1], so the array must be at least that large.
        /// </summary>
        private readonly byte[,] stars = InitialisationUtil.GenerateStarField(
            ProgramState.screenWidth,
            ProgramState.screenHeight,
            GameState.cosmosName.Length
        );


        /// <summary>
        /// The scale factor multiplies every world-to-screen offset except the stars. For example,
        /// with scale 2 and midScreenX 40, a system at x 30 seen from view x 20 lands at column (30
        /// − 20) × 2 + 40 = 60.
        /// </summary>
        public void Draw(float scale)
        {
            // The pan offset is added here so every helper projects from the panned viewpoint,
            // while the ship glyph subtracts the same offset to stay at the real position.
            int cosmosPosX = GameState.cosmosPosX + GameState.viewPanOffsetX;
            int cosmosPosZ = GameState.cosmosPosZ + GameState.viewPanOffsetZ;

            // Stars are drawn first and ignore scale, so they form the wrapped backdrop behind
            // everything else.
            DrawStars(cosmosPosX, cosmosPosZ);

            // The galaxy is centred on world origin (0, 0), so its screen centre is the negated
            // view position scaled and shifted to the midpoint, and its radius grows linearly with
            // scale (120 cells at scale 1).
            SpaceDrawUtil.DrawGalaxy(
                (int)((0 - cosmosPosX) * scale + ProgramState.midScreenX),
                (int)((0 - cosmosPosZ) * scale + ProgramState.midScreenY),
                (int)(120 * scale),
                GameState.lerpedGalaxyAngle
            );

            // The wormhole trail comes before the systems so that the system glyphs drawn in
            // DrawSystems come after it, and the ship comes last of the map layers.
            DrawWormholeRip(cosmosPosX, cosmosPosZ, scale);
            DrawSystems(cosmosPosX, cosmosPosZ, scale);
            DrawShip();

            // Interface elements appear only when the UI is switched on and the zoom level is
            // exactly 1.
            if (ProgramState.showUi && GameState.zoom == 1) {
                DrawUi(cosmosPosX, cosmosPosZ);
            }
        }

        /// <summary>
        /// Draws a sparse subset of the starfield, shifted by the view position and wrapped around
        /// the screen edges so that panning scrolls the stars endlessly.
        /// </summary>
        private void DrawStars(int cosmosPosX, int cosmosPosZ)
        {
            // The counter rises once per column and once per cell, so cell (x, y) sees index x ×
            // (screenHeight + 1) + y + 2. For example, (0, 0) gives 2 and (0, 11) gives 13, the
            // first cell that can pass the % 13 test.
            int index = 0;
            for (short x = 0; x < ProgramState.screenWidth; x++) {
                index++;
                for (short y = 0; y < ProgramState.screenHeight; y++) {
                    index++;
                    // A cell is drawn only if its starfield byte is non-zero and its running index
                    // is a multiple of 13. The same index then selects one of 7 colours and one of
                    // 10 glyphs, so each star keeps a fixed look from frame to frame.
                    if (stars[x, y] > 0 && index % 13 == 0) {
                        int starX = x - cosmosPosX;
                        int starY = y - cosmosPosZ;
                        // These loops bring the shifted coordinate back into the screen range. For
                        // example, with width 80, x 5 and view x 100 give −95, which becomes −15
                        // and then 65. Each loop adds or removes one screen width per pass, so a
                        // large offset takes many passes.
                        while (starX < 0) {
                            starX += ProgramState.screenWidth;
                        }
                        while (starX >= ProgramState.screenWidth) {
                            starX -= ProgramState.screenWidth;
                        }
                        while (starY < 0) {
                            starY += ProgramState.screenHeight;
                        }
                        while (starY >= ProgramState.screenHeight) {
                            starY -= ProgramState.screenHeight;
                        }
                        // The background uses the wipe colour, so stars carry no background colour
                        // of their own.
                        Graphics2D.DrawCharacter(
                            Constant.RANDOM_GALAXY_COLOURS[index % 7],
                            ProgramState.wipeColour,
                            Constant.RANDOM_GALAXY_CHARACTERS[index % 10],
                            starX,
                            starY
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Draws the system layer: the link network, the route from the ship to the current system,
        /// the highlighted exits, the fleet, the system glyphs and, while panning, details of the
        /// hovered system at screen centre.
        /// </summary>
        private void DrawSystems(int cosmosPosX, int cosmosPosZ, float scale)
        {
            System currentSystem = PlayerUtil.GetCurrentSystem();

            // The current system is projected with the same formula as every other system, so the
            // comparison below is made in screen cells after truncation to int.
            int inSystemPosX = (int)((currentSystem.x - cosmosPosX) * scale + ProgramState.midScreenX);
            int inSystemPosZ = (int)((currentSystem.z - cosmosPosZ) * scale + ProgramState.midScreenY);
            // "Arrived" means the current system lands exactly on the screen midpoint. This needs
            // the view position to match the system position closely enough that the scaled offset
            // truncates to zero, which any pan offset normally prevents.
            bool arrived =
                inSystemPosX == ProgramState.midScreenX &&
                inSystemPosZ == ProgramState.midScreenY;

            bool hasArrivedFlag = arrived;
            hasArrivedFlag = arrived;

            // The general link network is drawn before the highlighted exits and the system
            // glyphs, so those later layers are drawn after it.
            DrawSystemConnections(cosmosPosX, cosmosPosZ, scale);

            // Until arrival, a line in colour 10 joins the ship's screen cell (midpoint minus pan
            // offset) to the current system.
            if (!hasArrivedFlag) {
                Graphics2D.DrawLine(
                    (short)10,
                    ProgramState.midScreenX - GameState.viewPanOffsetX,
                    ProgramState.midScreenY - GameState.viewPanOffsetZ,
                    inSystemPosX,
                    inSystemPosZ
                );
            }

            // The arrival flag is passed on so that the exit arrows appear only once the ship sits
            // on the system.
            DrawAvailableConnections(
                currentSystem,
                hasArrivedFlag,
                inSystemPosX,
                inSystemPosZ,
                cosmosPosX,
                cosmosPosZ,
                scale
            );

            // The fleet is drawn before the system glyphs, so a glyph drawn at the same cell comes
            // after the ship arrow.
            DrawFleet(cosmosPosX, cosmosPosZ, scale);
            DrawSystemCharacters(cosmosPosX, cosmosPosZ, scale);

            // The system name flashes beside the current system only after arrival and only with
            // the UI on, one cell right and one down.
            if (hasArrivedFlag && ProgramState.showUi && ProgramState.flash) {
                Graphics2D.DrawText(currentSystem.name, inSystemPosX + 1, inSystemPosZ + 1);
            }

            // While panning, the screen midpoint is the pan cursor. The pan marker blinks with the
            // flash state, and any hovered system is redrawn there with its glyph, flag and name
            // so it stays readable.
            if (GameState.panningView) {
                if (ProgramState.flash) {
                    UiDrawUtil.DrawPanMarker(ProgramState.midScreenX, ProgramState.midScreenY);
                }
                // A hover index of −1 means nothing is hovered. Any other value is used directly
                // as an index into GameState.systems.
                if (GameState.hoveringSystemIndex > -1) {
                    System system = GameState.systems[GameState.hoveringSystemIndex];
                    char centre;
                    // If the system type has no entry in the dictionary, TryGetValue leaves centre
                    // as the default char '\0'.
                    Constant.CENTRE_CHARACTERS.TryGetValue((short)system.type, out centre);
                    Graphics2D.DrawCharacter(
                        ProgramState.flash ? (short)4 : (short)15,
                        centre,
                        (int)ProgramState.midScreenX,
                        (int)ProgramState.midScreenY
                    );
                    // Flag 0 means no flag. A positive flag indexes FLAG_COLOURS directly, so it
                    // must be below that array's length, and the diamond is drawn one row above
                    // the glyph.
                    if (system.flag > 0) {
                        Graphics2D.DrawCharacter(
                            Constant.FLAG_COLOURS[system.flag],
                            (short)0,
                            '♦',
                            (int)ProgramState.midScreenX,
                            ProgramState.midScreenY - 1
                        );
                    }
                    Graphics2D.DrawColouredText(
                        system.name,
                        ProgramState.flash ? (short)4 : (short)15,
                        ProgramState.midScreenX + 1,
                        ProgramState.midScreenY + 1
                    );
                }
            }
        }

        /// <summary>
        /// Draws every link of every system in colour 8. Each link is split at its midpoint into
        /// two lines, the first drawn with last argument 0 and the second with 1.
        /// </summary>
        private void DrawSystemConnections(int cosmosPosX, int cosmosPosZ, float scale)
        {
            for (int i = 0; i < GameState.systemCount; i++) {
                System system = GameState.systems[i];
                int systemPosX = (int)((system.x - cosmosPosX) * scale + ProgramState.midScreenX);
                int systemPosZ = (int)((system.z - cosmosPosZ) * scale + ProgramState.midScreenY);
                // A direction value of −1 means no link. Otherwise the value is used as an index
                // into GameState.systems, and a null entry there is skipped.
                if (system.n != -1) {
                    System connectedSystem = GameState.systems[system.n];
                    if (connectedSystem != null) {
                        int connectedSystemPosX = (int)((connectedSystem.x - cosmosPosX) * scale + ProgramState.midScreenX);
                        int connectedSystemPosZ = (int)((connectedSystem.z - cosmosPosZ) * scale + ProgramState.midScreenY);
                        // The midpoint uses integer division, which truncates toward zero. For
                        // example, screen points (10, 4) and (21, 9) meet at (15, 6).
                        int distancePosX = (connectedSystemPosX + systemPosX) / 2;
                        int distancePosZ = (connectedSystemPosZ + systemPosZ) / 2;
                        // For north links the first half runs from this system to the midpoint and
                        // the second from the midpoint to the neighbour.
                        Graphics2D.DrawLine(
                            (short)8,
                            systemPosX, systemPosZ,
                            distancePosX, distancePosZ,
                            (byte)0
                        );
                        Graphics2D.DrawLine(
                            (short)8,
                            distancePosX, distancePosZ,
                            connectedSystemPosX, connectedSystemPosZ,
                            (byte)1
                        );
                    }
                }

                // For south links the first half starts at the neighbour and the second half ends
                // at this system, the reverse of the north case. The east case below follows the
                // north ordering and the west case follows the south ordering.
                if (system.s != -1) {
                    System connectedSystem = GameState.systems[system.s];
                    if (connectedSystem != null) {
                        int connectedSystemPosX = (int)((connectedSystem.x - cosmosPosX) * scale + ProgramState.midScreenX);
                        int connectedSystemPosZ = (int)((connectedSystem.z - cosmosPosZ) * scale + ProgramState.midScreenY);
                        int distancePosX = (connectedSystemPosX + systemPosX) / 2;
                        int distancePosZ = (connectedSystemPosZ + systemPosZ) / 2;
                        Graphics2D.DrawLine(
                            (short)8,
                            connectedSystemPosX, connectedSystemPosZ,
                            distancePosX, distancePosZ,
                            (byte)0
                        );
                        Graphics2D.DrawLine(
                            (short)8,
                            distancePosX, distancePosZ,
                            systemPosX, systemPosZ,
                            (byte)1
                        );
                    }
                }

                if (system.e != -1) {
                    System connectedSystem = GameState.systems[system.e];
                    if (connectedSystem != null) {
                        int connectedSystemPosX = (int)((connectedSystem.x - cosmosPosX) * scale + ProgramState.midScreenX);
                        int connectedSystemPosZ = (int)((connectedSystem.z - cosmosPosZ) * scale + ProgramState.midScreenY);
                        int distancePosX = (connectedSystemPosX + systemPosX) / 2;
                        int distancePosZ = (connectedSystemPosZ + systemPosZ) / 2;
                        Graphics2D.DrawLine(
                            (short)8,
                            systemPosX, systemPosZ,
                            distancePosX, distancePosZ,
                            (byte)0
                        );
                        Graphics2D.DrawLine(
                            (short)8,
                            distancePosX, distancePosZ,
                            connectedSystemPosX, connectedSystemPosZ,
                            (byte)1
                        );
                    }
                }

                if (system.w != -1) {
                    System connectedSystem = GameState.systems[system.w];
                    if (connectedSystem != null) {
                        int connectedSystemPosX = (int)((connectedSystem.x - cosmosPosX) * scale + ProgramState.midScreenX);
                        int connectedSystemPosZ = (int)((connectedSystem.z - cosmosPosZ) * scale + ProgramState.midScreenY);
                        int distancePosX = (connectedSystemPosX + systemPosX) / 2;
                        int distancePosZ = (connectedSystemPosZ + systemPosZ) / 2;
                        Graphics2D.DrawLine(
                            (short)8,
                            connectedSystemPosX, connectedSystemPosZ,
                            distancePosX, distancePosZ,
                            (byte)0
                        );
                        Graphics2D.DrawLine(
                            (short)8,
                            distancePosX, distancePosZ,
                            systemPosX, systemPosZ,
                            (byte)1
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the current system's links in colour 1 with an arrow in colour 10 at each
        /// midpoint, showing the directions the player can travel. It runs after
        /// DrawSystemConnections, so these lines are drawn after the colour-8 links along the same
        /// paths.
        /// </summary>
        private void DrawAvailableConnections(
            System inSystem,
            bool arrived,
            int inSystemPosX,
            int inSystemPosZ,
            int cosmosPosX,
            int cosmosPosZ,
            float scale
        )
        {
            // Nothing is drawn unless the ship has arrived and the UI is on. Each direction needs
            // a link index of 0 or more and a non-null system at that index.
            if (arrived && ProgramState.showUi) {
                if (inSystem.n > -1 && GameState.systems[inSystem.n] != null) {
                    int connectedSystemPosX =
                        (int)((GameState.systems[inSystem.n].x - cosmosPosX) * scale
                        + ProgramState.midScreenX);
                    int connectedSystemPosZ =
                        (int)((GameState.systems[inSystem.n].z - cosmosPosZ) * scale
                        + ProgramState.midScreenY);
                    int distancePosX = (connectedSystemPosX + inSystemPosX) / 2;
                    int distancePosZ = (connectedSystemPosZ + inSystemPosZ) / 2;
                    Graphics2D.DrawLine(
                        (short)1,
                        inSystemPosX, inSystemPosZ,
                        distancePosX, distancePosZ,
                        (byte)0
                    );
                    Graphics2D.DrawLine(
                        (short)1,
                        distancePosX, distancePosZ,
                        connectedSystemPosX, connectedSystemPosZ,
                        (byte)1
                    );
                    // The arrow sits on the truncated midpoint of the link and points the way of
                    // the exit, here north.
                    Graphics2D.DrawCharacter(
                        (short)10,
                        '↑',
                        distancePosX, distancePosZ
                    );
                }
                // The south exit draws from the neighbour inward to this system, then marks the
                // midpoint with a down arrow.
                if (inSystem.s > -1 && GameState.systems[inSystem.s] != null) {
                    int connectedSystemPosX =
                        (int)((GameState.systems[inSystem.s].x - cosmosPosX) * scale
                        + ProgramState.midScreenX);
                    int connectedSystemPosZ =
                        (int)((GameState.systems[inSystem.s].z - cosmosPosZ) * scale
                        + ProgramState.midScreenY);
                    int distancePosX = (connectedSystemPosX + inSystemPosX) / 2;
                    int distancePosZ = (connectedSystemPosZ + inSystemPosZ) / 2;
                    Graphics2D.DrawLine(
                        (short)1,
                        connectedSystemPosX, connectedSystemPosZ,
                        distancePosX, distancePosZ,
                        (byte)0
                    );
                    Graphics2D.DrawLine(
                        (short)1,
                        distancePosX, distancePosZ,
                        inSystemPosX, inSystemPosZ,
                        (byte)1
                    );
                    Graphics2D.DrawCharacter(
                        (short)10,
                        '↓',
                        distancePosX, distancePosZ
                    );
                }
                // The east exit also draws from the neighbour inward to this system before marking
                // the midpoint with a right arrow, and the west exit below does the same with a
                // left arrow.
                if (inSystem.e > -1 && GameState.systems[inSystem.e] != null) {
                    int connectedSystemPosX =
                        (int)((GameState.systems[inSystem.e].x - cosmosPosX) * scale
                        + ProgramState.midScreenX);
                    int connectedSystemPosZ =
                        (int)((GameState.systems[inSystem.e].z - cosmosPosZ) * scale
                        + ProgramState.midScreenY);
                    int distancePosX = (connectedSystemPosX + inSystemPosX) / 2;
                    int distancePosZ = (connectedSystemPosZ + inSystemPosZ) / 2;
                    Graphics2D.DrawLine(
                        (short)1,
                        connectedSystemPosX, connectedSystemPosZ,
                        distancePosX, distancePosZ,
                        (byte)0
                    );
                    Graphics2D.DrawLine(
                        (short)1,
                        distancePosX, distancePosZ,
                        inSystemPosX, inSystemPosZ,
                        (byte)1
                    );
                    Graphics2D.DrawCharacter(
                        (short)10,
                        '→',
                        distancePosX, distancePosZ
                    );
                }
                if (inSystem.w > -1 && GameState.systems[inSystem.w] != null) {
                    int connectedSystemPosX =
                        (int)((GameState.systems[inSystem.w].x - cosmosPosX) * scale
                        + ProgramState.midScreenX);
                    int connectedSystemPosZ =
                        (int)((GameState.systems[inSystem.w].z - cosmosPosZ) * scale
                        + ProgramState.midScreenY);
                    int distancePosX = (connectedSystemPosX + inSystemPosX) / 2;
                    int distancePosZ = (connectedSystemPosZ + inSystemPosZ) / 2;
                    Graphics2D.DrawLine(
                        (short)1,
                        connectedSystemPosX, connectedSystemPosZ,
                        distancePosX, distancePosZ,
                        (byte)0
                    );
                    Graphics2D.DrawLine(
                        (short)1,
                        distancePosX, distancePosZ,
                        inSystemPosX, inSystemPosZ,
                        (byte)1
                    );
                    Graphics2D.DrawCharacter(
                        (short)10,
                        '←',
                        distancePosX, distancePosZ
                    );
                }
            }
        }

        /// <summary>
        /// Draws the glyph for every system, plus its name while panning and its flag diamond. The
        /// foreground shows whether the system was visited: colour 8 if visited, colour 15 if not.
        /// </summary>
        private void DrawSystemCharacters(int cosmosPosX, int cosmosPosZ, float scale)
        {
            Transmission transmission = TransmissionUtil.GetCurrent();
            for (int i = 0; i < GameState.systemCount; i++) {
                System system = GameState.systems[i];
                int systemPosX = (int)((system.x - cosmosPosX) * scale + ProgramState.midScreenX);
                int systemPosZ = (int)((system.z - cosmosPosZ) * scale + ProgramState.midScreenY);

                char centre;
                // An unknown type leaves centre as '\0', the default char, and that is what gets
                // drawn.
                Constant.CENTRE_CHARACTERS.TryGetValue((short)system.type, out centre);

                // Maps spaceColour to a background colour: 0 to 0, 1 to 1, 2 to 8 and 3 to 5. Any
                // other value keeps the initial 0.
                short centreColour = 0;
                switch (system.spaceColour) {
                    case 0: centreColour = 0; break;
                    case 1: centreColour = 1; break;
                    case 2: centreColour = 8; break;
                    case 3: centreColour = 5; break;
                }

                // Because && binds tighter than ?:, the background becomes colour 1 only when all
                // four conditions hold at once: a current transmission exists, it targets this
                // system, the UI is on, and the flash phase is active. That makes the transmission
                // target blink.
                Graphics2D.DrawCharacter(
                    system.visited ? (short)8 : (short)15,
                    transmission != null && transmission.systemIndex == i &&
                        ProgramState.showUi && ProgramState.flash ? (short)1 : centreColour,
                    centre,
                    systemPosX,
                    systemPosZ
                );

                // Names are shown for all systems only while panning, one cell right and one below
                // the glyph.
                if (GameState.panningView) {
                    Graphics2D.DrawColouredText(
                        system.name,
                        system.visited ? (short)8 : (short)15,
                        systemPosX + 1,
                        systemPosZ + 1
                    );
                }

                // The flag diamond goes one row above the glyph, with its colour looked up by the
                // flag value, which must be within the bounds of FLAG_COLOURS.
                if (system.flag > 0) {
                    Graphics2D.DrawCharacter(
                        Constant.FLAG_COLOURS[system.flag],
                        (short)0,
                        '♦',
                        systemPosX,
                        systemPosZ - 1
                    );
                }
            }
        }

        /// <summary>
        /// Draws only the ships whose faction equals 4, each as an eight-way arrow at its cosmos
        /// position, coloured by its faction.
        /// </summary>
        private void DrawFleet(int cosmosPosX, int cosmosPosZ, float scale)
        {
            for (int i = 0; i < GameState.shipCount; i++) {
                Ship ship = GameState.ships[i];
                // The first shipCount slots are scanned and null slots are skipped.
                if (ship != null && ship.faction == 4) {
                    int shipPosX = (int)((ship.cosmosX - cosmosPosX) * scale + ProgramState.midScreenX);
                    int shipPosZ = (int)((ship.cosmosZ - cosmosPosZ) * scale + ProgramState.midScreenY);
                    Graphics2D.DrawCharacter(
                        ShipUtil.GetFactionColour(ship.faction),
                        Graphics2D.GetArrow8(ship.direction),
                        shipPosX,
                        shipPosZ
                    );
                }
            }
        }

        /// <summary>
        /// Draws a five-line trail between the system the ship wormholed from and the system it is
        /// in now.
        /// </summary>
        private void DrawWormholeRip(int cosmosPosX, int cosmosPosZ, float scale)
        {
            // Both indices must be above −1 and valid for GameState.systems. Otherwise no trail is
            // drawn.
            if (GameState.inSystem > -1 && GameState.wormholedFromSystem > -1) {
                int fromSystemPosX =
                    (int)((GameState.systems[GameState.wormholedFromSystem].x - cosmosPosX) * scale
                    + ProgramState.midScreenX);
                int fromSystemPosZ =
                    (int)((GameState.systems[GameState.wormholedFromSystem].z - cosmosPosZ) * scale
                    + ProgramState.midScreenY);

                int inSystemPosX =
                    (int)((GameState.systems[GameState.inSystem].x - cosmosPosX) * scale
                    + ProgramState.midScreenX);
                int inSystemPosZ =
                    (int)((GameState.systems[GameState.inSystem].z - cosmosPosZ) * scale
                    + ProgramState.midScreenY);

                // Two light-shade lines in colour 15 run one column left and one column right of
                // the centre line.
                Graphics2D.DrawDiagonalLine(
                    '░', (short)15, fromSystemPosX - 1, fromSystemPosZ, inSystemPosX - 1, inSystemPosZ
                );
                Graphics2D.DrawDiagonalLine(
                    '░', (short)15, fromSystemPosX + 1, fromSystemPosZ, inSystemPosX + 1, inSystemPosZ
                );

                // Two more light-shade lines in colour 1 run one row above and one row below the
                // centre line.
                Graphics2D.DrawDiagonalLine(
                    '░', (short)1, fromSystemPosX, fromSystemPosZ - 1, inSystemPosX, inSystemPosZ - 1
                );
                Graphics2D.DrawDiagonalLine(
                    '░', (short)1, fromSystemPosX, fromSystemPosZ + 1, inSystemPosX, inSystemPosZ + 1
                );

                // The dark-shade centre line in colour 5 is drawn last, so it comes after the four
                // flanking lines wherever they cross.
                Graphics2D.DrawDiagonalLine(
                    '▓', (short)5, fromSystemPosX, fromSystemPosZ, inSystemPosX, inSystemPosZ
                );
            }
        }

        /// <summary>
        /// Draws the player ship as a four-way arrow in colour 15. Subtracting the pan offset keeps
        /// the arrow at the ship's real position while the view pans.
        /// </summary>
        private void DrawShip()
        {
            // The condition reduces to !panningView || flash, so the ship is steady normally and
            // blinks while panning.
            if ((GameState.panningView && ProgramState.flash) || !GameState.panningView) {
                Graphics2D.DrawCharacter(
                    (short)15,
                    Graphics2D.GetArrow4(GameState.shipDirection),
                    ProgramState.midScreenX - GameState.viewPanOffsetX,
                    ProgramState.midScreenY - GameState.viewPanOffsetZ
                );
            }
        }

        /// <summary>
        /// Draws the interface over the map: the off-screen transmission arrow, the cosmos name in
        /// the top-left corner, a system label in the top-right corner, the context menu, movement
        /// help and the search dialog.
        /// </summary>
        private void DrawUi(int cosmosPosX, int cosmosPosZ)
        {
            System currentSystem = PlayerUtil.GetCurrentSystem();

            DrawTransmissionMarker(cosmosPosX, cosmosPosZ);

            // The cosmos name is drawn as a button at the top-left cell (0, 0).
            UiDrawUtil.DrawButton(GameState.cosmosName, ProgramState.neutralInterfaceColour, 0, 0);

            // While panning, the hovered system is described instead of the current one, and
            // nothing is shown there if no system is hovered. The centre-type name is
            // right-aligned on row 2, ending two cells before the right edge.
            if (GameState.panningView) {
                if (GameState.hoveringSystemIndex > -1) {
                    DrawSystemName(
                        GameState.systems[GameState.hoveringSystemIndex],
                        ProgramState.screenWidth - 1,
                        0
                    );
                    string centreName = ProgramState.language.GetCentreName(
                        GameState.systems[GameState.hoveringSystemIndex].type
                    );
                    UiDrawUtil.DrawButton(
                        centreName,
                        ProgramState.neutralInterfaceColour,
                        ProgramState.screenWidth - 1 - centreName.Length - 1,
                        2
                    );
                }
            } else {
                DrawSystemName(
                    currentSystem,
                    ProgramState.screenWidth - 1,
                    0
                );
            }

            // The context menu shown depends on whether the view is panning, and it is drawn at
            // row screenHeight.
            SdarsDrawUtil.DrawMenu(
                GameState.panningView
                    ? Sdars.COSMOS_PANNING_CONTEXT_MENU
                    : Sdars.COSMOS_NOT_PANNING_CONTEXT_MENU,
                0, ProgramState.screenHeight,
                false, false, false
            );

            DrawControlsHelp(19, ProgramState.screenHeight - 3);

            // While a system search is active, a dialog appears two rows below the screen centre.
            if (GameState.searchingForSystem) {
                UiDrawUtil.DrawSearchDialog(
                    ProgramState.language.GetText("searchingSystem"),
                    ProgramState.midScreenX,
                    ProgramState.midScreenY + 2
                );
            }
        }

        /// <summary>
        /// Shows an edge-of-screen arrow pointing toward the system of the current transmission,
        /// but only when that system falls outside the visible screen.
        /// </summary>
        private void DrawTransmissionMarker(int cosmosPosX, int cosmosPosZ)
        {
            Transmission transmission = TransmissionUtil.GetCurrent();
            if (transmission != null && transmission.systemIndex > -1) {
                System system = GameState.systems[transmission.systemIndex];
                // This projection applies no scale factor, so the visibility test treats one world
                // unit as one screen cell.
                int x = system.x - cosmosPosX + ProgramState.midScreenX;
                int y = system.z - cosmosPosZ + ProgramState.midScreenY;
                // If the projected position is already on screen, no arrow is drawn.
                if (x < 0 || x >= ProgramState.screenWidth || y < 0 || y >= ProgramState.screenHeight) {
                    // The angle comes in degrees from ATanFull of the offset from the screen
                    // centre, and TO_RADIANS converts it for Sin and Cos.
                    double angle = MathsUtil.ATanFull(x - ProgramState.midScreenX, y - ProgramState.midScreenY);
                    // The arrow is first placed one full screen width and height away from the
                    // centre along the angle, usually beyond the screen, and then clamped. For
                    // example, with a width of 80, a height of 25 and a midpoint of (40, 12), a
                    // cosine of −1 puts y at 12 + 25 = 37, which is clamped to 24.
                    int screenX = (int)(ProgramState.midScreenX
                        - Math.Sin(angle * Constant.TO_RADIANS) * ProgramState.screenWidth);
                    int screenY = (int)(ProgramState.midScreenY
                        - Math.Cos(angle * Constant.TO_RADIANS) * ProgramState.screenHeight);
                    // Clamping pins each coordinate into the range 0 to size − 1, so the arrow
                    // always lands on the screen border or inside it.
                    if (screenX < 0) {
                        screenX = 0;
                    }
                    if (screenY < 0) {
                        screenY = 0;
                    }
                    if (screenX > ProgramState.screenWidth - 1) {
                        screenX = ProgramState.screenWidth - 1;
                    }
                    if (screenY > ProgramState.screenHeight - 1) {
                        screenY = ProgramState.screenHeight - 1;
                    }
                    // The foreground and background swap on each flash, and the glyph is chosen
                    // from the angle truncated to whole degrees.
                    Graphics2D.DrawCharacter(
                        ProgramState.flash ? (short)1 : (short)15,
                        ProgramState.flash ? (short)15 : (short)1,
                        Graphics2D.GetArrowDirection((int)angle),
                        screenX,
                        screenY
                    );
                }
            }
        }

        /// <summary>
        /// Draws a button holding the system's glyph, a space and its name, right-aligned so that
        /// the label's left edge is name length + 3 cells left of x.
        /// </summary>
        private void DrawSystemName(System system, int x, int y)
        {
            char centre;
            Constant.CENTRE_CHARACTERS.TryGetValue((short)system.type, out centre);

            // For example, with x = 79 and a four-letter name, the button starts at column 72. The
            // glyph is '\0' if the type is not in the dictionary.
            UiDrawUtil.DrawButton(
                centre.ToString() + " " + system.name,
                ProgramState.neutralInterfaceColour,
                x - system.name.Length - 3,
                y
            );

            if (system.flag > 0) {
                Graphics2D.DrawCharacter(
                    Constant.FLAG_COLOURS[system.flag],
                    '♦',
                    x + 2,
                    y + 1
                );
            }
        }

        /// <summary>
        /// Shows the movement help button at the given cell.
        /// </summary>
        private void DrawControlsHelp(int x, int y)
        {
            // The help appears only when GameState.petroop is above zero and
            // ActionUtil.CanPerform(1) returns true.
            if (GameState.petroop > 0 && ActionUtil.CanPerform(1)) {
                UiDrawUtil.DrawButton(
                    ProgramState.language.GetText("moveHelp"),
                    ProgramState.actionInterfaceColour,
                    x, y
                );
            }
        }

    }

}
