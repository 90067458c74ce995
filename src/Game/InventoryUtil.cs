/*
 * Manages the ship's cargo, held in GameState.inventory as 30 slots of resource id (column 0) and
 * count (column 1), where id 0 marks an empty slot. Give, Take and the query methods scan the
 * slots in index order and act on the first match, and Give merges into a slot that already holds
 * the resource before it uses an empty one. Jettison and BeamDown each remove one unit through
 * Take after posting a status message; the repeat counter for that message lives in
 * ProgramState.lastMessageResource and messageQuantity. BeamDown also writes the removed resource
 * onto the current entity's tile grid, trying its placement rules in a fixed order.
 */
using System;

namespace Game
{
    class InventoryUtil
    {

        public static void ResetCargoBay()
        {
            // GetLength(0) is the row count of the two-column table, and each row gives a resource
            // id and its starting count. The counts are added to whatever the inventory already
            // holds, because no slot is emptied first.
            int num = Constant.INITIAL_CARGO_BAY.GetLength(0);
            for (int i = 0; i < num; i++)
            {
                Give(Constant.INITIAL_CARGO_BAY[i, 0],
                    (short)Constant.INITIAL_CARGO_BAY[i, 1]);
            }
        }

        public static void Give(byte resource)
        {
            Give(resource, 1);
        }

        public static void Give(byte resource, short amount)
        {
            // First pass: merge into the first slot that already holds this resource. The loop
            // stops as soon as added is set.
            bool added = false;
            for (int i = 0; i < 30 && !added; i++)
            {
                if (GameState.inventory[i, 0] == resource)
                {
                    // Counts are capped at 32766. With amount 10, a stack of 32700 passes (32700 <
                    // 32757) and becomes 32710, while a stack of 32760 fails the test and is set
                    // to 32766.
                    if (GameState.inventory[i, 1] < 32767 - amount)
                    {
                        GameState.inventory[i, 1] += amount;
                    }
                    else
                    {
                        GameState.inventory[i, 1] = 32766;
                    }
                    added = true;
                }
            }
            // The second pass runs only when no slot held the resource. It claims the first empty
            // slot (id 0).
            if (!added)
            {
                bool given = false;
                for (int i = 0; i < 30 && !given; i++)
                {
                    if (GameState.inventory[i, 0] == 0)
                    {
                        GameState.inventory[i, 0] = resource;
                        // The amount is added to the slot's existing count rather than assigned,
                        // under the same cap.
                        if (GameState.inventory[i, 1] < 32767 - amount)
                        {
                            GameState.inventory[i, 1] += amount;
                        }
                        else
                        {
                            GameState.inventory[i, 1] = 32766;
                        }
                        given = true;
                    }
                }
                // When all 30 slots hold other resources, the item is dropped and only a warning
                // is shown. Callers get no return value that tells them this happened.
                if (!given)
                {
                    ProgramUtil.Warn(ProgramState.language.GetText("fullInventory"));
                }
            }
        }

        public static bool CanAdd(byte resource)
        {
            bool added = false;
            for (int i = 0; i < 30 && !added; i++)
            {
                // Returns true at the first slot that holds the resource or is empty and has a
                // count under 32766, and keeps scanning past full slots. It tests room for one
                // unit only, whatever amount a later Give will bring.
                if (GameState.inventory[i, 0] == resource || GameState.inventory[i, 0] == 0)
                {
                    if (GameState.inventory[i, 1] < 32766)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool Contains(byte resource)
        {
            // Because this goes through GetAmount, only the first slot holding the resource is
            // counted.
            return GetAmount(resource) > 0;
        }

        public static void Take(byte resource)
        {
            Take(resource, 1);
        }

        public static void Take(byte resource, short amount)
        {
            for (int i = 0; i < 30; i++)
            {
                // Only a single slot with at least amount units is drawn from. If no slot has
                // enough, nothing is removed and nothing reports it.
                if (GameState.inventory[i, 0] == resource &&
                    GameState.inventory[i, 1] >= amount)
                {
                    GameState.inventory[i, 1] -= amount;
                    // Once the count reaches 0, the id is cleared so that Give's second pass can
                    // reuse the slot. The count is left at 0.
                    if (GameState.inventory[i, 1] <= 0)
                    {
                        GameState.inventory[i, 0] = 0;
                    }
                    return;
                }
            }
        }

        public static int GetAmount(short resource)
        {
            for (int i = 0; i < 30; i++)
            {
                // Returns the count of the first matching slot, or 0 when the resource is absent.
                if (GameState.inventory[i, 0] == resource)
                {
                    return GameState.inventory[i, 1];
                }
            }
            return 0;
        }

        public static int GetBay(short resource)
        {
            for (int i = 0; i < 30; i++)
            {
                if (GameState.inventory[i, 0] == resource)
                {
                    return i;
                }
            }
            // -1 means the resource is in no slot.
            return -1;
        }

        public static void Swap(int indexA, int indexB)
        {
            // The id and count move together, so each slot stays a consistent pair. The indexes
            // are not range-checked.
            var resA = GameState.inventory[indexA, 0];
            var amtA = GameState.inventory[indexA, 1];
            GameState.inventory[indexA, 0] = GameState.inventory[indexB, 0];
            GameState.inventory[indexA, 1] = GameState.inventory[indexB, 1];
            GameState.inventory[indexB, 0] = resA;
            GameState.inventory[indexB, 1] = amtA;
        }


        public static void Jettison(byte resource)
        {
            // Consecutive jettisons of the same resource count up in one message: the second in a
            // row shows quantity 2. Any other resource restarts the count at 1.
            if (ProgramState.lastMessageResource == resource)
            {
                ProgramState.messageQuantity++;
            }
            else
            {
                ProgramState.lastMessageResource = 0;
                ProgramState.messageQuantity = 1;
            }
            ProgramState.lastMessageResource = resource;
            ProgramUtil.Message(ProgramState.language.GetText("jettisoned",
                ProgramState.language.GetTileName(resource),
                ProgramState.messageQuantity));
            // A gravity particle with zero velocity is placed at the ship's system position. It
            // lives 100 ticks for resource 66 and 500 ticks for any other resource.
            ParticleUtil.EmitGravityParticle(
                GameState.systemPosX, GameState.systemPosZ, 0, 0,
                (resource == 66) ? 100 : 500, resource);
            Take(resource);
        }

        public static void BeamDown(Beeper beeper, int slot, Entity entity, int x, int z)
        {
            // While shipComponents[3] is set, every beam-down is refused with an error before any
            // tile is checked.
            if (GameState.shipComponents[3])
            {
                beeper.BeepError();
                ProgramUtil.Warn(ProgramState.language.GetText("damagedMisuseTelepopper"));
                return;
            }
            // The template is looked up once. Each branch compares the current message with this
            // template minus its last 10 characters, so a run of beam-downs of the same resource
            // keeps counting up in one message instead of restarting at 1.
            var beamedDown = ProgramState.language.GetText("beamedDown");
            // The branches are tried in order, and the first one that matches consumes one unit
            // and returns. This one needs resource 97 on an air tile of 103. It raises the
            // entity's rating, changes the air tile to 121 and marks the active tiles for a
            // rebuild.
            if (GameState.inventory[slot, 0] == 97 &&
                entity.GetAir(x, z) == 103)
            {
                beeper.BeepAcknowledge();
                var resource = (byte)GameState.inventory[slot, 0];
                if (ProgramState.message != null &&
                    ProgramState.message.StartsWith(
                        beamedDown.Substring(0, beamedDown.Length - 10)
                    ) && ProgramState.lastMessageResource == resource)
                {
                    ProgramState.messageQuantity++;
                }
                else
                {
                    ProgramState.lastMessageResource = 0;
                    ProgramState.messageQuantity = 1;
                }
                ProgramState.lastMessageResource = resource;
                ProgramUtil.Message(ProgramState.language.GetText("beamedDown",
                    ProgramState.language.GetTileName(resource),
                    ProgramState.messageQuantity));
                EntityUtil.ModifyRating(entity, 1, 25);
                entity.SetAir(x, z, 121);
                Take(resource);
                // If all three ratings are still 0 after the change, the headline is set to the
                // colony event text picked by GameState.doggos, followed by the entity's name.
                if (entity.ratingScience == 0 &&
                    entity.ratingTourism == 0 &&
                    entity.ratingProduction == 0)
                {
                    GameState.headline =
                        ProgramState.language.GetText(GameState.doggos ?
                        "eventColonyDoggo" : "eventColonyCatto") + entity.name;
                }
                GameState.activeTilesDirty = true;
                return;
            }
            // Any resource lands here when the ground passes IsPickerGround and the air is 113 or
            // 87. The resource replaces the ground tile.
            if (TileUtil.IsPickerGround(entity.GetGround(x, z)) &&
                (entity.GetAir(x, z) == 113 ||
                entity.GetAir(x, z) == 87))
            {
                beeper.BeepAcknowledge();
                var resource = (byte)GameState.inventory[slot, 0];
                if (ProgramState.message != null &&
                    ProgramState.message.StartsWith(
                        beamedDown.Substring(0, beamedDown.Length - 10)
                    ) && ProgramState.lastMessageResource == resource)
                {
                    ProgramState.messageQuantity++;
                }
                else
                {
                    ProgramState.lastMessageResource = 0;
                    ProgramState.messageQuantity = 1;
                }
                ProgramState.lastMessageResource = resource;
                ProgramUtil.Message(ProgramState.language.GetText("beamedDown",
                    ProgramState.language.GetTileName(resource),
                    ProgramState.messageQuantity));
                entity.SetGround(x, z, resource);
                Take(resource);
                return;
            }
            // On ground 1, the unit is consumed and the message posted, but no tile is written.
            if (entity.GetGround(x, z) == 1)
            {
                beeper.BeepAcknowledge();
                var resource = (byte)GameState.inventory[slot, 0];
                if (ProgramState.message != null &&
                    ProgramState.message.StartsWith(
                        beamedDown.Substring(0, beamedDown.Length - 10)
                    ) && ProgramState.lastMessageResource == resource)
                {
                    ProgramState.messageQuantity++;
                }
                else
                {
                    ProgramState.lastMessageResource = 0;
                    ProgramState.messageQuantity = 1;
                }
                ProgramState.lastMessageResource = resource;
                ProgramUtil.Message(ProgramState.language.GetText("beamedDown",
                    ProgramState.language.GetTileName(resource),
                    ProgramState.messageQuantity));
                Take(resource);
                return;
            }
            // Resource 161 may replace only ground 98, or ground 0 on entities of type 4 or 1. It
            // also needs a passable air tile other than 218.
            if (GameState.inventory[slot, 0] == 161)
            {
                var groundFab = entity.GetGround(x, z);
                var airFab = entity.GetAir(x, z);
                if (TileUtil.IsPassable(airFab) &&
                    airFab != 218)
                {
                    if (groundFab == 98 ||
                        ((entity.type == 4 ||
                        entity.type == 1) &&
                        groundFab == 0))
                    {
                        beeper.BeepAcknowledge();
                        var resource = (byte)GameState.inventory[slot, 0];
                        if (ProgramState.message != null &&
                            ProgramState.message.StartsWith(
                                beamedDown.Substring(0, beamedDown.Length - 10)
                            ) && ProgramState.lastMessageResource == resource)
                        {
                            ProgramState.messageQuantity++;
                        }
                        else
                        {
                            ProgramState.lastMessageResource = 0;
                            ProgramState.messageQuantity = 1;
                        }
                        ProgramState.lastMessageResource = resource;
                        ProgramUtil.Message(ProgramState.language.GetText("beamedDown",
                            ProgramState.language.GetTileName(resource),
                            ProgramState.messageQuantity));
                        entity.SetGround(x, z, resource);
                        Take(resource);
                    }
                    else if (groundFab == 99)
                    {
                        // Ground 99 gets its own warning, separate from the generic no-site
                        // warning.
                        beeper.BeepError();
                        ProgramUtil.Warn(ProgramState.language.GetText("noNeedForSeedTray"));
                    }
                    else
                    {
                        beeper.BeepError();
                        ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
                    }
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
                }
            }
            else
            {
                // This branch beeps acknowledge before it checks the site, so a refusal below
                // follows that beep with an error beep.
                beeper.BeepAcknowledge();
                var air = entity.GetAir(x, z);
                if (TileUtil.IsPassable(air) &&
                    air != 218)
                {
                    var resource = (byte)GameState.inventory[slot, 0];
                    // Resource 1 goes to the ground, and only over the listed raw ground values.
                    // GetGroundRaw is read here rather than GetGround.
                    if (resource == 1)
                    {
                        switch (entity.GetGroundRaw(x, z))
                        {
                            case 98:
                            case 99:
                            case 130:
                            case 134:
                            case 161:
                                {
                                    if (ProgramState.message != null &&
                                        ProgramState.message.StartsWith(
                                            beamedDown.Substring(0, beamedDown.Length - 10)
                                        ) && ProgramState.lastMessageResource == resource)
                                    {
                                        ProgramState.messageQuantity++;
                                    }
                                    else
                                    {
                                        ProgramState.lastMessageResource = 0;
                                        ProgramState.messageQuantity = 1;
                                    }
                                    ProgramState.lastMessageResource = resource;
                                    ProgramUtil.Message(ProgramState.language.GetText("beamedDown",
                                        ProgramState.language.GetTileName(resource),
                                        ProgramState.messageQuantity));
                                    entity.SetGround(x, z, resource);
                                    Take(resource);
                                    break;
                                }
                            default:
                                beeper.BeepError();
                                ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
                                break;
                        }
                    }
                    else
                    {
                        // Every other resource becomes the air tile. If that tile type is active,
                        // the active tile list is marked for a rebuild.
                        if (ProgramState.message != null &&
                            ProgramState.message.StartsWith(
                                beamedDown.Substring(0, beamedDown.Length - 10)
                            ) && ProgramState.lastMessageResource == resource)
                        {
                            ProgramState.messageQuantity++;
                        }
                        else
                        {
                            ProgramState.lastMessageResource = 0;
                            ProgramState.messageQuantity = 1;
                        }
                        ProgramState.lastMessageResource = resource;
                        ProgramUtil.Message(ProgramState.language.GetText("beamedDown",
                            ProgramState.language.GetTileName(resource),
                            ProgramState.messageQuantity));
                        entity.SetAir(x, z, resource);
                        Take(resource);
                        if (ActiveTileUtil.AirTileTypeIsActive(resource))
                        {
                            GameState.activeTilesDirty = true;
                        }
                    }
                    // This check runs after either placement path, including a refused resource 1.
                    // On a type 1 entity whose sanctuary is complete, it clears the sanctuary,
                    // generates its cloud and sends a transmission whose sender is 27 or 0
                    // depending on GameState.doggos.
                    if (entity.type == 1 &&
                        TileUtil.SanctuaryCompleted(entity))
                    {
                        TileUtil.ClearSanctuary(entity);
                        TileUtil.GenerateSanctuaryCloud(entity, 32, 16);
                        TransmissionUtil.Send((byte)(GameState.doggos ? 27 : 0),
                            ProgramState.language.GetText("sanctuaryRevealed"));
                    }
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("noBeamSite"));
                }
            }
        }

    }

}
