/*
 * Runs one frame of input for the cargo bay screen: a 30-slot cargo grid with a movable selector,
 * a context menu of cargo actions, and exits to another room or through a transition. Process
 * calls the general and cursor handlers first. Then, only at planet zoom over one of six body
 * types, it works out the player's tile on that body and sets and performs fill-yard, fit-addon
 * and beam-out. Last come tracking, info, pick-up/place and jettison. Everything reads and writes
 * the static GameState and Sdars.availableActions. A picked-up slot stays in
 * GameState.pickedUpCargo across frames until a second move swaps it with the selection.
 */
namespace Game {

  using UnityEngine;

  internal class CargoBayProcessor {
    private Beeper beeper;
    private Input input;

    public CargoBayProcessor(Input input, Beeper beeper) {
      this.input = input;
      this.beeper = beeper;
    }

    public void Process() {
      ProcessGeneralControls();
      ProcessCursorControls();

      // The body-specific actions are offered only at planet zoom over one of the six listed body
      // types. Anywhere else all three flags are cleared, so a true left from an earlier frame
      // cannot keep those entries enabled.
      Entity entity = PlayerUtil.GetCurrentEntity();
      if (GameState.zoom == Game.GameState.ZOOM_PLANET && entity != null &&
         (entity.type == Entity.TYPE_GAS_GIANT || entity.type == Entity.TYPE_ROCKS || entity.type == Entity.TYPE_MINOR_PLANET ||
          entity.type == Entity.TYPE_PLANET || entity.type == Entity.TYPE_SPACE_STATION || entity.type == Entity.TYPE_COMET))
      {
        ProcessContextAboveBodyControls(entity);
      }
      else {
        Sdars.availableActions[Sdars.ACTION_FILL_YARD]  =
        Sdars.availableActions[Sdars.ACTION_FIT_ADDON]  =
        Sdars.availableActions[Sdars.ACTION_BEAM_OUT] = false;
      }

      ProcessContextControls();
    }

    private void ProcessGeneralControls() {
      if (!ProgramState.typing && !ProgramState.keyLock) {
        // Overview is withdrawn while the destruction system is on, the same case in which the C
        // key below shows a warning instead of leaving.
        Sdars.availableActions[Sdars.ACTION_OVERVIEW] = !GameState.destructionSystemOn;

        switch (Sdars.GetAction(Sdars.ROOM_GENERAL_MENU)) {
          case Sdars.ACTION_BACK: {
            Leave();
            break;
          }
          case Sdars.ACTION_OVERVIEW: {
            // This is the same transition the C key uses, with the current zoom and a second
            // argument of 0.
            GameUtil.Transition(GameState.zoom, 0);
            break;
          }
        }

        // V only produces this warning; with the destruction system off, this handler does nothing
        // for V.
        if (input.vKey && GameState.destructionSystemOn) {
          ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
        }

        if (input.cKey) {
          if (GameState.destructionSystemOn) {
            ProgramUtil.Message(ProgramState.language.GetText("cannotLeaveDestructOn"));
          }
          else {
            GameUtil.Transition(GameState.zoom, 0);
          }
        }
      }
    }

    private void ProcessCursorControls() {
      if (!ProgramState.typing && !ProgramState.keyLock) {
        switch (Sdars.GetAction(Sdars.CARDINAL_MOVEMENT_MENU)) {
          case Sdars.ACTION_CURSOR_UP: {
            MoveSelectorUp();
            break;
          }
          case Sdars.ACTION_CURSOR_DOWN: {
            MoveSelectorDown();
            break;
          }
          case Sdars.ACTION_CURSOR_LEFT: {
            MoveSelectorLeft();
            break;
          }
          case Sdars.ACTION_CURSOR_RIGHT: {
            MoveSelectorRight();
            break;
          }
        }
      }
    }

    // What controls are active when you are within a planet?
    private void ProcessContextAboveBodyControls(Entity entity) {
      // The player's tile on the body is GameState.bodyPosX/Z plus a fixed offset for each body
      // type. Minor planets, planets and comets add a further X offset when flipSide is set.
      // Example: a planet with bodyPosX 10 and flipSide on gives X = 10 + 128 + 128 = 266, and Z =
      // bodyPosZ + 32. Any other type uses (0, 0).
      int planetLiteralTileX;
      int planetLiteralTileZ;
      byte entityType = entity.type;
      switch (entityType) {
        case Entity.TYPE_GAS_GIANT: {
          planetLiteralTileX = GameState.bodyPosX + 64;
          planetLiteralTileZ = GameState.bodyPosZ + 32;
          break;
        }
        case Entity.TYPE_ROCKS: {
          planetLiteralTileX = GameState.bodyPosX + 32;
          planetLiteralTileZ = GameState.bodyPosZ + 16;
          break;
        }
        case Entity.TYPE_MINOR_PLANET: {
          planetLiteralTileX = GameState.bodyPosX + 64 + (GameState.flipSide ? 64 : 0);
          planetLiteralTileZ = GameState.bodyPosZ + 16;
          break;
        }
        case Entity.TYPE_PLANET: {
          planetLiteralTileX = GameState.bodyPosX + 128 + (GameState.flipSide ? 128 : 0);
          planetLiteralTileZ = GameState.bodyPosZ + 32;
          break;
        }
        case Entity.TYPE_COMET: {
          planetLiteralTileX = GameState.bodyPosX + 32 + (GameState.flipSide ? 32: 0);
          planetLiteralTileZ = GameState.bodyPosZ + 8;
          break;
        }
        case Entity.TYPE_SPACE_STATION: {
          planetLiteralTileX = GameState.bodyPosX + 16;
          planetLiteralTileZ = GameState.bodyPosZ +  8;

          // These two flags are reassigned further down whenever input is being processed. This
          // clearing therefore only holds on frames where typing or key lock skips that block.
          Sdars.availableActions[Sdars.ACTION_FILL_YARD] =
          Sdars.availableActions[Sdars.ACTION_FIT_ADDON] = false;

          break;
        }
        default: {
          planetLiteralTileX = planetLiteralTileZ = 0;
          break;
        }
      }

      // The transient ground, air and reflection tiles are refreshed for this position on every
      // frame, even while input is locked.
      UpdateGroundAndAir(entity, planetLiteralTileX, planetLiteralTileZ);

      if (!ProgramState.typing && !ProgramState.keyLock) {
        // Any key press clears the tile whose info the Info action asked to show.
        if (input.GetAnyKey()) {
          GameState.showInfoForTile = -1;
        }

        // Beam-out also needs the player to be inside a system or an entity (index 0 for both does
        // not count). The current system must also not be any of the three system indices listed.
        bool entityPlanet = (entity.type == Entity.TYPE_GAS_GIANT   ||
                             entity.type == Entity.TYPE_ROCKS     ||
                             entity.type == Entity.TYPE_MINOR_PLANET    ||
                             entity.type == Entity.TYPE_PLANET  ||
                             entity.type == Entity.TYPE_SPACE_STATION  ||
                             entity.type == Entity.TYPE_COMET)    &&
                           (GameState.inSystem != 0              ||
                            GameState.inEntity != 0)             &&
                           (GameState.inSystem != GameState.lintorSystemIndex &&
                            GameState.inSystem != GameState.beebopSystemIndex &&
                            GameState.inSystem != GameState.grogothSystemIndex);

        // A slot counts as selected cargo only when its type (column 0) is non-zero and its
        // quantity (column 1) is positive. An empty or zero-count slot offers none of the cargo
        // actions.
        bool cargoChoice = GameState.inventory[GameState.cargoChoice, 0] != 0 &&
                          GameState.inventory[GameState.cargoChoice, 1] > 0;

        Sdars.availableActions[Sdars.ACTION_FILL_YARD]  = GameState.zoom == Game.GameState.ZOOM_PLANET && cargoChoice &&
                                                                 entity.GetGround(planetLiteralTileX, planetLiteralTileZ) == TileType.YARD;

        // Fitting needs an addon item in the slot and a SHIP_FACTORY air tile on the player's tile
        // or on any of its eight neighbours.
        Sdars.availableActions[Sdars.ACTION_FIT_ADDON]  = GameState.zoom == Game.GameState.ZOOM_PLANET              &&
                                                                  cargoChoice &&
                                                                  TileUtil.IsAddon(GameState.inventory[GameState.cargoChoice, 0]) &&
                                                                 (entity.GetAir(planetLiteralTileX - 1, planetLiteralTileZ - 1) == TileType.SHIP_FACTORY || // NW
                                                                  entity.GetAir(planetLiteralTileX,     planetLiteralTileZ - 1) == TileType.SHIP_FACTORY || // N
                                                                  entity.GetAir(planetLiteralTileX + 1, planetLiteralTileZ - 1) == TileType.SHIP_FACTORY || // NE
                                                                  entity.GetAir(planetLiteralTileX - 1, planetLiteralTileZ)     == TileType.SHIP_FACTORY || // W
                                                                  entity.GetAir(planetLiteralTileX,     planetLiteralTileZ)     == TileType.SHIP_FACTORY || // C
                                                                  entity.GetAir(planetLiteralTileX + 1, planetLiteralTileZ)     == TileType.SHIP_FACTORY || // E
                                                                  entity.GetAir(planetLiteralTileX - 1, planetLiteralTileZ + 1) == TileType.SHIP_FACTORY || // SW
                                                                  entity.GetAir(planetLiteralTileX,     planetLiteralTileZ + 1) == TileType.SHIP_FACTORY || // S
                                                                  entity.GetAir(planetLiteralTileX + 1, planetLiteralTileZ + 1) == TileType.SHIP_FACTORY );  // SE

        // Beam-out is allowed over any of the listed body types, but over a space station only for
        // a slot holding PETROOP_PUMP with a positive count.
        Sdars.availableActions[Sdars.ACTION_BEAM_OUT] = GameState.zoom == Game.GameState.ZOOM_PLANET && cargoChoice && (entity.type != Entity.TYPE_SPACE_STATION ||
                                                                  (entity.type == Entity.TYPE_SPACE_STATION && (GameState.inventory[GameState.cargoChoice, 0] == TileType.PETROOP_PUMP && GameState.inventory[GameState.cargoChoice, 1] > 0))) &&
                                                                   entityPlanet;

        // A chosen action runs only if ActionUtil allows that kind of action; otherwise
        // FlagCannotPerform reports the refusal through the beeper.
        switch (Sdars.GetAction(Sdars.CARGO_BAY_CONTEXT_MENU)) {
          case Sdars.ACTION_FILL_YARD: {
            if (ActionUtil.CanPerform(ActionUtil.ACTION_OUTSIDE)) {
              FillYard(entity, planetLiteralTileX, planetLiteralTileZ);
            }
            else {
              ActionUtil.FlagCannotPerform(beeper);
            }
            break;
          }
          case Sdars.ACTION_FIT_ADDON: {
            if (ActionUtil.CanPerform(ActionUtil.ACTION_UPGRADE)) {
              // FitAddon receives the item type cast to byte, not the slot index.
              ShipUtil.FitAddon((byte) GameState.inventory[GameState.cargoChoice, 0]);
            }
            else {
              ActionUtil.FlagCannotPerform(beeper);
            }
            break;
          }
          case Sdars.ACTION_BEAM_OUT: {
            if (ActionUtil.CanPerform(ActionUtil.ACTION_OUTSIDE)) {
              InventoryUtil.BeamDown(beeper, GameState.cargoChoice, entity, planetLiteralTileX, planetLiteralTileZ);
            }
            else {
              ActionUtil.FlagCannotPerform(beeper);
            }
            break;
          }
        }
      }
    }

    private void ProcessContextControls() {
      if (!ProgramState.typing && !ProgramState.keyLock) {
        if (input.GetAnyKey()) {
          GameState.showInfoForTile = -1;
        }

        bool cargoChoice = GameState.inventory[GameState.cargoChoice, 0] != 0 &&
                           GameState.inventory[GameState.cargoChoice, 1] > 0;

        // Track stays available on an empty selection while some cargo is tracked. Pressing it
        // then takes the zero-count branch and clears trackCargo to -1.
        Sdars.availableActions[Sdars.ACTION_TRACK] = cargoChoice || GameState.trackCargo > -1;
        Sdars.availableActions[Sdars.ACTION_INFO] = cargoChoice;
        Sdars.availableActions[Sdars.ACTION_MOVE_CARGO] = cargoChoice && GameState.pickedUpCargo == -1;  // PICK UP
        Sdars.availableActions[Sdars.ACTION_PLACE_CARGO] = GameState.pickedUpCargo > -1;                  // PLACE
        Sdars.availableActions[Sdars.ACTION_JETTISON] = cargoChoice;

        switch (Sdars.GetAction(Sdars.CARGO_BAY_CONTEXT_MENU)) {
          case Sdars.ACTION_TRACK: {
            beeper.BeepAcknowledge();
            // Track toggles. Choosing a slot whose type is already tracked clears tracking, and so
            // does a slot with count 0; otherwise the slot's type becomes trackCargo.
            if (GameState.inventory[GameState.cargoChoice, 0] == GameState.trackCargo) {
              GameState.trackCargo = -1;
            }
            else {
              if (GameState.inventory[GameState.cargoChoice, 1] == 0) {
                GameState.trackCargo = -1;
              }
              else {
                GameState.trackCargo = GameState.inventory[GameState.cargoChoice, 0];
              }
            }
            break;
          }
          case Sdars.ACTION_INFO: {
            beeper.BeepAcknowledge();
            // The slot's type is stored for display; the next key press, handled above, resets it
            // to -1.
            GameState.showInfoForTile = GameState.inventory[GameState.cargoChoice, 0];
            break;
          }
          case Sdars.ACTION_MOVE_CARGO:   // PICK UP
          case Sdars.ACTION_PLACE_CARGO: { // PLACE
            if (ActionUtil.CanPerform(ActionUtil.ACTION_OUTSIDE)) {
              MoveOrPlaceCargo();
            }
            else {
              ActionUtil.FlagCannotPerform(beeper);
            }
            // Key lock is set so the M/P block below is skipped this frame, which stops
            // MoveOrPlaceCargo from running a second time in the same frame.
            ProgramState.keyLock = true;
            break;
          }
          case Sdars.ACTION_JETTISON: {
            // Jettison always cancels a pending pick-up, even when the airlock action is refused.
            GameState.pickedUpCargo = -1;
            if (ActionUtil.CanPerform(ActionUtil.ACTION_AIRLOCK)) {
              Jettison(PlayerUtil.GetCurrentEntity());
            }
            else {
              ActionUtil.FlagCannotPerform(beeper); 
            }
            break;
          }
        }

        // Allow M and P keys for place and pick up, respectively.
        if (!ProgramState.keyLock) {
          // M places only while a slot is held; P picks up only when nothing is held and the
          // selection has cargo. Both pass the same ACTION_OUTSIDE check as the menu actions.
          if ((input.mKey && GameState.pickedUpCargo >  -1) ||
              (input.pKey && cargoChoice                    &&
               GameState.pickedUpCargo == -1))
          {
            if (ActionUtil.CanPerform(ActionUtil.ACTION_OUTSIDE)) {
              MoveOrPlaceCargo();
            }
            else {
              ActionUtil.FlagCannotPerform(beeper);
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Works over two calls. The first stores the selected slot index in pickedUpCargo. The second
    /// passes that slot and the current selection to InventoryUtil.Swap, refreshes the interior
    /// cargo bay and clears the hold. Example: pick up at slot 3, move the selector to 12, place:
    /// Swap receives (3, 12).
    /// </summary>
    private void MoveOrPlaceCargo() {
      if (GameState.pickedUpCargo == -1) {
        beeper.BeepMessage();
        GameState.pickedUpCargo = GameState.cargoChoice;
      }
      else {
        beeper.BeepAcknowledge();
        InventoryUtil.Swap(GameState.pickedUpCargo, GameState.cargoChoice);
        InteriorUtil.UpdateInteriorCargoBay();
        GameState.pickedUpCargo = -1;
      }
    }

    private void FillYard(Entity entity, int x, int z) {
      // A set telepop drive component flag stops filling with an error before anything else is
      // checked.
      if (GameState.shipComponents[Constant.COMPONENT_TELEPOP_DRIVE]) {
        beeper.BeepError();
        ProgramUtil.Warn(ProgramState.language.GetText("damagedMisuseTelepopper"));
        return;
      }

      // Outside any system and entity (both indices 0) the method returns with no feedback. A
      // non-YARD ground tile below also returns silently.
      if (GameState.inSystem != 0 || GameState.inEntity != 0) {
        if (GameState.inventory[GameState.cargoChoice, 0] != 0 &&
            GameState.inventory[GameState.cargoChoice, 1] > 0) {
          
          if (entity.GetGround(x, z) == TileType.YARD) {
            beeper.BeepAcknowledge();

            // Filling starts only if the air on the player's own tile is passable; otherwise the
            // no-beam-site warning is shown.
            if (TileUtil.IsPassable(entity.GetAirRaw(x, z))) {
              byte resource = (byte) GameState.inventory[GameState.cargoChoice, 0]; short quantity = GameState.inventory[GameState.cargoChoice, 1];
              short i;

              // Each iteration places one unit. lastFilled is reset to -1 before the flood-fill
              // search, so -1 afterwards means no further YARD spot was found, and the loop ends
              // early. i counts the placed units.
              for (i = 0; i < quantity; ++i) {
                FloodFillUtil.Reset(); GameState.lastFilledX = GameState.lastFilledZ = -1;
                FloodFillUtil.FindLocationToPlace(entity, x, z, TileType.YARD);

                if (GameState.lastFilledX == -1 || GameState.lastFilledZ == -1) {
                  break;
                }

                entity.SetAir(GameState.lastFilledX, GameState.lastFilledZ, resource);
                // Take is called once per placed unit, so the stack shrinks in step with the tiles
                // placed.
                InventoryUtil.Take(resource);
              }

              // If the search ran out before the stack did, one more unit goes on the player's
              // tile when its air is still passable. Example: quantity 5 and 3 spots found gives i
              // = 3; the player's tile takes a fourth, and the message reports 4.
              if (i < quantity && TileUtil.IsPassable(entity.GetAirRaw(x, z))) {
                entity.SetAir(x, z, resource); InventoryUtil.Take(resource);
                GameState.lastFilledX = x; GameState.lastFilledZ = z; i++;
              }

              // The count and resource are also kept in ProgramState alongside the beamed-down
              // message.
              ProgramState.messageQuantity = i; ProgramState.lastMessageResource = resource;
              ProgramUtil.Message(ProgramState.language.GetText("beamedDown", ProgramState.language.GetTileName(resource), ProgramState.messageQuantity));
            }
            else {
              beeper.BeepError();
              ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
            }
          }
        }
        else {
          beeper.BeepError();
          ProgramUtil.Warn(ProgramState.language.GetText("nothingToBeam"));
        }
      }
    }

    private void Jettison(Entity entity) {
      // The slot's type is read once. Each case removes units through InventoryUtil.Jettison. With
      // Ctrl held, the loops repeat until the slot's count reaches 0, which depends on each call
      // lowering that count.
      byte resource = (byte) GameState.inventory[GameState.cargoChoice, 0];
            
      if (resource != 0           &&
          GameState.inventory[GameState.cargoChoice, 1] > 0) {

        switch (resource) {
          case TileType.WORKER: {
            // Workers can only be jettisoned at a space station; elsewhere the life-forms warning
            // is shown and nothing is removed.
            if (entity != null && entity.type == Entity.TYPE_SPACE_STATION) {
              beeper.BeepAcknowledge();

              if (input.ctrl) {
                while (GameState.inventory[GameState.cargoChoice, 1] > 0) {
                  InventoryUtil.Jettison(resource);
                }
              }
              else {
                InventoryUtil.Jettison(resource);
              }
            }
            else {
              beeper.BeepError();
              ProgramUtil.Warn(ProgramState.language.GetText("jettisonLifeForms"));
            }
            break;
          }
          case TileType.POISON: {
            beeper.BeepAcknowledge();

            if (input.ctrl) {
              while (GameState.inventory[GameState.cargoChoice, 1] > 0) {
                InventoryUtil.Jettison(resource);
              }
            }
            else {
              InventoryUtil.Jettison(resource);
            }

            // After poison is jettisoned, an entity of type 8 with varA false and varC 0 is
            // replaced in the current system's entity list by a new wreck at the same distance and
            // angle.
            if (entity != null && entity.type == 8 && !entity.varA && entity.varC == 0) {
              PlayerUtil.GetCurrentSystem().entities[GameState.inEntity] = new Entity(ProgramState.language.GetText("husk"), Entity.TYPE_WRECK, 0, entity.distance, entity.angle); // Mines kill!
            }
            break;
          }
          case TileType.JUICE: {
            beeper.BeepAcknowledge();

            if (input.ctrl) {
              while (GameState.inventory[GameState.cargoChoice, 1] > 0) {
                InventoryUtil.Jettison(resource);
              }
            }
            else {
              InventoryUtil.Jettison(resource);
            }

            // Over an entity of type 9, one YELLOW_ORB is given only if the inventory has none and
            // the ship has the EXTERIOR_MANIPULATOR addon; the inventory check stops a second one
            // being given.
            if (entity != null && entity.type == 9 && !InventoryUtil.Contains(TileType.YELLOW_ORB) && AttributeUtil.Contains(GameState.addons, TileType.EXTERIOR_MANIPULATOR)) {
              ProgramUtil.Message(ProgramState.language.GetText("pickedUp", ProgramState.language.GetTileName(TileType.YELLOW_ORB), 1));
              InventoryUtil.Give(TileType.YELLOW_ORB);
            }
            break;
          }
          case TileType.PLANET_SEED: {
            beeper.BeepAcknowledge();
            // Planet seeds and station kits always go one unit at a time, ignoring Ctrl. AddPlanet
            // returns the new entity index or -1; only a valid index sends a transmission, whose
            // sender depends on GameState.doggos.
            InventoryUtil.Jettison(resource);

            int index = SystemUtil.AddPlanet();
            if (index > -1) {
              TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, GameState.inSystem, index, ProgramState.language.GetText("planetCreated"));
            }
            else {
              ProgramUtil.Warn(ProgramState.language.GetText("warnTooManyEntities"));
            }
            break;
          }
          case TileType.STATION_KIT: {
            beeper.BeepAcknowledge();
            // As with planet seeds, -1 from AddStation gives the too-many-entities warning, but
            // the unit has already been removed by then.
            InventoryUtil.Jettison(resource);

            int index = SystemUtil.AddStation();
            if (index > -1) {
              TransmissionUtil.Send(GameState.doggos ? WorldUtil.CASPAR : WorldUtil.KIMIKO, GameState.inSystem, index, ProgramState.language.GetText("stationCreated"));
            }
            else {
              ProgramUtil.Warn(ProgramState.language.GetText("warnTooManyEntities"));
            }
            break;
          }
          default: {
            beeper.BeepAcknowledge();

            if (input.ctrl) {
              while (GameState.inventory[GameState.cargoChoice, 1] > 0) {
                InventoryUtil.Jettison(resource);
              }
            }
            else {
              InventoryUtil.Jettison(resource);
            }
            break;
          }
        }
      }
      else {
        beeper.BeepError();
        ProgramUtil.Warn(ProgramState.language.GetText("nothingToJettison"));
      }
    }

    // This is used to test if the planet literal tile X and Z are NOT INSIDE the ship
    // or structure range. Otherwise, we would see a reflection of adjacent interior tiles.
    private void UpdateGroundAndAir(Entity entity, int playerTileX, int playerTileZ) {
      // The reflection tile is read at the point shifted by transientReflectionX/Z, and is 0 when
      // that point falls outside width by editable depth. The ground, its four neighbours and the
      // air are read at the unshifted point, and all six become 0 together when that point is
      // outside. Example: width 256 and X 300 gives all zeros.
      if (playerTileX - GameState.transientReflectionX >= 0 && playerTileX - GameState.transientReflectionX < entity.GetWidth() &&
          playerTileZ - GameState.transientReflectionZ >= 0 && playerTileZ - GameState.transientReflectionZ < entity.GetEditableDepth())
      {
        GameState.transientReflectionTile = entity.GetGround(playerTileX - GameState.transientReflectionX, playerTileZ - GameState.transientReflectionZ);
      }
      else {
        GameState.transientReflectionTile = 0;
      }

      if (playerTileX >= 0 && playerTileX < entity.GetWidth() &&
          playerTileZ >= 0 && playerTileZ < entity.GetEditableDepth())
      {
        GameState.transientGroundTile      = entity.GetGroundRaw(playerTileX, playerTileZ);
        GameState.transientGroundTileNorth = entity.GetGround(playerTileX, playerTileZ - 1);
        GameState.transientGroundTileEast  = entity.GetGround(playerTileX + 1, playerTileZ);
        GameState.transientGroundTileSouth = entity.GetGround(playerTileX, playerTileZ + 1);
        GameState.transientGroundTileWest  = entity.GetGround(playerTileX - 1, playerTileZ);
        GameState.transientAirTile         = entity.GetAirRaw(playerTileX, playerTileZ);
      }
      else {
        GameState.transientAirTile         = GameState.transientGroundTileWest = GameState.transientGroundTileSouth =
        GameState.transientGroundTileEast  = GameState.transientGroundTileNorth = GameState.transientGroundTile      = 0;
      }
    }

    private void Leave() {
      // The interior cargo bay is refreshed and any held slot is cancelled, so no swap is pending
      // on the next visit. The menu choice is then reset and the room set to 5.
      beeper.BeepAcknowledge();
      InteriorUtil.UpdateInteriorCargoBay(); GameState.pickedUpCargo = -1;
      GameState.menuChoice = 0;
      GameState.room = 5;
    }

    private void MoveSelectorUp() {
      // The selector walks a grid of 5 columns by 6 rows (slots 0 to 29) and wraps at every edge.
      // Up from the top row adds 25, for example 2 → 27; otherwise it subtracts 5.
      beeper.BeepAcknowledge();
      if (GameState.cargoChoice < 5) {
        GameState.cargoChoice += 25;
      }
      else {
        GameState.cargoChoice -= 5;
      }
    }

    private void MoveSelectorDown() {
      beeper.BeepAcknowledge();
      // Down from the bottom row (25 to 29) wraps to the top row, for example 27 → 2.
      if (GameState.cargoChoice >= 25) {
        GameState.cargoChoice -= 25;
      }
      else {
        GameState.cargoChoice += 5;
      }
    }

    private void MoveSelectorLeft() {
      beeper.BeepAcknowledge();
      // Left from column 0 wraps to column 4 of the same row, for example 10 → 14.
      if (GameState.cargoChoice % 5 == 0) {
        GameState.cargoChoice += 4;
      }
      else {
        GameState.cargoChoice -= 1;
      }
    }

    private void MoveSelectorRight() {
      beeper.BeepAcknowledge();
      // Right from column 4 wraps to column 0 of the same row, for example 14 → 10.
      if (GameState.cargoChoice % 5 == 4) {
        GameState.cargoChoice -= 4;
      }
      else {
        GameState.cargoChoice += 1;
      }
    }
  }
}
