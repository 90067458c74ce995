/*
 * Advances cosmos-wide state held in GameState and maintains its global tables. Process moves the
 * clock forward, applies yearly bank interest and rotates the galaxy, while ProcessBounties keeps
 * up to three bounty ship indexes and makes sure a pirate ship exists. The active-tile helpers
 * reallocate the tile tables, then refill them by scanning every entity of every system. The
 * remaining helpers pick the next wormhole system with wrap-around, append signs up to a fixed
 * cap, compact null entities out of each system, and look up a system index by its coordinates.
 */
using System;

namespace Game {
    internal class CosmosUtil {
        private static readonly Random random;


        static CosmosUtil() {
            random = new Random();
        }


        public static void Process() {
            GameState.cosmosClock++;
            // Interest is applied when the clock is an exact multiple of SECONDS_IN_A_YEAR. It
            // adds 5.15% and truncates the result, so 1000 chits become 1051 (1051.5 truncated).
            if (GameState.cosmosClock % Constant.SECONDS_IN_A_YEAR == 0) {
                GameState.bankChits = (int) (GameState.bankChits * 1.0515);
            }
            // The angle drops by 0.2 per call and wraps below zero back into 0..360; for example,
            // -0.2 becomes 359.8.
            GameState.galaxyAngle += -0.2f;
            if (GameState.galaxyAngle > 360) {
                GameState.galaxyAngle -= 360;
            }
            if (GameState.galaxyAngle < 0) {
                GameState.galaxyAngle += 360;
            }
        }


        /// <summary>
        /// This runs only while fewer than three bounties exist. At most one bounty is added per
        /// call: each faction-5 ship not already listed has a one-in-five chance, and the first hit
        /// wins.
        /// </summary>
        public static void ProcessBounties() {
            if (GameState.bounties.Count < 3) {
                bool addedBounty = false;
                int badPirateCount = 0;
                int availableShipIndex = -1;
                for (int i = 0; i < GameState.shipCount; i++) {
                    Ship ship = GameState.ships[i];
                    if (ship != null) {
                        if (ship.faction == 5) {
                            badPirateCount++;
                            if (!addedBounty && random.Next(5) == 0 && !GameState.bounties.Contains(i)) {
                                GameState.bounties.Add(i);
                                addedBounty = true;
                            }
                        } else if (availableShipIndex == -1 && ship.faction != 4) {
                            availableShipIndex = i;
                        }
                    }                    
                }
                // With no faction-5 ship left, the recorded ship becomes faction 5 so that a later
                // call can place a bounty on it.
                if (badPirateCount <= 0 && availableShipIndex > -1) {
                    GameState.ships[availableShipIndex].faction = 5;
                }
            }
        }


        public static void ResetActiveTiles() {
            // Reallocates the 256×192 flood-fill map and all 8192 active-tile slots, clears each
            // slot through ActiveTileUtil and resets lastActiveTile.
            GameState.floodFillMap = new bool[256, 192];
            GameState.activeTiles = new ActiveTile[8192];
            for (int i = 0; i < 8192; i++) {
                ActiveTileUtil.ClearActiveTile(i);
            }
            GameState.lastActiveTile = 0;
        }


        public static void CheckForActiveTiles() {
            // UpdateFirstFree runs before the entity scan and Sort runs after it. Every system
            // below systemCount must be non-null, because its entities are read without a null
            // check.
            ActiveTileUtil.UpdateFirstFree();
            for (int systemIndex = 0; systemIndex < GameState.systemCount; systemIndex++) {
                System system = GameState.systems[systemIndex];
                for (int entityIndex = 0; entityIndex < system.entities.Length; entityIndex++) {
                    EntityUtil.CheckForActiveTiles(system.entities[entityIndex], systemIndex, entityIndex);
                }
            }
            ActiveTileUtil.Sort();
        }


        public static bool TargetNextWormhole() {
            bool available = false;
            // Searches from the system after the current one to the end, then wraps from 0 up to
            // just before it, so the current system is never picked. For example, with five
            // systems, inSystem 3 and type-3 systems at 1 and 3, the search checks 4, then 0 and
            // 1, and picks 1.
            for (int systemIndex = GameState.inSystem + 1; systemIndex < GameState.systemCount; systemIndex++) {
                if (GameState.systems[systemIndex].type == 3) {
                    GameState.wormholeTargetSystem = systemIndex;
                    available = true;
                    break;
                }
            }
            // If no system qualifies, wormholeTargetSystem keeps its previous value and the method
            // returns false.
            if (!available) {
                for (int systemIndex = 0; systemIndex < GameState.inSystem; systemIndex++) {
                    if (GameState.systems[systemIndex].type == 3) {
                        GameState.wormholeTargetSystem = systemIndex;
                        available = true;
                        break;
                    }
                }
            }
            return available;
        }


        public static void AddSign(string text, int systemIndex, int entityIndex, int x, int z) {
            // Signs are capped at 1024; any further sign is dropped with a warning.
            if (GameState.signCount < 1024) {
                GameState.signs[GameState.signCount] = new Sign(text, systemIndex, entityIndex, x, z);
                GameState.signCount++;
            } else {
                ProgramUtil.Warn(ProgramState.language.GetText("warnTooManySigns"));
            }
        }


        public static void CleanUpNullEntities() {
            foreach (System system in GameState.systems) {
                if (system != null) {
                    int entityCount = 0;
                    // The first pass counts non-null entities to size the new array, and the
                    // second copies them in their original order. Entities after a removed one
                    // move to lower indexes, so an entity index stored earlier, such as a sign's,
                    // may then refer to a different entity.
                    foreach (Entity entity in system.entities) {
                        if (entity != null) {
                            entityCount++;
                        }
                    }
                    int index = 0;
                    Entity[] entities = new Entity[entityCount];
                    foreach (Entity entity in system.entities) {
                        if (entity != null) {
                            entities[index] = entity;
                            index++;
                        }
                    }
                    system.entities = entities;
                }
            }
        }


        /// <summary>
        /// Walks the whole systems array rather than only systemCount entries. Null slots still
        /// advance the index, so the result is a position in GameState.systems, or -1 when no
        /// system has these coordinates.
        /// </summary>
        public static int FindSystemIndex(int x, int z) {
            int index = 0;
            foreach (System system in GameState.systems) {
                if (system != null) {
                    if (system.x == x && system.z == z) {
                        return index;
                    }
                }
                index++;
            }
            return -1;
        }
    }
}
