/*
 * Runs one frame of the player's time on the surface of a body. Each Process call samples the
 * tiles at and around the player's tile into shared GameState fields, passes keyboard and Sdars
 * menu input to whichever interface is open, advances seven independently throttled timers, and
 * finally resolves any pending super-structure check. Almost all state read and written here is
 * static GameState and ProgramState data shared with the rest of the program, so the order of
 * steps matters. The transient tile fields filled by GrabGroundAndAir are what the interface
 * handlers, Build, BeamUp and the mining timer act on later in the same frame. Resource changes go
 * through InventoryUtil, with feedback through Beeper sounds and ProgramUtil messages or warnings.
 */
using System;

namespace Game {
    /// <summary>
    /// Instance state is limited to timer timestamps, one Random and the injected Input and Beeper.
    /// The game data it changes lives in static GameState, ProgramState and Sdars fields.
    /// </summary>
    internal class BodyProcessor {
        /// <summary>
        /// Millisecond timestamps of each timer's last run, compared with ProgramUtil.GetMillis.
        /// They start at zero, so on the first frame each timer fires as soon as the clock value is
        /// at least its interval.
        /// </summary>
        private long lastSystemEntityAngleUpdate, lastMineUpdate, lastCosmosUpdate, lastParticlesUpdate, lastCloudsUpdate,
            lastWaveSpawnUpdate, lastWaveProcessUpdate;
        /// <summary>
        /// Single random source for salvage amounts, seed drops, zoom-out drift, bird and wave
        /// placement and the entity added by a verse portal. It is created without a fixed seed.
        /// </summary>
        private readonly Random random;

        private Beeper        beeper;
        private Input         input;
        
        public BodyProcessor(Input input, Beeper beeper) {
            this.input  = input;
            this.beeper = beeper;
            random      = new Random();
        }

        /// <summary>
        /// Called once per frame. The steps run in a fixed order because later ones read what
        /// earlier ones wrote: UpdateTransientPosition refreshes transientPlayerTileX and
        /// transientPlayerTileZ, and GrabGroundAndAir reads them to fill the transient tile fields.
        /// The interface handlers, timers and super-structure check then act on those fields.
        /// </summary>
        public void Process() {
            long currentTime  = ProgramUtil.GetMillis();
            System currentSystem = PlayerUtil.GetCurrentSystem();
            Entity currentEntity = PlayerUtil.GetCurrentEntity(currentSystem);
            // Both flags are cleared at the start of every frame, before any processing.
            GameState.bodyHasTerraformer = GameState.bodyHasEnergyFunnel = false;

            EntityUtil.UpdateTransientPosition(currentEntity);

            GrabGroundAndAir(currentSystem, currentEntity, GameState.transientPlayerTileX, GameState.transientPlayerTileZ);

            // Input is handled only while perspective is 0. The timers and the super-structure
            // check below run whatever the perspective, so the surface keeps ticking during other
            // views.
            if(GameState.perspective == 0) {
                // userInterface 0 is the main surface view. Values 1 to 4 are the interfaces that
                // InterfaceWith opens for the terraformer, energy funnel, ship factory and petroop
                // pump. Any other value handles no input here.
                switch (GameState.userInterface) {
                    case 0:
                        ProcessMainInterface(currentSystem, currentEntity, GameState.transientPlayerTileX,
                                             GameState.transientPlayerTileZ);
                        break;
                    
                    case 1:
                        ProcessTerraformerInterface(currentEntity);
                        break;
                    
                    case 2:
                        ProcessEnergyFunnelInterface(currentSystem, currentEntity, GameState.transientPlayerTileX,
                                                     GameState.transientPlayerTileZ);
                        break;
                    
                    case 3:
                        ProcessShipFactoryInterface(currentEntity);
                        break;
                    
                    case 4:
                        ProcessPetroopPumpInterface(currentEntity);
                        break;
                }
            }

            ProcessTimers(currentSystem, currentEntity, currentTime);

            // A pending check is signalled by both coordinates being at least 0.
            // CheckAreaForSuperStructure sets them back to -1, so each request is scanned once.
            if(GameState.checkForSuperStructureX > -1 && GameState.checkForSuperStructureZ > -1) {
                CheckAreaForSuperStructure(currentSystem, currentEntity, GameState.checkForSuperStructureX,
                                           GameState.checkForSuperStructureZ);
            }
        }

        /// <summary>
        /// Besides the tile directly under the player, it samples the four neighbours, the air tile
        /// and a reflection tile, and it derives transientAirStatus from the air tile and its
        /// surroundings. Everything is written to GameState for use later in the frame.
        /// </summary>
        private void GrabGroundAndAir(System system, Entity entity, int playerTileX, int playerTileZ) {
            int width       = entity.GetWidth();
            int editWidth   = entity.GetEditableWidth();
            int editDepth   = entity.GetEditableDepth();
            int editHalfW   = editWidth / 2;
            int editHalfD   = editDepth / 2;
            // diffFromX and diffFromZ are the player's offsets from the centre of the editable
            // area. On the flip side the X offset is measured from the centre of the second half,
            // which lies editWidth further right.
            float diffFromX = (float) (playerTileX - (GameState.flipSide ? editWidth : 0) - editHalfW);
            float diffFromZ = (float) (playerTileZ - editHalfD);

            // The reflection point is the player's offset scaled by 0.8333333 toward the centre,
            // truncated toward zero by the int cast. Example with editWidth 64 and editDepth 32
            // (halves 32 and 16), not flipped: a player at (42, 26) has offsets 10 and 10, so X is
            // 32 + 8.33, giving 40, and Z is 16 + 8.33, giving 24. Flipped, player X 106 gives an
            // offset of 106 - 64 - 32 = 10, so X is 64 + 32 + 8.33, giving 104.
            GameState.transientReflectionX    = (int) ((GameState.flipSide ? editWidth + editHalfW : editHalfW) + diffFromX * 0.8333333f);
            GameState.transientReflectionZ    = (int) (editHalfD + diffFromZ * 0.8333333f);

            // X is bounded by the full width and Z by the editable depth. A reflection point
            // outside that range reads as tile 0.
            if(GameState.transientReflectionX >= 0 &&
               GameState.transientReflectionX < width &&
               GameState.transientReflectionZ >= 0 &&
               GameState.transientReflectionZ < editDepth) {
                
                GameState.transientReflectionTile = entity.GetGround(
                    GameState.transientReflectionX,
                    GameState.transientReflectionZ
                );
            } else {
                GameState.transientReflectionTile = 0;
            }
            
            // Editable columns are 0 to editWidth - 1. On a body that can flip, the flip side uses
            // columns editWidth to width - 1 instead. Deconstruct, Build and BuildPlan apply the
            // same bounds.
            int boundaryMinX = 0;
            int boundaryMaxX = editWidth;
            
            if(entity.CanFlip()) {
                boundaryMinX = GameState.flipSide ? editWidth : 0;
                boundaryMaxX = GameState.flipSide ? width : editWidth;
            }

            // Looked up once per frame. Only the air tile 110 case consults it.
            bool hasLightSource = SystemUtil.HasLightSource(system);
            
            if(playerTileX >= boundaryMinX &&
               playerTileX < boundaryMaxX &&
               playerTileZ >= 0 &&
               playerTileZ < editDepth) {
                
                // The centre ground tile is read with the raw accessor and the neighbours with
                // GetGround. At the edge of the editable area a neighbour coordinate lies one tile
                // outside it; for example, north of row 0 is row -1.
                GameState.transientGroundTile      = entity.GetGroundRaw(playerTileX, playerTileZ);
                GameState.transientGroundTileNorth = entity.GetGround(playerTileX, playerTileZ - 1);
                GameState.transientGroundTileEast  = entity.GetGround(playerTileX + 1, playerTileZ);
                GameState.transientGroundTileSouth = entity.GetGround(playerTileX, playerTileZ + 1);
                GameState.transientGroundTileWest  = entity.GetGround(playerTileX - 1, playerTileZ);

                GameState.transientAirTile = entity.GetAirRaw(playerTileX, playerTileZ);

                // Two groups of air codes map straight to statuses 1 and 2, and four single codes
                // choose between a pair of statuses based on neighbouring tiles. Any other code
                // gives 0. The codes in the first two groups are exactly the pairs that ToggleTile
                // swaps, so toggling one of those tiles moves its status between 1 and 2 on the
                // next frame.
                switch(GameState.transientAirTile) {
                    case  86: case  87: case  88: case  89: case  90: case  91: case  92:
                        GameState.transientAirStatus = 1;
                        break;

                    case 105: case 106: case 107: case 108: case 112: case 113: case 117:
                        GameState.transientAirStatus = 2;
                        break;

                    case 121:
                        // Status 4 when a TREE or GRASS ground tile, or a GARDEN or BIOSPHERE air
                        // tile, is adjacent; otherwise status 3.
                        if(TileUtil.IsAdjacentToGround(entity, playerTileX, playerTileZ, TileType.TREE) ||
                           TileUtil.IsAdjacentToGround(entity, playerTileX, playerTileZ, TileType.GRASS) ||
                           TileUtil.IsAdjacentToAir(entity, playerTileX, playerTileZ, TileType.GARDEN) ||
                           TileUtil.IsAdjacentToAir(entity, playerTileX, playerTileZ, TileType.BIOSPHERE)) {
                            
                            GameState.transientAirStatus = 4;
                        } else {
                            GameState.transientAirStatus = 3;
                        }

                        break;

                    // No light source in the system gives status 5. With one, an adjacent TREE
                    // ground tile gives 6 and anything else gives 7.
                    case 110:
                        if(hasLightSource) {
                            if(TileUtil.IsAdjacentToGround(entity, playerTileX, playerTileZ, TileType.TREE)) {
                                GameState.transientAirStatus = 6;
                            } else {
                                GameState.transientAirStatus = 7;
                            }
                        } else {
                            GameState.transientAirStatus = 5;
                        }

                        break;

                    case 157:
                        // Status 9 when molten rock is adjacent on either layer, a geyser is
                        // adjacent as ground, or the player's own ground tile is molten rock;
                        // otherwise status 8.
                        if(TileUtil.IsAdjacentToGround(entity, playerTileX, playerTileZ, TileType.MOLTEN_ROCK) ||
                           TileUtil.IsAdjacentToAir(entity, playerTileX, playerTileZ, TileType.MOLTEN_ROCK) ||
                           TileUtil.IsAdjacentToGround(entity, playerTileX, playerTileZ, TileType.GEYSER) ||
                           GameState.transientGroundTile == TileType.MOLTEN_ROCK) {

                            GameState.transientAirStatus = 9;
                        } else {
                            GameState.transientAirStatus = 8;
                        }

                        break;

                    case 111:
                        // The opposite assignment to the 157 case. Nearby lithrogen on either
                        // layer, an adjacent lithrogen canister or adjacent ice gives 8, and none
                        // of them gives 9.
                        if(TileUtil.IsAdjacentToGround(entity, playerTileX, playerTileZ, TileType.LITHROGEN) ||
                           TileUtil.IsAdjacentToAir(entity, playerTileX, playerTileZ, TileType.LITHROGEN) ||
                           TileUtil.IsAdjacentToAir(entity, playerTileX, playerTileZ, TileType.LITHROGEN_CANISTER) ||
                           TileUtil.IsAdjacentToGround(entity, playerTileX, playerTileZ, TileType.ICE) ||
                           TileUtil.IsAdjacentToAir(entity, playerTileX, playerTileZ, TileType.ICE)) {

                            GameState.transientAirStatus = 8;
                        } else {
                            GameState.transientAirStatus = 9;
                        }

                        break;

                    default:
                        GameState.transientAirStatus = 0;
                        break;
                }
            } else {
                // Outside the editable area the status and all sampled tiles are zeroed, so
                // nothing later in the frame acts on values left from an earlier position. The
                // reflection tile has its own bounds check above.
                GameState.transientAirStatus         = 0;
                GameState.transientAirTile           = GameState.transientGroundTileWest =
                    GameState.transientGroundTileSouth = GameState.transientGroundTileEast =
                    GameState.transientGroundTileNorth = GameState.transientGroundTile = 0;
            }
        }

        /// <summary>
        /// While a dig is counting down (mineTick non-zero), this returns before movement and the
        /// tile menu. The player can neither move nor pick actions until ProcessMiningTimer brings
        /// mineTick to 0. The arguments are the inclusive bodyPosX and bodyPosZ ranges for each
        /// body type; for example, a planet allows X from -192 to 64 and Z from -48 to 48.
        /// </summary>
        private void ProcessMainInterface(System system, Entity entity, int playerTileX, int playerTileZ) {
            if(GameState.mineTick != 0) { return; }
            
            switch(entity.type) {
                case Entity.TYPE_ROCKS:
                    ProcessMovement(entity, -64,   64, -32,  32);
                    break;
                
                case Entity.TYPE_MINOR_PLANET:
                    ProcessMovement(entity, -96,   32, -24,  24);
                    break;
                
                case Entity.TYPE_PLANET:
                    ProcessMovement(entity, -192,  64, -48,  48);
                    break;
                
                case Entity.TYPE_GAS_GIANT:
                    ProcessMovement(entity, -128, 128, -64,  64);
                    break;
                
                case Entity.TYPE_COMET:
                    ProcessMovement(entity, -48,   16, -12,  12);
                    break;
                
                default:
                    ProcessMovement(entity, -64,   64, -32,  32);
                    break;
            }

            ProcessTileMenu(system, entity, playerTileX, playerTileZ);
        }

        /// <summary>
        /// Each held direction moves one step per call and sets shipDirection (0 up, 2 down, 3
        /// left, 1 right), even when the position is already at its bound. Several keys can act in
        /// one call: up and right together move diagonally and leave shipDirection at 1, because
        /// right is checked last. CheckFlippers runs after every key, so a step onto a flip point
        /// is caught at once.
        /// </summary>
        private void ProcessMovement(
            Entity entity, int minBodyPosX, int maxBodyPosX, int minBodyPosZ, int maxBodyPosZ) {

            // Returns while text is being typed, so letter keys such as W, A, S and D are not
            // treated as movement.
            if(ProgramState.typing) { return; }

            if(ActionUtil.CanPerform(ActionUtil.ACTION_MOVE)) {
                if(input.upKey || input.wKey) {
                    if(GameState.bodyPosZ > minBodyPosZ) {
                        GameState.bodyPosZ--;
                    }
                    
                    GameState.shipDirection = 0;
                    CheckFlippers(entity, beeper);
                }

                if(input.downKey || input.sKey) {
                    if(GameState.bodyPosZ < maxBodyPosZ) {
                        GameState.bodyPosZ++;
                    }
                    
                    GameState.shipDirection = 2;
                    CheckFlippers(entity, beeper);
                }

                if(input.leftKey || input.aKey) {
                    if(GameState.bodyPosX > minBodyPosX) {
                        GameState.bodyPosX--;
                    }
                    
                    GameState.shipDirection = 3;
                    CheckFlippers(entity, beeper);
                }

                if(input.rightKey || input.dKey) {
                    if(GameState.bodyPosX < maxBodyPosX) {
                        GameState.bodyPosX++;
                    }
                    
                    GameState.shipDirection = 1;
                    CheckFlippers(entity, beeper);
                }

                // The camera follows with a dead zone of 20 tiles horizontally and 10 vertically,
                // moving one tile per call when the player is further away than that. For example,
                // bodyPosX 31 with bodyCamPosX 10 moves the camera to 11. Each camera step also
                // cycles tileFrame 2 → 1 → 0 → 2.
                if(GameState.bodyPosX < GameState.bodyCamPosX - 20) {
                    GameState.bodyCamPosX--;

                    if(--GameState.tileFrame < 0) {
                        GameState.tileFrame = 2;
                    }
                }

                if(GameState.bodyPosX > GameState.bodyCamPosX + 20) {
                    GameState.bodyCamPosX++;

                    if(--GameState.tileFrame < 0) {
                        GameState.tileFrame = 2;
                    }
                }

                if(GameState.bodyPosZ < GameState.bodyCamPosZ - 10) {
                    GameState.bodyCamPosZ--;

                    if(--GameState.tileFrame < 0) {
                        GameState.tileFrame = 2;
                    }
                }

                if(GameState.bodyPosZ > GameState.bodyCamPosZ + 10) {
                    GameState.bodyCamPosZ++;

                    if(--GameState.tileFrame < 0) {
                        GameState.tileFrame = 2;
                    }
                }

                // Copied onto the entity on every permitted pass, whether or not a key was
                // pressed.
                entity.flipSide    = GameState.flipSide;
                entity.lastPlayerX = GameState.bodyPosX;
                entity.lastPlayerZ = GameState.bodyPosZ;
            } else if( input.upKey || input.wKey || input.downKey || input.sKey ||
                       input.leftKey || input.aKey || input.rightKey || input.dKey ) {

                // Feedback is given only when a movement key is actually pressed while moving is
                // not allowed. An idle player gets none.
                ActionUtil.FlagCannotPerform(beeper);
            }
        }

        /// <summary>
        /// Rewrites the availability flag of every context action from the current body and the
        /// sampled tiles. It then acts on the action chosen through the Sdars body context menu,
        /// and finally on the direct keyboard shortcuts. The flags are written before the menu
        /// choice is read, so this frame's availability applies. Returns at once while typing or
        /// while keyLock is set.
        /// </summary>
        private void ProcessTileMenu(System system, Entity entity, int playerTileX, int playerTileZ) {
            if(ProgramState.typing || ProgramState.keyLock) { return; }

            // Any key dismisses an info panel opened by an earlier INFO action.
            if(input.GetAnyKey()) {
                GameState.showInfoForTile = -1;
            }
            
            // Buildable means one of the six listed body types, anywhere except system 0 entity 0,
            // and outside the three systems whose indexes GameState keeps. Example: a planet at
            // system 0 entity 2 is buildable, but one at system 0 entity 0 is not, because the
            // middle condition excludes only the 0/0 pair.
            bool buildable = (entity.type == Entity.TYPE_GAS_GIANT || entity.type == Entity.TYPE_MINOR_PLANET ||
                              entity.type == Entity.TYPE_ROCKS || entity.type == Entity.TYPE_COMET ||
                              entity.type == Entity.TYPE_PLANET || entity.type == Entity.TYPE_SPACE_STATION) &&
                             (GameState.inSystem != 0 || GameState.inEntity != 0) &&
                             GameState.inSystem != GameState.lintorSystemIndex &&
                             GameState.inSystem != GameState.beebopSystemIndex &&
                             GameState.inSystem != GameState.grogothSystemIndex;

            Sdars.availableActions[Sdars.ACTION_TRACK] =
                buildable && GameState.buildMenuOpen;

            Sdars.availableActions[Sdars.ACTION_PLACE_PLAN] =
                buildable && entity.type != Entity.TYPE_SPACE_STATION;

            // Interfacing is offered for a dockable body, or when the player is on a petroop pump
            // (either layer) or on a sanctuary, terraformer, energy funnel in either state, or
            // ship factory air tile. These match the branches of InterfaceWith.
            Sdars.availableActions[Sdars.ACTION_INTERFACE] =
                EntityUtil.CanDockAt(entity) || GameState.transientGroundTile == TileType.PETROOP_PUMP ||
                GameState.transientAirTile == TileType.PETROOP_PUMP || GameState.transientAirTile == TileType.SANCTUARY ||
                GameState.transientAirTile == TileType.TERRAFORMER ||
                GameState.transientAirTile == TileType.ENERGY_FUNNEL ||
                GameState.transientAirTile == TileType.ENERGY_FUNNEL_CHARGED || GameState.transientAirTile == TileType.SHIP_FACTORY;

            // INFO and INTERFACE are mutually exclusive: info is offered exactly when interfacing
            // is not.
            Sdars.availableActions[Sdars.ACTION_INFO] = ! Sdars.availableActions[Sdars.ACTION_INTERFACE];

            Sdars.availableActions[Sdars.ACTION_TOGGLE] =
                TileUtil.IsTogglable(entity.GetAir(playerTileX, playerTileZ));

            Sdars.availableActions[Sdars.ACTION_FLIP] = entity.CanFlip();

            // Never offered on space stations. Otherwise it needs a buildable body or an air tile
            // code at or above TileType.COLLECTIBLE, and it is withheld while the build menu is
            // open.
            Sdars.availableActions[Sdars.ACTION_BEAM_IN] =
                entity.type != Entity.TYPE_SPACE_STATION &&
                (buildable || GameState.transientAirTile >= TileType.COLLECTIBLE) && !GameState.buildMenuOpen;

            // On a space station only petroop pump cargo can be beamed out; elsewhere any tracked
            // cargo can. In both cases the body must be buildable, a cargo type must be tracked
            // (trackCargo above -1), and InventoryUtil.GetBay must return a bay index for it.
            Sdars.availableActions[Sdars.ACTION_BEAM_OUT] =
                ((entity.type != Entity.TYPE_SPACE_STATION) ||
                 (entity.type == Entity.TYPE_SPACE_STATION && GameState.trackCargo == TileType.PETROOP_PUMP)) &&
                buildable && GameState.trackCargo > -1 && InventoryUtil.GetBay(GameState.trackCargo) > -1;

            Sdars.availableActions[Sdars.ACTION_BUILD] =
                buildable && GameState.buildMenuOpen;

            Sdars.availableActions[Sdars.ACTION_BUILD_MENU_TOGGLE] =
                buildable && entity.type != Entity.TYPE_SPACE_STATION;

            Sdars.availableActions[Sdars.ACTION_DECONSTRUCT] = buildable;

            Sdars.availableActions[Sdars.ACTION_COLLECT] =
                buildable && entity.type != Entity.TYPE_SPACE_STATION;

            Sdars.availableActions[Sdars.ACTION_MINE] =
                buildable && entity.type != Entity.TYPE_SPACE_STATION;

            // Build cursor keys are handled only while the build menu is open on a buildable body
            // and transmissions are closed.
            if(buildable && GameState.buildMenuOpen && !GameState.transmissionsOpen) {
                ProcessCursorControls();
            }

            switch(Sdars.GetAction(Sdars.BODY_CONTEXT_MENU)) {
                case Sdars.ACTION_TRACK:
                    // A three-way toggle. With nothing tracked (-1), the current build choice is
                    // tracked; tracking the current choice stops tracking; tracking a different
                    // template switches to the current choice. Example: buildChoice 3 with
                    // trackBuildTemplate 3 gives -1, and with trackBuildTemplate 5 it gives 3.
                    GameState.trackBuildTemplate =
                        GameState.trackBuildTemplate == -1                     ? GameState.buildChoice : 
                        GameState.trackBuildTemplate == GameState.buildChoice ? -1                    :
                        GameState.buildChoice;
                    
                    break;

                case Sdars.ACTION_PLACE_SIGN:
                    PlaceSign(playerTileX, playerTileZ);
                    break;

                // Acts as a toggle on the player's tile. An existing plan is removed through
                // Deconstruct, which here is not gated by ActionUtil the way the DECONSTRUCT
                // action is; otherwise a plan is placed.
                case Sdars.ACTION_PLACE_PLAN:
                    if(entity.GetAir(playerTileX, playerTileZ) == TileType.PLAN) {
                        Deconstruct(system, entity, playerTileX, playerTileZ);
                    } else {
                        BuildPlan(entity, playerTileX, playerTileZ);
                    }

                    break;

                case Sdars.ACTION_INFO:
                    // With the build menu open, the info panel describes the selected template's
                    // tile rather than anything on the ground.
                    if(GameState.buildMenuOpen) {
                        beeper.BeepMessage();
                        GameState.showInfoForTile = Constant.BUILD_MENU[GameState.buildChoice].tile;
                    } else {
                        GetTileInfo(entity, playerTileX, playerTileZ);
                    }

                    break;

                case Sdars.ACTION_INTERFACE:
                    InterfaceWith(system, entity);
                    break;

                case Sdars.ACTION_TOGGLE:
                    beeper.BeepAcknowledge();
                    ToggleTile(entity, playerTileX, playerTileZ);
                    break;

                case Sdars.ACTION_FLIP:
                    beeper.BeepMessage();
                    GameState.flipSide = ! GameState.flipSide;
                    break;

                case Sdars.ACTION_BEAM_IN:
                    if(ActionUtil.CanPerform(ActionUtil.ACTION_BEAM_UP)) {
                        BeamUp(system, entity, playerTileX, playerTileZ);
                    } else {
                        ActionUtil.FlagCannotPerform(beeper);
                    }

                    break;

                case Sdars.ACTION_BEAM_OUT:
                    if(ActionUtil.CanPerform(ActionUtil.ACTION_OUTSIDE)) {
                        // BeamDown receives the bay that holds the tracked cargo, the same lookup
                        // that made this action available.
                        InventoryUtil.BeamDown(beeper, InventoryUtil.GetBay(GameState.trackCargo),
                                               entity, playerTileX, playerTileZ);
                    } else {
                        ActionUtil.FlagCannotPerform(beeper);
                    }

                    break;

                case Sdars.ACTION_BUILD:
                    Build(entity, playerTileX, playerTileZ);
                    break;

                case Sdars.ACTION_BUILD_MENU_TOGGLE:
                    ToggleBuildMenu();
                    break;

                case Sdars.ACTION_DECONSTRUCT:
                    if(ActionUtil.CanPerform(ActionUtil.ACTION_DECONSTRUCT)) {
                        Deconstruct(system, entity, playerTileX, playerTileZ);
                    } else {
                        ActionUtil.FlagCannotPerform(beeper);
                    }

                    break;

                case Sdars.ACTION_COLLECT:
                    if(ActionUtil.CanPerform(ActionUtil.ACTION_BEAM_UP)) {
                        Collect(entity, playerTileX, playerTileZ);
                    } else {
                        ActionUtil.FlagCannotPerform(beeper);
                    }

                    break;

                case Sdars.ACTION_MINE:
                    if(ActionUtil.CanPerform(ActionUtil.ACTION_MINE)) {
                        Mine(entity);
                    } else {
                        ActionUtil.FlagCannotPerform(beeper);
                    }

                    break;

                case Sdars.ACTION_ZOOM_OUT:
                    beeper.BeepMessage();
                    ZoomOut(entity);
                    break;
            }

            // The shortcuts below run in addition to any menu action above, so one frame can do
            // both. Backspace and minus are not gated by the availability flags, and backspace is
            // gated only by ActionUtil. Numpad 5 and plus require their flags.
            if(input.backSpaceKey) {
                Sdars.lastAction = Sdars.ACTION_DECONSTRUCT;
                
                if(ActionUtil.CanPerform(ActionUtil.ACTION_DECONSTRUCT)) {
                    Deconstruct(system, entity, playerTileX, playerTileZ);
                } else {
                    ActionUtil.FlagCannotPerform(beeper);
                }
            }

            if(input.minusKey) {
                Sdars.lastAction = Sdars.ACTION_ZOOM_OUT;
                beeper.BeepMessage();
                ZoomOut(entity);
            }

            if(input.numPad5Key && Sdars.availableActions[Sdars.ACTION_FLIP]) {
                Sdars.lastAction   = Sdars.ACTION_FLIP;
                beeper.BeepMessage();
                GameState.flipSide = ! GameState.flipSide;
            }

            if(input.plusKey && Sdars.availableActions[Sdars.ACTION_INTERFACE]) {
                Sdars.lastAction = Sdars.ACTION_INTERFACE;
                InterfaceWith(system, entity);
            }

            // G, Space or K also open the interface, but only when interfacing is available and
            // beaming in is not.
            if( Sdars.availableActions[Sdars.ACTION_INTERFACE] && !Sdars.availableActions[Sdars.ACTION_BEAM_IN] &&
                ( input.gKey ||input.spaceKey || input.kKey ) ) {

                Sdars.lastAction = Sdars.ACTION_INTERFACE;
                InterfaceWith(system, entity);
            }
        }

        /// <summary>
        /// Toggles a sign at (x, z): an existing sign there is removed, otherwise
        /// InterfaceUtil.InitialiseSign starts creating one. Removal shifts every later slot of the
        /// 1024-entry array down by one and nulls the last slot. For example, [A, B, C, D, …] with
        /// C matched becomes [A, B, D, …]. signCount then drops by one.
        /// </summary>
        private void PlaceSign(int x, int z) {
            beeper.BeepAcknowledge();
            int existing = -1;

            for(int i = 0; i < 1024; i++) {
                Sign sign = GameState.signs[i];
                
                if(sign != null && sign.x == x && sign.z == z) {
                    existing = i;
                }

                if(existing > -1) {
                    if(i < 1023) {
                        GameState.signs[i] = GameState.signs[i + 1];
                    } else {
                        GameState.signs[i] = null;
                    }
                }
            }

            if(existing == -1) {
                InterfaceUtil.InitialiseSign(GameState.inSystem, GameState.inEntity, x, z);
            } else {
                GameState.signCount--;
            }
        }

        /// <summary>
        /// Space and oxorine gas air tiles count as empty here, so the ground tile underneath is
        /// described instead.
        /// </summary>
        private void GetTileInfo(Entity entity, int x, int z) {
            beeper.BeepMessage();
            byte airTile = entity.GetAir(x, z);
            
            if(airTile == TileType.SPACE || airTile == TileType.OXORINE_GAS) {
                GameState.showInfoForTile = entity.GetGround(x, z);
            } else {
                GameState.showInfoForTile = airTile;
            }
        }

        /// <summary>
        /// Removes whatever is on the player's tile and refunds it. Inside the editable bounds, it
        /// applies hive penalties, explosion particles and station-damage checks, adjusts ratings,
        /// and destroys the tile. It then refunds a template's full resource list or a single cargo
        /// tile, or salvages a crashed ship. The acknowledge beep sounds before the bounds check,
        /// so a tile outside the bounds beeps without any effect.
        /// </summary>
        private void Deconstruct(System system, Entity entity, int playerTileX, int playerTileZ) {
            // A true shipComponents entry for the telepop drive blocks deconstruction with a
            // warning; BeamUp and Collect check the same entry.
            if(GameState.shipComponents[Constant.COMPONENT_TELEPOP_DRIVE]) {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("damagedTelepopperUse"));
                return;
            }

            beeper.BeepAcknowledge();
            int boundaryMinX = 0;
            int boundaryMaxX = entity.GetEditableWidth();
            
            if(entity.CanFlip() && GameState.flipSide) {
                boundaryMinX = entity.GetEditableWidth();
                boundaryMaxX = entity.GetWidth();
            }
            
            if(playerTileX >= boundaryMinX && playerTileX < boundaryMaxX && playerTileZ >= 0 &&
               playerTileZ < entity.GetEditableDepth()) {
                
                // Destroying a tytopop hive on either layer adds 5000 to the fine, lowers
                // happiness by 150 and sets a headline ending with the body's name. The prime
                // directive transmission is sent only when a current transmission exists and its
                // text differs, so it is not repeated while it is showing.
                if(entity.GetGroundRaw(playerTileX, playerTileZ) == TileType.TYTOPOP_HIVE ||
                   entity.GetAirRaw(playerTileX, playerTileZ) == TileType.TYTOPOP_HIVE) {
                    
                    Transmission transmission = TransmissionUtil.GetCurrent();
                    
                    if(transmission != null &&
                       ! transmission.text.Equals(ProgramState.language.GetText("primeDirective1"))) {
                        
                        TransmissionUtil.Send(GameState.doggos ? (byte) 27 : (byte) 0, GameState.inSystem,
                                              GameState.inEntity, ProgramState.language.GetText("primeDirective1"));
                    }
                    
                    GameState.headline =
                        ProgramState.language.GetText(GameState.doggos ? "eventHiveDestroyDoggo" : "eventHiveDestroyCatto") +
                        entity.name;
                    
                    GameState.fine += 5000;
                    EntityUtil.ModifyRating(entity, Result.HAPPINESS, -150);
                }

                // Particles and the space-station check happen only when either layer holds
                // something other than SPACE.
                if(entity.GetGroundRaw(playerTileX, playerTileZ) != TileType.SPACE ||
                   entity.GetAirRaw(playerTileX, playerTileZ) != TileType.SPACE) {
                    
                    ParticleUtil.Explode(GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 4);
                    CheckForSpaceStationDamage(system, entity);
                }

                // Ratings are read from the air tile as it stands before TileUtil.Destroy is
                // called. Space stations get no rating changes.
                if(entity.type != Entity.TYPE_SPACE_STATION) {
                    CheckTileDestroyedRatings(entity, entity.GetAirRaw(playerTileX, playerTileZ));
                }
                
                // The tile returned by TileUtil.Destroy is looked up first in the build menu and
                // then in DESTROY_TEMPLATES. The first non-null template with that tile wins, so a
                // build-menu match takes precedence over any destroy template for the same tile.
                byte tile = TileUtil.Destroy(entity, playerTileX, playerTileZ);
                BuildTemplate destroyTemplate = null;

                foreach(BuildTemplate buildTemplate in Constant.BUILD_MENU) {
                    if(buildTemplate != null && buildTemplate.tile == tile) {
                        destroyTemplate = buildTemplate;
                        break;
                    }
                }

                if(destroyTemplate == null) {
                    foreach(BuildTemplate buildTemplate in Constant.DESTROY_TEMPLATES) {
                        if(buildTemplate != null && buildTemplate.tile == tile) {
                            destroyTemplate = buildTemplate;
                            break;
                        }
                    }
                }

                string received = ProgramState.language.GetText("received");

                // Without a template, a single cargo tile (other than a worker) is given, or a
                // crashed ship is salvaged. Anything else yields nothing.
                if(destroyTemplate == null) {
                    if(TileUtil.IsCargo(tile) && tile != TileType.WORKER) {
                        InventoryUtil.Give(tile);

                        // Consecutive receipts of the same resource merge into one message. When
                        // the current message begins with the localized "received" text minus its
                        // last three characters, and the last resource matches, the count goes up.
                        // Deconstructing three of the same cargo tile in a row therefore shows
                        // (x1), (x2), (x3). Otherwise the count restarts at 1.
                        if(ProgramState.message != null &&
                           ProgramState.message.StartsWith(received.Substring(0, received.Length - 3)) &&
                           ProgramState.lastMessageResource == tile) {

                            ProgramState.messageQuantity++;
                        } else {
                            ProgramState.lastMessageResource = 0;
                            ProgramState.messageQuantity     = 1;
                        }
                        
                        ProgramState.lastMessageResource = tile;
                        
                        ProgramUtil.Message(
                            ProgramState.language.GetText(
                                "received", ProgramState.language.GetTileName(tile) + " (x" +
                                                                                    ProgramState.messageQuantity +
                                                                                    ")")
                        );
                    } else if(tile == TileType.CRASHED_SHIP) {
                        SalvageCrashedShip(system, entity);
                    }
                } else {
                    string contents = "";
                    
                    // resources is a two-column table: column 0 holds the resource tile and column
                    // 1 its quantity. Each row is given in full and listed on its own line. This
                    // message does not update lastMessageResource or messageQuantity.
                    for(int i = 0; i < destroyTemplate.resources.GetLength(0); i++) {
                        byte  resource = destroyTemplate.resources[i, 0];
                        short quantity = destroyTemplate.resources[i, 1];
                        InventoryUtil.Give(resource, quantity);
                        contents += "<br/>" + ProgramState.language.GetTileName(resource) + " (x" + quantity + ")";
                    }

                    ProgramUtil.Message(ProgramState.language.GetText("received", contents));
                }
            }
        }

        /// <summary>
        /// Gives 2 to 9 valuables, since Next(8) returns 0 to 7. The count merges with the previous
        /// message whenever the last resource was valuables, without the message-text check that
        /// Deconstruct uses. A generated crash log is then sent as a transmission with a random
        /// first argument from 0 to 30.
        /// </summary>
        private void SalvageCrashedShip(System system, Entity entity) {
            short quantity = (short) (2 + random.Next(8));
            InventoryUtil.Give(TileType.VALUABLES, quantity);

            if(TileType.VALUABLES == ProgramState.lastMessageResource) {
                ProgramState.messageQuantity += quantity;
            } else {
                ProgramState.lastMessageResource = 0;
                ProgramState.messageQuantity     = quantity;
            }

            ProgramState.lastMessageResource = TileType.VALUABLES;
            
            ProgramUtil.Message(
                ProgramState.language.GetText(
                    "received", ProgramState.language.GetTileName(TileType.VALUABLES) + " (x" +
                                                                                ProgramState.messageQuantity + ")")
            );

            TransmissionUtil.Send((byte) random.Next(31), LanguageUtil.GenerateCrashLog(system, entity));
        }

        /// <summary>
        /// Starting a dig only sets mineTick. ProcessMiningTimer counts it down every 100 ms and
        /// pays out on the last tick. The flagged mining-laser case doubles the count from 20 to
        /// 40, which takes about 4 seconds instead of 2. Nothing happens on space stations or when
        /// the ground tile is neither minable nor extractable.
        /// </summary>
        private void Mine(Entity entity) {
            if(entity.type == Entity.TYPE_SPACE_STATION) { return; }
            if(!TileUtil.IsMinableOrExtractable(GameState.transientGroundTile)) { return; }
            
            if(GameState.shipComponents[Constant.COMPONENT_MINING_LASER]) {
                ProgramUtil.Warn(ProgramState.language.GetText("damagedMiningLaserUse"));
                GameState.mineTick = 40;
            } else {
                GameState.mineTick = 20;
            }
        }

        /// <summary>
        /// Collects a whole connected patch at once. Only the five natural body types qualify, and
        /// the air tile must be impassable and stand on YARD ground. FloodFillUtil is reset and
        /// transientResourceCount is zeroed before the search. The count left there afterwards is
        /// what the player receives and what the message and message counters show.
        /// </summary>
        private void Collect(Entity entity, int x, int z) {
            if(entity.type != Entity.TYPE_ROCKS    && entity.type != Entity.TYPE_GAS_GIANT &&
               entity.type != Entity.TYPE_PLANET && entity.type != Entity.TYPE_MINOR_PLANET &&
               entity.type != Entity.TYPE_COMET) {
                
                return;
            }

            if(GameState.shipComponents[Constant.COMPONENT_TELEPOP_DRIVE]) {
                beeper.BeepError();
                
                ProgramUtil.Warn(
                    ProgramState.language.GetText("damagedMisuseTelepopper")
                );
                
                return;
            }
            
            byte tile = entity.GetAirRaw(x, z);

            if(TileUtil.IsPassable(tile) || entity.GetGroundRaw(x, z) != TileType.YARD) {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("warnHarvest"));
                return;
            }
            
            FloodFillUtil.Reset();
            GameState.transientResourceCount = 0;

            FloodFillUtil.SearchYardForResource(entity, x, z, tile, entity.GetClearTile());
            beeper.BeepAcknowledge();
            ProgramUtil.Message(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(tile),
                                                               GameState.transientResourceCount));
            
            InventoryUtil.Give(tile, GameState.transientResourceCount);
            ProgramState.lastMessageResource = tile;
            ProgramState.messageQuantity     = GameState.transientResourceCount;
        }

        /// <summary>
        /// Checks in a fixed priority: docking wins over any tile, then a petroop pump on either
        /// layer, sanctuary, terraformer, energy funnel in either state, and ship factory. Most
        /// branches only switch userInterface; docking leaves the surface, and the sanctuary starts
        /// a cutscene.
        /// </summary>
        private void InterfaceWith(System system, Entity entity) {
            if(EntityUtil.CanDockAt(entity)) {
                Dock();
            } else if(GameState.transientGroundTile == TileType.PETROOP_PUMP ||
                      GameState.transientAirTile == TileType.PETROOP_PUMP) {

                beeper.BeepMessage();
                GameState.userInterface = 4;
            } else if(GameState.transientAirTile == TileType.SANCTUARY) {
                beeper.BeepMessage();
                // The sanctuary switches to program mode 6 with cutscene 1, starting from its
                // first frame and slide. It clears the air tile at the fixed position (32, 16)
                // rather than the player's tile, gives one planet seed, and turns an orange or
                // pink system green.
                ProgramState.mode       = 6;
                GameState.cutsceneIndex = 1;
                GameState.cutsceneFrame = 0;
                GameState.cutsceneSlide = 0;
                entity.SetAir(32, 16, TileType.SPACE);
                InventoryUtil.Give(TileType.PLANET_SEED);

                if(system.type == SystemType.TYPE_ORANGE || system.type == SystemType.TYPE_PINK) {
                    system.type = SystemType.TYPE_GREEN;
                }
            } else if(GameState.transientAirTile == TileType.TERRAFORMER) {
                beeper.BeepMessage();
                GameState.userInterface = 1;
            } else if(GameState.transientAirTile == TileType.ENERGY_FUNNEL ||
                      GameState.transientAirTile == TileType.ENERGY_FUNNEL_CHARGED) {

                beeper.BeepMessage();
                // Aiming starts at the player's own system and body.
                GameState.energyFunnelAimSystem = GameState.inSystem;
                GameState.energyFunnelAimEntity = GameState.inEntity;
                GameState.userInterface         = 2;
            } else if(GameState.transientAirTile == TileType.SHIP_FACTORY) {
                beeper.BeepMessage();
                GameState.userInterface = 3;
                // currentMenu must be set here, because ProcessShipFactoryInterface returns early
                // while it is null.
                GameState.currentMenu = Constant.SHIP_FACTORY_MENU;
            }
        }

        /// <summary>
        /// Swaps each listed air code with its partner in both directions (105↔89, 106↔90, 107↔91,
        /// 108↔92, 112↔88, 113↔87, 117↔86). These are the codes that GrabGroundAndAir maps to
        /// statuses 2 and 1. Other codes are left unchanged, but activeTilesDirty is set in every
        /// case, so ProcessCurrentTiles re-sorts active tiles when it next updates.
        /// </summary>
        private void ToggleTile(Entity entity, int x, int z) {
            switch(entity.GetAir(x, z)) {
                case 105:
                    entity.SetAir(x, z, 89);
                    break;

                case 106:
                    entity.SetAir(x, z, 90);
                    break;

                case 107:
                    entity.SetAir(x, z, 91);
                    break;

                case 108:
                    entity.SetAir(x, z, 92);
                    break;

                case 112:
                    entity.SetAir(x, z, 88);
                    break;

                case 113:
                    entity.SetAir(x, z, 87);
                    break;

                case 117:
                    entity.SetAir(x, z, 86);
                    break;

                case 89:
                    entity.SetAir(x, z, 105);
                    break;

                case 90:
                    entity.SetAir(x, z, 106);
                    break;

                case 91:
                    entity.SetAir(x, z, 107);
                    break;

                case 92:
                    entity.SetAir(x, z, 108);
                    break;

                case 88:
                    entity.SetAir(x, z, 112);
                    break;

                case 87:
                    entity.SetAir(x, z, 113);
                    break;

                case 86:
                    entity.SetAir(x, z, 117);
                    break;
            }

            GameState.activeTilesDirty = true;
        }

        private void ToggleBuildMenu() {
            // The assignment inside the condition flips buildMenuOpen and tests the new value.
            // Opening beeps an acknowledgement; closing beeps a message.
            if(GameState.buildMenuOpen = ! GameState.buildMenuOpen) {
                beeper.BeepAcknowledge();
            } else {
                beeper.BeepMessage();
            }
        }

        private void ProcessCursorControls() {
            switch(Sdars.GetAction(Sdars.CTRL_VERTICAL_MENU)) {
                case Sdars.ACTION_CTRL_CURSOR_UP:
                    beeper.BeepMessage();
                    
                    // buildChoice wraps around the build menu: up from 0 goes to the last index,
                    // and down from the last goes to 0. With 10 entries, 0 goes to 9 going up and
                    // 9 goes to 0 going down. The pre-decrement and pre-increment already change
                    // the field, and the result is assigned back to it.
                    GameState.buildChoice = GameState.buildChoice > 0
                                                ? --GameState.buildChoice
                                                : (byte) (
                                                    Constant.BUILD_MENU.Length - 1);
                    break;

                case Sdars.ACTION_CTRL_CURSOR_DOWN:
                    beeper.BeepMessage();
                    
                    GameState.buildChoice = GameState.buildChoice < Constant.BUILD_MENU.Length - 1
                                                ? ++GameState.buildChoice
                                                : (byte) 0;
                    break;
            }
        }

        /// <summary>
        /// Checks in order: the player is inside the editable bounds, every resource is in stock
        /// (or unlimited mode is on), the tile is landable, and ActionUtil allows building. Each
        /// failure gives its own beep and warning.
        /// </summary>
        private void Build(Entity entity, int playerTileX, int playerTileZ) {
            int boundaryMinX = 0;
            int boundaryMaxX = entity.GetEditableWidth();
            
            if(entity.CanFlip() && GameState.flipSide) {
                boundaryMinX = entity.GetEditableWidth();
                boundaryMaxX = entity.GetWidth();
            }
            
            if(playerTileX >= boundaryMinX && playerTileX < boundaryMaxX && playerTileZ >= 0 &&
               playerTileZ < entity.GetEditableDepth()) {
                
                BuildTemplate buildTemplate = Constant.BUILD_MENU[GameState.buildChoice];
                bool          sufficient    = true;

                for(int i = 0; i < buildTemplate.resources.GetLength(0); i++) {
                    // Stops at the first resource row whose inventory amount is below the required
                    // quantity.
                    if(InventoryUtil.GetAmount(buildTemplate.resources[i, 0]) < buildTemplate.resources[i, 1]) {
                        sufficient = false;
                        break;
                    }
                }

                if(sufficient || GameState.unlimitedMode) {
                    bool landableTileCheck;

                    // Template tile 106 skips the ground check. On rocks and gas giants, a tile
                    // that needs ground requires ROCK or SOIL, while other tiles may also stand on
                    // empty SPACE. Every other body requires ROCK or SOIL. Example: a tile that
                    // does not need ground passes over SPACE on a gas giant but fails over SPACE
                    // on a planet.
                    if(buildTemplate.tile == 106) {
                        landableTileCheck = true;
                    } else {
                        landableTileCheck = (entity.type == Entity.TYPE_ROCKS || entity.type == Entity.TYPE_GAS_GIANT)
                                                ? TileUtil.NeedsGround(buildTemplate.tile)
                                                      ? GameState.transientGroundTile == TileType.ROCK ||
                                                        GameState.transientGroundTile == TileType.SOIL
                                                      : GameState.transientGroundTile ==
                                                        TileType.SPACE || GameState.transientGroundTile ==
                                                        TileType.ROCK || GameState.transientGroundTile ==
                                                        TileType.SOIL
                                                : GameState.transientGroundTile == TileType.ROCK ||
                                                  GameState.transientGroundTile == TileType.SOIL;
                    }
                    
                    // A mine may also go on minable ground.
                    if(buildTemplate.tile == TileType.MINE) {
                        landableTileCheck |= TileUtil.IsMinable(GameState.transientGroundTile);
                    }

                    // The air checks are combined with AND after the mine's OR. Even a valid
                    // ground tile therefore fails under an impassable air tile or one that belongs
                    // to a larger structure.
                    landableTileCheck &= TileUtil.IsPassable(GameState.transientAirTile);
                    landableTileCheck &= GameState.transientAirTile != TileType.PART_OF_LARGER_STRUCTURE;

                    if(landableTileCheck) {
                        if(ActionUtil.CanPerform(ActionUtil.ACTION_BUILD)) {
                            beeper.BeepAcknowledge();

                            // A plan on this tile is destroyed first, so the built tile replaces
                            // it.
                            if(entity.GetAir(playerTileX, playerTileZ) == TileType.PLAN) {
                                TileUtil.Destroy(entity, playerTileX, playerTileZ);
                            }
                            
                            BuildTemplate(entity, playerTileX, playerTileZ, buildTemplate);
                        } else {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                        
                    } else {
                        beeper.BeepError();
                        ProgramUtil.Warn(ProgramState.language.GetText("warnBuildNotClear"));
                    }
                } else {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("warnBuildInsufficient"));
                }
            } else {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("warnBuildInvalid"));
            }
        }

        /// <summary>
        /// Places the fixed PLAN_BUILD_TEMPLATE without the resource check or ActionUtil permission
        /// that Build uses. Only the bounds and a passable air tile that is neither a plan nor part
        /// of a larger structure are required. BuildTemplate still takes that template's resources
        /// unless unlimited mode is on.
        /// </summary>
        private void BuildPlan(Entity entity, int playerTileX, int playerTileZ) {
            int boundaryMinX = 0;
            int boundaryMaxX = entity.GetEditableWidth();
            
            if(entity.CanFlip() && GameState.flipSide) {
                boundaryMinX = entity.GetEditableWidth();
                boundaryMaxX = entity.GetWidth();
            }

            if(playerTileX >= boundaryMinX && playerTileX < boundaryMaxX && playerTileZ >= 0 &&
               playerTileZ < entity.GetEditableDepth()) {

                BuildTemplate buildTemplate = Constant.PLAN_BUILD_TEMPLATE;

                if(GameState.transientAirTile != TileType.PLAN &&
                   TileUtil.IsPassable(GameState.transientAirTile) &&
                   GameState.transientAirTile != TileType.PART_OF_LARGER_STRUCTURE) {

                    beeper.BeepAcknowledge();
                    BuildTemplate(entity, playerTileX, playerTileZ, buildTemplate);
                } else {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("warnBuildNotClear"));
                }
            } else {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("warnBuildInvalid"));
            }
        }

        /// <summary>
        /// Shared by Build and BuildPlan. It places the tile, flags a resonating crystal on the
        /// entity, applies rating bonuses, and takes each resource row unless unlimited mode is on.
        /// It then reports the build, offers birds nearby, and marks active tiles dirty when the
        /// new tile is an active air tile. Resources are taken without checking amounts, so the
        /// caller must check them first where that is required.
        /// </summary>
        private void BuildTemplate(Entity entity, int x, int z, BuildTemplate buildTemplate) {
            byte tile = buildTemplate.tile;
            TileUtil.Add(entity, x, z, tile);

            if(tile == TileType.RESONATING_CRYSTAL) {
                entity.hasCrystal = true;
            }
            
            CheckTileBuiltRatings(entity, tile);

            if(!GameState.unlimitedMode) {
                for(int i = 0; i < buildTemplate.resources.GetLength(0); i++) {
                    InventoryUtil.Take(buildTemplate.resources[i, 0], buildTemplate.resources[i, 1]);
                }
            }

            ProgramUtil.Message(ProgramState.language.GetText("built", ProgramState.language.GetTileName(tile)));
            SpawnBirds(entity, x, z);

            if(ActiveTileUtil.AirTileTypeIsActive(tile)) {
                GameState.activeTilesDirty = true;
            }
        }

        /// <summary>
        /// Only biospheres, hotels and gardens affect ratings. A biosphere changes both happiness
        /// and health.
        /// </summary>
        private void CheckTileBuiltRatings(Entity entity, byte tile) {
            switch(tile) {
                case TileType.BIOSPHERE:
                    EntityUtil.ModifyRating(entity, Result.HAPPINESS, 15);
                    EntityUtil.ModifyRating(entity, Result.HEALTH, 10);
                    break;
                
                case TileType.HOTEL:
                    EntityUtil.ModifyRating(entity, Result.HEALTH, 25);
                    break;
                
                case TileType.GARDEN:
                    EntityUtil.ModifyRating(entity, Result.HEALTH, 5);
                    break;
            }
        }

        /// <summary>
        /// The exact negation of CheckTileBuiltRatings. For example, a hotel adds 25 health when
        /// built and removes 25 when deconstructed. Other tiles change no ratings.
        /// </summary>
        private void CheckTileDestroyedRatings(Entity entity, byte tile) {
            switch(tile) {
                case TileType.BIOSPHERE:
                    EntityUtil.ModifyRating(entity, Result.HAPPINESS, -15);
                    EntityUtil.ModifyRating(entity, Result.HEALTH, -10);
                    break;
                
                case TileType.HOTEL:
                    EntityUtil.ModifyRating(entity, Result.HEALTH, -25);
                    break;
                
                case TileType.GARDEN:
                    EntityUtil.ModifyRating(entity, Result.HEALTH, -5);
                    break;
            }
        }

        /// <summary>
        /// Tries in order: a collectible air tile, a crashed ship, a cargo air tile the inventory
        /// can take, grass ground, a tree, and four kinds of mature plant. Only the first match is
        /// handled, and if none matches an error beep sounds. The telepop drive component flag
        /// blocks all of it.
        /// </summary>
        private void BeamUp(System system, Entity entity, int playerTileX, int playerTileZ) {
            if(GameState.shipComponents[Constant.COMPONENT_TELEPOP_DRIVE]) {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("damagedMisuseTelepopper"));
                return;
            }

            string received = ProgramState.language.GetText("received");

            // Collectibles are recorded in GameState.collectibles rather than the inventory,
            // announced with a headline, and replaced on the tile by the body's clear tile.
            if(GameState.transientAirTile >= TileType.COLLECTIBLE) {
                beeper.BeepAcknowledge();
                AttributeUtil.Add(GameState.collectibles, GameState.transientAirTile);

                GameUtil.CheckCollectibles();
                
                ProgramUtil.Message(
                    ProgramState.language.GetText(
                        "collectedCollectible", ProgramState.language.GetTileName(GameState.transientAirTile))
                );
                GameState.headline = ProgramState.language.GetText("eventCollectible") + entity.name;
                entity.SetAirRaw(playerTileX, playerTileZ, entity.GetClearTile());
            } else {
                if(GameState.transientAirTile == TileType.CRASHED_SHIP) {
                    Deconstruct(system, entity, playerTileX, playerTileZ);
                } else if(TileUtil.IsCargo(GameState.transientAirTile) &&
                          (GameState.transientAirTile != TileType.WORKER ||
                           GameState.transientAirTile == TileType.WORKER &&
                           GameState.transientGroundTile != TileType.ROAD) &&
                          InventoryUtil.CanAdd(GameState.transientAirTile)) {

                    // Reached only when the air tile is cargo the inventory can take. A WORKER
                    // qualifies unless it stands on ROAD, because the condition reduces to tile !=
                    // WORKER || ground != ROAD.
                    beeper.BeepAcknowledge();
                    byte tile = GameState.transientAirTile;
                    InventoryUtil.Give(tile);

                    if(ProgramState.message != null &&
                       ProgramState.message.StartsWith(received.Substring(0, received.Length - 3)) &&
                       ProgramState.lastMessageResource == tile) {

                        ProgramState.messageQuantity++;
                    } else {
                        ProgramState.lastMessageResource = 0;
                        ProgramState.messageQuantity     = 1;
                    }
                    
                    ProgramState.lastMessageResource = tile;
                    
                    ProgramUtil.Message(
                        ProgramState.language.GetText(
                            "received", ProgramState.language.GetTileName(tile) + " (x" +
                                                                                ProgramState.messageQuantity + ")")
                    );
                    // Cargo beamed from the air layer leaves the body's clear tile in its place.
                    entity.SetAirRaw(playerTileX, playerTileZ, entity.GetClearTile());
                } else if(GameState.transientGroundTile == TileType.GRASS &&
                          InventoryUtil.CanAdd(TileType.ORGANICS)) {

                    // Grass gives one organics, and the tile is stripped to SOIL on planets and to
                    // ROCK elsewhere.
                    beeper.BeepAcknowledge();
                    byte tile = TileType.ORGANICS;
                    InventoryUtil.Give(tile, 1);

                    if(ProgramState.message != null &&
                       ProgramState.message.StartsWith(received.Substring(0, received.Length - 3)) &&
                       ProgramState.lastMessageResource == tile) {

                        ProgramState.messageQuantity++;
                    } else {
                        ProgramState.lastMessageResource = 0;
                        ProgramState.messageQuantity     = 1;
                    }

                    ProgramState.lastMessageResource = tile;
                    
                    ProgramUtil.Message(
                        ProgramState.language.GetText(
                            "received", ProgramState.language.GetTileName(tile) + " (x" +
                                                                                ProgramState.messageQuantity + ")")
                    );

                    if(entity.type != Entity.TYPE_PLANET) {
                        entity.SetGroundRaw(playerTileX, playerTileZ, TileType.ROCK);
                    } else {
                        entity.SetGroundRaw(playerTileX, playerTileZ, TileType.SOIL);
                    }
                } else if(GameState.transientGroundTile == TileType.TREE &&
                          InventoryUtil.CanAdd(TileType.ORGANICS)) {
                    
                    // A tree gives two organics and the merged count advances by two, so two trees
                    // in a row show (x2) then (x4). The ground becomes GRASS, which can itself be
                    // beamed up afterwards.
                    beeper.BeepAcknowledge();
                    byte tile = TileType.ORGANICS;
                    InventoryUtil.Give(tile, 2);

                    if(ProgramState.message != null &&
                       ProgramState.message.StartsWith(received.Substring(0, received.Length - 3)) &&
                       ProgramState.lastMessageResource == tile) {

                        ProgramState.messageQuantity += 2;
                    } else {
                        ProgramState.lastMessageResource = 0;
                        ProgramState.messageQuantity     = 2;
                    }

                    ProgramState.lastMessageResource = tile;
                    
                    ProgramUtil.Message(
                        ProgramState.language.GetText(
                            "received", ProgramState.language.GetTileName(tile) + " (x" +
                                                                                ProgramState.messageQuantity + ")")
                    );
                    entity.SetGroundRaw(playerTileX, playerTileZ, TileType.GRASS);
                } else if(GameState.transientAirTile == TileType.MATURE_ORACOT_PLANT && InventoryUtil.CanAdd(TileType.ORACOT_FRUIT)) {
                    // Each mature plant yields its fruit through Harvest and is replaced by the
                    // matching sprout tile.
                    Harvest(TileType.ORACOT_FRUIT, TileType.ORACOT_SEED);
                    entity.SetAirRaw(playerTileX, playerTileZ, TileType.ORACOT_SPROUT);
                } else if(GameState.transientAirTile == TileType.MATURE_PUFF_PLANT && InventoryUtil.CanAdd(TileType.FLUFF)) {
                    Harvest(TileType.FLUFF, TileType.PUFF_PLANT_SEED);
                    entity.SetAirRaw(playerTileX, playerTileZ, TileType.PUFF_SPROUT);
                } else if(GameState.transientAirTile == TileType.MATURE_DRENG_PLANT && InventoryUtil.CanAdd(TileType.DRENG_FRUIT)) {
                    Harvest(TileType.DRENG_FRUIT, TileType.DRENG_SEED);
                    entity.SetAirRaw(playerTileX, playerTileZ, TileType.DRENG_SPROUT);
                } else if(GameState.transientAirTile == TileType.MATURE_BUBBLE_PLANT &&
                          InventoryUtil.CanAdd(TileType.BUBBLE_FRUIT)) {

                    Harvest(TileType.BUBBLE_FRUIT, TileType.BUBBLE_SEED);
                    entity.SetAirRaw(playerTileX, playerTileZ, TileType.BUBBLE_SPROUT);
                } else {
                    beeper.BeepError();
                }
            }
        }

        /// <summary>
        /// Always gives one fruit and, when Next(5) returns 0 (one chance in five), one seed as
        /// well. The message lists only what was given. It leaves lastMessageResource and
        /// messageQuantity untouched.
        /// </summary>
        private void Harvest(byte fruit, byte seed) {
            beeper.BeepAcknowledge();
            InventoryUtil.Give(fruit);
            
            string message = "<br/>" + ProgramState.language.GetTileName(fruit) + " (x1)";
            
            if(random.Next(5) == 0) {
                InventoryUtil.Give(seed);
                message += "<br/>" + ProgramState.language.GetTileName(seed) + " (x1)";
            }

            ProgramUtil.Message(ProgramState.language.GetText("received", message));
        }

        /// <summary>
        /// Enters the ship's interior at the fixed start (21, 32), facing direction 2, with no
        /// pathing target, then transitions to the perspective view. keyLock is set last, so the
        /// handlers here that check it return early afterwards.
        /// </summary>
        private void Dock() {
            beeper.BeepAcknowledge();
            InteriorUtil.SetUp3dInterior();
            GameState.player3dX         = 21;
            GameState.player3dZ         = 32;
            GameState.player3dDirection = 2;
            InteriorUtil.UpdateCamera();
            GameState.roomToPathTo     = 255;
            GameState.waypointToMoveTo = null;
            GameUtil.Transition(GameState.zoom, PlayerUtil.VIEW_PERSPECTIVE, Constant.ROOM_NONE);
            ProgramState.keyLock = true;
        }

        private void Refuel(Entity entity) {
            // The price is 250 minus half the science rating, using integer division: a rating of
            // 101 gives 250 - 50 = 200.
            int price = 250 - entity.ratingScience / 2;
            
            // Chits must be strictly greater than the price, so holding exactly 200 against a
            // price of 200 fails. In unlimited mode the check is skipped, but chits are still
            // deducted. Each purchase adds one unit of petroop.
            if(GameState.chits > price || GameState.unlimitedMode) {
                beeper.BeepAcknowledge();
                GameState.chits -= price;
                GameState.petroop++;
                
                ProgramUtil.Message(
                    ProgramState.language.GetText("fuelPumpSuccess", price)
                );
            } else {
                beeper.BeepError();
                
                ProgramUtil.Warn(
                    ProgramState.language.GetText("fuelPumpWarning", price)
                );
            }
        }

        /// <summary>
        /// Leaves the body for the system view. The current system and body are remembered as the
        /// last ones, and the system-view position is put on the entity with a random drift of -0.5
        /// to 0.45 per axis (Next(-10, 10) gives -10 to 9, multiplied by 0.05). Every sampled tile
        /// is reset to SPACE, the build menu closes, and energyFunnelFired is cleared.
        /// </summary>
        private void ZoomOut(Entity entity) {
            GameState.lastSystem     = GameState.inSystem;
            GameState.lastEntity     = GameState.inEntity;
            GameState.systemRealX = GameState.systemPosX = entity.x;
            GameState.systemRealZ = GameState.systemPosZ = entity.z;
            GameState.systemVelocityX = random.Next(-10, 10) * 0.05f;
            GameState.systemVelocityZ = random.Next(-10, 10) * 0.05f;
            GameState.transientAirTile           = GameState.transientGroundTileWest =
                GameState.transientGroundTileSouth = GameState.transientGroundTileEast =
                    GameState.transientGroundTileNorth = GameState.transientGroundTile =
                        GameState.transientReflectionTile = TileType.SPACE;
            
            GameUtil.Transition(GameState.ZOOM_MIN, GameState.perspective);

            GameState.energyFunnelFired = 0;
            GameState.buildMenuOpen     = false;
            entity.UpdateClearTile();

            // Leaving either Grog body at the GROGOTH_OPEN_ESCAPE point sends the next
            // transmission and advances the story to GROGOTH_ENERGY_FUNNELS, so this happens only
            // once.
            if(GameState.storyPoint == StoryPoint.GROGOTH_OPEN_ESCAPE) {
                if(entity.name.Equals("Grog α") || entity.name.Equals("Grog ß")) {
                    TransmissionUtil.Send(GameState.doggos ? (byte) 27 : (byte) 0,
                                          ProgramState.language.GetText("grogEnergyFunnels2"));

                    GameState.storyPoint = StoryPoint.GROGOTH_ENERGY_FUNNELS;
                }
            }
        }

        /// <summary>
        /// Back returns to the main view, though the horizontal menu is still read in the same
        /// frame. Left and right cycle the body's subType through four states in opposite
        /// directions, and the chosen subType is stored directly on the entity.
        /// </summary>
        private void ProcessTerraformerInterface(Entity entity) {
            if(ProgramState.typing || ProgramState.keyLock) { return; }
            
            if(Sdars.GetAction(Sdars.TERRAFORMER_MENU) == Sdars.ACTION_BACK) {
                beeper.BeepMessage();
                GameState.userInterface = 0;
            }

            // Left cycles BLANK → ROCK → LAKE → SEA → BLANK, and right runs the reverse, BLANK →
            // SEA → LAKE → ROCK → BLANK. On planets the same cycles run within the polluted and
            // frozen families, so left from POLLUTED_BLANK gives POLLUTED_ROCK.
            switch(Sdars.GetAction(Sdars.HORIZONTAL_MENU)) {
                case Sdars.ACTION_CURSOR_LEFT:
                    beeper.BeepMessage();

                    if(entity.type == Entity.TYPE_PLANET) {
                        switch(entity.subType) {
                            // A planet in either processing state cannot be changed from here.
                            case Terraformer.PROCESSING_ROCK:
                            case Terraformer.PROCESSING_POLLUTED:
                                break;
                            
                            case Terraformer.BLANK:
                                entity.subType = Terraformer.ROCK;
                                break;
                            
                            case Terraformer.SEA:
                                entity.subType = Terraformer.BLANK;
                                break;
                            
                            case Terraformer.LAKE:
                                entity.subType = Terraformer.SEA;
                                break;
                            
                            case Terraformer.ROCK:
                                entity.subType = Terraformer.LAKE;
                                break;
                            
                            case Terraformer.POLLUTED_BLANK:
                                entity.subType = Terraformer.POLLUTED_ROCK;
                                break;
                            
                            case Terraformer.POLLUTED_SEA:
                                entity.subType = Terraformer.POLLUTED_BLANK;
                                break;
                            
                            case Terraformer.POLLUTED_LAKE:
                                entity.subType = Terraformer.POLLUTED_SEA;
                                break;
                            
                            case Terraformer.POLLUTED_ROCK:
                                entity.subType = Terraformer.POLLUTED_LAKE;
                                break;
                            
                            case Terraformer.FROZEN_BLANK:
                                entity.subType = Terraformer.FROZEN_ROCK;
                                break;
                            
                            case Terraformer.FROZEN_SEA:
                                entity.subType = Terraformer.FROZEN_BLANK;
                                break;
                            
                            case Terraformer.FROZEN_LAKE:
                                entity.subType = Terraformer.FROZEN_SEA;
                                break;
                            
                            case Terraformer.FROZEN_ROCK:
                                entity.subType = Terraformer.FROZEN_LAKE;
                                break;
                        }
                    } else {
                        // Non-planets cycle only the four plain states. Any other subType is left
                        // as it is.
                        switch(entity.subType) {
                            case Terraformer.BLANK:
                                entity.subType = Terraformer.ROCK;
                                break;
                            
                            case Terraformer.SEA:
                                entity.subType = Terraformer.BLANK;
                                break;
                            
                            case Terraformer.LAKE:
                                entity.subType = Terraformer.SEA;
                                break;
                            
                            case Terraformer.ROCK:
                                entity.subType = Terraformer.LAKE;
                                break;
                        }
                    }
                    
                    break;
                
                case Sdars.ACTION_CURSOR_RIGHT:
                    beeper.BeepMessage();

                    if(entity.type == Entity.TYPE_PLANET) {
                        switch(entity.subType) {
                            case Terraformer.PROCESSING_ROCK:
                            case Terraformer.PROCESSING_POLLUTED:
                                break;
                            
                            case Terraformer.BLANK:
                                entity.subType = Terraformer.SEA;
                                break;
                            
                            case Terraformer.SEA:
                                entity.subType = Terraformer.LAKE;
                                break;
                            
                            case Terraformer.LAKE:
                                entity.subType = Terraformer.ROCK;
                                break;
                            
                            case Terraformer.ROCK:
                                entity.subType = Terraformer.BLANK;
                                break;

                            case Terraformer.POLLUTED_BLANK:
                                entity.subType = Terraformer.POLLUTED_SEA;
                                break;

                            case Terraformer.POLLUTED_SEA:
                                entity.subType = Terraformer.POLLUTED_LAKE;
                                break;

                            case Terraformer.POLLUTED_LAKE:
                                entity.subType = Terraformer.POLLUTED_ROCK;
                                break;

                            case Terraformer.POLLUTED_ROCK:
                                entity.subType = Terraformer.POLLUTED_BLANK;
                                break;

                            case Terraformer.FROZEN_BLANK:
                                entity.subType = Terraformer.FROZEN_SEA;
                                break;

                            case Terraformer.FROZEN_SEA:
                                entity.subType = Terraformer.FROZEN_LAKE;
                                break;

                            case Terraformer.FROZEN_LAKE:
                                entity.subType = Terraformer.FROZEN_ROCK;
                                break;

                            case Terraformer.FROZEN_ROCK:
                                entity.subType = Terraformer.FROZEN_BLANK;
                                break;
                        }
                    } else {
                        switch(entity.subType) {
                            case Terraformer.BLANK:
                                entity.subType = Terraformer.SEA;
                                break;
                            
                            case Terraformer.SEA:
                                entity.subType = Terraformer.LAKE;
                                break;
                            
                            case Terraformer.LAKE:
                                entity.subType = Terraformer.ROCK;
                                break;
                            
                            case Terraformer.ROCK:
                                entity.subType = Terraformer.BLANK;
                                break;
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// The sub-handler follows the tile under the player each frame: an uncharged funnel gets
        /// the charge menu, and a charged one gets the aiming menus. On neither tile, no input is
        /// handled.
        /// </summary>
        private void ProcessEnergyFunnelInterface(System system, Entity entity, int playerTileX, int playerTileZ) {
            if(GameState.transientAirTile == TileType.ENERGY_FUNNEL) {
                ProcessGeneralEnergyFunnel(system, entity, playerTileX, playerTileZ);
            }

            if(GameState.transientAirTile == TileType.ENERGY_FUNNEL_CHARGED) {
                ProcessAimingEnergyFunnel(entity, playerTileX, playerTileZ);
            }
        }

        private void ProcessGeneralEnergyFunnel(System system, Entity entity, int playerTileX, int playerTileZ) {
            if(ProgramState.typing || ProgramState.keyLock) { return; }
            
            // Charging needs a science rating of at least 250 (or unlimited mode) and a sun in the
            // system.
            Sdars.availableActions[Sdars.ACTION_CHARGE] =
                (entity.ratingScience >= 250 || GameState.unlimitedMode) && SystemUtil.HasSun(system);
            
            switch(Sdars.GetAction(Sdars.ENERGY_FUNNEL_UNCHARGED_MENU)) {
                case Sdars.ACTION_BACK:
                    beeper.BeepMessage();
                    GameState.userInterface = 0;
                    break;

                // Charging starts cutscene 2, downgrades the system, and swaps the funnel under
                // the player for its charged form. From the next frame,
                // ProcessEnergyFunnelInterface routes to the aiming handlers.
                case Sdars.ACTION_CHARGE:
                    beeper.BeepAcknowledge();
                    ProgramState.mode       = 6;
                    GameState.cutsceneIndex = 2;
                    GameState.cutsceneFrame = 0;
                    GameState.cutsceneSlide = 0;
                    system.Downgrade();
                    entity.SetAirRaw(playerTileX, playerTileZ, TileType.ENERGY_FUNNEL_CHARGED);
                    entity.hasChargedEnergyFunnel = true;
                    break;
            }
        }

        private void ProcessAimingEnergyFunnel(Entity entity, int playerTileX, int playerTileZ) {
            // The aim is held as an index into GameState.systems plus an index into the aimed
            // system's entities. energyFunnelZoomedIn selects between choosing a body and choosing
            // a system.
            System aimedSystem = GameState.systems[GameState.energyFunnelAimSystem];

            if(GameState.energyFunnelZoomedIn) {
                ProcessAimingEnergyFunnelAtSystemLevel(aimedSystem, entity, playerTileX, playerTileZ);
            } else {
                ProcessAimingEnergyFunnelAtCosmosLevel(aimedSystem);
            }
        }

        private void ProcessAimingEnergyFunnelAtSystemLevel(System system, Entity entity, int playerTileX,
                                                            int playerTileZ) {
            
            if(ProgramState.typing || ProgramState.keyLock) { return; }
            
            // CHARGE belongs to the uncharged menu and is switched off here.
            Sdars.availableActions[Sdars.ACTION_CHARGE] = false;
            
            // PURGE is offered when the aimed slot holds a body. With no entities in the system,
            // its flag keeps whatever value it had.
            if(system.entities.Length != 0) {
                Entity aimedEntity = system.entities[GameState.energyFunnelAimEntity];
                Sdars.availableActions[Sdars.ACTION_PURGE] = aimedEntity != null;
            }

            switch(Sdars.GetAction(Sdars.ENERGY_FUNNEL_CHARGED_SYSTEM_MENU)) {
                case Sdars.ACTION_ZOOM_OUT:
                    beeper.BeepMessage();
                    GameState.energyFunnelZoomedIn = false;
                    Sdars.Reset();
                    break;

                case Sdars.ACTION_BACK:
                    beeper.BeepMessage();
                    GameState.userInterface = 0;
                    break;

                case Sdars.ACTION_PURGE:
                    // Firing at the body the player is standing on is refused with a warning.
                    if(GameState.energyFunnelAimSystem == GameState.inSystem &&
                       GameState.energyFunnelAimEntity == GameState.inEntity) {
                        
                        ProgramUtil.Warn(
                            ProgramState.language.GetText("energyFunnelSelf")
                        );
                    } else {
                        FireEnergyFunnel(system, entity, playerTileX, playerTileZ);
                    }

                    break;
            }

            switch(Sdars.GetAction(Sdars.ENERGY_FUNNEL_CHARGED_SYSTEM_AIM_MENU)) {
                case Sdars.ACTION_CURSOR_UP:
                    beeper.BeepMessage();
                    
                    // The entity cursor wraps: with 5 slots, up from 0 goes to 4 and down from 4
                    // goes to 0. Empty slots are included, and PURGE is withheld while one of them
                    // is aimed at.
                    if(GameState.energyFunnelAimEntity > 0) {
                        GameState.energyFunnelAimEntity--;
                    } else {
                        GameState.energyFunnelAimEntity = system.entities.Length - 1;
                    }
                    
                    break;
                
                case Sdars.ACTION_CURSOR_DOWN:
                    beeper.BeepMessage();

                    if(GameState.energyFunnelAimEntity < system.entities.Length - 1) {
                        GameState.energyFunnelAimEntity++;
                    } else {
                        GameState.energyFunnelAimEntity = 0;
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Each cursor direction moves the aim to the system index stored in the aimed system's
        /// field for that direction. This happens only if the index is at least 0 and that slot of
        /// GameState.systems is non-null, and the aimed body then resets to 0. Otherwise an error
        /// beep sounds and the aim stays.
        /// </summary>
        private void ProcessAimingEnergyFunnelAtCosmosLevel(System aimedSystem) {
            if(ProgramState.typing || ProgramState.keyLock) { return; }

            switch(Sdars.GetAction(Sdars.ENERGY_FUNNEL_CHARGED_COSMOS_MENU)) {
                case Sdars.ACTION_ZOOM_IN:
                    beeper.BeepMessage();
                    GameState.energyFunnelZoomedIn = true;
                    Sdars.Reset();
                    break;
                
                case Sdars.ACTION_SEARCH:
                    beeper.BeepAcknowledge();
                    InterfaceUtil.InitialiseSearchForSystem();
                    break;
                
                case Sdars.ACTION_BACK:
                    beeper.BeepMessage();
                    GameState.userInterface = 0;
                    break;
            }

            switch(Sdars.GetAction(Sdars.ENERGY_FUNNEL_CHARGED_COSMOS_AIM_MENU)) {
                case Sdars.ACTION_CURSOR_UP:
                    if(aimedSystem.n > -1 && GameState.systems[aimedSystem.n] != null) {
                        beeper.BeepMessage();
                        GameState.energyFunnelAimSystem = aimedSystem.n;
                        GameState.energyFunnelAimEntity = 0;
                    } else {
                        beeper.BeepError();
                    }

                    break;
                
                case Sdars.ACTION_CURSOR_DOWN:
                    if(aimedSystem.s > -1 && GameState.systems[aimedSystem.s] != null) {
                        beeper.BeepMessage();
                        GameState.energyFunnelAimSystem = aimedSystem.s;
                        GameState.energyFunnelAimEntity = 0;
                    } else {
                        beeper.BeepError();
                    }

                    break;
                
                case Sdars.ACTION_CURSOR_LEFT:
                    if(aimedSystem.w > -1 && GameState.systems[aimedSystem.w] != null) {
                        beeper.BeepMessage();
                        GameState.energyFunnelAimSystem = aimedSystem.w;
                        GameState.energyFunnelAimEntity = 0;
                    } else {
                        beeper.BeepError();
                    }

                    break;
                
                case Sdars.ACTION_CURSOR_RIGHT:
                    if(aimedSystem.e > -1 && GameState.systems[aimedSystem.e] != null) {
                        beeper.BeepMessage();
                        GameState.energyFunnelAimSystem = aimedSystem.e;
                        GameState.energyFunnelAimEntity = 0;
                    } else {
                        beeper.BeepError();
                    }

                    break;
            }
        }

        /// <summary>
        /// Named story bodies trigger a transmission first, and the two Grog bodies also advance
        /// the story. Planets and minor planets become a rock field at the same distance and angle
        /// with a freshly generated map; any other body's slot is set to null. The funnel then
        /// reverts to uncharged, the beam animation starts from the player's position, and the
        /// firing body's happiness drops by 255.
        /// </summary>
        private void FireEnergyFunnel(System system, Entity entity, int playerTileX, int playerTileZ) {
            string aimedEntityName = system.entities[GameState.energyFunnelAimEntity].name;

            switch(aimedEntityName) {
                case "Cattus Prime":
                case "Doggus Prime":
                    TransmissionUtil.Send(GameState.doggos ? (byte) 31 : (byte) 26,
                                          ProgramState.language.GetText("homeworldDestroyed"));
                    break;

                case "Beep bop":
                    TransmissionUtil.Send(GameState.doggos ? (byte) 31 : (byte) 26,
                                          ProgramState.language.GetText("beeboopsDestroyed"));
                    break;

                case "Lintor Prime":
                    TransmissionUtil.Send(GameState.doggos ?  (byte) 31 : (byte) 26,
                                          ProgramState.language.GetText("lintoriansDestroyed"));
                    break;

                case "Grog α":
                    TransmissionUtil.Send(24, ProgramState.language.GetText("grogADestroyed"));
                    GameState.storyPoint = StoryPoint.GROGOTH_A_DESTROYED;
                    break;

                case "Grog ß":
                    TransmissionUtil.Send(24, ProgramState.language.GetText("grogBDestroyed"));
                    GameState.storyPoint = StoryPoint.ALL_DESTROYED;
                    break;
            }

            // The type is read from the target before it is replaced below.
            switch(system.entities[GameState.energyFunnelAimEntity].type) {
                case Entity.TYPE_MINOR_PLANET:
                case Entity.TYPE_PLANET:
                    // The replacement keeps the old distance and angle, so it takes the destroyed
                    // body's place in the system.
                    system.entities[GameState.energyFunnelAimEntity] = new Entity(
                        ProgramState.language.GetText("debrisField"),
                        Entity.TYPE_ROCKS, SubType.NONE, system.entities[GameState.energyFunnelAimEntity].distance,
                        system.entities[GameState.energyFunnelAimEntity].angle, (byte) 0
                    );

                    CosmosGenerator.GenerateRocksMap(system.entities[GameState.energyFunnelAimEntity],
                                                     Constant.LARGE_PLAIN);
                    break;
                
                default:
                    system.entities[GameState.energyFunnelAimEntity] = null;
                    break;
            }

            // The funnel reverts to its uncharged tile after one shot. Firing again means charging
            // again through ProcessGeneralEnergyFunnel, which downgrades the system once more.
            entity.SetAirRaw(playerTileX, playerTileZ, TileType.ENERGY_FUNNEL);
            // energyFunnelFired counts down every 100 ms in ProcessSystemTimer, and
            // energyFunnelDrawToX grows from 0 every 40 ms in ProcessParticlesTimer, so both
            // restart here. The fired position stores bodyPosZ in its Y field.
            GameState.energyFunnelFired         = GameState.ENERGY_FUNNEL_FIRED_MAX;
            GameState.energyFunnelFiredPosX     = GameState.bodyPosX;
            GameState.energyFunnelFiredPosY     = GameState.bodyPosZ;
            GameState.energyFunnelDrawToX       = 0;
            GameState.userInterface             = 0;
            GameState.energyFunnelZoomedIn      = false;
            entity.ModifyRating(Result.HAPPINESS, -255);
            entity.hasChargedEnergyFunnel = false;
        }

        /// <summary>
        /// Returns early while no menu is set or a conversation is open. Any key dismisses an info
        /// panel; buy, install, info and back are then read from the ship factory menu, and the
        /// cursor from the vertical menu.
        /// </summary>
        private void ProcessShipFactoryInterface(Entity entity) {
            if(ProgramState.typing || ProgramState.keyLock || GameState.currentMenu == null ||
               GameState.conversation != null) {

                return;
            }
            
            if(input.GetAnyKey()) {
                GameState.showInfoForTile = -1;
            }
            
            // Both actions need a production rating of at least 250 (or unlimited mode). An entry
            // with BuyPrice -1 is installed, and one with a higher BuyPrice is bought, so at most
            // one of the two is offered.
            Sdars.availableActions[Sdars.ACTION_BUY] =
                (entity.ratingProduction >= 250 || GameState.unlimitedMode) &&
                GameState.currentMenu[GameState.menuChoice].BuyPrice > -1;
            
            Sdars.availableActions[Sdars.ACTION_INSTALL] =
                (entity.ratingProduction >= 250 || GameState.unlimitedMode) &&
                GameState.currentMenu[GameState.menuChoice].BuyPrice == -1;

            switch(Sdars.GetAction(Sdars.SHIP_FACTORY_MENU)) {
                case Sdars.ACTION_BUY:
                    CommissionShip();
                    break;

                case Sdars.ACTION_INSTALL:
                    if(ActionUtil.CanPerform(ActionUtil.ACTION_UPGRADE)) {
                        InstallAddon((byte) GameState.currentMenu[GameState.menuChoice].ItemId);
                    } else {
                        ActionUtil.FlagCannotPerform(beeper);
                    }
                    
                    break;
                
                case Sdars.ACTION_INFO:
                    beeper.BeepMessage();
                    GameState.showInfoForTile = (short) GameState.currentMenu[GameState.menuChoice].ItemId;
                    break;

                case Sdars.ACTION_BACK:
                    beeper.BeepMessage();
                    GameState.currentMenu   = null;
                    GameState.menuChoice    = 0;
                    // Back clears the menu and the choice, so the next visit starts at the first
                    // entry.
                    GameState.userInterface = UserInterfaceType.MAIN_VIEW;
                    break;
            }

            switch(Sdars.GetAction(Sdars.VERTICAL_MENU)) {
                case Sdars.ACTION_CURSOR_UP:
                    beeper.BeepMessage();
                    ShopUtil.MoveShopChoiceUp();
                    break;

                case Sdars.ACTION_CURSOR_DOWN:
                    beeper.BeepMessage();
                    ShopUtil.MoveShopChoiceDown();
                    break;
            }
        }

        /// <summary>
        /// Needs enough chits (or unlimited mode) and a crew member of kind CAPTAIN, falling back
        /// to ADMIRAL. In unlimited mode with neither, crew index 0 is used. Only when ShipUtil.Add
        /// succeeds are the crew member removed and the price paid, and both steps are skipped in
        /// unlimited mode. ShipUtil.Add receives the crew index before CrewUtil.Remove runs.
        /// </summary>
        private void CommissionShip() {
            if( GameState.chits < GameState.currentMenu[GameState.menuChoice].BuyPrice &&
                !GameState.unlimitedMode) {
                
                beeper.BeepError();
                
                ProgramUtil.Warn(
                    ProgramState.language.GetText("noFunds")
                );
                
                return;
            }

            int index = CrewUtil.GetIndexOfType(CrewKind.CAPTAIN);

            if(index == -1) {
                index = CrewUtil.GetIndexOfType(CrewKind.ADMIRAL);
            }

            if(index == -1 && !GameState.unlimitedMode) {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("shipFactoryNoCrew"));
                return;
            }

            if(index == -1 && GameState.unlimitedMode) {
                index = 0;
            }
            
            if(ShipUtil.Add(index)) {
                beeper.BeepMessage();
                
                if(!GameState.unlimitedMode) {
                    CrewUtil.Remove(index);
                    GameState.chits -= GameState.currentMenu[GameState.menuChoice].BuyPrice;
                }

                // The new ship's name is taken from the last entry of GameState.ships, at index
                // shipCount - 1.
                ProgramUtil.Message(
                    ProgramState.language.GetText("shipEnteredSystem",
                                                  GameState.ships[GameState.shipCount - 1].name)
                );
            } else {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("errorTooManyShips"));
            }
        }

        /// <summary>
        /// The add-on must already be in the inventory; otherwise the player is told to purchase
        /// it.
        /// </summary>
        private void InstallAddon(byte addonTile) {
            if(InventoryUtil.Contains(addonTile)) {
                ShipUtil.FitAddon(addonTile);
            } else {
                ProgramUtil.Warn(ProgramState.language.GetText("purchaseAddon"));
            }
        }
        
        /// <summary>
        /// Offers a fuel purchase and a way back to the main view. Back clears the menu state
        /// exactly as the ship factory does.
        /// </summary>
        private void ProcessPetroopPumpInterface(Entity entity) {
            if(ProgramState.typing || ProgramState.keyLock) { return; }
            
            if(input.GetAnyKey()) {
                GameState.showInfoForTile = -1;
            }
            
            // Buying fuel needs the tank below maxPetroop. On bodies other than space stations it
            // also needs a science, tourism or production rating of at least 128; space stations
            // need only room in the tank.
            Sdars.availableActions[Sdars.ACTION_BUY] = GameState.petroop < GameState.maxPetroop &&
                                                       (entity.type != Entity.TYPE_SPACE_STATION && 
                                                        (entity.ratingScience >= 128 ||
                                                         entity.ratingTourism >= 128 ||
                                                         entity.ratingProduction >= 128) ||
                                                        entity.type == Entity.TYPE_SPACE_STATION);
            
            switch(Sdars.GetAction(Sdars.PETROOP_PUMP_MENU)) {
                case Sdars.ACTION_BUY:
                    Refuel(entity);
                    break;

                case Sdars.ACTION_BACK:
                    beeper.BeepMessage();
                    GameState.currentMenu   = null;
                    GameState.menuChoice    = 0;
                    GameState.userInterface = UserInterfaceType.MAIN_VIEW;
                    break;
            }
        }

        /// <summary>
        /// Each timer has its own interval: system 100 ms, mining 100 ms, active tiles 50 ms,
        /// particles 40 ms, clouds 200 ms, wave spawning 100 ms and wave processing 250 ms. A timer
        /// fires at most once per call and then stores the current time, so a long frame causes no
        /// catch-up runs; a 300 ms frame still processes clouds only once.
        /// </summary>
        private void ProcessTimers(System system, Entity entity, long currentTime) {
            ProcessSystemTimer(system, currentTime);
            ProcessMiningTimer(currentTime);
            ProcessCurrentTiles(system, entity, currentTime);
            ProcessParticlesTimer(currentTime);
            ProcessCloudsTimer(entity, currentTime);
            ProcessWaveSpawnTimer(entity, currentTime);
            ProcessWaveTimer(entity, currentTime);
        }

        private void ProcessSystemTimer(System system, long currentTime) {
            // Besides ticking the system, it counts the energy funnel beam animation down by one
            // every 100 ms until it reaches 0.
            if(currentTime >= lastSystemEntityAngleUpdate + 100L) {
                if(GameState.energyFunnelFired > 0) {
                    GameState.energyFunnelFired--;
                }
                
                system.Tick();
                lastSystemEntityAngleUpdate = currentTime;
            }
        }

        /// <summary>
        /// Counts mineTick down once per 100 ms, with dig particles on every step. On the step
        /// where mineTick is 1, one unit of the ground tile is given, but only if the ground is
        /// still minable or extractable and is a cargo tile. Example: Mine sets 20, so the payout
        /// comes on the 20th tick, about 2 seconds later. mineTick then reaches 0, releasing
        /// movement.
        /// </summary>
        private void ProcessMiningTimer(long currentTime) {
            if(currentTime >= lastMineUpdate + 100L) {
                if(GameState.mineTick > 0) {
                    if( GameState.mineTick == 1 && TileUtil.IsMinableOrExtractable(GameState.transientGroundTile) &&
                        TileUtil.IsCargo(GameState.transientGroundTile) ) {
                        
                        beeper.BeepAcknowledge();
                        byte tile = GameState.transientGroundTile;
                        InventoryUtil.Give(tile);

                        // Merging here compares only lastMessageResource, not the current message
                        // text.
                        if(ProgramState.lastMessageResource == tile) {
                            ProgramState.messageQuantity++;
                        } else {
                            ProgramState.lastMessageResource = 0;
                            ProgramState.messageQuantity     = 1;
                        }

                        ProgramState.lastMessageResource = tile;

                        ProgramUtil.Message(
                            ProgramState.language.GetText(
                                "received", ProgramState.language.GetTileName(
                                                GameState.transientGroundTile) + " (x" +
                                            ProgramState.messageQuantity + ")"));

                        ParticleUtil.Explode(GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 4);
                    }
                    
                    ParticleUtil.Dig(GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 7);
                    GameState.mineTick--;
                }

                lastMineUpdate = currentTime;
            }
        }

        /// <summary>
        /// Runs every 50 ms but acts only while cosmosTick is 0. Active-tile bookkeeping is limited
        /// to the five natural body types and re-sorts only when activeTilesDirty is set, as
        /// ToggleTile and BuildTemplate do. Hive and bird spawning run for every body type.
        /// </summary>
        private void ProcessCurrentTiles(System system, Entity entity, long currentTime) {
            if(currentTime >= lastCosmosUpdate + 50L) {
                if(GameState.cosmosTick == 0) {
                    if(entity.type == Entity.TYPE_ROCKS    || entity.type == Entity.TYPE_GAS_GIANT   ||
                       entity.type == Entity.TYPE_MINOR_PLANET || entity.type == Entity.TYPE_COMET  ||
                       entity.type == Entity.TYPE_PLANET) {
                        
                        ActiveTileUtil.UpdateFirstFree();
                        EntityUtil.CheckForActiveTiles(entity, GameState.inSystem, GameState.inEntity);

                        if(GameState.activeTilesDirty) {
                            ActiveTileUtil.Sort();
                        }
                    }

                    CheckForHives(system, entity);
                    SpawnBirds(entity);
                }

                lastCosmosUpdate = currentTime;
            }
        }

        /// <summary>
        /// Scans anchor positions from (X - 4, Z - 4) to (X, Z) inclusive, 25 in all, with X in the
        /// outer loop and Z in the inner loop. It builds the first super structure that
        /// TileUtil.FindSuperStructure reports, and the success flag stops both loops after one
        /// build. Example: a request at (10, 7) tries x 6 to 10 against z 3 to 7.
        /// </summary>
        private void CheckAreaForSuperStructure(System system, Entity entity, int x, int z) {
            bool success = false;

            for(int i = GameState.checkForSuperStructureX - 4; i <= GameState.checkForSuperStructureX && !success;
                i++) {

                for(int j = GameState.checkForSuperStructureZ - 4; j <= GameState.checkForSuperStructureZ && !success;
                    j++) {

                    switch(TileUtil.FindSuperStructure(entity, i, j)) {
                        case TileType.VERSE_PORTAL:
                            BuildVersePortal(system, entity, i, j);
                            success = true;
                            break;

                        case TileType.PARTICLE_ACCELERATOR:
                            BuildParticleAccelerator(entity, i, j);
                            success = true;
                            break;

                        case TileType.SHIP_FACTORY:
                            BuildShipFactory(system, entity, i, j);
                            success = true;
                            break;

                        case TileType.TERRAFORMER:
                            BuildTerraformer(entity, i, j);
                            success = true;
                            break;

                        case TileType.ENERGY_FUNNEL:
                            BuildEnergyFunnel(entity, i, j);
                            success = true;
                            break;
                        
                        case TileType.GREY_ORB:
                            BuildGreyOrb(entity, i, j);
                            success = true;
                            break;
                    }
                }
            }

            // The request is cleared whether or not anything was found.
            GameState.checkForSuperStructureX = GameState.checkForSuperStructureZ = -1;
        }

        /// <summary>
        /// Blocks the area, puts the portal tile two cells in from the anchor on each axis, and
        /// gives the system a space colour of 1 to 3. It then appends one new body: a
        /// TYPE_ARGUS_ARRAY or TYPE_NIFRED_NOTE entity with equal odds, at a distance of 50 to 189
        /// and an angle from 0 to 350 in steps of 10. The second type's last constructor argument
        /// is random from 25 to 9999.
        /// </summary>
        private void BuildVersePortal(System system, Entity entity, int x, int z) {
            BlockArea(entity, x, z, Constant.VERSE_PORTAL_SIZE);
            entity.SetAirRaw(x + 2, z + 2, TileType.VERSE_PORTAL);
            system.spaceColour = (byte) (1 + random.Next(3));
            
            Entity[] replacementEntities = new Entity[system.entities.Length + 1];
            int      i                   = 0;

            foreach(Entity entity2 in system.entities) {
                replacementEntities[i] = entity2;
                i++;
            }

            if(random.Next(2) == 0) {
                replacementEntities[replacementEntities.Length - 1] = new Entity(
                    LanguageUtil.GenerateUnknownName(), Entity.TYPE_ARGUS_ARRAY, SubType.NONE,
                    random.Next(50, 190), random.Next(36) * 10, true,
                    (byte) 3, (byte) 4, (byte) 100
                );
            } else {
                replacementEntities[replacementEntities.Length - 1] = new Entity(
                    LanguageUtil.GenerateUnknownName(), Entity.TYPE_NIFRED_NOTE, SubType.NONE,
                    random.Next(50, 190), random.Next(36) * 10, false,
                    (byte) 20, (byte) 100, (byte) (random.Next(9975) + 25)
                );
            }

            // The array is grown by copying into a one-larger array and then again into a fresh
            // array assigned to system.entities. The new body is therefore last, after every
            // existing slot, including empty ones.
            system.entities = new Entity[replacementEntities.Length];
            i = 0;

            foreach(Entity entity2 in replacementEntities) {
                system.entities[i] = entity2;
                i++;
            }
        }

        private void BuildParticleAccelerator(Entity entity, int x, int z) {
            // Same pattern as the other structures: block the square, then overwrite the cell at
            // offset (2, 2) with the structure tile. The ship factory uses offset (1, 1) instead.
            BlockArea(entity, x, z, Constant.PARTICLE_ACCELERATOR_SIZE);
            entity.SetAirRaw(x + 2, z + 2, TileType.PARTICLE_ACCELERATOR);
        }

        private void BuildShipFactory(System system, Entity entity, int x, int z) {
            BlockArea(entity, x, z, Constant.SHIP_FACTORY_SIZE);
            entity.SetAirRaw(x + 1, z + 1, TileType.SHIP_FACTORY);
        }

        private void BuildTerraformer(Entity entity, int x, int z) {
            BlockArea(entity, x, z, Constant.TERRAFORMER_SIZE);
            entity.SetAirRaw(x + 2, z + 2, TileType.TERRAFORMER);
        }

        private void BuildEnergyFunnel(Entity entity, int x, int z) {
            BlockArea(entity, x, z, Constant.ENERGY_FUNNEL_SIZE);
            entity.SetAirRaw(x + 2, z + 2, TileType.ENERGY_FUNNEL);
        }

        /// <summary>
        /// Unlike the other structures, it clears the square to the body's clear tile instead of
        /// blocking it. It places the orb at the centre offset size / 2, which is 2 for a size of
        /// 5.
        /// </summary>
        private void BuildGreyOrb(Entity entity, int x, int z) {
            for(int i = x; i < x + Constant.TELEPORTER_CARRIER_SIZE; i++) {
                for(int j = z; j < z + Constant.TELEPORTER_CARRIER_SIZE; j++) {
                    entity.SetAirRaw(i, j, entity.GetClearTile());
                }
            }

            entity.SetAirRaw(x + Constant.TELEPORTER_CARRIER_SIZE / 2, z + Constant.TELEPORTER_CARRIER_SIZE / 2,
                             TileType.GREY_ORB);
        }

        /// <summary>
        /// Fills a size × size square starting at (x, z) with SOIL ground on planets or ROCK
        /// elsewhere, and marks every air cell PART_OF_LARGER_STRUCTURE, which Build and BuildPlan
        /// refuse to build over. The caller then overwrites one cell with the structure's own tile.
        /// </summary>
        private void BlockArea(Entity entity, int x, int z, int size) {
            byte ground = entity.type == Entity.TYPE_PLANET ? TileType.SOIL : TileType.ROCK;

            for(int i = x; i < x + size; i++) {
                for(int j = z; j < z + size; j++) {
                    entity.SetGroundRaw(i, j, ground);
                    entity.SetAirRaw(i, j, TileType.PART_OF_LARGER_STRUCTURE);
                }
            }
        }

        /// <summary>
        /// Fires only when cosmosClock is a positive multiple of 700. The body must also satisfy
        /// (inSystem + inEntity) % 3 == 2 or sit in a system containing spores; for example, system
        /// 4, entity 1 gives 5 % 3 = 2. System 0 entity 0 and the three special systems are
        /// excluded, as in the buildable rule of ProcessTileMenu.
        /// </summary>
        private void CheckForHives(System system, Entity entity) {
            if(GameState.cosmosClock > 0 && GameState.cosmosClock % 700 == 0 &&
               ((GameState.inSystem + GameState.inEntity) % 3 == 2 || system.Contains(Entity.TYPE_SPORES))) {

                if(GameState.inSystem != 0 || GameState.inEntity != 0) {
                    if(GameState.inSystem != GameState.lintorSystemIndex &&
                       GameState.inSystem != GameState.beebopSystemIndex &&
                       GameState.inSystem != GameState.grogothSystemIndex) {

                        SystemUtil.SpawnHive(system, entity);
                    }
                }
            }
        }

        /// <summary>
        /// Makes ten random probes per call, with X across the full width and Z across the editable
        /// depth. A bird goes into the sky layer only over a tree whose west neighbour is not a
        /// tree and whose sky cell is empty. Birds therefore appear on the western edge of tree
        /// clusters.
        /// </summary>
        private void SpawnBirds(Entity entity) {
            for(int i = 0; i < 10; i++) {
                int x = random.Next(entity.GetWidth());
                int z = random.Next(entity.GetEditableDepth());

                if(entity.GetGroundRaw(x, z) == TileType.TREE && entity.GetGround(x - 1, z) != TileType.TREE &&
                   entity.GetSkyRaw(x, z) == TileType.SPACE) {

                    entity.SetSkyRaw(x, z, TileType.BIRD);
                }
            }
        }

        /// <summary>
        /// Same rule as the body-wide version, but it probes from -5 to +4 around (x, z) (Next(10)
        /// - 5) and uses GetGround, GetSky and SetSky rather than the raw accessors. Probes can
        /// land outside the editable area, for example at x - 5 when x is 0.
        /// </summary>
        private void SpawnBirds(Entity entity, int x, int z) {
            for(int i = 0; i < 10; i++) {
                int x2 = x + random.Next(10) - 5;
                int z2 = z + random.Next(10) - 5;

                if(entity.GetGround(x2, z2) == TileType.TREE && entity.GetGround(x2 - 1, z2) != TileType.TREE &&
                   entity.GetSky(x2, z2) == TileType.SPACE) {

                    entity.SetSky(x2, z2, TileType.BIRD);
                }
            }
        }

        /// <summary>
        /// Also lengthens the energy funnel beam's drawn extent by one tile every 40 ms until it
        /// reaches the screen width in tiles.
        /// </summary>
        private void ProcessParticlesTimer(long currentTime) {
            if(currentTime >= lastParticlesUpdate + 40L) {
                if(GameState.energyFunnelDrawToX < Program.SCREEN_TILE_WIDTH) {
                    GameState.energyFunnelDrawToX++;
                }

                // An engine particle is emitted only when the body has moved since the previous
                // particle tick. lastBodyPosY holds the Z position.
                if(GameState.bodyPosX != GameState.lastBodyPosX || GameState.bodyPosZ != GameState.lastBodyPosY) {
                    ParticleUtil.EmitShipParticle(
                        ShipParticle.FALLOFF, GameState.transientPlayerTileX, GameState.transientPlayerTileZ,
                        random.Next(Constant.GENERAL_MAX), GameState.engineColour
                    );
                }

                GameState.lastBodyPosX = GameState.bodyPosX;
                GameState.lastBodyPosY = GameState.bodyPosZ;

                // Every ship particle is processed on this 40 ms tick, whether or not a new one
                // was emitted.
                foreach(ShipParticle shipParticle in GameState.shipParticles) {
                    ParticleUtil.ProcessShipParticle(shipParticle);
                }
                
                lastParticlesUpdate = currentTime;
            }
        }

        private void ProcessCloudsTimer(Entity entity, long currentTime) {
            if(currentTime >= lastCloudsUpdate + 200L) {
                EntityUtil.ProcessClouds(entity);
                lastCloudsUpdate = currentTime;
            }
        }

        private void ProcessWaveSpawnTimer(Entity entity, long currentTime) {
            // WAVE_SPAWN_COUNT random cells, with X across the full width and Z across the
            // editable depth, are passed to TileUtil.SpawnWave every 100 ms.
            if(currentTime >= lastWaveSpawnUpdate + 100L) {
                for(int i = 0; i < GameConstant.WAVE_SPAWN_COUNT; i++) {
                    int x = random.Next(entity.GetWidth());
                    int z = random.Next(entity.GetEditableDepth());
                    TileUtil.SpawnWave(entity, x, z);
                }
                
                lastWaveSpawnUpdate = currentTime;
            }
        }

        private void ProcessWaveTimer(Entity entity, long currentTime) {
            // Waves are processed every 250 ms, on a separate timer from spawning.
            if(currentTime >= lastWaveProcessUpdate + 250L) {
                TileUtil.ProcessWaves(entity);
                lastWaveProcessUpdate = currentTime;
            }
        }

        /// <summary>
        /// The camera terms cancel, so the check depends only on bodyPosX and bodyPosZ. The first
        /// case fires at bodyPosX == -editWidth - 2 and the second at bodyPosX == 2, both with
        /// bodyPosZ == 0. Example with editWidth 64: standing at X -66 jumps to X 0 and flips, and
        /// standing at X 2 jumps to X -64 and flips. The camera snaps to the new X. Both cases are
        /// checked in one call, but after the first jump X is 0, so the second does not fire.
        /// </summary>
        private void CheckFlippers(Entity entity, Beeper beeper) {
            if(! entity.CanFlip()) { return; }
            
            int editWidth    = entity.GetEditableWidth();
            int relativeXPos = GameState.bodyPosX - GameState.bodyCamPosX + ProgramState.midScreenX;
            int relativeZPos = GameState.bodyPosZ - GameState.bodyCamPosZ + ProgramState.midScreenY;
            int diffLeft     = ProgramState.midScreenX - editWidth - GameState.bodyCamPosX;
            int diffTop      = ProgramState.midScreenY - entity.GetEditableDepth() / 2 - GameState.bodyCamPosZ;

            if(relativeXPos == diffLeft - 2 && relativeZPos == diffTop + entity.GetEditableDepth() / 2) {
                beeper.BeepAcknowledge();
                GameState.bodyPosX    += editWidth + 2;
                GameState.bodyCamPosX =  GameState.bodyPosX;
                GameState.flipSide    = ! GameState.flipSide;
            }

            if(relativeXPos == diffLeft + editWidth + 2 && relativeZPos == diffTop + entity.GetEditableDepth() / 2) {
                beeper.BeepAcknowledge();
                GameState.bodyPosX    -= editWidth + 2;
                GameState.bodyCamPosX =  GameState.bodyPosX;
                GameState.flipSide    = ! GameState.flipSide;
            }
        }

        /// <summary>
        /// Only space stations that are not pirate ports are affected. Each call adds 1000 to the
        /// fine and sets a headline from localized fragments and the station and system names.
        /// Deconstruct calls this for every non-empty tile it removes, so clearing five station
        /// tiles costs 5000. The damage transmission is sent only when a current transmission
        /// exists with different text.
        /// </summary>
        private void CheckForSpaceStationDamage(System system, Entity entity) {
            if(entity.type == Entity.TYPE_SPACE_STATION && ! EntityUtil.IsPiratePort(system, entity)) {
                GameState.headline = ProgramState.language.GetText("eventSpaceStationAttack") +
                                     entity.name + ProgramState.language.GetText("eventIn") + system.name +
                                     ProgramState.language.GetText("eventSystem");

                GameState.fine += 1000;
                Transmission transmission = TransmissionUtil.GetCurrent();

                if(transmission != null &&
                   ! transmission.text.Equals(ProgramState.language.GetText("spaceStationDamage"))) {

                    TransmissionUtil.Send(5, GameState.inSystem, GameState.inEntity,
                                          ProgramState.language.GetText("spaceStationDamage"));
                }
            }
        }
    }
}
