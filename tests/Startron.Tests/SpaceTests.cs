using System;
using Xunit;

namespace Game.Tests
{
    // Playing in space: the cosmos map (CosmosProcessor) and a system's view (SystemProcessor), driven
    // with keys from the start of a generated cosmos, the ship on the home planet's surface.
    [Collection("Global state")]
    public class SpaceTests : IDisposable
    {
        private readonly Playing game = new Playing();

        public void Dispose()
        {
            game.Dispose();
        }

        // From the home planet's surface out to the system view, then out to the cosmos map (which takes a transmission)
        private void ZoomOutToTheCosmosMap()
        {
            TransmissionUtil.Send(0, "Welcome");
            game.Press('o');
            Assert.True(game.TickUntil(() => GameState.zoom == 100));
            game.Press('o');
            Assert.True(game.TickUntil(() => GameState.zoom == 1 && GameState.systemAvailable));
        }

        [Fact]
        public void ZoomingOutToTheCosmosMapWaitsForTheFirstTransmissionAndZoomingInReturnsToTheSystem()
        {
            game.Press('o');
            Assert.True(game.TickUntil(() => GameState.zoom == 100));
            game.Press('o');
            game.TickFor(200);
            Assert.Equal(100, GameState.zoom);

            GameState.cosmosClock = 9; // the story's first transmission comes at ten
            Assert.True(game.TickUntil(() => GameState.transmissions.Count > 0, 3000));
            game.Press(Key.MINUS);
            Assert.True(game.TickUntil(() => GameState.zoom == 1 && GameState.systemAvailable));
            Assert.Equal(-1, GameState.inEntity);

            int visitedSystems = GameState.visitedSystems;
            game.Press('i');
            Assert.True(game.TickUntil(() => GameState.zoom == 100));
            Assert.Equal(0, GameState.inSystem);
            Assert.True(Playing.HomeSystem.visited);
            Assert.Equal(visitedSystems, GameState.visitedSystems); // visited from the start, so not counted again
        }

        [Fact]
        public void TheShipTravelsToANeighbouringSystemForAPetroopButNotOnAnEmptyTank()
        {
            ZoomOutToTheCosmosMap();
            System home = Playing.HomeSystem;
            (int neighbour, Key arrow) = home.n > -1 ? (home.n, Key.UP_ARROW) : home.e > -1 ? (home.e, Key.RIGHT_ARROW)
                : home.s > -1 ? (home.s, Key.DOWN_ARROW) : (home.w, Key.LEFT_ARROW);
            int petroop = GameState.petroop;

            game.Press(arrow);
            Assert.Equal(neighbour, GameState.inSystem);
            Assert.Equal(petroop - 1, GameState.petroop);
            Assert.False(GameState.systemAvailable);
            game.Press('i');
            game.Press(Key.PLUS);
            Assert.Equal(1, GameState.targetZoom); // not before arriving
            Assert.True(game.TickUntil(() => GameState.systemAvailable));
            Assert.Equal((GameState.systems[neighbour].x, GameState.systems[neighbour].z), (GameState.cosmosPosX, GameState.cosmosPosZ));

            GameState.petroop = 0;
            System there = GameState.systems[neighbour];
            game.Press(there.n > -1 ? Key.UP_ARROW : there.e > -1 ? Key.RIGHT_ARROW : there.s > -1 ? Key.DOWN_ARROW : Key.LEFT_ARROW);
            Assert.Equal(neighbour, GameState.inSystem);
            Assert.Equal(ProgramState.language.GetText("petroopEmpty"), ProgramState.warning);
        }

        [Fact]
        public void PanningTheMapFlagsTheSystemUnderTheCursorAndFindsASystemByName()
        {
            ZoomOutToTheCosmosMap();
            System home = Playing.HomeSystem;
            int neighbour = home.n > -1 ? home.n : home.e > -1 ? home.e : home.s > -1 ? home.s : home.w;
            System next = GameState.systems[neighbour];

            game.Press('p');
            Assert.True(GameState.panningView);
            for (int i = 0; i < Math.Abs(next.x - home.x); i++)
            {
                game.Press(next.x > home.x ? Key.RIGHT_ARROW : Key.LEFT_ARROW);
            }
            for (int i = 0; i < Math.Abs(next.z - home.z); i++)
            {
                game.Press(next.z > home.z ? 's' : 'w');
            }
            Assert.Equal(neighbour, GameState.hoveringSystemIndex);
            game.Press('f');
            Assert.Equal(1, next.flag);
            Assert.Equal(0, home.flag);

            System far = GameState.systems[GameState.systemCount - 1];
            int found = Array.FindIndex(GameState.systems, system => system != null && system.name.ToLower() == far.name.ToLower());
            game.Press('h');
            Assert.True(ProgramState.typing);
            game.Type(far.name.ToLower());
            game.Press(Key.ENTER);
            Assert.False(ProgramState.typing);
            Assert.Equal(found, GameState.hoveringSystemIndex);
            Assert.Equal((GameState.systems[found].x - home.x, GameState.systems[found].z - home.z), (GameState.viewPanOffsetX, GameState.viewPanOffsetZ));

            game.Press('p');
            Assert.False(GameState.panningView);
            Assert.True(game.TickUntil(() => GameState.viewPanOffsetX == 0 && GameState.viewPanOffsetZ == 0)); // back on the ship
        }

        [Fact]
        public void AWormholeTakesANipperBarAndJumpsToTheNextWormhole()
        {
            ZoomOutToTheCosmosMap();
            int wormhole = Array.FindIndex(GameState.systems, system => system != null && system.type == 3);
            int next = Array.FindIndex(GameState.systems, wormhole + 1, system => system != null && system.type == 3);
            GameState.inSystem = wormhole; // travelled there
            GameState.cosmosPosX = GameState.systems[wormhole].x;
            GameState.cosmosPosZ = GameState.systems[wormhole].z;
            AttributeUtil.Add(GameState.addons, 146); // the add-on that opens wormholes
            long chits = GameState.chits;

            game.Press('h');
            Assert.Equal(wormhole, GameState.inSystem);
            Assert.Equal(ProgramState.language.GetText("wormholedNoNipperBar"), ProgramState.warning);

            InventoryUtil.Give(39);
            game.Press('h');
            Assert.Equal(next, GameState.inSystem);
            Assert.Equal((GameState.systems[next].x, GameState.systems[next].z), (GameState.cosmosPosX, GameState.cosmosPosZ));
            Assert.False(InventoryUtil.Contains(39));
            Assert.Equal(chits + 10000, GameState.chits); // the first time only
            Assert.True(GameState.hasWormholed);
        }

        [Fact]
        public void TheShipGoesToTheChosenEntityAndZoomsInToItsSurface()
        {
            game.Press('o');
            Assert.True(game.TickUntil(() => GameState.zoom == 100));
            System home = Playing.HomeSystem;
            int chosen = -1;
            for (int i = 2; i < home.entities.Length; i++) // the nearest body with a surface
            {
                Entity entity = home.entities[i];
                if (Array.IndexOf(new byte[] { 1, 2, 3, 4, 12 }, entity.type) > -1
                    && (chosen == -1 || Distance(entity) < Distance(home.entities[chosen])))
                {
                    chosen = i;
                }
            }

            while (GameState.targetEntity != chosen)
            {
                game.Press(Key.DOWN_ARROW);
            }
            Assert.Equal(0, GameState.inEntity);
            game.Press('g');
            Assert.Equal(chosen, GameState.inEntity);
            Assert.True(game.TickUntil(() => GameState.bodyAvailable && home.entities[chosen].visited, 20000)); // the body may orbit into reach between the ship's moves

            game.Press('i');
            Assert.True(game.TickUntil(() => GameState.zoom == 500));
            Assert.Same(home.entities[chosen], PlayerUtil.GetCurrentEntity());
        }

        // A ship's orders, one carried out each time the ship is processed, here along a row of the home planet: a
        // piece picked up adds to a load of its kind, and a single piece put down off a resource yard leaves the hold
        [Fact]
        public void AShipsPickUpAddsToItsLoadAndASinglePieceIsPutDownOnlyOnce()
        {
            Entity planet = PlayerUtil.GetCurrentEntity();
            byte cargo = TileType.ORACOT_FRUIT;
            int z = 2;
            for (int x = 2; x < 7; x++)
            {
                planet.SetGroundRaw(x, z, TileType.ROCK);
                planet.SetAirRaw(x, z, x == 3 || x == 4 ? planet.GetClearTile() : cargo);
            }
            Ship ship = new Ship("Hauler", Constant.FACTION_NINIAN, 0, 0, Playing.HomeSystem.x, Playing.HomeSystem.z, planet.x, planet.z, 2, z, true);
            foreach (int[] order in new int[][] { new int[] { 2, Constant.ORDER_LOAD }, new int[] { 3, Constant.ORDER_UNLOAD }, new int[] { 4, Constant.ORDER_UNLOAD },
                new int[] { 5, Constant.ORDER_LOAD }, new int[] { 6, Constant.ORDER_LOAD } })
            {
                ship.AddOrder(0, GameState.inEntity, order[0], z, order[1]);
            }

            for (int i = 0; i < 5; i++)
            {
                ship.Process();
            }
            Assert.Equal(cargo, planet.GetAirRaw(3, z));
            Assert.Equal(planet.GetClearTile(), planet.GetAirRaw(4, z));
            Assert.Equal((cargo, 2), (ship.cargoType, ship.cargoAmount));
        }

        private static double Distance(Entity entity)
        {
            return Math.Sqrt(Math.Pow(entity.x - GameState.systemPosX, 2) + Math.Pow(entity.z - GameState.systemPosZ, 2));
        }
    }
}
