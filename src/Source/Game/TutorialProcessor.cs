/*
 * Runs one tick of the tutorial on each call to Process. It first advances the typed prompt and
 * returns early while typing or a key lock is active. Next it reads the general menu, where
 * quitting is possible at every stage, then dispatches on TutorialState.stage; each stage waits
 * for one action or position before calling NextStage. All tutorial progress lives in
 * TutorialState: the ship's place on a body (bodyPos) and in space (systemPos), press counters,
 * menu choices, and subStage, which counts progress inside a stage and is set back to 0 on every
 * stage change. NextStage beeps, moves to the next stage, prompts that stage's text and resets
 * Sdars; at LAST_STAGE it returns to the menu instead.
 */
namespace Game
{
    // Processes the tutorial (ProgramMode.TUTORIAL): types out the prompt of the current stage, takes the keys that
    // the prompt and the stage's TUTORIAL_* menus name, moves the tutorial's own state as TutorialRenderer draws it and
    // goes on to the next stage once the stage's task is done. After the last stage, or on quit, back to the menu.
    internal class TutorialProcessor
    {
        /// <summary>
        /// At stage 26 any key calls NextStage, which leaves for the menu without incrementing.
        /// GetGeneralMenu also checks this value before its &gt;= 25 test.
        /// </summary>
        private const byte LAST_STAGE = 26;

        // the key bars of the first flight are 10 high
        private const int PRESSES_PER_DIRECTION = 10;

        // the entity list of the space view
        private const int ENTITIES = 3;
        /// <summary>
        /// These are indices into ENTITY_POSITIONS and values of targetEntity and inEntity. Index
        /// 0, which has no constant, is the minor planet.
        /// </summary>
        private const int PLANET = 1;
        private const int STATION = 2;

        // the build menu: yard, road, conduit, mine
        private const int BUILD_MENU_LENGTH = 4;
        /// <summary>
        /// These are compared with TutorialState.buildMenuChoice, which ProcessBuildMenu wraps
        /// within 0 to 3.
        /// </summary>
        private const int YARD = 0;
        private const int ROAD = 1;
        private const int CONDUIT = 2;
        private const int MINE = 3;

        // the cargo bay: 30 bays, 5 a row; the workers are in bay 6
        private const int CARGO_BAYS = 30;
        /// <summary>
        /// Bays are numbered row by row from 0, so bay n lies in row n / 5 and column n % 5.
        /// WORKERS_BAY 6 is therefore row 1, column 1.
        /// </summary>
        private const int CARGO_BAYS_WIDE = 5;
        private const int WORKERS_BAY = 6;

        /// <summary>
        /// The sales are counted in subStage at stage 24, so the sixth ACTION_SELL ends that stage.
        /// </summary>
        private const int ORE_TO_SELL = 6;

        // Where each entity of the space view lies from the ship at systemPos (0, 0): minor planet, planet, station
        private static readonly int[,] ENTITY_POSITIONS = { { 4, -4 }, { -32, -12 }, { 32, 16 } };

        // Tiles over a body as bodyPos (x, z): a tile drawn at (midScreenX + x - bodyPosX, midScreenY + z - bodyPosZ)
        // is under the ship when bodyPos is (x, z). The lines are built in this order, as the renderer points them out.
        private static readonly int[,] MINE_TILES = { { -12, 2 } };
        /// <summary>
        /// Build walks each array by subStage, so the row order is the order the player must visit
        /// the tiles. The conduit runs along z 2 from x -15 to -13, ending beside the mine's tile
        /// at -12.
        /// </summary>
        private static readonly int[,] CONDUIT_TILES = { { -15, 2 }, { -14, 2 }, { -13, 2 } };
        /// <summary>
        /// The first road tile (-11, 2) is DEPOSIT_IN_THE_WAY, the tile that stage 11 requires
        /// deconstructing.
        /// </summary>
        private static readonly int[,] ROAD_TILES = { { -11, 2 }, { -10, 2 }, { -9, 2 } };
        /// <summary>
        /// Six tiles fill the block x -13 to -11, z 0 to 1, visited round its edge.
        /// </summary>
        private static readonly int[,] YARD_TILES = { { -12, 1 }, { -13, 1 }, { -13, 0 }, { -12, 0 }, { -11, 0 }, { -11, 1 } };
        /// <summary>
        /// This is the same tile as the single MINE_TILES entry, and stage 6 needs the ship here.
        /// </summary>
        private const int DEPOSIT_X = -12, DEPOSIT_Z = 2;
        private const int DEPOSIT_IN_THE_WAY_X = -11, DEPOSIT_IN_THE_WAY_Z = 2;
        /// <summary>
        /// This tile lies just past the road's last tile (-9, 2), one step further in z.
        /// </summary>
        private const int DWELLING_X = -9, DWELLING_Z = 3;
        /// <summary>
        /// Stage 21 sets bodyPos to (0, 0) on zooming into the station, so the port is two steps
        /// right of where the ship arrives.
        /// </summary>
        private const int DOCKING_PORT_X = 2, DOCKING_PORT_Z = 0;

        private Input input;
        private Beeper beeper;

        public TutorialProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
        }

        public void Process()
        {
            // The prompt advances before the early return below, so its text keeps typing out
            // while keys are locked.
            TutorialUtil.TickPrompt(ProgramState.midScreenX);

            if (ProgramState.typing || ProgramState.keyLock)
            {
                return;
            }

            // This is read once per tick and reused by stages 14, 23 and 25. Quit is therefore
            // taken here at every stage, before any stage-specific input.
            int generalAction = Sdars.GetAction(GetGeneralMenu());
            if (generalAction == Sdars.ACTION_QUIT)
            {
                beeper.BeepAcknowledge();
                // Setting the mode directly skips NextStage, so the stage and the rest of
                // TutorialState are left as they were.
                ProgramState.mode = ProgramMode.MENU;
                return;
            }

            switch (TutorialState.stage)
            {
                // These stages have no task, and any key moves on; at 26, NextStage returns to the
                // menu.
                case 0:
                case 17:
                case 26:
                    if (input.GetAnyKey())
                    {
                        NextStage();
                    }
                    break;

                case 1:
                    if (Sdars.GetAction(Sdars.TUTORIAL_CONTINUE_MENU) == Sdars.ACTION_CONTINUE)
                    {
                        NextStage();
                    }
                    break;

                case 2:
                    ProcessMovement();
                    // ProcessMovement caps each counter at 10. Extra presses in one direction do
                    // nothing, and the stage waits until all four counters reach 10.
                    if (TutorialState.upPresses == PRESSES_PER_DIRECTION && TutorialState.downPresses == PRESSES_PER_DIRECTION &&
                        TutorialState.leftPresses == PRESSES_PER_DIRECTION && TutorialState.rightPresses == PRESSES_PER_DIRECTION)
                    {
                        NextStage();
                    }
                    break;

                case 3:
                    ProcessMovement();
                    // ZoomOut places the ship by inEntity, which stage 3 has not set in this code,
                    // so its starting value decides the position.
                    if (Sdars.GetAction(Sdars.TUTORIAL_MINOR_PLANET_MENU) == Sdars.ACTION_ZOOM_OUT)
                    {
                        ZoomOut();
                    }
                    break;

                case 4:
                    ProcessEntityList(PLANET);
                    break;

                case 20:
                    ProcessEntityList(STATION);
                    break;

                case 5:
                case 21:
                    if (Sdars.GetAction(Sdars.TUTORIAL_ZOOM_IN_MENU) == Sdars.ACTION_ZOOM_IN)
                    {
                        // Resetting bodyPos makes the body's tile coordinates relative to where
                        // the ship arrives. Stage 6, for example, then needs 12 steps left and 2
                        // down to reach (-12, 2).
                        TutorialState.bodyPosX = TutorialState.bodyPosZ = 0;
                        NextStage();
                    }
                    break;

                case 6:
                    ProcessMovement();
                    if (ShipIsOver(DEPOSIT_X, DEPOSIT_Z))
                    {
                        NextStage();
                    }
                    break;

                case 7:
                    ProcessMovement();
                    if (Sdars.GetAction(Sdars.TUTORIAL_OPEN_BUILD_MENU_MENU) == Sdars.ACTION_BUILD_MENU_TOGGLE)
                    {
                        NextStage();
                    }
                    break;

                case 8:
                    ProcessMovement();
                    ProcessBuildMenu();
                    // The stage ends as soon as the choice lands on MINE. From choice 0 that takes
                    // one Ctrl+↑, which wraps to 3, or three Ctrl+↓.
                    if (TutorialState.buildMenuChoice == MINE)
                    {
                        NextStage();
                    }
                    break;

                case 9:
                    ProcessMovement();
                    ProcessBuildMenu();
                    if (Sdars.GetAction(Sdars.TUTORIAL_BUILD_MENU) == Sdars.ACTION_BUILD)
                    {
                        // MINE_TILES has one row, so the first correct build ends the stage.
                        Build(MINE, MINE_TILES);
                    }
                    break;

                case 10:
                    ProcessMovement();
                    ProcessBuildMenu();
                    if (Sdars.GetAction(Sdars.TUTORIAL_BUILD_MENU) == Sdars.ACTION_BUILD)
                    {
                        Build(CONDUIT, CONDUIT_TILES);
                    }
                    break;

                case 11:
                    ProcessMovement();
                    ProcessBuildMenu();
                    if (Sdars.GetAction(Sdars.TUTORIAL_DESTROY_MENU) == Sdars.ACTION_DECONSTRUCT)
                    {
                        // Deconstructing is accepted only over this tile, and subStage is left
                        // untouched, so the road later starts from its first tile.
                        if (ShipIsOver(DEPOSIT_IN_THE_WAY_X, DEPOSIT_IN_THE_WAY_Z))
                        {
                            NextStage();
                        }
                        else
                        {
                            beeper.BeepError();
                        }
                    }
                    break;

                case 12:
                    ProcessMovement();
                    ProcessBuildMenu();
                    if (Sdars.GetAction(Sdars.TUTORIAL_DESTROY_MENU) == Sdars.ACTION_BUILD)
                    {
                        Build(ROAD, ROAD_TILES);
                    }
                    break;

                case 13:
                    ProcessMovement();
                    ProcessBuildMenu();
                    // No key is needed here; reaching the tile is enough.
                    if (ShipIsOver(DWELLING_X, DWELLING_Z))
                    {
                        NextStage();
                    }
                    break;

                case 14:
                    ProcessMovement();
                    ProcessBuildMenu();
                    // From stage 14, GetGeneralMenu returns the menu that offers the cargo bay.
                    if (generalAction == Sdars.ACTION_CARGO_BAY)
                    {
                        NextStage();
                    }
                    break;

                case 15:
                    ProcessCargoBay();
                    break;

                case 16:
                    ProcessMovement();
                    ProcessBuildMenu();
                    if (Sdars.GetAction(Sdars.TUTORIAL_DESTROY_MENU) == Sdars.ACTION_BUILD)
                    {
                        Build(YARD, YARD_TILES);
                    }
                    break;

                case 18:
                    ProcessMovement();
                    ProcessBuildMenu();
                    if (Sdars.GetAction(Sdars.TUTORIAL_COLLECT_ORE_MENU) == Sdars.ACTION_COLLECT)
                    {
                        NextStage();
                    }
                    break;

                case 19:
                    ProcessMovement();
                    ProcessBuildMenu();
                    if (Sdars.GetAction(Sdars.TUTORIAL_DESTROY_MENU) == Sdars.ACTION_ZOOM_OUT)
                    {
                        // inEntity is still PLANET from stage 4, so ZoomOut sets systemPos to
                        // (-32, -12).
                        ZoomOut();
                    }
                    break;

                case 22:
                    ProcessMovement();
                    if (Sdars.GetAction(Sdars.TUTORIAL_DOCK_MENU) == Sdars.ACTION_INTERFACE)
                    {
                        // A docking key pressed anywhere but the port only beeps an error.
                        if (ShipIsOver(DOCKING_PORT_X, DOCKING_PORT_Z))
                        {
                            NextStage();
                        }
                        else
                        {
                            beeper.BeepError();
                        }
                    }
                    break;

                case 23:
                    if (generalAction == Sdars.ACTION_SCRAP_SHOP)
                    {
                        NextStage();
                    }
                    break;

                case 24:
                    if (Sdars.GetAction(Sdars.TUTORIAL_SELL_MENU) == Sdars.ACTION_SELL)
                    {
                        TutorialState.subStage++;
                        // subStage starts at 0 from NextStage. Sales 1 to 5 beep an
                        // acknowledgement, and the sixth moves on.
                        if (TutorialState.subStage == ORE_TO_SELL)
                        {
                            NextStage();
                        }
                        else
                        {
                            beeper.BeepAcknowledge();
                        }
                    }
                    break;

                case 25:
                    // At stage 25, GetGeneralMenu returns TUTORIAL_LEAVE_STATION_MENU, which is
                    // where ACTION_BACK is read.
                    if (generalAction == Sdars.ACTION_BACK)
                    {
                        NextStage();
                    }
                    break;
            }
        }

        // The menu of general actions that TutorialRenderer draws in the bottom right corner at this stage
        private static SdarsButton[] GetGeneralMenu()
        {
            // The tests run from the highest stage down, and LAST_STAGE comes first because 26
            // would also pass >= 25. For example, stage 24 fails the first two tests and gets
            // TUTORIAL_STATION_MENU.
            if (TutorialState.stage == LAST_STAGE)
            {
                return Sdars.TUTORIAL_GENERAL_MENU;
            }
            if (TutorialState.stage >= 25)
            {
                return Sdars.TUTORIAL_LEAVE_STATION_MENU;
            }
            if (TutorialState.stage >= 23)
            {
                return Sdars.TUTORIAL_STATION_MENU;
            }
            if (TutorialState.stage >= 14)
            {
                return Sdars.TUTORIAL_GENERAL_CARGO_BAY_MENU;
            }
            return Sdars.TUTORIAL_GENERAL_MENU;
        }

        private void NextStage()
        {
            beeper.BeepAcknowledge();

            if (TutorialState.stage == LAST_STAGE)
            {
                ProgramState.mode = ProgramMode.MENU;
                // The stage stays at 26 on leaving.
                return;
            }

            TutorialState.stage++;
            // Resetting subStage lets Build and the sale count start from their first tile or sale
            // in every stage.
            TutorialState.subStage = 0;
            // The text key is built after the increment, so moving to stage 5 looks up
            // "tutorialPrompt5".
            TutorialUtil.Prompt(ProgramState.language.GetText("tutorialPrompt" + TutorialState.stage));
            // This restarts the menus' growing animation for the new stage.
            Sdars.Reset();
        }

        // Flying over a body, as BodyProcessor moves the ship; the grid scrolls with it
        private void ProcessMovement()
        {
            // Each direction is tested on its own, so two keys in one tick move the ship
            // diagonally. The grid offset moves opposite to bodyPos so that it scrolls under the
            // ship, and shipDirection is 0 for up, 1 right, 2 down and 3 left.
            if (input.upKey || input.wKey)
            {
                TutorialState.bodyPosZ--;
                TutorialState.gridY++;
                TutorialState.shipDirection = 0;
                if (TutorialState.upPresses < PRESSES_PER_DIRECTION)
                {
                    TutorialState.upPresses++;
                }
            }

            if (input.downKey || input.sKey)
            {
                TutorialState.bodyPosZ++;
                TutorialState.gridY--;
                TutorialState.shipDirection = 2;
                if (TutorialState.downPresses < PRESSES_PER_DIRECTION)
                {
                    TutorialState.downPresses++;
                }
            }

            if (input.leftKey || input.aKey)
            {
                TutorialState.bodyPosX--;
                TutorialState.gridX++;
                TutorialState.shipDirection = 3;
                if (TutorialState.leftPresses < PRESSES_PER_DIRECTION)
                {
                    TutorialState.leftPresses++;
                }
            }

            if (input.rightKey || input.dKey)
            {
                TutorialState.bodyPosX++;
                TutorialState.gridX--;
                TutorialState.shipDirection = 1;
                if (TutorialState.rightPresses < PRESSES_PER_DIRECTION)
                {
                    TutorialState.rightPresses++;
                }
            }
        }

        private static bool ShipIsOver(int x, int z)
        {
            return TutorialState.bodyPosX == x && TutorialState.bodyPosZ == z;
        }

        // Leaving the body for the space view: the ship is where the body is
        private void ZoomOut()
        {
            // Rows of ENTITY_POSITIONS follow the entity indices, so inEntity PLANET gives (-32,
            // -12).
            TutorialState.systemPosX = ENTITY_POSITIONS[TutorialState.inEntity, 0];
            TutorialState.systemPosZ = ENTITY_POSITIONS[TutorialState.inEntity, 1];
            NextStage();
        }

        // The entity list of the space view (as SystemProcessor's): ↑↓ choose, g goes to the entity the prompt asks for
        private void ProcessEntityList(int entity)
        {
            switch (Sdars.GetAction(Sdars.VERTICAL_MENU))
            {
                case Sdars.ACTION_CURSOR_UP:
                    beeper.BeepMessage();
                    // The cursor wraps, so up from 0 goes to 2 and down from 2 goes to 0.
                    TutorialState.targetEntity = TutorialState.targetEntity > 0 ? TutorialState.targetEntity - 1 : ENTITIES - 1;
                    break;

                case Sdars.ACTION_CURSOR_DOWN:
                    beeper.BeepMessage();
                    TutorialState.targetEntity = TutorialState.targetEntity < ENTITIES - 1 ? TutorialState.targetEntity + 1 : 0;
                    break;
            }

            if (Sdars.GetAction(Sdars.TUTORIAL_GO_TO_ENTITY_MENU) == Sdars.ACTION_GO)
            {
                // Only the entity the stage passes in is accepted. Any other beeps an error and
                // leaves the ship where it is.
                if (TutorialState.targetEntity == entity)
                {
                    TutorialState.inEntity = entity;
                    TutorialState.systemPosX = ENTITY_POSITIONS[entity, 0];
                    TutorialState.systemPosZ = ENTITY_POSITIONS[entity, 1];
                    NextStage();
                }
                else
                {
                    beeper.BeepError();
                }
            }
        }

        // The build menu's choice (as BodyProcessor's): Ctrl+↑↓, round the menu
        private void ProcessBuildMenu()
        {
            switch (Sdars.GetAction(Sdars.CTRL_VERTICAL_MENU))
            {
                case Sdars.ACTION_CTRL_CURSOR_UP:
                    beeper.BeepMessage();
                    TutorialState.buildMenuChoice = TutorialState.buildMenuChoice > 0 ? TutorialState.buildMenuChoice - 1 : BUILD_MENU_LENGTH - 1;
                    break;

                case Sdars.ACTION_CTRL_CURSOR_DOWN:
                    beeper.BeepMessage();
                    TutorialState.buildMenuChoice = TutorialState.buildMenuChoice < BUILD_MENU_LENGTH - 1 ? TutorialState.buildMenuChoice + 1 : 0;
                    break;
            }
        }

        // Builds the chosen item on the next of the tiles pointed out, if that is what the ship is over
        private void Build(int item, int[,] tiles)
        {
            // The tile checked is tiles[subStage], so the ship must be over the next tile in array
            // order. A wrong item or a wrong tile beeps and changes nothing.
            if (TutorialState.buildMenuChoice != item ||
                !ShipIsOver(tiles[TutorialState.subStage, 0], tiles[TutorialState.subStage, 1]))
            {
                beeper.BeepError();
                return;
            }

            TutorialState.subStage++;
            // subStage never passes the row count, because reaching it ends the stage and
            // NextStage resets it. For example, the third correct conduit build makes subStage 3
            // and moves on.
            if (TutorialState.subStage == tiles.GetLength(0))
            {
                NextStage();
            }
            else
            {
                beeper.BeepAcknowledge();
            }
        }

        // The cargo bay (as CargoBayProcessor's selector, round the rows and columns); the workers are beamed down
        private void ProcessCargoBay()
        {
            switch (Sdars.GetAction(Sdars.CARDINAL_MOVEMENT_MENU))
            {
                case Sdars.ACTION_CURSOR_UP:
                    beeper.BeepAcknowledge();
                    // Every move wraps within its row or column. Up from bay 2 in row 0 goes to 2
                    // + 30 - 5 = 27, and down from 27 returns to 2. Left from bay 5 in column 0
                    // goes to 9, and right from 9 returns to 5.
                    TutorialState.cargoChoice = TutorialState.cargoChoice < CARGO_BAYS_WIDE ? TutorialState.cargoChoice + CARGO_BAYS - CARGO_BAYS_WIDE : TutorialState.cargoChoice - CARGO_BAYS_WIDE;
                    break;

                case Sdars.ACTION_CURSOR_DOWN:
                    beeper.BeepAcknowledge();
                    TutorialState.cargoChoice = TutorialState.cargoChoice >= CARGO_BAYS - CARGO_BAYS_WIDE ? TutorialState.cargoChoice - CARGO_BAYS + CARGO_BAYS_WIDE : TutorialState.cargoChoice + CARGO_BAYS_WIDE;
                    break;

                case Sdars.ACTION_CURSOR_LEFT:
                    beeper.BeepAcknowledge();
                    TutorialState.cargoChoice = TutorialState.cargoChoice % CARGO_BAYS_WIDE == 0 ? TutorialState.cargoChoice + CARGO_BAYS_WIDE - 1 : TutorialState.cargoChoice - 1;
                    break;

                case Sdars.ACTION_CURSOR_RIGHT:
                    beeper.BeepAcknowledge();
                    TutorialState.cargoChoice = TutorialState.cargoChoice % CARGO_BAYS_WIDE == CARGO_BAYS_WIDE - 1 ? TutorialState.cargoChoice - CARGO_BAYS_WIDE + 1 : TutorialState.cargoChoice + 1;
                    break;
            }

            if (Sdars.GetAction(Sdars.TUTORIAL_CARGO_BAY_MENU) == Sdars.ACTION_BEAM_OUT)
            {
                // Beaming out from any other bay only beeps an error, and the selector stays where
                // it is.
                if (TutorialState.cargoChoice == WORKERS_BAY)
                {
                    NextStage();
                }
                else
                {
                    beeper.BeepError();
                }
            }
        }
    }
}
