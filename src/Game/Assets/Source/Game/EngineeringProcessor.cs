/*
 * Runs one frame of input for the ship's engineering room. Process calls ProcessGeneralControls
 * (leave or go to the bridge), then ProcessCursorControls (moves GameState.componentChoice), then
 * ProcessContextAboveBodyControls (only while zoomed to a planet over one of five body types),
 * then ProcessContextControls (info, repair, storage upgrade, fuel toggle). The steps share no
 * fields of their own. They coordinate through static GameState and through
 * Sdars.availableActions, which each step fills before it reads the chosen action. Selector
 * positions below EMPTY_SECTION_SHIP_COMPONENTS address shipComponents, and positions from there
 * up address the addons array.
 */
using UnityEngine;

namespace Game
{
    class EngineeringProcessor
    {
        /// <summary>
        /// Shared with the processor's owner and used for all audio feedback in this room.
        /// </summary>
        private Beeper beeper;
        private Input input;

        public EngineeringProcessor(Input input, Beeper beeper)
        {
            this.input  = input;
            this.beeper = beeper;
        }

        /// <summary>
        /// Runs once per frame. The order matters: the cursor moves before the context steps
        /// rebuild action availability, so those flags reflect the component selected this frame.
        /// </summary>
        public void Process()
        {
            ProcessGeneralControls();
            ProcessCursorControls();
            Entity entity = PlayerUtil.GetCurrentEntity();
            // Removing an addon needs a surface below the ship, so only these five body types at
            // planet zoom enable it. In every other case the action is switched off so it cannot
            // stay enabled from an earlier frame.
            if ((GameState.zoom == GameState.ZOOM_PLANET
                && entity != null && (entity.type == Entity.TYPE_MINOR_PLANET
                || entity.type == Entity.TYPE_ROCKS
                || entity.type == Entity.TYPE_PLANET
                || entity.type == Entity.TYPE_COMET
                || entity.type == Entity.TYPE_GAS_GIANT)))
            {
                ProcessContextAboveBodyControls(entity);
            }
            else
            {
                Sdars.availableActions[Sdars.ACTION_REMOVE_ADDON] = false;
            }
            ProcessContextControls();
        }

        private void ProcessGeneralControls()
        {
            // Input is ignored while text is being typed or keys are locked.
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                Sdars.availableActions[Sdars.ACTION_OVERVIEW] = !GameState.destructionSystemOn;

                switch (Sdars.GetAction(Sdars.ROOM_GENERAL_MENU))
                {
                    case Sdars.ACTION_BACK:
                        Leave();
                        break;
                    case Sdars.ACTION_OVERVIEW:
                        GameUtil.Transition(GameState.zoom, 0, Constant.ROOM_BRIDGE);
                        break;
                }
                // V shows the same refusal as E while the destruction system is on, but it never
                // triggers a transition here.
                if (input.vKey && GameState.destructionSystemOn)
                {
                    ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
                }
                // E is a keyboard shortcut to the bridge that is blocked while the destruction
                // system is on.
                if (input.eKey)
                {
                    if (GameState.destructionSystemOn)
                    {
                        ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
                    }
                    else
                    {
                        GameUtil.Transition(GameState.zoom, 0, Constant.ROOM_BRIDGE);
                    }
                }
            }
        }

        /// <summary>
        /// Up/W is checked before Down/S, so if both are held only the upward move happens.
        /// </summary>
        private void ProcessCursorControls()
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                if (input.upKey || input.wKey)
                {
                    MoveSelectorUp();
                }
                else if (input.downKey || input.sKey)
                {
                    MoveSelectorDown();
                }
            }
        }

        /// <summary>
        /// Works out the surface tile under the ship from the body origin (GameState.bodyPosX/Z),
        /// using a fixed tile offset for each body type. For three of the types an extra X offset
        /// is added when GameState.flipSide is set. It then refreshes the cached tiles and decides
        /// whether the selected addon may be removed.
        /// </summary>
        private void ProcessContextAboveBodyControls(Entity entity)
        {
            int gridX, gridZ;
            switch (entity.type)
            {
                case Entity.TYPE_GAS_GIANT:
                    gridX = GameState.bodyPosX + 2 * Constant.TILE_WIDTH;
                    gridZ = GameState.bodyPosZ + Constant.TILE_DEPTH;
                    break;
                case Entity.TYPE_ROCKS:
                    gridX = GameState.bodyPosX + Constant.TILE_WIDTH;
                    gridZ = GameState.bodyPosZ + Constant.HALF_TILE_DEPTH;
                    break;
                case Entity.TYPE_MINOR_PLANET:
                    gridX = GameState.bodyPosX + 2 * Constant.TILE_WIDTH + (GameState.flipSide ? Constant.MIRROR_OFFSET_TRADER_X : 0);
                    gridZ = GameState.bodyPosZ + Constant.HALF_TILE_DEPTH;
                    break;
                case Entity.TYPE_PLANET:
                    gridX = GameState.bodyPosX + 4 * Constant.TILE_WIDTH + (GameState.flipSide ? Constant.MIRROR_OFFSET_SENTINEL_X : 0);
                    gridZ = GameState.bodyPosZ + Constant.TILE_DEPTH;
                    break;
                case Entity.TYPE_COMET:
                    gridX = GameState.bodyPosX + Constant.TILE_WIDTH + (GameState.flipSide ? Constant.MIRROR_OFFSET_GOOBER_X : 0);
                    gridZ = GameState.bodyPosZ + Constant.QUARTER_TILE_DEPTH;
                    break;
                // Process filters to the five types above, so this branch is not reached from
                // there. It also gives both variables a value on every path so the code compiles.
                default:
                    gridX = gridZ = 0;
                    break;
            }
            // Refreshes the cached ground, air and reflection tiles for the computed position
            // before the availability check below.
            UpdateGroundAndAir(entity, gridX, gridZ);
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                if (input.GetAnyKey())
                {
                    GameState.showInfoForTile = -1;
                }
                // The first test must pass before the addons index is used: componentChoice minus
                // EMPTY_SECTION_SHIP_COMPONENTS is then zero or more, and && stops evaluation
                // otherwise. The slot must also hold something above NOTHING. The nine GetAir
                // calls scan the 3x3 block centred on (gridX, gridZ), so a ship factory next to
                // the ship, diagonals included, is enough.
                Sdars.availableActions[Sdars.ACTION_REMOVE_ADDON] = GameState.componentChoice >= Constant.EMPTY_SECTION_SHIP_COMPONENTS
                    && GameState.addons[GameState.componentChoice - Constant.EMPTY_SECTION_SHIP_COMPONENTS] > Constant.NOTHING
                    && (entity.GetAir(gridX - 1, gridZ - 1) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX,     gridZ - 1) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX + 1, gridZ - 1) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX - 1, gridZ    ) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX,     gridZ    ) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX + 1, gridZ    ) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX - 1, gridZ + 1) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX,     gridZ + 1) == TileType.SHIP_FACTORY
                    || entity.GetAir(gridX + 1, gridZ + 1) == TileType.SHIP_FACTORY);

                // Reached only when this menu returns the remove action, which the flag above
                // controls.
                if (Sdars.GetAction(Sdars.ENGINEERING_CONTEXT_MENU) == Sdars.ACTION_REMOVE_ADDON)
                {
                    if (ActionUtil.CanPerform(ActionUtil.ACTION_UPGRADE))
                    {
                        // The addon value currently in the selected slot is passed to Remove, not
                        // the slot index.
                        AttributeUtil.Remove(GameState.addons, GameState.addons[GameState.componentChoice - Constant.EMPTY_SECTION_SHIP_COMPONENTS]);
                    }
                    else
                    {
                        ActionUtil.FlagCannotPerform(beeper);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the availability of the selector-dependent actions every frame, then runs
        /// whichever one the context menu or the Space key chose.
        /// </summary>
        private void ProcessContextControls()
        {
            if (!ProgramState.typing && !ProgramState.keyLock)
            {
                if (input.GetAnyKey())
                {
                    GameState.showInfoForTile = -1;
                }
                // Info is offered only on an addon slot that holds something. The && order keeps
                // the addons index from going negative.
                Sdars.availableActions[Sdars.ACTION_INFO] = GameState.componentChoice >= Constant.EMPTY_SECTION_SHIP_COMPONENTS
                    && GameState.addons[GameState.componentChoice - Constant.EMPTY_SECTION_SHIP_COMPONENTS] > Constant.NOTHING;

                // A true entry in shipComponents marks a component that needs repair; Repair sets
                // it back to false.
                Sdars.availableActions[Sdars.ACTION_REPAIR_COMPONENT]  = GameState.componentChoice < Constant.EMPTY_SECTION_SHIP_COMPONENTS
                    && GameState.shipComponents[GameState.componentChoice] == true;

                // Further storage upgrades are offered only while maxPetroop is below
                // MAXIMUM_PETROOP_STORAGE, so repeated upgrades stop at that maximum.
                Sdars.availableActions[Sdars.ACTION_UPGRADE_PETROOP_STORAGE] = GameState.maxPetroop < Constant.MAXIMUM_PETROOP_STORAGE;

                switch (Sdars.GetAction(Sdars.ENGINEERING_CONTEXT_MENU))
                {
                    case Sdars.ACTION_INFO:
                        beeper.BeepMessage();
                        // Stores the addon's tile value as the info to display. Any key pressed on
                        // a later frame resets it to -1.
                        GameState.showInfoForTile = (byte)(GameState.addons[GameState.componentChoice - Constant.EMPTY_SECTION_SHIP_COMPONENTS]);
                        break;
                    case Sdars.ACTION_UPGRADE_PETROOP_STORAGE:
                        if (ActionUtil.CanPerform(ActionUtil.ACTION_UPGRADE))
                        {
                            beeper.BeepAcknowledge();
                            UpgradePetroopStorage();
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                        break;
                    // The convert-fuel toggle sets no availability here, and it is gated by the
                    // ACTION_ADD permission rather than by ACTION_UPGRADE.
                    case Sdars.ACTION_CONVERT_FUEL_TOGGLE:
                        if (ActionUtil.CanPerform(ActionUtil.ACTION_ADD))
                        {
                            beeper.BeepAcknowledge();
                            GameState.convertFuelToPetroop = !GameState.convertFuelToPetroop;
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                        break;
                    case Sdars.ACTION_REPAIR_COMPONENT:
                        if (ActionUtil.CanPerform(ActionUtil.ACTION_REPAIR))
                        {
                            Repair();
                        }
                        else
                        {
                            ActionUtil.FlagCannotPerform(beeper);
                        }
                        break;
                }
                // Space is a shortcut for repair that uses the same availability flag. It records
                // the action in Sdars.lastAction, as a menu choice would.
                if (input.spaceKey && Sdars.availableActions[Sdars.ACTION_REPAIR_COMPONENT])
                {
                    Sdars.lastAction = Sdars.ACTION_REPAIR_COMPONENT;
                    if (ActionUtil.CanPerform(ActionUtil.ACTION_REPAIR))
                    {
                        Repair();
                    }
                    else
                    {
                        ActionUtil.FlagCannotPerform(beeper);
                    }
                }
            }
        }

        /// <summary>
        /// Together with MoveSelectorDown, this keeps componentChoice in 0..12 and wraps at both
        /// ends (0 goes up to 12, 12 goes down to 0). Each move also clears any info panel.
        /// </summary>
        private void MoveSelectorUp()
        {
            beeper.BeepMessage();
            GameState.showInfoForTile = -1;
            if (GameState.componentChoice > 0)
            {
                GameState.componentChoice--;
            }
            else
            {
                GameState.componentChoice = 12;
            }
        }

        private void MoveSelectorDown()
        {
            beeper.BeepMessage();
            GameState.showInfoForTile = -1;
            if (GameState.componentChoice < 12)
            {
                GameState.componentChoice++;
            }
            else
            {
                GameState.componentChoice = 0;
            }
        }

        /// <summary>
        /// REPAIR_MENU holds one build template for each component position. Each row of its
        /// resources table is a resource id followed by the amount needed.
        /// </summary>
        private void Repair()
        {
            BuildTemplate refurb = Constant.REPAIR_MENU[GameState.componentChoice];
            bool resourcesAvailable = true;
            // Checks every row before taking anything, so a failed repair consumes nothing. For
            // example, with rows {X,3} and {Y,1} and only 2 of X in stock, the flag ends false and
            // both amounts stay in the inventory.
            for (int resource = 0; resource < refurb.resources.GetLength(0); resource++)
            {
                if (InventoryUtil.GetAmount(refurb.resources[resource, 0]) < refurb.resources[resource, 1])
                {
                    resourcesAvailable = false;
                }
            }
            // Unlimited mode skips both the resource check and the cost, but it still marks the
            // component as repaired.
            if (resourcesAvailable || GameState.unlimitedMode)
            {
                beeper.BeepAcknowledge();
                GameState.shipComponents[GameState.componentChoice] = false;
                if (!GameState.unlimitedMode)
                {
                    for (int resource = 0; resource < refurb.resources.GetLength(0); resource++)
                    {
                        InventoryUtil.Take((byte)refurb.resources[resource, 0], (short)refurb.resources[resource, 1]);
                    }
                }
            }
            else
            {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("warnRepairInsufficient"));
            }
        }

        /// <summary>
        /// Costs NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE units of HARD_PLATING, or nothing in
        /// unlimited mode, and raises maxPetroop by one. Both the success text and the warning are
        /// filled with that amount and the tile's name.
        /// </summary>
        private void UpgradePetroopStorage()
        {
            if (InventoryUtil.GetAmount(TileType.HARD_PLATING) >= Constant.NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE || GameState.unlimitedMode)
            {
                beeper.BeepAcknowledge();
                if (!GameState.unlimitedMode)
                {
                    InventoryUtil.Take(TileType.HARD_PLATING, Constant.NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE);
                }
                GameState.maxPetroop++;
                ProgramUtil.Message(ProgramState.language.GetText("petroopUpgradeSuccess", (byte)Constant.NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE, ProgramState.language.GetTileName(TileType.HARD_PLATING)));
            }
            else
            {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("petroopUpgradeWarning", (byte)Constant.NUM_FOOD_FOR_PETROOP_STORAGE_UPGRADE, ProgramState.language.GetTileName(TileType.HARD_PLATING)));
            }
        }

        /// <summary>
        /// Caches tiles of the entity at the given position into GameState. The reflection tile is
        /// read at the position shifted by transientReflectionX/Z, and it gets its own bounds check
        /// against the width and the editable depth.
        /// </summary>
        private void UpdateGroundAndAir(Entity entity, int playerTileX, int playerTileZ)
        {
            if (playerTileX - GameState.transientReflectionX >= 0
                && playerTileX - GameState.transientReflectionX < entity.GetWidth()
                && playerTileZ - GameState.transientReflectionZ >= 0
                && playerTileZ - GameState.transientReflectionZ < entity.GetEditableDepth())
            {
                GameState.transientReflectionTile = entity.GetGround(playerTileX - GameState.transientReflectionX, playerTileZ - GameState.transientReflectionZ);
            }
            else
            {
                // 0 is stored whenever a position falls outside the editable area.
                GameState.transientReflectionTile = 0;
            }
            // The four neighbour reads only require the centre tile to be in bounds, so at an edge
            // they ask GetGround for a coordinate one step outside.
            if (playerTileX >= 0
                && playerTileX < entity.GetWidth()
                && playerTileZ >= 0
                && playerTileZ < entity.GetEditableDepth())
            {
                GameState.transientGroundTile = entity.GetGroundRaw(playerTileX, playerTileZ);
                GameState.transientGroundTileNorth = entity.GetGround(playerTileX,     playerTileZ - 1);
                GameState.transientGroundTileEast  = entity.GetGround(playerTileX + 1, playerTileZ    );
                GameState.transientGroundTileSouth = entity.GetGround(playerTileX,     playerTileZ + 1);
                GameState.transientGroundTileWest  = entity.GetGround(playerTileX - 1, playerTileZ    );
                GameState.transientAirTile         = entity.GetAirRaw(playerTileX, playerTileZ);
            }
            else
            {
                GameState.transientAirTile         = 
                GameState.transientGroundTileWest  = 
                GameState.transientGroundTileSouth = 
                GameState.transientGroundTileEast  = 
                GameState.transientGroundTileNorth = 
                GameState.transientGroundTile      = 0;
            }
        }

        /// <summary>
        /// Only clears the room and menu selection. Unlike the overview action, it triggers no
        /// transition.
        /// </summary>
        private void Leave()
        {
            beeper.BeepAcknowledge();
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_NONE;
        }
    }
}
