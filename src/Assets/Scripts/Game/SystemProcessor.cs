/*
 * Drives the in-system view: each call reads the millisecond clock and the current system, handles
 * menu actions, zoom keys, target cursor or view panning while the perspective is 0, and then
 * advances the time-gated simulation steps. Each timer step compares the passed time with its own
 * last-run field on this instance, so steps run at fixed intervals (10 or 30, 30, 50, 100 and 20
 * ms) however often Process or ProcessInBackground is called. ProcessInBackground runs the same
 * timers without any input handling. Menu availability, ship position and velocity, target and
 * in-entity indices, wormhole target and particle lists all live in the static GameState,
 * ProgramState and Sdars, so the methods pass results through that shared state rather than return
 * values. systemOrbitSize is refreshed at the start of each call, before the timers read it.
 */
using System;

namespace Game
{
    /// <summary>
    /// Keeps the per-step last-run times and the movement countdown between calls, so the same
    /// instance has to be reused for the intervals to hold; a new instance starts every last-run
    /// time at 0, so each step runs on its first call.
    /// </summary>
    internal class SystemProcessor
    {
        /// <summary>
        /// Countdown between ship position steps in ProcessPlayerMovementTimer: a branch moves the
        /// ship only while this is at or below 0; it is reset to 3 when shipComponents[1] is true
        /// and otherwise decremented by one per movement tick, so with that component set the
        /// position changes on one movement tick in four.
        /// </summary>
        private int moveTicks;
        /// <summary>
        /// Orbit size of the current system's type, set by Process and ProcessInBackground before
        /// the timers run; the free-space drift uses twice this as the X radius and this as the Z
        /// radius, giving a target ellipse twice as wide as it is deep.
        /// </summary>
        private int systemOrbitSize;
        /// <summary>
        /// Last-run times in milliseconds for each timer step. A step runs when the passed time
        /// reaches its last time plus its interval and then stores the passed time, so missed
        /// intervals are not caught up: a 45 ms gap still gives a single 30 ms step.
        /// </summary>
        private long lastPlayerMovementUpdate;
        private long lastEntityParticleTime;
        /// <summary>
        /// Last-run time for ProcessSystemTimer, which calls system.Tick every 100 ms.
        /// </summary>
        private long lastSystemEntityAngleTime;
        private long lastOrbitUpdate;
        private long lastParticlesUpdate;
        /// <summary>
        /// Shared source for particle chance rolls, spread angles, firework colours and the suffix
        /// of the static transmission text key.
        /// </summary>
        private readonly Random random;
        private Beeper beeper;
        private Input input;

        /// <summary>
        /// The input flags are read by the menu and panning methods; the beeper gives audio
        /// feedback for accepted, refused and informational actions.
        /// </summary>
        public SystemProcessor(Input input, Beeper beeper)
        {
            this.input = input;
            this.beeper = beeper;
            this.random = new Random();
        }

        /// <summary>
        /// Input is handled only while perspective is 0, panning handling or entity-menu handling
        /// being chosen by panningView; the timers run in every case and after the input step, so a
        /// target, zoom or wormhole choice made in this call is already visible to the movement
        /// step in the same call.
        /// </summary>
        public void Process()
        {
            // Read once so all five timer steps compare against the same instant.
            long time = ProgramUtil.GetMillis();
            System system = PlayerUtil.GetCurrentSystem();
            this.systemOrbitSize = SystemUtil.GetOrbitSize(system.type);
            if (GameState.perspective == (byte)0)
            {
                if (GameState.panningView)
                {
                    ProcessPanningMenu(system);
                    ProcessPanningMovement(system);
                }
                else
                {
                    ProcessEntityMenu(system);
                    ProcessCursorControls(system);
                }
            }
            ProcessTimers(system, time);
        }

        /// <summary>
        /// Runs the same timer work as Process but handles no keys or menu actions, so movement,
        /// orbit angle, system ticks and particles keep advancing at their normal intervals.
        /// </summary>
        public void ProcessInBackground()
        {
            long time = ProgramUtil.GetMillis();
            System system = PlayerUtil.GetCurrentSystem();
            systemOrbitSize = SystemUtil.GetOrbitSize(system.type);
            ProcessTimers(system, time);
        }

        /// <summary>
        /// First decides which actions of the non-panning context menu are enabled by writing
        /// Sdars.availableActions, then asks Sdars for the chosen action and dispatches it; the
        /// plus, minus, space and enter keys act as shortcuts afterwards. Nothing happens while
        /// typing or while keyLock is set.
        /// </summary>
        private void ProcessEntityMenu(System system)
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                // Action 106 is enabled whenever some target index is selected, even if that slot
                // holds no entity.
                Sdars.availableActions[106] = GameState.targetEntity > -1;
                // Action 30 needs a system of type 3 and addon 146 among the player's addons.
                Sdars.availableActions[30] = system.type == 3 && AttributeUtil.Contains(GameState.addons, (byte)146);
                // Action 29 additionally needs a non-null entity at the target index, because the
                // case below passes that entity to EntityUtil.Flag.
                Sdars.availableActions[29] = GameState.targetEntity > -1 && system.entities[GameState.targetEntity] != null;
                Sdars.availableActions[26] = GameState.bodyAvailable;
                // Action 25 needs at least one transmission and a transition stage of 0, and
                // unlimitedMode waives both conditions; with no transmissions and unlimitedMode
                // off it stays disabled whatever the stage.
                Sdars.availableActions[25] = (GameState.transmissions.Count > 0 || GameState.unlimitedMode) && (ProgramState.transitionStage == 0 || GameState.unlimitedMode);
                // Cases 27 and 28 are accepted but do nothing in this view.
                switch (Sdars.GetAction(Sdars.SYSTEM_NOT_PANNING_CONTEXT_MENU))
                {
                    case 106:
                        GoToEntity(system);
                        break;
                    case 30:
                        UseWormhole();
                        break;
                    case 29:
                        beeper.BeepAcknowledge();
                        EntityUtil.Flag(system.entities[GameState.targetEntity]);
                        break;
                    // Entering panning starts the pan point at the ship's current system position,
                    // so the view does not jump; Sdars.Reset runs before the toggle.
                    case 108:
                        Sdars.Reset();
                        GameState.viewPanOffsetX = GameState.systemPosX;
                        GameState.viewPanOffsetZ = GameState.systemPosZ;
                        GameState.panningView = !GameState.panningView;
                        break;
                    case 26:
                        beeper.BeepAcknowledge();
                        ZoomIn(system);
                        break;
                    case 25:
                        beeper.BeepMessage();
                        ZoomOut(system);
                        break;
                    case 27:
                        break;
                    case 28:
                        break;
                }
                // The plus and minus shortcuts record the same ids the menu uses (26 and 25) in
                // Sdars.lastAction and call the zoom methods directly, without reading
                // availableActions; ZoomIn itself does nothing beyond resetting smoothedShipAngle
                // when there is no current entity.
                if (input.plusKey)
                {
                    Sdars.lastAction = 26;
                    beeper.BeepMessage();
                    ZoomIn(system);
                }
                if (input.minusKey)
                {
                    Sdars.lastAction = 25;
                    beeper.BeepMessage();
                    ZoomOut(system);
                }
                // Unlike plus and minus, space or enter only goes to the entity when action 106 is
                // enabled, that is when a target is selected.
                if (input.spaceKey || input.enterKey)
                {
                    if (Sdars.availableActions[106])
                    {
                        Sdars.lastAction = 106;
                        GoToEntity(system);
                    }
                }
            }
        }

        /// <summary>
        /// Enters the targeted entity when ActionUtil allows action 2, otherwise reports the
        /// refusal through FlagCannotPerform. inEntity takes targetEntity as it is, so a target of
        /// -1 leaves the player outside any entity and the orbit angle is left unchanged.
        /// </summary>
        private void GoToEntity(System system)
        {
            if (ActionUtil.CanPerform(2))
            {
                beeper.BeepAcknowledge();
                GameState.inEntity = GameState.targetEntity;
                if (GameState.inEntity > -1)
                {
                    Entity entity = system.entities[GameState.inEntity];
                    if (entity != null)
                    {
                        // Derives the starting orbitAngle from the ship's offset to the entity:
                        // the ATanFull result for (ship X minus entity X, entity Z minus ship Z)
                        // is subtracted from 360 and wrapped by WrapValue;
                        // ProcessPlayerMovementTimer then steers toward the point on the entity's
                        // orbit at this angle.
                        GameState.orbitAngle = MathsUtil.WrapValue(360 - (int)MathsUtil.ATanFull(GameState.systemPosX - entity.x, entity.z - GameState.systemPosZ));
                    }
                }
            }
            else
            {
                ActionUtil.FlagCannotPerform(beeper);
            }
        }

        /// <summary>
        /// Same availability setup as the non-panning menu, except that action 29 only checks the
        /// target index. Actions that leave panning (wormhole, zoom in, zoom out) first turn
        /// panningView off and recentre the pan point on the ship, and only the space key works as
        /// a shortcut here.
        /// </summary>
        private void ProcessPanningMenu(System system)
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                Sdars.availableActions[106] = GameState.targetEntity > -1;
                Sdars.availableActions[30] = system.type == 3 && AttributeUtil.Contains(GameState.addons, (byte)146);
                Sdars.availableActions[29] = GameState.targetEntity > -1;
                Sdars.availableActions[26] = GameState.bodyAvailable;
                Sdars.availableActions[25] = (GameState.transmissions.Count > 0 || GameState.unlimitedMode) && (ProgramState.transitionStage == 0 || GameState.unlimitedMode);
                switch (Sdars.GetAction(Sdars.SYSTEM_PANNING_CONTEXT_MENU))
                {
                    case 106:
                        GoToEntity(system);
                        break;
                    case 30:
                        GameState.panningView = false;
                        GameState.viewPanOffsetX = GameState.systemPosX;
                        GameState.viewPanOffsetZ = GameState.systemPosZ;
                        UseWormhole();
                        break;
                    case 29:
                        beeper.BeepAcknowledge();
                        EntityUtil.Flag(system.entities[GameState.targetEntity]);
                        break;
                    // Action 109 toggles panningView without recentring the pan offsets, unlike
                    // action 108 in the non-panning menu.
                    case 109:
                        Sdars.Reset();
                        GameState.panningView = !GameState.panningView;
                        break;
                    case 26:
                        beeper.BeepAcknowledge();
                        GameState.panningView = false;
                        GameState.viewPanOffsetX = GameState.systemPosX;
                        GameState.viewPanOffsetZ = GameState.systemPosZ;
                        ZoomIn(system);
                        break;
                    case 25:
                        beeper.BeepMessage();
                        GameState.panningView = false;
                        GameState.viewPanOffsetX = GameState.systemPosX;
                        GameState.viewPanOffsetZ = GameState.systemPosZ;
                        ZoomOut(system);
                        break;
                    case 27:
                        break;
                    case 28:
                        break;
                }
                if (input.spaceKey && Sdars.availableActions[106])
                {
                    Sdars.lastAction = 106;
                    GoToEntity(system);
                }
            }
        }

        /// <summary>
        /// Moves the pan point once per call (not timer gated), by 2 in Z or 4 in X, taking only
        /// the first pressed direction in the order up, down, left, right. The limit is checked
        /// before stepping, so a value can pass ±300 by less than one step: Z at -299 becomes -301
        /// and then stops. Afterwards the nearest entity to the pan point becomes the target.
        /// </summary>
        private void ProcessPanningMovement(System system)
        {
            if (GameState.perspective == 0 && !ProgramState.typing)
            {
                if (input.upKey || input.wKey)
                {
                    if (GameState.viewPanOffsetZ > -300)
                    {
                        GameState.viewPanOffsetZ -= 2;
                    }
                }
                else if (input.downKey || input.sKey)
                {
                    if (GameState.viewPanOffsetZ < 300)
                    {
                        GameState.viewPanOffsetZ += 2;
                    }
                }
                else if (input.leftKey || input.aKey)
                {
                    if (GameState.viewPanOffsetX > -300)
                    {
                        GameState.viewPanOffsetX -= 4;
                    }
                }
                else if (input.rightKey || input.dKey)
                {
                    if (GameState.viewPanOffsetX < 300)
                    {
                        GameState.viewPanOffsetX += 4;
                    }
                }
                // Null slots are skipped; if every slot is null the target becomes -1, and on
                // equal distances the lower index wins because the comparison is strict.
                if (system.entities.Length > 0)
                {
                    int closestIndex = -1;
                    int closestDistance = int.MaxValue;
                    for (int i = 0; i < system.entities.Length; i++)
                    {
                        Entity entity = system.entities[i];
                        if (entity != null)
                        {
                            int offsetX = GameState.viewPanOffsetX - entity.x;
                            int offsetZ = GameState.viewPanOffsetZ - entity.z;
                            // The square root is truncated to an int: offsets (3, 4) give 5,
                            // offsets (1, 1) give 1.41 and so 1, so close entities can tie.
                            int distance = (int)Math.Sqrt(offsetX * offsetX + offsetZ * offsetZ);
                            if (distance < closestDistance)
                            {
                                closestIndex = i;
                                closestDistance = distance;
                            }
                        }
                    }
                    GameState.targetEntity = closestIndex;
                }
            }
        }

        /// <summary>
        /// Requires item 39 in the inventory unless unlimitedMode is on, then asks CosmosUtil to
        /// choose the next wormhole target. On success wormholeTargetSystem stays set and
        /// ProcessPlayerMovementTimer pulls the ship to the centre and completes the jump, and only
        /// then is item 39 taken.
        /// </summary>
        private void UseWormhole()
        {
            if (!InventoryUtil.Contains(39) && !GameState.unlimitedMode)
            {
                ProgramUtil.Warn(ProgramState.language.GetText("wormholedNoNipperBar"));
                return;
            }
            // The current system is read before targeting so the check below can reject a target
            // equal to it.
            int inSystem = GameState.inSystem;
            bool success = CosmosUtil.TargetNextWormhole();
            // A failed targeting or a target equal to the current system clears
            // wormholeTargetSystem back to -1, so the movement timer never starts a jump.
            if (GameState.wormholeTargetSystem == inSystem || !success)
            {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("wormholedFail"));
                GameState.wormholeTargetSystem = -1;
                return;
            }
            beeper.BeepAcknowledge();
        }

        /// <summary>
        /// Steps the target through entity indices with wraparound in both directions. Up goes from
        /// any index above 0 to the one before it, otherwise to the last index; down goes to the
        /// next index, or from the last index to 0. With 3 entities: up from 0 gives 2, up from -1
        /// gives 2, down from -1 gives 0. Null slots are not skipped.
        /// </summary>
        private void ProcessCursorControls(System system)
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                // Both directions are disabled for a system with no entity slots, which keeps the
                // wraparound from setting the target to -1 through a length of 0.
                Sdars.availableActions[2] = system.entities.Length > 0;
                Sdars.availableActions[3] = system.entities.Length > 0;
                switch (Sdars.GetAction(Sdars.VERTICAL_MENU))
                {
                    case 2:
                        beeper.BeepMessage();
                        if (GameState.targetEntity > 0)
                        {
                            GameState.targetEntity--;
                            return;
                        }
                        GameState.targetEntity = system.entities.Length - 1;
                        return;
                    case 3:
                        beeper.BeepMessage();
                        if (GameState.targetEntity < system.entities.Length - 1)
                        {
                            GameState.targetEntity++;
                            return;
                        }
                        GameState.targetEntity = 0;
                        return;
                }
            }
        }

        /// <summary>
        /// Runs every timer step in a fixed order (movement, entity particles, orbit angle, system
        /// tick, particle and free-flight physics), each gated by its own interval. A movement step
        /// that completes a wormhole jump changes GameState.inSystem, but the later steps of this
        /// call still receive the system that was passed in.
        /// </summary>
        public void ProcessTimers(System inSystem, long currentTime)
        {
            ProcessPlayerMovementTimer(inSystem, currentTime);
            ProcessEntityParticleTimer(inSystem, currentTime);
            ProcessOrbitTimer(currentTime);
            ProcessSystemTimer(inSystem, currentTime);
            ProcessParticlesTimer(inSystem, currentTime);
        }

        /// <summary>
        /// Leaves the system view: clears particles, starts a transition through
        /// GameUtil.Transition, clears the detail buffer, drops target and in-entity, puts the
        /// cosmos position on this system's coordinates and zeroes the pan offsets.
        /// </summary>
        private void ZoomOut(System inSystem)
        {
            ParticleUtil.Reset();
            GameUtil.Transition(1, GameState.perspective);
            SpaceDrawUtil.ClearDetailBuffer();
            GameState.targetEntity = -1;
            GameState.inEntity = -1;
            GameState.cosmosPosX = inSystem.x;
            GameState.cosmosPosZ = inSystem.z;
            GameState.viewPanOffsetX = GameState.viewPanOffsetZ = 0;
            // Zeroing ticks retires every gravity particle, because ProcessGravityParticle only
            // moves particles whose ticks are above 0.
            foreach (GravityParticle gravityParticle in GameState.gravityParticles)
            {
                if (gravityParticle != null)
                {
                    gravityParticle.ticks = 0;
                }
            }
            // The usage hint is sent only while at most one system has been visited; doggos
            // selects sender 27 instead of 0, as in the other transmissions of this class.
            if (GameState.visitedSystems <= 1)
            {
                TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, ProgramState.language.GetText("petroopUsage"));
            }
        }

        /// <summary>
        /// Enters the current entity. smoothedShipAngle is set from shipDirection times 90 first
        /// (direction 2 gives 180) even when there is no entity. Entity types 5, 8, 9, 10, 11 and
        /// 13 go to the bridge path, every other type goes to the surface path, which restores the
        /// player's last position on that entity and checks story triggers.
        /// </summary>
        private void ZoomIn(System inSystem)
        {
            Transmission transmission = TransmissionUtil.GetCurrent();
            Entity entity = PlayerUtil.GetCurrentEntity(inSystem);
            GameState.smoothedShipAngle = GameState.shipDirection * 90;
            if (entity != null)
            {
                bool toBridge = entity.type == 5 || entity.type == 8 || entity.type == 9 || entity.type == 10 || entity.type == 11 || entity.type == 13;
                if (!toBridge)
                {
                    ParticleUtil.Reset();
                    GameUtil.Transition(500, GameState.perspective);
                    // The body and camera positions both start at the entity's stored last player
                    // position, so the camera begins on the player; lastSystem and lastEntity
                    // record where the player went down.
                    GameState.flipSide = entity.flipSide;
                    GameState.bodyPosX = entity.lastPlayerX;
                    GameState.bodyPosZ = entity.lastPlayerZ;
                    GameState.bodyCamPosX = GameState.bodyPosX;
                    GameState.bodyCamPosZ = GameState.bodyPosZ;
                    GameState.lastSystem = GameState.inSystem;
                    GameState.lastEntity = GameState.inEntity;
                    // Each story trigger moves storyPoint forward (8 to 9, 11 or 12 to 13), so its
                    // transmission and reward are given only once; the second trigger applies only
                    // for entity 0 of system 0.
                    if (GameState.storyPoint == 8 && (entity.name.Equals("Grog α") || entity.name.Equals("Grog ß")))
                    {
                        TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, ProgramState.language.GetText("grogEnergyFunnels"));
                        GameState.storyPoint = 9;
                    }
                    if ((GameState.storyPoint == 11 || GameState.storyPoint == 12) && GameState.inSystem == 0 && GameState.inEntity == 0)
                    {
                        TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, ProgramState.language.GetText("homeworldReward"));
                        InventoryUtil.Give(237);
                        GameState.storyPoint = 13;
                    }
                    // hasFoundSanctuary makes this message a one-time event.
                    if (!GameState.hasFoundSanctuary && TileUtil.IsSanctuary(entity))
                    {
                        TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, ProgramState.language.GetText("rocksPattern"));
                        GameState.hasFoundSanctuary = true;
                    }
                    entity.UpdateClearTile();
                }
                else
                {
                    ShipUtil.ResetBridge();
                    GameState.bridgeInterface = 1;
                    GameUtil.Transition(GameState.zoom, 1, 13);
                    // The static transmission is sent only when a current transmission exists and
                    // belongs to another system or entity; random.Next(3) picks one of three text
                    // keys, from "static0" to "static2".
                    if (transmission != null && (transmission.systemIndex != GameState.inSystem || transmission.entityIndex != GameState.inEntity))
                    {
                        TransmissionUtil.Send((byte)24, GameState.inSystem, GameState.inEntity, ProgramState.language.GetText("static" + random.Next(3).ToString()));
                    }
                }
                // Only types 3, 2 and 12 keep flipSide; for every other type, including the bridge
                // types, it is cleared after any value copied from the entity above.
                if (entity.type != 3 && entity.type != 2 && entity.type != 12)
                {
                    GameState.flipSide = false;
                }
            }
        }

        /// <summary>
        /// First updates bodyAvailable on every call, without a timer: it is true only when a
        /// current entity exists and the ship is within ±18 in X and ±9 in Z of it. For an entity
        /// at (100, 50), a ship at (115, 58) is inside and one at (120, 50) is not. The timed part
        /// then moves the ship, either orbiting, drifting or being pulled into a pending wormhole.
        /// </summary>
        private void ProcessPlayerMovementTimer(System inSystem, long currentTime)
        {
            if (inSystem.entities.Length > 0)
            {
                Entity currentEntity = PlayerUtil.GetCurrentEntity(inSystem);
                if (currentEntity == null)
                {
                    GameState.bodyAvailable = false;
                }
                else if (GameState.systemPosX >= currentEntity.x - 18 &&
                         GameState.systemPosX <= currentEntity.x + 18 &&
                         GameState.systemPosZ >= currentEntity.z - 9  &&
                         GameState.systemPosZ <= currentEntity.z + 9)
                {
                    GameState.bodyAvailable = true;
                }
                else
                {
                    GameState.bodyAvailable = false;
                }
            }
            else
            {
                GameState.bodyAvailable = false;
            }
            // The movement interval is 10 ms with addon 153 and 30 ms without it.
            if (currentTime >= lastPlayerMovementUpdate + (AttributeUtil.Contains(GameState.addons, (byte)153) ? 10 : 30))
            {
                // Normal orbit and drift movement is skipped while a wormhole jump is pending.
                if (GameState.wormholeTargetSystem == -1)
                {
                    // Records whether the ship is orbiting an entity; when false the free-space
                    // drift below steers toward an orbit round the system centre instead.
                    bool flag1;
                    if (inSystem.entities.Length > 0)
                    {
                        Entity currentEntity = PlayerUtil.GetCurrentEntity(inSystem);
                        // Without a current entity this branch only counts moveTicks down and may
                        // emit an engine particle; the drift step itself is in the !flag1 block
                        // below.
                        if (currentEntity == null)
                        {
                            flag1 = false;
                            if (moveTicks <= 0)
                            {
                                if (GameState.shipComponents[1])
                                {
                                    moveTicks = 3;
                                    // One chance in five per reset of the countdown to emit an
                                    // engine particle at the ship.
                                    if (random.Next(5) == 0)
                                    {
                                        ParticleUtil.EmitShipParticle(8, GameState.systemPosX, GameState.systemPosZ, 500, (short)8);
                                    }
                                }
                            }
                            else
                            {
                                moveTicks--;
                            }
                        }
                        else
                        {
                            flag1 = true;
                            // Approach step: moves the ship one unit per axis toward the box of
                            // ±2×orbitSize in X and ±orbitSize in Z around the entity. With
                            // orbitSize 5 and the entity at x 100, a ship at 80 moves to 81 and a
                            // ship at 95 does not move in X.
                            int orbitSize = EntityUtil.GetOrbitSize(currentEntity.type);
                            if (moveTicks <= 0)
                            {
                                if (GameState.systemPosX < currentEntity.x - orbitSize * 2)
                                {
                                    GameState.systemPosX++;
                                    GameState.systemRealX = GameState.systemPosX;
                                }
                                else if (GameState.systemPosX > currentEntity.x + orbitSize * 2)
                                {
                                    GameState.systemPosX--;
                                    GameState.systemRealX = GameState.systemPosX;
                                }
                                if (GameState.systemPosZ < currentEntity.z - orbitSize)
                                {
                                    GameState.systemPosZ++;
                                    GameState.systemRealZ = GameState.systemPosZ;
                                }
                                else if (GameState.systemPosZ > currentEntity.z + orbitSize)
                                {
                                    GameState.systemPosZ--;
                                    GameState.systemRealZ = GameState.systemPosZ;
                                }
                                if (GameState.shipComponents[1])
                                {
                                    moveTicks = 3;
                                    if (random.Next(5) == 0)
                                    {
                                        ParticleUtil.EmitShipParticle(8, GameState.systemPosX, GameState.systemPosZ, 500, (short)8);
                                    }
                                }
                            }
                            else
                            {
                                moveTicks--;
                            }
                            // The bearing is turned into one of the 30-degree sectors, rounding to
                            // the nearest: 44 gives 59/30 = 1, 46 gives 2 and 350 gives 12. The
                            // ship direction is only updated at zoom 100.
                            int angle = (int)MathsUtil.WrapValue(MathsUtil.ATanFull(GameState.systemPosX - currentEntity.x, currentEntity.z - GameState.systemPosZ));
                            if (GameState.zoom == 100)
                            {
                                GameState.shipDirection = (byte)((angle + 15) / 30);
                            }
                            // Inside the same ±18 by ±9 box used for bodyAvailable, the entity is
                            // marked visited and, with dampeners on and no parking orbit, the ship
                            // steers one unit per axis toward the orbit point at orbitAngle, gated
                            // by the same moveTicks countdown.
                            if (GameState.systemPosX >= currentEntity.x - 18 &&
                                GameState.systemPosX <= currentEntity.x + 18 &&
                                GameState.systemPosZ >= currentEntity.z - 9  &&
                                GameState.systemPosZ <= currentEntity.z + 9)
                            {
                                currentEntity.visited = true;
                                if (GameState.dampeners && !GameState.parkingOrbit)
                                {
                                    // The orbit point lies on an ellipse twice as wide as deep:
                                    // with orbitSize 5 and orbitAngle 90 the offsets are (0, 5),
                                    // since cos 90° evaluates to a tiny value that truncates to 0.
                                    int offsetX = (int)(Math.Cos(GameState.orbitAngle * Constant.TO_RADIANS) * orbitSize * 2);
                                    int offsetZ = (int)(Math.Sin(GameState.orbitAngle * Constant.TO_RADIANS) * orbitSize);
                                    if (moveTicks <= 0)
                                    {
                                        if (GameState.systemPosX < currentEntity.x + offsetX)
                                        {
                                            GameState.systemPosX++;
                                            GameState.systemRealX = GameState.systemPosX;
                                        }
                                        else if (GameState.systemPosX > currentEntity.x + offsetX)
                                        {
                                            GameState.systemPosX--;
                                            GameState.systemRealX = GameState.systemPosX;
                                        }
                                        if (GameState.systemPosZ < currentEntity.z + offsetZ)
                                        {
                                            GameState.systemPosZ++;
                                            GameState.systemRealZ = GameState.systemPosZ;
                                        }
                                        else if (GameState.systemPosZ > currentEntity.z + offsetZ)
                                        {
                                            GameState.systemPosZ--;
                                            GameState.systemRealZ = GameState.systemPosZ;
                                        }
                                    }
                                    // While orbiting, the direction uses the bearing turned by 180
                                    // degrees compared with the approach step above.
                                    angle = (int)MathsUtil.WrapValue(MathsUtil.ATanFull(GameState.systemPosX - currentEntity.x, currentEntity.z - GameState.systemPosZ) - 180);
                                    if (GameState.zoom == 100)
                                    {
                                        GameState.shipDirection = (byte)((angle + 15) / 30);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A system with no entity slots always takes the free-space drift.
                        flag1 = false;
                    }
                    // Drift target is the point at orbitAngle on an ellipse round the system
                    // origin with radii 2×systemOrbitSize and systemOrbitSize: size 20 at angle 0
                    // gives (40, 0). The ship moves only with dampeners on, no parking orbit and
                    // the countdown at or below 0.
                    if (!flag1)
                    {
                        int offsetX = (int)(Math.Cos(GameState.orbitAngle * Constant.TO_RADIANS) * systemOrbitSize * 2);
                        int offsetZ = (int)(Math.Sin(GameState.orbitAngle * Constant.TO_RADIANS) * systemOrbitSize);
                        if (GameState.dampeners && !GameState.parkingOrbit && moveTicks <= 0)
                        {
                            if (GameState.systemPosX < offsetX)
                            {
                                GameState.systemPosX++;
                                GameState.systemRealX = GameState.systemPosX;
                            }
                            else if (GameState.systemPosX > offsetX)
                            {
                                GameState.systemPosX--;
                                GameState.systemRealX = GameState.systemPosX;
                            }
                            if (GameState.systemPosZ < offsetZ)
                            {
                                GameState.systemPosZ++;
                                GameState.systemRealZ = GameState.systemPosZ;
                            }
                            else if (GameState.systemPosZ > offsetZ)
                            {
                                GameState.systemPosZ--;
                                GameState.systemRealZ = GameState.systemPosZ;
                            }
                            int angle = (int)MathsUtil.WrapValue(MathsUtil.ATanFull(GameState.systemPosX, -GameState.systemPosZ) - 180);
                            if (GameState.zoom == 100)
                            {
                                GameState.shipDirection = (byte)((angle + 15) / 30);
                            }
                        }
                    }
                }
                // A pending jump pulls the ship one unit per axis toward (0, 0) and raises
                // centreScale by 0.1 per movement step until it reaches 3; starting from 1 that
                // takes about 20 steps, roughly 600 ms at the 30 ms interval.
                if (GameState.wormholeTargetSystem > -1)
                {
                    if (GameState.centreScale < 3f)
                    {
                        if (GameState.systemPosX < 0)
                        {
                            GameState.systemPosX++;
                            GameState.systemRealX = GameState.systemPosX;
                        }
                        if (GameState.systemPosX > 0)
                        {
                            GameState.systemPosX--;
                            GameState.systemRealX = GameState.systemPosX;
                        }
                        if (GameState.systemPosZ < 0)
                        {
                            GameState.systemPosZ++;
                            GameState.systemRealZ = GameState.systemPosZ;
                        }
                        if (GameState.systemPosZ > 0)
                        {
                            GameState.systemPosZ--;
                            GameState.systemRealZ = GameState.systemPosZ;
                        }
                        GameState.centreScale += 0.1f;
                    }
                    else
                    {
                        // The jump switches inSystem, then reloads the local system so its name
                        // and visited flag refer to the destination.
                        GameState.inSystem = GameState.wormholeTargetSystem;
                        inSystem = PlayerUtil.GetCurrentSystem();
                        inSystem.visited = true;
                        // Item 39 is taken only here, when the jump completes, even though
                        // UseWormhole lets unlimitedMode start a jump without it.
                        InventoryUtil.Take(39);
                        ProgramUtil.Message(ProgramState.language.GetText("wormholed", inSystem.name));
                        // centreScale returns to 1 and target, in-entity and wormhole target are
                        // cleared so the player arrives in the new system outside any entity.
                        GameState.centreScale = 1f;
                        GameState.targetEntity = -1;
                        GameState.inEntity = -1;
                        GameState.wormholeTargetSystem = -1;
                        // The first completed jump pays 10000 chits along with its transmission;
                        // hasWormholed is then set so the bonus is not repeated.
                        if (!GameState.hasWormholed)
                        {
                            TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, ProgramState.language.GetText("firstWormhole", (short)10000));
                            GameState.chits += 10000;
                        }
                        GameState.hasWormholed = true;
                    }
                }
                // Stored on every timed run, whichever branch was taken.
                lastPlayerMovementUpdate = currentTime;
            }
        }

        /// <summary>
        /// Every 30 ms, emits ambient particles according to system type. Types 1 and 2 emit one
        /// gravity particle per step from the ellipse (30 sin, 15 cos) at a random angle, moving at
        /// about 1.5 in a direction 80 to 99 degrees further round; type 3 does the same with a
        /// 1-in-20 chance and speed 0.5. Other types may shed particles from a random entity, may
        /// eject from the type table and then add the continuous streams for types 17 to 24, 6 and
        /// 5.
        /// </summary>
        private void ProcessEntityParticleTimer(System inSystem, long currentTime)
        {
            if (currentTime >= lastEntityParticleTime + 30)
            {
                if (inSystem.type == 1 || inSystem.type == 2)
                {
                    int angle1 = random.Next(360);
                    // The sine and cosine velocity components each draw their own 0 to 19 degree
                    // offset, and the last argument is 256 or 257 with even odds.
                    ParticleUtil.EmitGravityParticle(
                        (int)(Math.Sin(angle1 * Constant.TO_RADIANS) * 30d),
                        (int)(Math.Cos(angle1 * Constant.TO_RADIANS) * 15d),
                        (float)(Math.Sin((angle1 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 1.5d),
                        (float)(Math.Cos((angle1 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 1.5d),
                        500,
                        random.Next(2) == 0 ? (short)256 : (short)257
                    );
                }
                else if (inSystem.type == 3)
                {
                    if (random.Next(20) == 0)
                    {
                        int angle1 = random.Next(360);
                        ParticleUtil.EmitGravityParticle(
                            (int)(Math.Sin(angle1 * Constant.TO_RADIANS) * 30d),
                            (int)(Math.Cos(angle1 * Constant.TO_RADIANS) * 15d),
                            (float)(Math.Sin((angle1 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.5d),
                            (float)(Math.Cos((angle1 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.5d),
                            500,
                            random.Next(2) == 0 ? (short)256 : (short)257
                        );
                    }
                }
                else
                {
                    // One chance in 20 to pick a random entity slot; an empty slot emits nothing.
                    // The velocity direction is the entity's angle minus 130 plus 0 to 19 degrees,
                    // at speed 0.5.
                    if (random.Next(20) == 0 && inSystem.entities.Length > 0)
                    {
                        int index = random.Next(inSystem.entities.Length);
                        Entity entity = inSystem.entities[index];
                        if (entity != null)
                        {
                            ParticleUtil.EmitGravityParticle(
                                entity.x,
                                entity.z,
                                (float)(Math.Sin((entity.angle - 130 + random.Next(20)) * Constant.TO_RADIANS) * 0.5d),
                                (float)(-Math.Cos((entity.angle - 130 + random.Next(20)) * Constant.TO_RADIANS) * 0.5d),
                                500,
                                random.Next(2) == 0 ? (short)256 : (short)257
                            );
                        }
                    }
                    // One chance in 50 per step for an ejection; pairs such as 19 and 26 share a
                    // call, and types not listed eject nothing.
                    if (random.Next(50) == 0)
                    {
                        switch (inSystem.type)
                        {
                            case 9:
                            case 10:
                                ParticleUtil.Eject(0, 0, 7, 500, 258);
                                break;
                            case 11:
                                ParticleUtil.Eject(0, 0, 7, 500, 259);
                                break;
                            case 12:
                                ParticleUtil.Eject(0, 0, 11, 500, 260);
                                break;
                            case 13:
                                ParticleUtil.Eject(0, 0, 13, 500, 258);
                                break;
                            case 14:
                                ParticleUtil.Eject(0, 0, 15, 500, 261);
                                break;
                            case 15:
                                ParticleUtil.Eject(0, 0, 21, 500, 258);
                                break;
                            case 16:
                                ParticleUtil.Eject(0, 0, 19, 500, 261);
                                break;
                            case 4:
                                ParticleUtil.Eject(0, 0, 3, 500, 259);
                                break;
                            case 19:
                            case 26:
                                ParticleUtil.EjectBinary(0, 7, 0, 258);
                                break;
                            case 20:
                            case 27:
                                ParticleUtil.EjectBinary(0, 7, 0, 258);
                                break;
                            case 21:
                            case 28:
                                ParticleUtil.EjectBinary(0, 7, 0, 259);
                                break;
                            case 22:
                            case 29:
                                ParticleUtil.EjectBinary(0, 11, 0, 260);
                                break;
                            case 23:
                            case 30:
                                ParticleUtil.EjectBinary(0, 13, 0, 258);
                                break;
                            case 24:
                            case 31:
                                ParticleUtil.EjectBinary(0, 15, 0, 261);
                                break;
                            case 32:
                            case 33:
                                ParticleUtil.EjectBinary(7, 7, 258, 258);
                                break;
                            case 34:
                                ParticleUtil.EjectBinary(7, 7, 258, 259);
                                break;
                            case 35:
                                ParticleUtil.EjectBinary(7, 11, 258, 260);
                                break;
                            case 36:
                                ParticleUtil.EjectBinary(7, 13, 258, 258);
                                break;
                            case 37:
                                ParticleUtil.EjectBinary(7, 15, 258, 261);
                                break;
                            case 38:
                                ParticleUtil.EjectBinary(7, 7, 258, 258);
                                break;
                            case 39:
                                ParticleUtil.EjectBinary(7, 7, 258, 259);
                                break;
                            case 40:
                                ParticleUtil.EjectBinary(7, 11, 258, 260);
                                break;
                            case 41:
                                ParticleUtil.EjectBinary(7, 13, 258, 258);
                                break;
                            case 42:
                                ParticleUtil.EjectBinary(7, 15, 258, 261);
                                break;
                            case 43:
                                ParticleUtil.EjectBinary(7, 7, 259, 259);
                                break;
                            case 44:
                                ParticleUtil.EjectBinary(7, 11, 259, 260);
                                break;
                            case 45:
                                ParticleUtil.EjectBinary(7, 13, 259, 258);
                                break;
                            case 46:
                                ParticleUtil.EjectBinary(7, 15, 259, 261);
                                break;
                            case 47:
                                ParticleUtil.EjectBinary(11, 11, 260, 260);
                                break;
                            case 48:
                                ParticleUtil.EjectBinary(11, 13, 260, 258);
                                break;
                            case 49:
                                ParticleUtil.EjectBinary(11, 15, 260, 261);
                                break;
                            case 50:
                                ParticleUtil.EjectBinary(13, 13, 258, 258);
                                break;
                            case 51:
                                ParticleUtil.EjectBinary(13, 15, 258, 261);
                                break;
                            case 52:
                                ParticleUtil.EjectBinary(15, 15, 261, 261);
                                break;
                        }
                    }
                    // Declared outside the switch because several cases assign the same working
                    // variables.
                    double x, z, pulsarX, pulsarZ;
                    float vx, vz;
                    switch (inSystem.type)
                    {
                        // Type 17 emits two streams from opposite points of an ellipse turning
                        // with cosmosClock, with radii 40 and 20 scaled by zoom / 100. At zoom 100
                        // and clock 90 the points are (0, 20) and (0, -20); each particle is
                        // spread ±15 in X and ±7 in Z around its point and moves at about 0.4.
                        case 17:
                            int angle2 = random.Next(360);
                            int angle3 = (int)(GameState.cosmosClock % 360);
                            double angleX = Math.Cos(angle3 * Constant.TO_RADIANS);
                            double angleZ = Math.Sin(angle3 * Constant.TO_RADIANS);
                            double zoomScale = GameState.zoom / 100f;
                            pulsarX = (int)(angleX * 20 * zoomScale * 2);
                            pulsarZ = (int)(angleZ * 20 * zoomScale);
                            x = (int)(angleX * 20 * -zoomScale * 2);
                            z = (int)(angleZ * 20 * -zoomScale);
                            ParticleUtil.EmitGravityParticle(
                                (int)(pulsarX + Math.Sin(angle2 * Constant.TO_RADIANS) * 15),
                                (int)(pulsarZ + Math.Cos(angle2 * Constant.TO_RADIANS) * 7),
                                (float)(Math.Sin((angle2 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.4f),
                                (float)(Math.Cos((angle2 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.4f),
                                500,
                                random.Next(2) == 0 ? (short)256 : (short)257
                            );
                            ParticleUtil.EmitGravityParticle(
                                (int)(x + Math.Sin(angle2 * Constant.TO_RADIANS) * 15),
                                (int)(z + Math.Cos(angle2 * Constant.TO_RADIANS) * 7),
                                (float)(Math.Sin((angle2 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.4f),
                                (float)(Math.Cos((angle2 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.4f),
                                500,
                                random.Next(2) == 0 ? (short)256 : (short)257
                            );
                            break;
                        // Types 18 to 24 emit only the first of the two streams that type 17 uses.
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            int angle4 = random.Next(360);
                            int angle5 = (int)(GameState.cosmosClock % 360);
                            double angleX2 = Math.Cos(angle5 * Constant.TO_RADIANS);
                            double angleZ2 = Math.Sin(angle5 * Constant.TO_RADIANS);
                            double zoomScale2 = GameState.zoom / 100f;
                            pulsarX = (int)(angleX2 * 20 * zoomScale2 * 2);
                            pulsarZ = (int)(angleZ2 * 20 * zoomScale2);
                            ParticleUtil.EmitGravityParticle(
                                (int)(pulsarX + Math.Sin(angle4 * Constant.TO_RADIANS) * 15),
                                (int)(pulsarZ + Math.Cos(angle4 * Constant.TO_RADIANS) * 7),
                                (float)(Math.Sin((angle4 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.4f),
                                (float)(Math.Cos((angle4 + 80 + random.Next(20)) * Constant.TO_RADIANS) * 0.4f),
                                500,
                                random.Next(2) == 0 ? (short)256 : (short)257
                            );
                            break;
                        // Types 6 and 5 emit two opposite particles at radius 3 in X and 1.5 in Z
                        // along pulsarAngle, moving outward at a tenth (type 6) or a half (type 5)
                        // of that offset: at pulsarAngle 0 they start at (3, 0) and (-3, 0) with X
                        // velocity 0.3 or 1.5.
                        case 6:
                            pulsarX = Math.Cos(GameState.pulsarAngle * Constant.TO_RADIANS) * 3;
                            pulsarZ = Math.Sin(GameState.pulsarAngle * Constant.TO_RADIANS) * 3 * 0.5f;
                            vx = (float)pulsarX / 10;
                            vz = (float)pulsarZ / 10;
                            ParticleUtil.EmitGravityParticle((int)pulsarX, (int)pulsarZ, vx, vz, 500, 259);
                            ParticleUtil.EmitGravityParticle((int)-pulsarX, (int)-pulsarZ, -vx, -vz, 500, 259);
                            break;
                        case 5:
                            pulsarX = Math.Cos(GameState.pulsarAngle * Constant.TO_RADIANS) * 3;
                            pulsarZ = Math.Sin(GameState.pulsarAngle * Constant.TO_RADIANS) * 3 * 0.5f;
                            vx = (float)pulsarX / 2;
                            vz = (float)pulsarZ / 2;
                            ParticleUtil.EmitGravityParticle((int)pulsarX, (int)pulsarZ, vx, vz, 500, 259);
                            ParticleUtil.EmitGravityParticle((int)-pulsarX, (int)-pulsarZ, -vx, -vz, 500, 259);
                            break;
                    }
                }
                lastEntityParticleTime = currentTime;
            }
        }

        /// <summary>
        /// Adds one degree every 50 ms and resets to 0 only once the angle exceeds 360, so both 360
        /// and 0 occur and a full cycle takes 361 steps, about 18 seconds.
        /// </summary>
        private void ProcessOrbitTimer(long currentTime)
        {
            if (currentTime >= lastOrbitUpdate + 50)
            {
                GameState.orbitAngle++;
                if (GameState.orbitAngle > 360)
                {
                    GameState.orbitAngle = 0;
                }
                lastOrbitUpdate = currentTime;
            }
        }

        /// <summary>
        /// Advances the system's own state through Tick once per 100 ms.
        /// </summary>
        private void ProcessSystemTimer(System system, long currentTime)
        {
            if (currentTime >= lastSystemEntityAngleTime + 100)
            {
                system.Tick();
                lastSystemEntityAngleTime =currentTime;
            }
        }

        /// <summary>
        /// Every 20 ms: emits an engine trail if the ship moved since the last step and dampeners
        /// are on or the ship is in an entity, records the position, steps all ship and gravity
        /// particles, and then applies free flight when dampeners are off and the ship is in no
        /// entity.
        /// </summary>
        private void ProcessParticlesTimer(System system, long currentTime)
        {
            if (currentTime >= lastParticlesUpdate + 20)
            {
                // The previous position is kept in lastSystemPosX and lastSystemPosY, the latter
                // holding the Z coordinate.
                if (GameState.systemPosX != GameState.lastSystemPosX || GameState.systemPosZ != GameState.lastSystemPosY)
                {
                    if (GameState.dampeners || GameState.inEntity > -1)
                    {
                        ParticleUtil.EmitShipParticle(8, GameState.systemPosX, GameState.systemPosZ, random.Next(50), GameState.engineColour);
                    }
                }
                GameState.lastSystemPosX = GameState.systemPosX;
                GameState.lastSystemPosY = GameState.systemPosZ;
                foreach (ShipParticle shipParticle in GameState.shipParticles)
                {
                    ParticleUtil.ProcessShipParticle(shipParticle);
                }
                foreach (GravityParticle gravityParticle in GameState.gravityParticles)
                {
                    ProcessGravityParticle(system, gravityParticle);
                }
                // Free flight integrates the float position by the velocity first, and only then
                // updates the velocity, so a new velocity takes effect on the next step.
                if (!GameState.dampeners && GameState.inEntity == -1)
                {
                    GameState.systemRealX += GameState.systemVelocityX;
                    GameState.systemRealZ += GameState.systemVelocityZ;
                    int distance = (int) MathF.Sqrt(GameState.systemRealX * GameState.systemRealX + GameState.systemRealZ * GameState.systemRealZ);
                    // Type 7 zeroes the velocity after the position update, so the ship moves once
                    // more by its old velocity and then stops.
                    if (system.type == 7)
                    {
                        GameState.systemVelocityX = 0;
                        GameState.systemVelocityZ = 0;
                    }
                    else
                    {
                        // The pull falls off linearly to 0 at distance 100 for types 1 and 2 and
                        // at 200 otherwise; Math.Max keeps it at 0 beyond that. For type 1 at
                        // distance 60 the force is 40, giving an acceleration of 0.99 × 1600 ×
                        // 0.00002 ≈ 0.032 per step along the ATanFull angle of the position.
                        int force = Math.Max(0, (system.type == 1 || system.type == 2 ? 100 : 200) - distance);
                        int angleS = (int)MathsUtil.ATanFull(GameState.systemRealX, GameState.systemRealZ);
                        // Types 1, 2, 3 and 17 pull a hundred times more strongly (0.00002) than
                        // the others (0.0000002).
                        if (system.type == 1 || system.type == 2 || system.type == 3 || system.type == 17)
                        {
                            GameState.systemVelocityX += (float)(0.99f * Math.Sin(angleS * Constant.TO_RADIANS) * force * force * 0.00002f);
                            GameState.systemVelocityZ += (float)(0.99f * Math.Cos(angleS * Constant.TO_RADIANS) * force * force * 0.00002f);
                        }
                        else
                        {
                            GameState.systemVelocityX += (float)(0.99f * Math.Sin(angleS * Constant.TO_RADIANS) * force * force * 0.0000002f);
                            GameState.systemVelocityZ += (float)(0.99f * Math.Cos(angleS * Constant.TO_RADIANS) * force * force * 0.0000002f);
                        }
                    }
                    // The integer position is the float position truncated toward zero, so -0.5
                    // becomes 0.
                    GameState.systemPosX = (int)GameState.systemRealX;
                    GameState.systemPosZ = (int)GameState.systemRealZ;
                }
                lastParticlesUpdate = currentTime;
            }
        }

        /// <summary>
        /// Only non-null particles with ticks above 0 are stepped; each step moves the particle by
        /// its velocity, then applies the same distance-based pull as the ship's free flight,
        /// without the 0.99 factor and only while the force is positive, and counts its ticks down.
        /// </summary>
        private void ProcessGravityParticle(System system, GravityParticle gravityParticle)
        {
            if (gravityParticle != null && gravityParticle.ticks > 0)
            {
                gravityParticle.x += gravityParticle.vx;
                gravityParticle.z += gravityParticle.vz;
                int distance = (int) MathF.Sqrt(gravityParticle.x * gravityParticle.x + gravityParticle.z * gravityParticle.z);
                if (system.type != 7)
                {
                    int force = (system.type == 1 || system.type == 2 ? 100 : 200) - distance;
                    if (force > 0)
                    {
                        int angleS = (int)MathsUtil.ATanFull(gravityParticle.x, gravityParticle.z);
                        if (system.type == 1 || system.type == 2 || system.type == 3 || system.type == 17)
                        {
                            gravityParticle.vx += (float)(Math.Sin(angleS * Constant.TO_RADIANS) * force * force * 0.00002f);
                            gravityParticle.vz += (float)(Math.Cos(angleS * Constant.TO_RADIANS) * force * force * 0.00002f);
                        }
                        else
                        {
                            gravityParticle.vx += (float)(Math.Sin(angleS * Constant.TO_RADIANS) * force * force * 0.0000002f);
                            gravityParticle.vz += (float)(Math.Cos(angleS * Constant.TO_RADIANS) * force * force * 0.0000002f);
                        }
                    }
                }
                gravityParticle.ticks--;
                // A type 66 particle explodes with a random firework colour once its ticks fall to
                // 3 or less; ticks are not cleared here, so the explosion repeats on each
                // remaining step while ticks stay above 0.
                if (gravityParticle.type == 66 && gravityParticle.ticks <= 3)
                {
                    ParticleUtil.Explode((int) gravityParticle.x, (int)gravityParticle.z, Constant.FIREWORK_COLOURS[random.Next(Constant.FIREWORK_COLOURS.Length)]);
                    return;
                }
                // Particles of a type below 255 that reach the open square from -4 to 4 round the
                // origin are retired by zeroing ticks and explode with 4 in place of a firework
                // colour; the 256 and 257 values used above are not below 255.
                if (gravityParticle.type < 255 && gravityParticle.x > -4 && gravityParticle.x < 4 && gravityParticle.z > -4 && gravityParticle.z < 4)
                {
                    gravityParticle.ticks = 0;
                    ParticleUtil.Explode((int) gravityParticle.x, (int)gravityParticle.z, 4);
                }
            }
        }
    }
}
