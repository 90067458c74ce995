/*
 * Runs clock-driven world events once per new value of GameState.cosmosClock. The last value seen
 * is kept, so a clock that holds still across several calls does not repeat the same events. Each
 * new value can bring random ship damage, radiation damage from carried enriched raranium, a
 * meteor strike every 1000 ticks, fuel-to-petroop conversion, and cooking every 100 ticks. Each
 * event is gated by the clock being a multiple of its period. Add-on 162 halves how often general
 * damage happens and turns off radiation damage entirely.
 */
using System;

namespace Game
{
    class EventsProcessor
    {
        // Handles ticking events and minor additions relating to events

        private long lastCosmosClock;
        private Random random;
        private Beeper beeper;

        public EventsProcessor(Beeper beeper)
        {
            this.beeper = beeper;
            random = new Random();
        }

        public void Process()
        {
            // Skipping a clock of 0 also keeps every modulo check below from firing on it, since 0
            // divides evenly by each period.
            if (GameState.cosmosClock > 0 && GameState.cosmosClock != lastCosmosClock)
            {
                // Damage
                ProcessDamage();

                // Radiation damage
                if (!AttributeUtil.Contains(GameState.addons, 162))
                {
                    ProcessRadiationDamage();
                }

                // Spawn a meteor
                if (GameState.cosmosClock % 1000 == 0)
                {
                    GenerateMeteor();
                }

                // Convert fuel to petroop
                if (GameState.convertFuelToPetroop)
                {
                    ProcessFuelConversion();
                }

                // Cook Cosmos food
                if (ActionUtil.CanPerform(ActionUtil.ACTION_COOK) && GameState.cosmosClock % 100 == 0)
                {
                    ProcessCooking();
                }

                lastCosmosClock = GameState.cosmosClock;
            }
        }

        private void ProcessDamage()
        {
            // Damage comes every 5000 ticks, or every 10000 with add-on 162 fitted.
            if (GameState.cosmosClock % (AttributeUtil.Contains(GameState.addons, 162) ? 10000 : 5000) == 0)
            {
                beeper.BeepError();
                ShipUtil.AddRandomDamage(0);
            }
        }

        private void ProcessRadiationDamage()
        {
            // The damage period is 1000 minus the raranium held, capped at 750, so holding more
            // means more frequent damage. For example, 100 held gives damage every 900 ticks, and
            // 750 or more gives it every 250 ticks. Holding none gives no radiation damage.
            int radShielding = InventoryUtil.GetAmount(TileType.ENRICHED_RANIUM);

            if (radShielding > 0)
            {
                // Caps at 750 rad
                if (radShielding > 750)
                {
                    radShielding = 750;
                }

                if (GameState.cosmosClock % (1000 - radShielding) == 0)
                {
                    beeper.BeepError();
                    ShipUtil.AddRandomDamage(2);
                }
            }
        }

        private void GenerateMeteor()
        {
            // Makes up to 128 random system and entity picks, and up to 128 impact attempts on
            // each eligible entity, so at most 16384 calls to SmashMeteorInto. If none succeed, no
            // meteor lands this time.
            for (int i = 128; i > 0; i--) // Try spawn meteor up to 128 times
            {
                int selectedSystem = random.Next(GameState.systemCount);
                System system = GameState.systems[selectedSystem];
                int selectedEntity = -1;

                if (system.entities.Length > 0)
                {
                    selectedEntity = random.Next(system.entities.Length);
                    Entity target = system.entities[selectedEntity];

                    // Only entities of type 1, 2, 3, 4 or 12 can be struck; any other pick just
                    // uses up one outer attempt.
                    if (target.type == 1 || target.type == 2 || target.type == 3 || target.type == 4 || target.type == 12)
                    {
                        for (int j = 128; j > 0; j--) // Try up to 128 times to select an appropriate valid location to impact
                        {
                            if (EntityUtil.SmashMeteorInto(target))
                            {
                                // The landing message needs the player to be in the struck entity
                                // itself. The headline below only needs the struck system to be
                                // less than 32 away from the player's current system by
                                // System.DistanceBetween.
                                if (GameState.inSystem == selectedSystem && GameState.inEntity == selectedEntity)
                                {
                                    ProgramUtil.Message(ProgramState.language.GetText("meteorLanded"));
                                }
                                if (System.DistanceBetween(system, PlayerUtil.GetCurrentSystem()) < 32)
                                {
                                    GameState.headline = ProgramState.language.GetText("eventMeteor") + target.name + ProgramState.language.GetText("eventIn") + system.name + ProgramState.language.GetText("eventSystem");
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }

        private void ProcessFuelConversion()
        {
            // The counter advances once per clock tick while conversion is enabled. It resets
            // after each attempt, even when GeneratePetroop converts nothing because petroop is
            // full or fuel is short. Unlimited mode makes an attempt on every tick.
            GameState.fuelConversionTicks++;

            // 50% faster if using a fuel transducer
            int ticksNeeded = AttributeUtil.Contains(GameState.addons, TileType.FUEL_INJECTOR) ? 50 : 100;

            if (GameState.fuelConversionTicks >= ticksNeeded || GameState.unlimitedMode)
            {
                GeneratePetroop();
                GameState.fuelConversionTicks = 0;
            }
        }

        private void ProcessCooking()
        {
            // Recipes are tried in order, and at most one is cooked per call. Oracot fruit with
            // organics, then dreng fruit with organics, both give salad. Oracot fruit alone gives
            // tile 128, one of the items Story1Complete requires.
            if (InventoryUtil.Contains(TileType.ORACOT_FRUIT) && InventoryUtil.Contains(TileType.ORGANICS))
            {
                InventoryUtil.Take(TileType.ORACOT_FRUIT);
                InventoryUtil.Take(TileType.ORGANICS);
                InventoryUtil.Give(TileType.SALAD);

                beeper.BeepMessage();
                ProgramUtil.Message(ProgramState.language.GetText("cooked"));
            }
            else if (InventoryUtil.Contains(TileType.DRENG_FRUIT) && InventoryUtil.Contains(TileType.ORGANICS))
            {
                InventoryUtil.Take(TileType.DRENG_FRUIT);
                InventoryUtil.Take(TileType.ORGANICS);
                InventoryUtil.Give(TileType.SALAD);

                beeper.BeepMessage();
                ProgramUtil.Message(ProgramState.language.GetText("cooked"));
            }
            else if (InventoryUtil.Contains(TileType.ORACOT_FRUIT))
            {
                InventoryUtil.Take(TileType.ORACOT_FRUIT);
                InventoryUtil.Give(128);

                beeper.BeepMessage();
                ProgramUtil.Message(ProgramState.language.GetText("cooked"));
            }
        }

        private void GeneratePetroop()
        {
            // Each conversion turns 5 fuel into 1 petroop. Unlimited mode skips both the fuel
            // requirement and the fuel cost but still stops at maxPetroop.
            if (GameState.petroop < GameState.maxPetroop && (InventoryUtil.GetAmount(TileType.FUEL) >= 5 || GameState.unlimitedMode))
            {
                if (!GameState.unlimitedMode)
                {
                    InventoryUtil.Take(TileType.FUEL, 5);
                }

                GameState.petroop++;
                beeper.BeepMessage();
                ProgramUtil.Message(ProgramState.language.GetText("fuelConvertSuccess", 5, ProgramState.language.GetTileName(TileType.FUEL)));
            }
        }
    }
}
