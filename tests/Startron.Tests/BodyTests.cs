/*
 * Each test lands through a fresh Playing helper, and then works only through that helper. Under
 * sets the ground and air tiles at the ship and returns the ship's tile coordinates. Press,
 * PressWithCtrl and Type feed keys, and Tick or TickUntil advances the body view. The tests read
 * and write the shared static GameState, ProgramState and inventory. For that reason the class
 * belongs to the "Global state" collection, which xUnit runs serially with the other classes of
 * that collection. Some tests also set state (ratings, chits, crew, unlimitedMode) that they rely
 * on the helper's disposal to leave behind.
 */
using System;
using Xunit;

namespace Game.Tests
{
    // Playing on a planet's surface (BodyProcessor): the ship lands on a planet of the home system of a
    // generated cosmos, and the keys of the body view and of the buildings' interfaces are pressed there.
    [Collection("Global state")]
    public class BodyTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own Playing, and
        /// Dispose below disposes that helper when the test ends.
        /// </summary>
        private readonly Playing game = new Playing();

        public void Dispose()
        {
            game.Dispose();
        }

        [Fact]
        public void TheShipMovesOverTheSurfaceAndFlipsToTheOtherSide()
        {
            // The returned entity is the planet the ship is on, whose tiles and ratings the tests
            // then change directly.
            Entity planet = game.LandOnAPlanet();
            int x = GameState.bodyPosX;
            int z = GameState.bodyPosZ;

            // Right arrow steps x by +1 and 'w' steps z by -1, so from (x, z) the ship reaches (x
            // + 1, z - 1), and the planet records that same tile as its last player position.
            game.Press(Key.RIGHT_ARROW);
            game.Press('w');
            Assert.Equal((x + 1, z - 1), (GameState.bodyPosX, GameState.bodyPosZ));
            Assert.Equal((x + 1, z - 1), (planet.lastPlayerX, planet.lastPlayerZ)); // where the ship comes back to

            // The flip needs one tick after 'f' to show. After it, the ship's transient tile lies
            // at or past the planet's editable width, on the other side. Numpad 5 turns flipSide
            // off again.
            game.Press('f');
            game.Tick();
            Assert.True(GameState.flipSide);
            Assert.True(GameState.transientPlayerTileX >= planet.GetEditableWidth());
            game.Press(Key.NUMPAD_5);
            Assert.False(GameState.flipSide);
        }

        [Fact]
        public void ABuildingFromTheBuildMenuTakesItsResourcesAndDeconstructingItGivesThemBack()
        {
            Entity planet = game.LandOnAPlanet();
            (int x, int z) = game.Under(TileType.ROCK, planet.GetClearTile());
            game.Press('u');
            Assert.True(GameState.buildMenuOpen);
            int choice = GameState.buildChoice;
            // Ctrl with the arrows steps the build choice, and the modulo shows it wraps. For
            // example, with N entries, Ctrl+Down from N - 1 gives 0.
            game.PressWithCtrl(Key.DOWN_ARROW);
            Assert.Equal((choice + 1) % Constant.BUILD_MENU.Length, GameState.buildChoice);
            game.PressWithCtrl(Key.UP_ARROW);
            Assert.Equal(choice, GameState.buildChoice);
            // Finds the first template that builds a yard. The loop after it steps upward until
            // that entry is chosen, relying on the wrap to reach it from anywhere.
            BuildTemplate yard = Array.Find(Constant.BUILD_MENU, template => template.tile == TileType.YARD);
            while (Constant.BUILD_MENU[GameState.buildChoice] != yard)
            {
                game.PressWithCtrl(Key.UP_ARROW);
            }
            // 'k' toggles the tracked template. If the yard was already tracked, tracking becomes
            // -1; otherwise the yard's index is tracked.
            int tracked = GameState.trackBuildTemplate;
            game.Press('k'); // its recipe shown in the cargo bay, or no longer
            Assert.Equal(tracked == GameState.buildChoice ? -1 : GameState.buildChoice, GameState.trackBuildTemplate);

            // resources[0, 0] is the first resource's item and resources[0, 1] the amount the yard
            // needs. Emptying the inventory of it makes space refuse to build, with a warning, and
            // the ground stays rock.
            byte support = yard.resources[0, 0];
            InventoryUtil.Take(support, (short)InventoryUtil.GetAmount(support));
            game.Press(' ');
            Assert.Equal(ProgramState.language.GetText("warnBuildInsufficient"), ProgramState.warning);
            Assert.Equal(TileType.ROCK, planet.GetGroundRaw(x, z));

            // Giving exactly the needed amount lets space build the yard and uses all of it, so
            // the amount drops back to 0.
            InventoryUtil.Give(support, yard.resources[0, 1]);
            game.Press(' ');
            Assert.Equal(TileType.YARD, planet.GetGroundRaw(x, z));
            Assert.Equal(0, InventoryUtil.GetAmount(support));

            // 't' deconstructs the tile under the ship and refunds the yard's first resource in
            // full.
            game.Press('t');
            Assert.NotEqual(TileType.YARD, planet.GetGroundRaw(x, z));
            Assert.Equal(yard.resources[0, 1], InventoryUtil.GetAmount(support));
        }

        [Fact]
        public void PPlacesAPlanAndTakesItAway()
        {
            Entity planet = game.LandOnAPlanet();
            (int x, int z) = game.Under(TileType.ROCK, planet.GetClearTile());

            // 'p' toggles a plan in the air layer. A second press puts the planet's clear tile
            // back, not an empty value.
            game.Press('p');
            Assert.Equal(TileType.PLAN, planet.GetAirRaw(x, z));
            game.Press('p');
            Assert.Equal(planet.GetClearTile(), planet.GetAirRaw(x, z));
        }

        [Fact]
        public void MiningTakesTheOreUnderTheShipWhileItHoldsStill()
        {
            Entity planet = game.LandOnAPlanet();
            game.Under(TileType.RANIUM_ORE, planet.GetClearTile());
            int ore = InventoryUtil.GetAmount(TileType.RANIUM_ORE);
            int x = GameState.bodyPosX;

            // Once mining starts, the right arrow leaves bodyPosX unchanged. TickUntil must return
            // true, meaning mineTick reached 0 within its limit, and exactly one unit of ore is
            // added.
            game.Press('m');
            game.Press(Key.RIGHT_ARROW);
            Assert.Equal(x, GameState.bodyPosX);
            Assert.True(game.TickUntil(() => GameState.mineTick == 0));
            Assert.Equal(ore + 1, InventoryUtil.GetAmount(TileType.RANIUM_ORE));
        }

        [Fact]
        public void CollectingBeamsUpAllOfAResourceInTheYardsAround()
        {
            Entity planet = game.LandOnAPlanet();
            (int x, int z) = game.Under(TileType.ROCK, planet.GetClearTile());
            // On plain rock with no yard, 'l' only warns. Below, the ship's tile and its neighbour
            // at x + 1 both become yards holding a bar, so one press collects 2 bars and clears
            // the neighbour's air tile.
            game.Press('l');
            Assert.Equal(ProgramState.language.GetText("warnHarvest"), ProgramState.warning);

            game.Under(TileType.YARD, TileType.IRD_BAR);
            planet.SetGroundRaw(x + 1, z, TileType.YARD);
            planet.SetAirRaw(x + 1, z, TileType.IRD_BAR);
            int bars = InventoryUtil.GetAmount(TileType.IRD_BAR);
            game.Press('l');
            Assert.Equal(bars + 2, InventoryUtil.GetAmount(TileType.IRD_BAR));
            Assert.NotEqual(TileType.IRD_BAR, planet.GetAirRaw(x + 1, z));
        }

        [Fact]
        public void SpaceBeamsUpTheGrassAndVBeamsDownTheTrackedCargo()
        {
            Entity planet = game.LandOnAPlanet();
            (int x, int z) = game.Under(TileType.GRASS, planet.GetClearTile());
            int organics = InventoryUtil.GetAmount(TileType.ORGANICS);

            // Space on grass beams up one unit of organics and changes the ground. 'v' then puts
            // the tracked cargo back into the air layer at the same tile, returning the inventory
            // to its starting amount.
            game.Press(' ');
            Assert.Equal(organics + 1, InventoryUtil.GetAmount(TileType.ORGANICS));
            Assert.NotEqual(TileType.GRASS, planet.GetGroundRaw(x, z));

            GameState.trackCargo = TileType.ORGANICS; // tracked in the cargo bay ('k')
            game.Press('v');
            Assert.Equal(organics, InventoryUtil.GetAmount(TileType.ORGANICS));
            Assert.Equal(TileType.ORGANICS, planet.GetAirRaw(x, z));
        }

        [Fact]
        public void ASignIsTypedOntoTheTileAndTakenDownAgain()
        {
            game.LandOnAPlanet();
            int signs = GameState.signCount;

            // 'n' starts typing. Enter stores the sign in the next free slot, whose index equals
            // the old signCount. The sign records system 0, the current entity and the ship's
            // transient tile.
            game.Press('n');
            Assert.True(ProgramState.typing);
            game.Type("Home, sweet home");
            game.Press(Key.ENTER);
            Assert.False(ProgramState.typing);
            Sign sign = GameState.signs[signs];
            Assert.Equal(("Home, sweet home", 0, GameState.inEntity), (sign.text, sign.systemIndex, sign.entityIndex));
            Assert.Equal((GameState.transientPlayerTileX, GameState.transientPlayerTileZ), (sign.x, sign.z));

            // A second 'n' on a tile that already has a sign takes that sign down instead of
            // starting to type.
            game.Press('n');
            Assert.Equal(signs, GameState.signCount);
            Assert.False(ProgramState.typing);
        }

        [Fact]
        public void EscCancelsTheSignBeingTypedWithoutPuttingItUp()
        {
            game.LandOnAPlanet();
            int signs = GameState.signCount;

            game.Press('n');
            game.Type("Keep out");
            // Escape clears the placing flag, the typing flag and the typed text. The Enter that
            // follows therefore adds no sign.
            game.Press(Key.ESCAPE);
            Assert.False(GameState.placingSign);
            Assert.False(ProgramState.typing);
            Assert.Equal("", ProgramState.typedString);
            game.Press(Key.ENTER); // nothing left to put up
            Assert.Equal(signs, GameState.signCount);
        }

        [Fact]
        public void TileInfoIsAboutTheBuildingOrElseTheGround()
        {
            game.LandOnAPlanet();
            // With SPACE in the air layer the info is about the ground; with a building there (the
            // refinery) it is about the building.
            game.Under(TileType.SOIL, TileType.SPACE);
            game.Press('i');
            Assert.Equal(TileType.SOIL, GameState.showInfoForTile);

            game.Under(TileType.SOIL, TileType.REFINERY);
            game.Press('i');
            Assert.Equal(TileType.REFINERY, GameState.showInfoForTile);
        }

        [Fact]
        public void GTurnsABuildingOffAndOnAgain()
        {
            Entity planet = game.LandOnAPlanet();
            (int x, int z) = game.Under(TileType.ROCK, TileType.MINE);
            // 'g' toggles the building's tile between its running value and its off value. Two
            // presses restore TileType.MINE.
            game.Press('g');
            Assert.Equal(89, planet.GetAirRaw(x, z)); // the mine, turned off
            game.Press('g');
            Assert.Equal(TileType.MINE, planet.GetAirRaw(x, z));
        }

        [Fact]
        public void TheTerraformerChoosesTheSurfaceToMake()
        {
            Entity planet = game.LandOnAPlanet();
            // Setting BLANK first gives the choice a known start. From there one step right is SEA
            // and the next step is LAKE.
            planet.subType = Terraformer.BLANK;
            game.Under(TileType.ROCK, TileType.TERRAFORMER);
            int x = GameState.bodyPosX;

            // 'i' on a terraformer opens interface 1. Inside it the arrows and 'a'/'d' step the
            // surface choice instead of moving the ship, which is why bodyPosX stays put. 'l'
            // closes the interface.
            game.Press('i');
            Assert.Equal(1, GameState.userInterface);
            game.Press(Key.RIGHT_ARROW);
            Assert.Equal(Terraformer.SEA, planet.subType);
            game.Press('d');
            Assert.Equal(Terraformer.LAKE, planet.subType);
            game.Press(Key.LEFT_ARROW);
            Assert.Equal(Terraformer.SEA, planet.subType);
            Assert.Equal(x, GameState.bodyPosX);

            game.Press('l');
            Assert.Equal(0, GameState.userInterface);
        }

        [Fact]
        public void AnEnergyFunnelBuiltPartByPartIsChargedAimedAtAnotherEntityAndDestroysIt()
        {
            Entity planet = game.LandOnAPlanet();
            System home = Playing.HomeSystem;
            (int x, int z) = BuildEnergyFunnel(planet);
            Assert.Equal(TileType.ENERGY_FUNNEL, planet.GetAirRaw(x, z));
            // With no science, 'f' does not charge, and the mode stays GAME.
            planet.ratingScience = 0;
            game.Press('i');
            Assert.Equal(2, GameState.userInterface);
            game.Press('f');
            Assert.Equal(ProgramMode.GAME, ProgramState.mode); // charging takes science

            // With 250 science, 'f' charges the funnel and plays cutscene 2. The star's type is
            // read first, because charging changes it to that type's entry in
            // SYSTEM_CENTRE_DECAY_RESULT. Space ends the cutscene.
            planet.ratingScience = 250;
            byte systemType = home.type;
            game.Press('f');
            Assert.Equal(ProgramMode.CUTSCENE, ProgramState.mode);
            Assert.Equal(2, GameState.cutsceneIndex);
            Assert.Equal(TileType.ENERGY_FUNNEL_CHARGED, planet.GetAirRaw(x, z));
            Assert.Equal(Constant.SYSTEM_CENTRE_DECAY_RESULT[systemType], home.type); // drained the star
            game.Press(' ');
            Assert.Equal(ProgramMode.GAME, ProgramState.mode);

            game.Press('i'); // from the cosmos to this system
            Assert.True(GameState.energyFunnelZoomedIn);
            // Firing while aimed at the funnel's own planet only warns. 's' moves the aim to
            // another entity. Firing at it replaces the entity at that index, returns the tile to
            // the uncharged funnel and closes the interface.
            game.Press('p');
            Assert.Equal(ProgramState.language.GetText("energyFunnelSelf"), ProgramState.warning);
            game.Press('s');
            int target = GameState.energyFunnelAimEntity;
            Entity aimed = home.entities[target];
            Assert.NotSame(planet, aimed);
            game.Press('p');
            Assert.NotSame(aimed, home.entities[target]);
            Assert.Equal(TileType.ENERGY_FUNNEL, planet.GetAirRaw(x, z));
            Assert.Equal(0, GameState.userInterface);
        }

        // Its blueprint's parts built from the build menu (as with /unlimited) on plain rock, the ship moved over each
        // tile with the arrows: the conduits on the ground, then the absorbers, the chamber and the injector above them.
        // Returns the funnel's centre, where the ship ends.
        private (int x, int z) BuildEnergyFunnel(Entity planet)
        {
            // left and top are two tiles before the ship's tile, so the 5 by 5 square is centred
            // on the ship. The loop resets every tile of the square to rock ground with a clear
            // air tile.
            GameState.unlimitedMode = true;
            int left = GameState.transientPlayerTileX - 2;
            int top = GameState.transientPlayerTileZ - 2;
            for (int row = 0; row < 5; row++)
            {
                for (int column = 0; column < 5; column++)
                {
                    planet.SetGroundRaw(left + column, top + row, TileType.ROCK);
                    planet.SetAirRaw(left + column, top + row, planet.GetClearTile());
                }
            }
            game.Press('u');
            // The ground layer is walked fully before the air layer, so every conduit is in place
            // before the parts above it are placed.
            foreach (byte[,] layer in new[] { Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_GROUND, Constant.SUPER_STRUCTURE_ENERGY_FUNNEL_AIR })
            {
                for (int row = 0; row < 5; row++)
                {
                    for (int column = 0; column < 5; column++)
                    {
                        MoveTo(left + column, top + row);
                        // Pattern values 254 and 255 are skipped. Every other value must be the
                        // tile of some BUILD_MENU entry, which Ctrl+Down cycles to before space
                        // builds it.
                        if (layer[row, column] < 254)
                        {
                            while (Constant.BUILD_MENU[GameState.buildChoice].tile != layer[row, column])
                            {
                                game.PressWithCtrl(Key.DOWN_ARROW);
                            }
                            game.Press(' ');
                        }
                    }
                }
            }
            // 'u' closes the build menu and one tick follows. unlimitedMode is switched off before
            // the caller charges the funnel, so the charge runs with it off.
            game.Press('u');
            game.Tick();
            GameState.unlimitedMode = false;
            MoveTo(left + 2, top + 2);
            return (left + 2, top + 2);
        }

        /// <summary>
        /// Moves along x first, then along z, one arrow press at a time. Each press is followed by
        /// a tick, because the transient tile is only updated by a tick. A target equal to the
        /// current tile needs no presses.
        /// </summary>
        private void MoveTo(int x, int z)
        {
            while (GameState.transientPlayerTileX != x)
            {
                game.Press(GameState.transientPlayerTileX < x ? Key.RIGHT_ARROW : Key.LEFT_ARROW);
                game.Tick(); // the body view finds the ship's tile
            }
            while (GameState.transientPlayerTileZ != z)
            {
                game.Press(GameState.transientPlayerTileZ < z ? Key.DOWN_ARROW : Key.UP_ARROW);
                game.Tick();
            }
        }

        [Fact]
        public void TheShipFactoryCommissionsAShipForACaptainAndFitsAddOns()
        {
            Entity planet = game.LandOnAPlanet();
            game.Under(TileType.ROCK, TileType.SHIP_FACTORY);
            planet.ratingProduction = 250;
            int ships = GameState.shipCount;

            // 'i' on a ship factory opens interface 3 with the factory's shop menu. At that point
            // the chits do not cover the first entry, so space warns noFunds.
            game.Press('i');
            Assert.Equal(3, GameState.userInterface);
            Assert.Same(Constant.SHIP_FACTORY_MENU, GameState.currentMenu);
            game.Press(' ');
            Assert.Equal(ProgramState.language.GetText("noFunds"), ProgramState.warning);
            // With the price plus 5000, buying still fails without a captain and adds no ship.
            // Once a captain is added, the purchase succeeds, takes exactly the price, leaving
            // 5000, and clears the captain's count in the crew table.
            GameState.chits = Constant.SHIP_FACTORY_MENU[0].BuyPrice + 5000;
            game.Press(' ');
            Assert.Equal(ProgramState.language.GetText("shipFactoryNoCrew"), ProgramState.warning);
            Assert.Equal(ships, GameState.shipCount);

            CrewUtil.Add(1, CrewKind.CAPTAIN);
            int captain = CrewUtil.GetIndexOfType(CrewKind.CAPTAIN);
            game.Press(' ');
            Assert.Equal(ships + 1, GameState.shipCount);
            Assert.Equal(5000, GameState.chits);
            Assert.Equal(0, GameState.crew[captain, 0]); // the captain left with the ship

            // 's' moves the choice to entry 1, an add-on. With one in the inventory, space fits it
            // onto the ship and removes it from the inventory.
            game.Press('s');
            byte addon = (byte)Constant.SHIP_FACTORY_MENU[1].ItemId;
            InventoryUtil.Give(addon);
            game.Press(' ');
            Assert.True(AttributeUtil.Contains(GameState.addons, addon));
            Assert.False(InventoryUtil.Contains(addon));

            game.Press('l');
            Assert.Equal(0, GameState.userInterface);
            Assert.Null(GameState.currentMenu);
        }

        [Fact]
        public void ThePumpSellsPetroopUntilTheTankIsFull()
        {
            Entity planet = game.LandOnAPlanet();
            game.Under(TileType.ROCK, TileType.PETROOP_PUMP);
            // With science at 128, the fill costs 250 - 128 / 2 = 250 - 64 = 186 chits. The tank
            // was one short of full, so one press fills it, and a second press leaves petroop at
            // the maximum.
            planet.ratingScience = 128;
            GameState.petroop = GameState.maxPetroop - 1;
            long chits = GameState.chits;

            game.Press('i');
            Assert.Equal(4, GameState.userInterface);
            game.Press(' ');
            Assert.Equal(GameState.maxPetroop, GameState.petroop);
            Assert.Equal(chits - (250 - 128 / 2), GameState.chits);
            game.Press(' ');
            Assert.Equal(GameState.maxPetroop, GameState.petroop);

            game.Press('l');
            Assert.Equal(0, GameState.userInterface);
        }
    }
}
