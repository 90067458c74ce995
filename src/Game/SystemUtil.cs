/*
 * Adds entities to star systems and answers questions about a system's type. New spores, planets
 * and stations all go through AddEntityToSystem, which reuses an emptied slot or grows the array.
 * Planets and stations that get a slot are then given maps by CosmosGenerator. SpawnHive toggles
 * hives on random tiles, and GetNearbyEntity picks a random entity from a system or one of its
 * four neighbours.
 */
using System;

namespace Game {
  class SystemUtil {
    static readonly Random random;

    static SystemUtil() {
      random = new Random();
    }

    /// <summary>
    /// Only entity types 2, 3 and 12 are touched, one random tile per call. An existing air hive is
    /// destroyed first. Then rock, soil, grass or ice with passable air gains a hive, while a hive
    /// on the ground layer is destroyed.
    /// </summary>
    public static void SpawnHive(System system, Entity entity) {
      if (system != null && entity != null && (entity.type == 2 || entity.type == 3 || entity.type == 12)) {
        int x = random.Next(entity.GetWidth());
        int z = random.Next(entity.GetEditableDepth());
        if (entity.GetAirRaw(x, z) == TileType.TYTOPOP_HIVE) {
          TileUtil.Destroy(entity, x, z);
        }
        switch (entity.GetGroundRaw(x, z)) {
          case TileType.ROCK:
          case TileType.SOIL:
          case TileType.GRASS:
          case TileType.ICE:
            if (TileUtil.IsPassable(entity.GetAirRaw(x, z))) {
              entity.SetAirRaw(x, z, TileType.TYTOPOP_HIVE);
            }
            break;
          case TileType.TYTOPOP_HIVE:
            TileUtil.Destroy(entity, x, z);
            break;
          default:
            return;
        }
      }
    }

    /// <summary>
    /// A system holds at most one spores entity; the call returns early if one exists. The numeric
    /// arguments are 60 to 249 and 0 to 359.
    /// </summary>
    public static void AddSpores(System system) {
      foreach (Entity entity in system.entities) {
        if (entity != null && entity.type == Entity.TYPE_SPORES) {
          return;
        }
      }
      AddEntityToSystem(system, new Entity(ProgramState.language.GetText("spores"), Entity.TYPE_SPORES, 0, 60 + random.Next(190), random.Next(360)));
    }

    public static int AddPlanet() {
      System system = PlayerUtil.GetCurrentSystem();
      int planetIndex = AddEntityToSystem(system, new Entity(GameState.doggos ? "Doggus Ultima" : "Cattus Ultima", Entity.TYPE_PLANET, (byte)(5 + random.Next(4)), 250, random.Next(360), 15));
      // Maps are generated only when a slot was found. A full system returns -1 with nothing
      // generated.
      if (planetIndex > -1) {
        CosmosGenerator.GenerateWaterWorldPlanetMap(system.entities[planetIndex], false, false, 10, system.entities[planetIndex].GetClearTile());
        CosmosGenerator.GeneratePlanetPetroopStation(system.entities[planetIndex], true);
        CosmosGenerator.GenerateSkyMap(system.entities[planetIndex], 32);
      }
      return planetIndex;
    }

    public static int AddStation() {
      System system = PlayerUtil.GetCurrentSystem();
      int stationIndex = AddEntityToSystem(system, new Entity(LanguageUtil.GenerateStationName(system), Entity.TYPE_SPACE_STATION, 0, 250, random.Next(360), false, 0, 0, (byte)random.Next(11)));
      if (stationIndex > -1) {
        CosmosGenerator.GenerateStationMap(system, system.entities[stationIndex], system.entities[stationIndex].varD);
      }
      return stationIndex;
    }

    /// <summary>
    /// Returns the first null slot; for example, slot 1 of a 3-slot array whose slot 1 is empty.
    /// With no gap, it copies everything into an array one longer and returns the old length, 3
    /// here, until ENTITY_MAXIMUM is reached, after which it returns -1. Existing entities keep
    /// their indices.
    /// </summary>
    public static int AddEntityToSystem(System system, Entity newEntity) {
      int insertIndex = system.entities.GetLength(0);
      for (int i = 0; i < insertIndex; i++) {
        if (system.entities[i] == null) {
          system.entities[i] = newEntity;
          return i;
        }
      }
      if (insertIndex < Constant.ENTITY_MAXIMUM) {
        Entity[] entities = new Entity[insertIndex + 1];
        for (int i = 0; i < insertIndex; i++) {
          entities[i] = system.entities[i];
        }
        entities[entities.Length - 1] = newEntity;
        system.entities = entities;
        return entities.Length - 1;
      }
      return -1;
    }

    /// <summary>
    /// Unlisted types get 24, the same value as type 15.
    /// </summary>
    public static int GetOrbitSize(byte type) {
      switch (type) {
        case 6:  return 6;
        case 9:  return 10;
        case 10: return 10;
        case 11: return 10;
        case 12: return 14;
        case 13: return 16;
        case 14: return 18;
        case 15: return 24;
        case 16: return 22;
        default: return 24;
      }
    }

    /// <summary>
    /// Types 1 and 17 appear in all three checks: they have no sun, have interference, and have no
    /// light source.
    /// </summary>
    public static bool HasSun(System system) {
      switch (system.type) {
        case 1:
        case 2:
        case 3:
        case 4:
        case 5:
        case 6:
        case 7:
        case 17:
          return false;
      }
      return true;
    }

    public static bool HasInterference(System system) {
      switch (system.type) {
        case 1:
        case 6:
        case 17:
        case 18:
        case 19:
        case 20:
        case 21:
        case 22:
        case 23:
        case 24:
          return true;
      }
      return false;
    }

    public static bool HasLightSource(System system) {
      return system.type != 1 &&
        system.type != 17 &&
        system.type != 7 &&
        system.type != 3;
    }

    /// <summary>
    /// Steps the flag up from 0 to SYSTEM_FLAG_OTHER3, then back to 0.
    /// </summary>
    public static void Flag(System system) {
      system.flag++;
      if (system.flag > Constant.SYSTEM_FLAG_OTHER3) {
        system.flag = 0;
      }
    }

    /// <summary>
    /// One roll in five keeps the given system, as does a direction with no neighbour (-1). The
    /// returned slot may be null.
    /// </summary>
    public static Entity GetNearbyEntity(System system) {
      switch (random.Next(5)) {
        case 0:
          if (system.n > -1) {
            system = GameState.systems[system.n];
          }
          break;
        case 1:
          if (system.e > -1) {
            system = GameState.systems[system.e];
          }
          break;
        case 2:
          if (system.s > -1) {
            system = GameState.systems[system.s];
          }
          break;
        case 3:
          if (system.w > -1) {
            system = GameState.systems[system.w];
          }
          break;
      }
      return system.entities[random.Next(system.entities.Length)];
    }
  }
}
