/*
 * Runs the per-tick work for all ships, the self-destruct countdown and the loss of the player's
 * ship, and builds status texts, colours, names and damage from GameState. ProcessShips calls
 * Process on each ship, then gives one rotating non-Ninian ship a chance to reshuffle its orders
 * through ChangeRandomOrders and AddRandomOrder. At zero, ProcessSelfDestructCountdown calls
 * Destroy, which clears the current entity for some types and then calls Reset, which in turn
 * calls ResetBridge. All members share one Random, created in the static constructor.
 */
using System;

namespace Game {
  class ShipUtil {
    static readonly Random random;

    static ShipUtil() {
      random = new Random();
    }

    public static void ProcessShips() {
      for (int i = 0; i < GameState.shipCount; i++) {
        Ship ship = GameState.ships[i];
        if (ship != null) {
          ship.Process();
        }
      }

      // Only the ship at runningProcessShipIndex gets its orders shuffled on a given call, so the
      // random changes rotate through the fleet one ship per call. Ninian-faction ships are
      // skipped.
      Ship processingShip = GameState.ships[GameState.runningProcessShipIndex];
      if (processingShip != null && processingShip.faction != Constant.FACTION_NINIAN) {
        ChangeRandomOrders(processingShip);
      }
      // Advances the rotation by one, and wraps back to 0 once the index has reached shipCount.
      if (GameState.runningProcessShipIndex < GameState.shipCount) {
        GameState.runningProcessShipIndex++;
      } else {
        GameState.runningProcessShipIndex = 0;
      }
    }

    /// <summary>
    /// Each call beeps once, lowers destructionCountdown by one and refreshes the interior readout,
    /// and when the count reaches 0 it destroys the ship. A countdown of 0 or below makes the call
    /// do nothing.
    /// </summary>
    public static void ProcessSelfDestructCountdown(Beeper beeper) {
      if (GameState.destructionCountdown > 0) {
        // Above 5 every step beeps at 262. In the last five steps the first argument rises: 294 at
        // 5 and 4, then 330, 349, and 392 at 1.
        if (GameState.destructionCountdown <= 5) {
          switch (GameState.destructionCountdown) {
            case 1:
              beeper.Beep(392, 50);
              break;
            case 2:
              beeper.Beep(349, 50);
              break;
            case 3:
              beeper.Beep(330, 50);
              break;
            default:
              beeper.Beep(294, 50);
              break;
          }
        } else {
          beeper.Beep(262, 50);
        }

        // The decrement comes before the readout update, so the readout shows the value left after
        // this beep. For example, a call at 1 shows 0 and then triggers Destroy.
        GameState.destructionCountdown--;

        InteriorUtil.UpdateInteriorCountdownReadout();

        if (GameState.destructionCountdown <= 0) {
          Destroy(Constant.CUTSCENE_DESTRUCT_SHIP);
        }
      }
    }

    /// <summary>
    /// Returns the player to a starting state: empty addons, components, collectibles, inventory
    /// and log, origin positions, the bridge room, and no self-destruct running. Destroy calls this
    /// after the ship is lost.
    /// </summary>
    public static void Reset() {
      GameState.perspective = Constant.PERSPECTIVE_STANDARD;
      GameState.zoom = GameState.targetZoom = 500;
      GameState.addons = new byte[8];
      GameState.shipComponents = new bool[5];
      GameState.collectibles = new byte[16];
      GameState.engineColour = 9;
      GameState.inventory = new short[30, 4];
      GameState.cosmosPosX = GameState.cosmosPosZ = 0;
      GameState.systemPosX = GameState.systemPosZ = 0;
      GameState.systemRealX = GameState.systemRealZ = 0;
      // Next(-10, 10) gives -10 to 9, so each velocity component lands between -0.5 and 0.45 in
      // steps of 0.05.
      GameState.systemVelocityX = random.Next(-10, 10) * .05f;
      GameState.systemVelocityZ = random.Next(-10, 10) * .05f;
      GameState.bodyPosX = GameState.bodyPosZ = 0;
      GameState.player3dX = Constant.MAP_GRID_LENGTH / 2 + 1;
      GameState.player3dZ = Constant.MAP_GRID_DEPTH / 2;
      GameState.player3dDirection = 0;
      GameState.inSystem = 0;
      GameState.inEntity = GameState.targetEntity = 0;
      // Tops chits up so that chits plus bankChits equals 5000. For example, bankChits 1200 gives
      // 3800, while 5000 or more in the bank gives 0.
      GameState.chits = GameState.bankChits < 5000 ? 5000 - GameState.bankChits : 0;
      GameState.fine = 0;
      GameState.petroop = GameState.maxPetroop = 5;
      GameState.captainsLog = new string[16];
      GameState.flipSide = false;
      GameState.room = Constant.ROOM_BRIDGE;
      GameState.destructionCode = 0;
      GameState.destructionCountdown = 0;

      Resource.wallTextures[Constant.TEX_WALL_REACTOR].animated =
        Resource.wallTextures[Constant.TEX_WALL_ENGINEROOM].animated = false;

      GameState.destructionSystemOn = false;

      GameState.bridgeInterface = Constant.INTERFACE_DEFAULT;

      GameState.suppliedMineFlag = GameState.suppliedRefineryFlag = false;

      GameState.bodyCamPosX = GameState.bodyCamPosZ = 0;

      GameState.roomToPathTo = 255;
      GameState.waypointToMoveTo = null;

      GameState.parkingOrbit = false;

      GameState.dampeners = true;

      ResetBridge();
      DatabaseUtil.ResetDatabase();
      PlayerUtil.ResetCaptainsLog();
      InventoryUtil.ResetCargoBay();
      CrewUtil.Reset();
      InterfaceUtil.UpdateBountyShips();
    }

    /// <summary>
    /// Clears the transient tile slots, both bridge chat lines and the selected info tile, then
    /// refreshes the available ship list.
    /// </summary>
    public static void ResetBridge() {
      GameState.transientAirTile = GameState.transientGroundTileWest = GameState.transientGroundTileSouth =
        GameState.transientGroundTileEast = GameState.transientGroundTileNorth = GameState.transientGroundTile = 0;
      GameState.leftBridgeChat = GameState.rightBridgeChat = null;
      GameState.showInfoForTile = -1;
      InterfaceUtil.UpdateAvailableShips();
      GameState.lastBridgeMessageTime = -1;
    }

    /// <summary>
    /// Switches to the given cutscene from frame and slide 0, removes the entity the player was in
    /// for some entity types, and then wipes the player state through Reset.
    /// </summary>
    public static void Destroy(byte cutsceneIndex) {
      ProgramState.mode = ProgramMode.CUTSCENE;
      GameState.cutsceneIndex = cutsceneIndex;
      GameState.cutsceneFrame = GameState.cutsceneSlide = 0;
      System system = PlayerUtil.GetCurrentSystem();
      Entity entity = PlayerUtil.GetCurrentEntity(system);
      // Removal writes null into the slot rather than shrinking the array, so the indices of other
      // entities, which ship orders store, stay valid. Only a space station also sets a headline;
      // unlisted types are left in place.
      if (entity != null) {
        switch (entity.type) {
          case Entity.TYPE_SPACE_STATION:
            GameState.headline = ProgramState.language.GetText("eventDestructEntity") + entity.name + ProgramState.language.GetText("eventIn") + system.name + ProgramState.language.GetText("eventSystem");
            system.entities[GameState.inEntity] = null;
            break;
          case 5:
          case 8:
          case 9:
          case 10:
          case 11:
          case 13:
            system.entities[GameState.inEntity] = null;
            break;
        }
      }

      Reset();
    }

    /// <summary>
    /// Picks one of five components at random. The damage type only selects the text key prefix;
    /// for example, DAMAGE_RADIATION with roll 4 looks up "damagedRadiationMiningLaser". If the
    /// picked component's flag is already set, nothing happens.
    /// </summary>
    public static void AddRandomDamage(byte damageType) {
      string prefix;
      switch (damageType) {
        case Constant.DAMAGE_MISUSE:
          prefix = "damagedMisuse";
          break;
        case Constant.DAMAGE_RADIATION:
          prefix = "damagedRadiation";
          break;
        case Constant.DAMAGE_USE:
        default:
          prefix = "damagedUse";
          break;
      }
      switch (random.Next(5)) {
        case 0:
          if (!GameState.shipComponents[Constant.COMPONENT_COSMOS_DRIVE]) {
            GameState.shipComponents[Constant.COMPONENT_COSMOS_DRIVE] = true;
            ProgramUtil.Warn(ProgramState.language.GetText(prefix + "CosmosDrive"));
          }
          break;
        case 1:
          if (!GameState.shipComponents[Constant.COMPONENT_SYSTEM_DRIVE]) {
            GameState.shipComponents[Constant.COMPONENT_SYSTEM_DRIVE] = true;
            ProgramUtil.Warn(ProgramState.language.GetText(prefix + "SystemDrive"));
          }
          break;
        case 2:
          if (!GameState.shipComponents[Constant.COMPONENT_COMMUNICATIONS]) {
            GameState.shipComponents[Constant.COMPONENT_COMMUNICATIONS] = true;
            ProgramUtil.Warn(ProgramState.language.GetText(prefix + "Communications"));
          }
          break;
        case 3:
          if (!GameState.shipComponents[Constant.COMPONENT_TELEPOP_DRIVE]) {
            GameState.shipComponents[Constant.COMPONENT_TELEPOP_DRIVE] = true;
            ProgramUtil.Warn(ProgramState.language.GetText(prefix + "Telepopper"));
          }
          break;
        case 4:
          if (!GameState.shipComponents[Constant.COMPONENT_MINING_LASER]) {
            GameState.shipComponents[Constant.COMPONENT_MINING_LASER] = true;
            ProgramUtil.Warn(ProgramState.language.GetText(prefix + "MiningLaser"));
          }
          break;
      }
    }

    public static void AddLeftBridgeChat(string chat, byte crewIndex) {
      GameState.leftBridgeChat = chat;
      GameState.leftBridgeCrew = crewIndex;
      GameState.transmissionsOpen = false;
    }

    public static void AddRightBridgeChat(string message, byte crewIndex) {
      GameState.rightBridgeChat = message;
      GameState.rightBridgeCrew = crewIndex;
      GameState.transmissionsOpen = false;
    }

    /// <summary>
    /// Journeys and orbits fall back to the bare ship name when their system or entity is null. Any
    /// other action reads as awaiting orders for Ninian ships and as doing nothing for the rest.
    /// </summary>
    public static string GetFullStatus(Ship ship) {
      switch (ship.currentAction) {
        case Constant.ACTION_COSMIC_JOURNEY:
          return ProgramState.language.GetText("shipFlyingInCosmos", ship.name);
        case Constant.ACTION_SYSTEM_JOURNEY:
          if (ship.currentSystem != null) {
            return ProgramState.language.GetText("shipFlyingInSystem", ship.name, ship.currentSystem.name);
          } else {
            return ship.name;
          }
        case Constant.ACTION_ORBIT:
          if (ship.currentEntity != null) {
            return ProgramState.language.GetText("shipFlyingOnEntity", ship.name, ship.currentEntity.name);
          } else {
            return ship.name;
          }
        default:
          if (ship.faction == Constant.FACTION_NINIAN) {
            return ProgramState.language.GetText("shipAwaitingOrders", ship.name);
          } else {
            return ProgramState.language.GetText("shipDoingNothing", ship.name);
          }
      }
    }

    /// <summary>
    /// Unlike GetFullStatus, both journeys and orbits report the system here, and every other
    /// action reports the cosmos.
    /// </summary>
    public static string GetBountyStatus(Ship ship) {
      switch (ship.currentAction) {
        case Constant.ACTION_SYSTEM_JOURNEY:
        case Constant.ACTION_ORBIT:
          if (ship.currentSystem != null) {
            return ProgramState.language.GetText("shipLastSeenInSystem", ship.name, ship.currentSystem.name);
          } else {
            return ship.name;
          }
        default:
          return ProgramState.language.GetText("shipLastSeenInCosmos", ship.name);
      }
    }

    /// <summary>
    /// Unlisted factions get 15. Ninian ships alternate between GOLD and 10 as ProgramState.flash
    /// toggles.
    /// </summary>
    public static short GetFactionColour(int faction) {
      switch (faction) {
        case Constant.FACTION_KESTREL:
          return 9;
        case Constant.FACTION_ARACHNID:
          return Colour.MAGENTA;
        case Constant.FACTION_NAKRIAN:
          return Colour.GREEN;
        case Constant.FACTION_ALIEN:
          return Colour.RED;
        case Constant.FACTION_NINIAN:
          return ProgramState.flash ? Colour.GOLD : (short)10;
        case 5:
          return Colour.CYAN;
        default:
          return 15;
      }
    }

    /// <summary>
    /// Returns a language key, not display text, and any unknown order maps to "actionDoNothing".
    /// </summary>
    public static string GetActionName(int action) {
      switch (action) {
        case Constant.ORDER_LOAD:
          return "actionLoadAny";
        case Constant.ORDER_UNLOAD:
          return "actionUnloadAll";
        case Constant.ORDER_JETTISON:
          return "actionJettison";
        case Constant.ORDER_FAFF:
          return "actionFaff";
        default:
          return "actionDoNothing";
      }
    }

    /// <summary>
    /// There are two independent one-in-two rolls: one drops a random order, the other adds one,
    /// but only while fewer than 4 orders exist. This path therefore never grows a list past 4.
    /// </summary>
    public static void ChangeRandomOrders(Ship ship) {
      if (ship.orders.Count > 0 && random.Next(2) == 0) {
        ship.orders.RemoveAt(random.Next(ship.orders.Count));
        // Restarts from the first order, because removal shifts later orders down and the old
        // index could point past the end.
        ship.orderIndex = 0;
      }
      if (random.Next(2) == 0 && ship.orders.Count < 4) {
        AddRandomOrder(ship);
      }
    }

    /// <summary>
    /// Appends {system index, entity index, x, z, ORDER_FAFF} aimed at a random tile of a random
    /// entity. Nothing is added when the ship is not over a system (index -1).
    /// </summary>
    public static void AddRandomOrder(Ship ship) {
      int otherShipSystem = CosmosUtil.FindSystemIndex(ship.cosmosX, ship.cosmosZ);
      if (otherShipSystem > -1) {
        System targetSystem = GameState.systems[otherShipSystem];

        // One time in ten the target moves to the north, east, south or west neighbour. A
        // direction with no neighbour (-1) keeps the current system.
        if (random.Next(10) == 0) {
          switch (random.Next(4)) {
            case 0:
              if (targetSystem.n > -1) {
                otherShipSystem = targetSystem.n;
              }
              break;
            case 1:
              if (targetSystem.e > -1) {
                otherShipSystem = targetSystem.e;
              }
              break;
            case 2:
              if (targetSystem.s > -1) {
                otherShipSystem = targetSystem.s;
              }
              break;
            case 3:
              if (targetSystem.w > -1) {
                otherShipSystem = targetSystem.w;
              }
              break;
          }
          targetSystem = GameState.systems[otherShipSystem];
        }

        // Faction 5 ships never get orders into system 0. A roll that lands on an emptied (null)
        // slot adds nothing on this call.
        if (targetSystem.entities.Length > 0 && !(ship.faction == 5 && otherShipSystem == 0)) {
          int entityIndex = random.Next(targetSystem.entities.Length);
          Entity anEntity = targetSystem.entities[entityIndex];
          if (anEntity != null) {
            ship.orders.Add(new int[] { otherShipSystem, entityIndex, random.Next(anEntity.GetWidth()), random.Next(anEntity.GetEditableDepth()), Constant.ORDER_FAFF });
          }
        }
      }
    }

    /// <summary>
    /// Places a Ninian ship at the player's cosmos, system and body position, using the player's
    /// engine colour and the crew member's species. Once SHIP_MAXIMUM is reached it returns false
    /// and changes nothing.
    /// </summary>
    public static bool Add(int crewIndex) {
      if (GameState.shipCount < Constant.SHIP_MAXIMUM) {
        GameState.ships[GameState.shipCount] = new Ship(GenerateName(), Constant.FACTION_NINIAN, GameState.crew[crewIndex, Constant.CREW_SPECIES], GameState.engineColour, GameState.cosmosPosX, GameState.cosmosPosZ, GameState.systemPosX, GameState.systemPosZ, GameState.bodyPosX, GameState.bodyPosZ, false);
        GameState.shipCount++;
        return true;
      }
      return false;
    }

    public static string GenerateName() {
      string name = GenerationConstant.SHIP_TITLES[random.Next(GenerationConstant.SHIP_TITLES.Length)];
      name += GenerationConstant.SHIP_NAME_PREFIXES[random.Next(GenerationConstant.SHIP_NAME_PREFIXES.Length)];
      int coreCount = random.Next(1, 2);
      for (int i = 0; i < coreCount; i++) {
        name += GenerationConstant.SHIP_NAME_SUFFIXES[random.Next(GenerationConstant.SHIP_NAME_SUFFIXES.Length)];
      }
      // For each letter from a to z (97 to 122), a run of three equal letters becomes two; for
      // example, "ooo" becomes "oo". Uppercase letters are untouched.
      for (int i = 97; i <= 122; i++) {
        name = name.Replace(((char)i).ToString() + ((char)i).ToString() + ((char)i).ToString(), ((char)i).ToString() + ((char)i).ToString());
      }
      return name;
    }

    /// <summary>
    /// A thruster trail item sets engineColour and uses up the item only if that colour differs
    /// from the current one; otherwise nothing happens and no warning is shown. Any other item is
    /// added to addons once, and a repeat fit only warns.
    /// </summary>
    public static void FitAddon(byte addonTile) {
      switch (addonTile) {
        case TileType.PINK_THRUSTER_TRAILS:
          if (GameState.engineColour != Colour.PINK) {
            GameState.engineColour = Colour.PINK;
            InventoryUtil.Take(addonTile);
          }
          break;
        case TileType.CYAN_THRUSTER_TRAILS:
          if (GameState.engineColour != 9) {
            GameState.engineColour = 9;
            InventoryUtil.Take(addonTile);
          }
          break;
        case TileType.MINT_THRUSTER_TRAILS:
          if (GameState.engineColour != 10) {
            GameState.engineColour = 10;
            InventoryUtil.Take(addonTile);
          }
          break;
        default:
          if (!AttributeUtil.Contains(GameState.addons, addonTile)) {
            AttributeUtil.Add(GameState.addons, addonTile);
            InventoryUtil.Take(addonTile);
          } else {
            ProgramUtil.Warn(ProgramState.language.GetText("alreadyInstalled"));
          }
          break;
      }
    }
  }
}
