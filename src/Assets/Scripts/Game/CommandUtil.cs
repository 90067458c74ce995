/*
 * Runs typed chat commands that change shared GameState directly. The text is trimmed and split on
 * single spaces, and its first word is transformed by a helper before being matched against the
 * case strings. The matched case toggles build or display flags, grants items, collectibles or
 * addons, edits tiles and sky, spawns hives or a meteor, sends a transmission, answers with fixed
 * or random replies, or adds a ship. A first word that matches nothing does nothing. Any exception
 * thrown while handling a command, such as a failed number parse or a missing argument, is caught
 * and shown as an invalid-command warning.
 */
using System;

namespace Game {
    internal class CommandUtil {
        /// <summary>
        /// Created once by the static constructor and used only to pick one of the random replies.
        /// </summary>
        private static readonly Random random;


        static CommandUtil() {
            random = new Random();
        }


        public static void ParseCommand(string command) {
            try {
                // Split on a single space keeps empty entries, so a doubled space yields an extra
                // empty argument; for example "x  5" gives three arguments with an empty second
                // one, byte.Parse("") throws, and the catch reports an invalid command.
                string[] args = command.Trim().Split(' ');
                Entity entity;
                switch (ObfuscationUtil.Obfuscate(args[0])) {
                    case "/1vt><>};k": {
                        GameState.unlimitedMode = !GameState.unlimitedMode;
                        // The message key is chosen from the flag's new value, after the toggle.
                        ProgramUtil.Message(ProgramState.language.GetText(GameState.unlimitedMode ? "buildUnlimitedOn" : "buildUnlimitedOff"));
                        break;
                    }
                    case "/2tZi;qn": {
                        GameState.showPlacerLines = !GameState.showPlacerLines;
                        ProgramUtil.Message(ProgramState.language.GetText(GameState.showPlacerLines ? "showPlacerLinesOn" : "showPlacerLinesOff"));
                        break;
                    }
                    case "/J>F;": {
                        // Two words grant a single item, three words grant an amount, and any
                        // other count only warns without throwing.
                        if (args.Length == 2) {
                            byte tile = byte.Parse(args[1]);
                            // Tile IDs 240 to 255 are added to the collectibles set instead of the
                            // inventory, followed by a CheckCollectibles pass. A value above 255,
                            // such as "300", makes byte.Parse throw, and that ends in the
                            // invalid-command catch.
                            if (tile >= 240) {
                                AttributeUtil.Add(GameState.collectibles, tile);
                                GameUtil.CheckCollectibles();
                            } else {
                                InventoryUtil.Give(tile);
                            }
                            ProgramUtil.Message(ProgramState.language.GetText("received", ProgramState.language.GetTileName(tile) + " (x1)"));
                        } else if (args.Length == 3) {
                            byte tile = byte.Parse(args[1]);
                            // For a collectible the amount argument is never parsed, so "245 abc"
                            // still succeeds and always reports x1.
                            if (tile >= 240) {
                                AttributeUtil.Add(GameState.collectibles, tile);
                                GameUtil.CheckCollectibles();
                                ProgramUtil.Message(ProgramState.language.GetText("received", ProgramState.language.GetTileName(tile) + " (x1)"));
                            } else {
                                // short.Parse limits the amount to -32768..32767; anything outside
                                // throws and is caught as an invalid command.
                                short amount = short.Parse(args[2]);
                                InventoryUtil.Give(tile, amount);
                                ProgramUtil.Message(ProgramState.language.GetText("received", ProgramState.language.GetTileName(tile) + " (x" + amount + ")"));
                            }
                        } else {
                            ProgramUtil.Warn(ProgramState.language.GetText("errorInvalidParameters"));
                        }
                        break;
                    }
                    case "/>kn2>n2L2k": {
                        ProgramUtil.Message(ObfuscationUtil.Deobfuscate(""));
                        InteriorUtil.ChangeTile(GameState.shipAndStationMap, 30, 19, (short)4, (byte)6);
                        break;
                    }
                    case "/>k()Z": {
                        // Adds collectibles 240 to 253. Because the upper bound is below 255, the
                        // byte loop ends normally when i reaches 254.
                        for (byte i = 240; i <= 253; i++) {
                            AttributeUtil.Add(GameState.collectibles, i);
                        }
                        GameUtil.CheckCollectibles();
                        break;
                    }
                    case "/>kkYk": {
                        // Each of the eight addon IDs is added only if it is absent and a free
                        // slot remains.
                        AttributeUtil.Add(GameState.addons, 145);
                        AttributeUtil.Add(GameState.addons, 146);
                        AttributeUtil.Add(GameState.addons, 150);
                        AttributeUtil.Add(GameState.addons, 151);
                        AttributeUtil.Add(GameState.addons, 152);
                        AttributeUtil.Add(GameState.addons, 153);
                        AttributeUtil.Add(GameState.addons, 162);
                        AttributeUtil.Add(GameState.addons, 163);
                        break;
                    }
                    case "/8><1<": {
                        TransmissionUtil.Send(GameState.doggos ? (byte)27 : (byte)0, GameState.inSystem, "Hi :)");
                        break;
                    }
                    case "/3>vJn": {
                        entity = PlayerUtil.GetCurrentEntity();
                        // Commands that act on the current entity do nothing when the player is on
                        // no entity.
                        if (entity != null) {
                            entity.SetSky(GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 193);
                        }
                        break;
                    }
                    case "/itL1k": {
                        entity = PlayerUtil.GetCurrentEntity();
                        if (entity != null) {
                            entity.SetSky(GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 197);
                        }
                        break;
                    }
                    case "/3ZoLt": {
                        entity = PlayerUtil.GetCurrentEntity();
                        if (entity != null) {
                            entity.SetSky(GameState.transientPlayerTileX, GameState.transientPlayerTileZ, 194);
                        }
                        break;
                    }
                    case "/iLL}>;n": {
                        System system = PlayerUtil.GetCurrentSystem();
                        entity = PlayerUtil.GetCurrentEntity(system);
                        // Calls SpawnHive 25 times on the player's current system and entity.
                        for (int i = 0; i < 25; i++) {
                            SystemUtil.SpawnHive(system, entity);
                        }
                        break;
                    }
                    case "/i8;;no": {
                        System system = PlayerUtil.GetCurrentSystem();
                        entity = PlayerUtil.GetCurrentEntity(system);
                        EntityUtil.SmashMeteorInto(entity);
                        ProgramUtil.Message(ProgramState.language.GetText("meteorLanded"));
                        // The headline is built by joining localized fragments around the entity
                        // name and the system name.
                        GameState.headline = ProgramState.language.GetText("eventMeteor") + entity.name + ProgramState.language.GetText("eventIn") + system.name + ProgramState.language.GetText("eventSystem");
                        break;
                    }
                    // All six commands fall through to the same refusal reply.
                    case "/JLk":
                    case "/JLk<Lk;":
                    case "/it>2":
                    case "/vLit>2":
                    case "/vL}ZqJ;}":
                    case "/><21tn;": {
                        ProgramUtil.Message("No ☺");
                        break;
                    }
                    case "/<>t(": {
                        string[] replies = new string[] { "Not right now.", "This isn't the time to do that.", "Maybe later.", "Reticulating splines." };
                        // random.Next(4) returns 0 to 3, so each of the four replies is equally
                        // likely.
                        ProgramUtil.Message(replies[random.Next(replies.Length)]);
                        break;
                    }
                    case "/oZqq": {
                        // Once shipCount reaches 1024 the command does nothing. Otherwise the new
                        // ship fills the next slot at the player's cosmos, system and body
                        // positions, and the count grows by one.
                        if (GameState.shipCount < 1024) {
                            GameState.ships[GameState.shipCount] = new Ship(ShipUtil.GenerateName(), 5, (byte)3, GameState.engineColour, GameState.cosmosPosX, GameState.cosmosPosZ, GameState.systemPosX, GameState.systemPosZ, GameState.bodyPosX, GameState.bodyPosZ, true);
                            GameState.shipCount++;
                        }
                        break;
                    }
                }
            } catch (Exception) {
                // This catch covers every case above, including parse errors and null references.
                ProgramUtil.Warn(ProgramState.language.GetText("errorInvalidCommand"));
            }
        }
    }
}
