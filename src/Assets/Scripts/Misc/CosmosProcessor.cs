/*
 * Drives the cosmos (star map) screen once per call to Process. Each call either pans a free-look
 * view, or moves the player between systems and handles that screen's context menu, and then
 * always advances two timers. Arrow or WASD keys in the player branch pick a new target system.
 * The movement timer then steps GameState.cosmosPos one unit at a time until it reaches that
 * system and sets GameState.systemAvailable again. All state is shared through the static
 * GameState, ProgramState and Sdars, so the order of calls in Process matters.
 */
using System;

namespace Game {
    internal class CosmosProcessor {
        private Beeper beeper;
        private Input input;
        /// <summary>
        /// Time of the last movement step, in the units ProgramUtil.GetMillis returns; starting at
        /// 0 makes the first check fire at once.
        /// </summary>
        private long lastMovementUpdate;
        /// <summary>
        /// Time of the last wormhole rip tick, compared the same way as lastMovementUpdate.
        /// </summary>
        private long lastWormholeRipUpdate;
        /// <summary>
        /// One instance reused for every ZoomIn placement and drift roll.
        /// </summary>
        private Random random;

        public CosmosProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;
            random = new Random();
        }

        /// <summary>
        /// Panning and player movement exclude each other in a frame, but ProcessTimers runs in
        /// both, so travel and the rip countdown continue while the view is panned.
        /// </summary>
        public void Process() {
            long currentTime = ProgramUtil.GetMillis();
            System system = PlayerUtil.GetCurrentSystem();

            if (GameState.panningView) {
                ProcessPanningMovement();
                ProcessPanningMenu();
            }
            else {
                ProcessPlayerMovement(system);
                // Read again because ProcessPlayerMovement may have just changed
                // GameState.inSystem; the menu and timers then work with the new target rather
                // than the one read at the start.
                system = PlayerUtil.GetCurrentSystem();
                ProcessNotPanningMenu(system);
            }

            ProcessTimers(system, currentTime);
        }

        private void ProcessPanningMovement() {
            // Only one axis moves per call, with up/W taking priority over down/S, then left/A,
            // then right/D. Each offset is held in -240..240, and the hover is recomputed only
            // when an offset actually changes.
            if (GameState.perspective == 0 && !ProgramState.typing) {
                if (input.upKey || input.wKey) {
                    if (GameState.viewPanOffsetZ > -240) {
                        GameState.viewPanOffsetZ--;

                        UpdateHoveringSystem();
                    }
                }
                else if (input.downKey || input.sKey) {
                    if (GameState.viewPanOffsetZ < 240) {
                        GameState.viewPanOffsetZ++;

                        UpdateHoveringSystem();
                    }
                }
                else if (input.leftKey || input.aKey) {
                    if (GameState.viewPanOffsetX > -240) {
                        GameState.viewPanOffsetX--;

                        UpdateHoveringSystem();
                    }
                }
                else if (input.rightKey || input.dKey) {
                    if (GameState.viewPanOffsetX < 240) {
                        GameState.viewPanOffsetX++;

                        UpdateHoveringSystem();
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan of the first systemCount slots, skipping nulls. It picks the first system
        /// whose x/z equals the ship position plus the pan offset, and leaves -1 when none lies
        /// there.
        /// </summary>
        private void UpdateHoveringSystem() {
            GameState.hoveringSystemIndex = -1;

            for (int i = 0; i < GameState.systemCount; i++) {
                System system = GameState.systems[i];

                if (system != null) {
                    int currentSystemPosX = GameState.cosmosPosX + GameState.viewPanOffsetX;
                    int currentSystemPosZ = GameState.cosmosPosZ + GameState.viewPanOffsetZ;

                    if (system.x == currentSystemPosX && system.z == currentSystemPosZ) {
                        GameState.hoveringSystemIndex = i;
                        break;
                    }
                }
            }
        }

        private void ProcessPanningMenu() {
            if (!ProgramState.typing) {
                if (!ProgramState.keyLock) {
                    // Action 29 is offered only while a system is hovered, because its case below
                    // indexes GameState.systems with hoveringSystemIndex.
                    Sdars.availableActions[29] = GameState.hoveringSystemIndex > -1;

                    int action = Sdars.GetAction(Sdars.COSMOS_PANNING_CONTEXT_MENU);

                    switch (action) {
                        case 107:
                            beeper.BeepAcknowledge();

                            InterfaceUtil.InitialiseSearchForSystem();
                            break;
                        case 29:
                            beeper.BeepAcknowledge();

                            SystemUtil.Flag(GameState.systems[GameState.hoveringSystemIndex]);
                            break;
                        // This menu is only processed while panning, so toggling here always
                        // leaves panning mode; clearing the hover index first keeps it from
                        // pointing at a stale system.
                        case 109:
                            Sdars.Reset();

                            GameState.hoveringSystemIndex = -1;

                            GameState.panningView = !GameState.panningView;
                            break;
                    }
                }
            }
        }

        private void ProcessPlayerMovement(System inSystem) {
            // CentreCamera runs every frame outside panning, even while typing or key-locked, so
            // any leftover pan offset keeps easing back to zero.
            if (GameState.perspective == 0) {
                CentreCamera();

                if (!ProgramState.typing) {
                    if (!ProgramState.keyLock) {
                        // A new jump is accepted only after the movement timer has brought the
                        // ship onto its current target system.
                        if (GameState.systemAvailable) {
                            if (ActionUtil.CanPerform(1)) {
                                if (input.upKey || input.wKey) {
                                    // Each of the four directions follows the same pattern with a
                                    // different field of inSystem. The index must be set and its
                                    // slot non-null. There must be petroop left, or the warning
                                    // and error beep play instead. On success the target changes
                                    // and systemAvailable is cleared, which blocks further jumps
                                    // until the ship arrives.
                                    if (inSystem.n > -1 && GameState.systems[inSystem.n] != null) {
                                        if (GameState.petroop > 0) {
                                            beeper.BeepMessage();

                                            GameState.inSystem = inSystem.n;
                                            GameState.systemAvailable = false;

                                            ParticleUtil.Reset();

                                            UsePetroop();
                                        }
                                        else {
                                            ProgramUtil.Warn(ProgramState.language.GetText("petroopEmpty"));

                                            beeper.BeepError();
                                        }
                                    }
                                    else {
                                        beeper.BeepError();
                                    }
                                }
                                else if (input.downKey || input.sKey) {
                                    if (inSystem.s > -1 && GameState.systems[inSystem.s] != null) {
                                        if (GameState.petroop > 0) {
                                            beeper.BeepMessage();

                                            GameState.inSystem = inSystem.s;
                                            GameState.systemAvailable = false;

                                            ParticleUtil.Reset();

                                            UsePetroop();
                                        }
                                        else {
                                            ProgramUtil.Warn(ProgramState.language.GetText("petroopEmpty"));

                                            beeper.BeepError();
                                        }
                                    }
                                    else {
                                        beeper.BeepError();
                                    }
                                }
                                else if (input.leftKey || input.aKey) {
                                    if (inSystem.w > -1 && GameState.systems[inSystem.w] != null) {
                                        if (GameState.petroop > 0) {
                                            beeper.BeepMessage();

                                            GameState.inSystem = inSystem.w;
                                            GameState.systemAvailable = false;

                                            ParticleUtil.Reset();

                                            UsePetroop();
                                        }
                                        else {
                                            ProgramUtil.Warn(ProgramState.language.GetText("petroopEmpty"));

                                            beeper.BeepError();
                                        }
                                    }
                                    else {
                                        beeper.BeepError();
                                    }
                                }
                                else if (input.rightKey || input.dKey) {
                                    if (inSystem.e > -1 && GameState.systems[inSystem.e] != null) {
                                        if (GameState.petroop > 0) {
                                            beeper.BeepMessage();

                                            GameState.inSystem = inSystem.e;
                                            GameState.systemAvailable = false;

                                            ParticleUtil.Reset();

                                            UsePetroop();
                                        }
                                        else {
                                            ProgramUtil.Warn(ProgramState.language.GetText("petroopEmpty"));

                                            beeper.BeepError();
                                        }
                                    }
                                    else {
                                        beeper.BeepError();
                                    }
                                }
                            }
                            else {
                                // When ActionUtil.CanPerform(1) refuses, feedback is given only if
                                // a movement key is actually held.
                                if (input.upKey || input.wKey || input.downKey || input.sKey || input.leftKey || input.aKey || input.rightKey || input.dKey) {
                                    ActionUtil.FlagCannotPerform(beeper);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each axis moves a tenth of its offset toward zero, truncated, with a minimum step of 1.
        /// For example, 37 gives 3.7, truncated to 3, leaving 34. An offset of 5 gives 0, raised to
        /// 1, leaving 4. For -37, -3.7 truncates toward zero to -3, and subtracting it gives -34.
        /// The step never exceeds the offset's size, so the offset reaches 0 without overshooting.
        /// </summary>
        private void CentreCamera() {
            if (GameState.viewPanOffsetX > 0) {
                int point = (int)((float)GameState.viewPanOffsetX / 10f);

                if (point < 1) {
                    point = 1;
                }

                GameState.viewPanOffsetX -= point;
            }

            if (GameState.viewPanOffsetX < 0) {
                int point = (int)((float)GameState.viewPanOffsetX / 10f);

                if (point > -1) {
                    point = -1;
                }

                GameState.viewPanOffsetX -= point;
            }

            if (GameState.viewPanOffsetZ > 0) {
                int point = (int)((float)GameState.viewPanOffsetZ / 10f);

                if (point < 1) {
                    point = 1;
                }

                GameState.viewPanOffsetZ -= point;
            }

            if (GameState.viewPanOffsetZ < 0) {
                int point = (int)((float)GameState.viewPanOffsetZ / 10f);

                if (point > -1) {
                    point = -1;
                }

                GameState.viewPanOffsetZ -= point;
            }
        }

        private void ProcessNotPanningMenu(System system) {
            if (GameState.perspective == 0) {
                if (!ProgramState.typing) {
                    if (!ProgramState.keyLock) {
                        // Availability is set before GetAction. Action 30 needs a type 3 system
                        // and addon 146, while 26 and 29 need the ship to be on its system.
                        Sdars.availableActions[30] = system.type == 3 && AttributeUtil.Contains(GameState.addons, 146);
                        Sdars.availableActions[26] = GameState.systemAvailable;
                        Sdars.availableActions[29] = GameState.systemAvailable;

                        int action = Sdars.GetAction(Sdars.COSMOS_NOT_PANNING_CONTEXT_MENU);

                        switch (action) {
                            case 26:
                                beeper.BeepAcknowledge();

                                ZoomIn(system);
                                break;
                            case 29:
                                beeper.BeepAcknowledge();

                                SystemUtil.Flag(system);
                                break;
                            case 30:
                                UseWormhole();
                                break;
                            // Offsets are zeroed before panning begins, so UpdateHoveringSystem
                            // tests the ship's own position first.
                            case 108:
                                Sdars.Reset();
                                GameState.viewPanOffsetX = GameState.viewPanOffsetZ = 0;

                                GameState.panningView = !GameState.panningView;

                                UpdateHoveringSystem();
                                break;
                            // Actions 27 and 28 are accepted here but do nothing.
                            case 27:
                                break;
                            case 28:
                                break;
                        }

                        // The plus key is a shortcut for action 26. Sdars.lastAction is set to 26
                        // first so the menu records it as the last action.
                        if (input.plusKey && GameState.systemAvailable) {
                            Sdars.lastAction = 26;

                            beeper.BeepMessage();

                            ZoomIn(system);
                        }
                    }
                }
            }
        }

        private void ZoomIn(System system) {
            SpaceDrawUtil.ClearDetailBuffer();

            GameState.targetEntity = GameState.inEntity = -1;

            // The game transitions to 100 while the perspective is kept unchanged.
            GameUtil.Transition(100, GameState.perspective);

            GameState.centreScale = 1;

            GameState.wormholeTargetSystem = -1;

            // The start point lies on a circle of radius 64 at one of eight angles, 0 to 315 in
            // steps of 45. Multiplying by pi/180 turns degrees into radians. For 45 degrees, 64 ×
            // 0.7071 = 45.25, which truncates to 45 on both axes. At 0 degrees the point is (0,
            // 64).
            int randomAngle = random.Next(8) * 45;

            GameState.systemRealX = GameState.systemPosX = (int) (64d * Math.Sin(randomAngle * 0.017453292519943295));
            GameState.systemRealZ = GameState.systemPosZ = (int) (64d * Math.Cos(randomAngle * 0.017453292519943295));

            // Next(-10, 10) yields -10 to 9, so each drift component ranges from -0.5 to 0.45.
            GameState.systemVelocityX = random.Next(-10, 10) * 0.05f;
            GameState.systemVelocityZ = random.Next(-10, 10) * 0.05f;

            // The welcome transmissions are tied to specific system indices and sent only on the
            // first zoom into an unvisited system.
            if (!system.visited) {
                if (GameState.inSystem == GameState.lintorSystemIndex) {
                    TransmissionUtil.Send(12, GameState.inSystem, ProgramState.language.GetText("lintorianWelcome"));
                }

                if (GameState.inSystem == GameState.beebopSystemIndex) {
                    TransmissionUtil.Send(5, GameState.inSystem, ProgramState.language.GetText((GameState.doggos ? "beeboopWelcomeDoggo" : "beeboopWelcomeCatto")));
                }

                if (GameState.inSystem == GameState.grogothSystemIndex) {
                    TransmissionUtil.Send(24, GameState.inSystem, ProgramState.language.GetText("grogWelcome"));
                }
            }

            // The old flag is captured before it is set, so the visit counter increases once per
            // system.
            bool newlyVisited = !system.visited;

            system.visited = true;

            if (newlyVisited) {
                GameState.visitedSystems++;

                // The check uses ==, so the headline is set only on the zoom that brings the count
                // to exactly 64.
                if (GameState.visitedSystems == 64) {
                    GameState.headline = ProgramState.language.GetText("eventGrogReveal");
                }
            }
        }

        private void UseWormhole() {
            // Requires inventory item 39 unless unlimited mode is on. InventoryUtil.Take(39) is
            // still called on success in either case.
            if (InventoryUtil.Contains(39) || GameState.unlimitedMode) {
                int preWormholeSystem = GameState.inSystem;

                bool wormholeTargeted = CosmosUtil.TargetNextWormhole();

                // The jump fails when no wormhole is targeted or the target is the system already
                // occupied. The target is cleared either way.
                if (GameState.wormholeTargetSystem == preWormholeSystem || !wormholeTargeted) {
                    beeper.BeepError();

                    ProgramUtil.Warn(ProgramState.language.GetText("wormholedFail"));

                    GameState.wormholeTargetSystem = -1;
                }
                else {
                    beeper.BeepAcknowledge();

                    GameState.wormholedFromSystem = GameState.inSystem;
                    // The rip countdown starts at 20, and ProcessWormholeRipTimer lowers it by one
                    // every 10 time units. Once it hits zero, wormholedFromSystem is cleared on
                    // the next tick.
                    GameState.wormholeRipTicks = 20;

                    // The offset is set to old minus new coordinates, and cosmosPos is later set
                    // to the new system. The viewed point cosmosPos + offset therefore still
                    // equals the old system's position. CentreCamera then eases the view over to
                    // the new system.
                    GameState.viewPanOffsetX = GameState.systems[GameState.inSystem].x - GameState.systems[GameState.wormholeTargetSystem].x;
                    GameState.viewPanOffsetZ = GameState.systems[GameState.inSystem].z - GameState.systems[GameState.wormholeTargetSystem].z;

                    GameState.inSystem = GameState.wormholeTargetSystem;

                    System wormholeSystem = PlayerUtil.GetCurrentSystem();

                    InventoryUtil.Take(39);

                    ProgramUtil.Message(ProgramState.language.GetText("wormholed", wormholeSystem.name));

                    GameState.centreScale = 1;

                    GameState.targetEntity = -1;
                    GameState.inEntity = -1;

                    GameState.wormholeTargetSystem = -1;

                    // Unlike a normal jump, the ship position is placed directly on the
                    // destination. The next movement tick finds zero distance and marks the system
                    // available.
                    GameState.cosmosPosX = wormholeSystem.x;
                    GameState.cosmosPosZ = wormholeSystem.z;

                    // The first successful wormhole sends a transmission and awards 10000 chits,
                    // once only, since hasWormholed is set immediately after.
                    if (!GameState.hasWormholed) {
                        TransmissionUtil.Send(GameState.doggos ? (byte) 27 : (byte) 0, ProgramState.language.GetText("firstWormhole", 10000));

                        GameState.chits += 10000;
                    }

                    GameState.hasWormholed = true;
                }
            }
            else {
                ProgramUtil.Warn(ProgramState.language.GetText("wormholedNoNipperBar"));
            }
        }

        private void ProcessTimers(System system, long currentTime) {
            ProcessMovementTimer(system, currentTime);
            ProcessWormholeRipTimer(currentTime);
        }

        /// <summary>
        /// The step interval depends on ship component 0 and addon 150, in descending order 500,
        /// 300, 100 and 10. Addon 150 always shortens the interval.
        /// </summary>
        private void ProcessMovementTimer(System system, long currentTime) {
            int travelTimerTicks;

            if (GameState.shipComponents[0]) {
                if (AttributeUtil.Contains(GameState.addons, 150)) {
                    travelTimerTicks = 300;
                }
                else {
                    travelTimerTicks = 500;
                }
            }
            else {
                if (AttributeUtil.Contains(GameState.addons, 150)) {
                    travelTimerTicks = 10;
                }
                else {
                    travelTimerTicks = 100;
                }
            }

            // Each tick moves one unit along the axis with the larger remaining distance; ties go
            // to Z. From (0,0) toward a system at (3,2), xDist 3 beats 2, so X goes to 1. At (1,0)
            // both distances are 2, so Z moves next. shipDirection records the last move as 1 for
            // +X, 3 for -X, 2 for +Z and 0 for -Z.
            if (currentTime >= lastMovementUpdate + travelTimerTicks) {
                if (GameState.systems.Length > 0) {
                    int xDist = Math.Abs(GameState.cosmosPosX - system.x);
                    int zDist = Math.Abs(GameState.cosmosPosZ - system.z);

                    if (xDist > zDist) {
                        if (GameState.cosmosPosX < system.x) {
                            GameState.cosmosPosX++;

                            GameState.shipDirection = 1;
                        }
                        else if (GameState.cosmosPosX > system.x) {
                            GameState.cosmosPosX--;

                            GameState.shipDirection = 3;
                        }
                    }
                    else {
                        if (GameState.cosmosPosZ < system.z) {
                            GameState.cosmosPosZ++;

                            GameState.shipDirection = 2;
                        }
                        else if (GameState.cosmosPosZ > system.z) {
                            GameState.cosmosPosZ--;

                            GameState.shipDirection = 0;
                        }
                    }

                    // Availability is recomputed on every tick and is true only when both
                    // coordinates match the current system.
                    GameState.systemAvailable = GameState.cosmosPosX == system.x && GameState.cosmosPosZ == system.z;
                }
                else {
                    GameState.systemAvailable = false;
                }

                // Stamping the current time, rather than adding the interval, means a late frame
                // never produces extra catch-up steps.
                lastMovementUpdate = currentTime;
            }
        }

        private void ProcessWormholeRipTimer(long currentTime) {
            // The timestamp advances whether or not the countdown is running. While it sits at
            // zero, each tick keeps resetting wormholedFromSystem to -1.
            if (currentTime >= lastWormholeRipUpdate + 10) {
                if (GameState.wormholeRipTicks > 0) {
                    GameState.wormholeRipTicks--;
                }
                else {
                    GameState.wormholedFromSystem = -1;
                }

                lastWormholeRipUpdate = currentTime;
            }
        }

        /// <summary>
        /// Callers check for petroop above zero first, so this goes from at least 1 down to at
        /// least 0. A warning is shown when the count lands on 1 or on 0.
        /// </summary>
        private void UsePetroop() {
            GameState.petroop--;

            if (GameState.petroop == 1) {
                ProgramUtil.Warn(ProgramState.language.GetText("lowPetroop"));
            }

            if (GameState.petroop == 0) {
                ProgramUtil.Warn(ProgramState.language.GetText("noPetroop"));
            }
        }
    }
}
