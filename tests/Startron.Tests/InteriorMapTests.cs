/*
 * Checks the interior's walking routes without a generated cosmos. For each room key of the ship,
 * and of three station layouts, the player is put at the airlock and the key is fed once into an
 * InteriorProcessor. UpdateCamera and Process then alternate until the room leaves 5 or five
 * seconds pass. SetUp must run first in each test: it fills the wall textures and wires one shared
 * Input into Sdars and the processor. Dock then builds a one-system, one-station GameState for the
 * station cases. The collection attribute keeps these tests from running in parallel with others
 * in the same collection that touch the same statics.
 */
using Xunit;

namespace Game.Tests
{
    [Collection("Global state")]
    public class InteriorMapTests
    {
        // The room keys of the interior menus, each with the room that InteriorProcessor.Process dispatches to that room's processor.
        private static readonly (char key, byte room)[] SHIP_ROOMS =
        {
            ('b', 13), ('c', 14), ('e', 15), ('u', 16), ('m', 17), ('o', 0)
        };
        /// <summary>
        /// The keys that only station interiors answer to; the station test also walks every ship
        /// key while docked.
        /// </summary>
        private static readonly (char key, byte room)[] STATION_ROOMS =
        {
            (' ', 1), ('n', 4), ('y', 6), ('k', 10), ('i', 12)
        };

        /// <summary>
        /// Both are replaced by SetUp, so it must run before the first WalkFromTheAirlock of a
        /// test.
        /// </summary>
        private static Input input;
        private static InteriorProcessor processor;

        [Fact]
        public void EveryShipRoomKeyWalksTheWaypointsIntoThatRoom()
        {
            SetUp();
            // Clears any systems left by the station test, since both tests share GameState.
            GameState.systems = new System[0];
            foreach ((char key, byte room) in SHIP_ROOMS)
            {
                // Initialised again before each key, because a walk leaves the player inside the
                // room it reached.
                InteriorUtil.InitialiseShip();
                Assert.Equal(room, WalkFromTheAirlock(key));
            }
        }

        [Fact]
        public void EveryRoomKeyWalksTheWaypointsIntoThatRoomInAllThreeStationLayouts()
        {
            SetUp();
            // Each station type is docked once, and every key is then walked from a freshly
            // initialised interior.
            foreach (byte stationType in new byte[] { 0, 3, 1 }) // StationTemplate1, 2, 3
            {
                // An ordinary port first; the 't' door is only checked after docking again with
                // piratePort true.
                Dock(stationType, false);
                foreach ((char key, byte room) in STATION_ROOMS)
                {
                    InteriorUtil.InitialiseStation(stationType);
                    Assert.Equal(room, WalkFromTheAirlock(key));
                }
                foreach ((char key, byte room) in SHIP_ROOMS)
                {
                    InteriorUtil.InitialiseStation(stationType);
                    Assert.Equal(room, WalkFromTheAirlock(key));
                }

                Dock(stationType, true); // the pirate door opens in pirate ports
                GameState.collectibles = new byte[] { 253 }; // the pirate shop's collectible is already found
                InteriorUtil.InitialiseStation(stationType);
                // In every layout, the pirate door's key must reach room 8.
                Assert.Equal(8, WalkFromTheAirlock('t'));
            }
        }

        private static void SetUp()
        {
            // 91 blank 32×32 textures, so the interior's wall lookups find a texture without
            // Resource.Load.
            Resource.wallTextures = new Texture[91];
            for (int i = 0; i < Resource.wallTextures.Length; i++)
            {
                Resource.wallTextures[i] = new Texture(new short[32, 32]);
            }
            input = new Input();
            Sdars.input = input;
            processor = new InteriorProcessor(input, new Beeper());
            // Both indices at 0, matching the single system and station that Dock builds.
            GameState.inSystem = GameState.inEntity = 0;
        }

        private static void Dock(byte stationType, bool piratePort)
        {
            // Only the fourth argument differs between a pirate port (100) and an ordinary one
            // (0).
            System system = new System("Test", 1, 0, piratePort ? 100 : 0, 0);
            Entity station = new Entity("Station", 7, 0, 200, 1, false, 0, 0, stationType);
            station.SetGroundRaw(1, 1, 104); // the docking port the ship lies at
            system.entities = new Entity[] { station };
            GameState.systems = new System[] { system };
            GameState.zoom = 500;
            // The player's tile is (1, 1), the tile set to the docking port above.
            GameState.transientPlayerTileX = GameState.transientPlayerTileZ = 1;
        }

        // Stands in the ship at the airlock, presses the key once and lets the camera keep up with each step; returns the room entered.
        private static byte WalkFromTheAirlock(char key)
        {
            // The current and previous room are both 5, so the loop below sees the walk end when
            // the room changes. A roomToPathTo of 255 and a null waypoint drop any route left by
            // the previous walk.
            GameState.room = GameState.lastRoom = 5;
            GameState.roomToPathTo = 255;
            GameState.waypointToMoveTo = null;
            // The same position and facing for every key, so each route starts from one place.
            GameState.player3dX = 21;
            GameState.player3dZ = 32;
            GameState.player3dDirection = 6;
            // The camera is placed before the key, so the first Process sees the player at the
            // airlock.
            InteriorUtil.UpdateCamera();

            input.Feed(char.ToUpper(key), key);
            processor.Process();
            // Cleared after a single Process, so the key is not read again by the ticks that
            // follow.
            input.Clear();
            long end = ProgramUtil.GetMillis() + 5000; // the processor's movement timer frees the camera every 50 ms
            // Stops when the room changes or after five seconds. A key with no route leaves room
            // 5, which the caller's assertion then reports.
            while (GameState.room == 5 && ProgramUtil.GetMillis() < end)
            {
                InteriorUtil.UpdateCamera();
                processor.Process();
            }
            return GameState.room;
        }
    }
}
