/*
 * Manages the six-slot crew table in GameState.crew, where column 0 holds the species and column 1
 * the type, and a slot is empty when both are zero. Add fills the first empty slot, Remove clears
 * one slot, and GetIndexOfType finds the first occupied slot with a given type. Process rerolls
 * each slot's animation frame through GetRandomFrame, which gives every species its own block of
 * frames. The remaining lookups map species or types to portrait frames, textures, position text
 * keys and display names, and map frames back to species keys.
 */
using System;

namespace Game {
    internal class CrewUtil {
        private static readonly Random random;


        static CrewUtil() {
            random = new Random();
        }


        public static void Process() {
            for (byte i = 0; i < 6; i++) {
                // An empty slot has species 0, which falls to the default case and gets frame 0.
                GameState.crewFrames[i] = GetRandomFrame(GameState.crew[i, 0]);
            }
        }


        public static void Reset() {
            GameState.crew = new byte[6, 2];
            // Leaves a single type-1 member, of species 7 when doggos is set and species 1
            // otherwise.
            Add(GameState.doggos ? (byte)7 : (byte)1, 1);
        }


        public static void GiveStartCrew() {
            GameState.crew = new byte[6, 2];
            // Fills slots 0, 1 and 2 with types 1, 5 and 7, all of one species chosen by the
            // doggos flag.
            Add(GameState.doggos ? (byte)7 : (byte)1, 1);
            Add(GameState.doggos ? (byte)7 : (byte)1, 5);
            Add(GameState.doggos ? (byte)7 : (byte)1, 7);
        }


        /// <summary>
        /// Despite its name, full becomes true once the member has been placed. That ends the loop,
        /// so only one slot is filled, and the method returns false when all six slots are taken.
        /// </summary>
        public static bool Add(byte species, byte type) {
            bool full = false;
            for (byte i = 0; i < 6 && !full; i++) {
                if (GameState.crew[i, 0] == 0 && GameState.crew[i, 1] == 0) {
                    GameState.crew[i, 0] = species;
                    GameState.crew[i, 1] = type;
                    full = true;
                }
            }
            return full;
        }


        public static void Remove(int index) {
            // There is no bounds check, so an index outside 0..5 throws. The cleared slot is
            // reused by the next Add because Add takes the first empty slot.
            GameState.crew[index, 0] = 0;
            GameState.crew[index, 1] = 0;
        }


        public static int GetIndexOfType(byte type) {
            for (byte i = 0; i < 6; i++) {
                // Only occupied slots (species not 0) count, and the first match in slot order is
                // returned.
                if (GameState.crew[i, 0] != 0 && GameState.crew[i, 1] == type) {
                    return i;
                }
            }
            return -1;
        }


        public static byte GetRandomFrame(byte species) {
            // Species 1 to 6 each own four frames starting at 4×(species−1); for example, species
            // 3 yields 8 to 11. Species 7 uses 27 to 30.
            switch (species) {
                default: {
                    return 0;
                }
                case 1: {
                    return (byte)random.Next(4);
                }
                case 2: {
                    return (byte)(4 + random.Next(4));
                }
                case 3: {
                    return (byte)(8 + random.Next(4));
                }
                case 4: {
                    return (byte)(12 + random.Next(4));
                }
                case 5: {
                    return (byte)(16 + random.Next(4));
                }
                case 6: {
                    return (byte)(20 + random.Next(4));
                }
                case 7: {
                    return (byte)(27 + random.Next(4));
                }
            }
        }


        public static byte GetPortraitFrame(byte species) {
            // Returns the second frame of each species block, and 1 for an unknown species.
            switch (species) {
                case 1: {
                    return 1;
                }
                case 2: {
                    return 5;
                }
                case 3: {
                    return 9;
                }
                case 4: {
                    return 13;
                }
                case 5: {
                    return 17;
                }
                case 6: {
                    return 21;
                }
                case 7: {
                    return 28;
                }
            }
            return 1;
        }


        public static int GetCrewTexture(byte crewType) {
            // Types 1 to 7 map to textures 62 to 68, and any other value maps to 73.
            switch (crewType) {
                default: {
                    return 73;
                }
                case 1: {
                    return 62;
                }
                case 2: {
                    return 63;
                }
                case 3: {
                    return 64;
                }
                case 4: {
                    return 65;
                }
                case 5: {
                    return 66;
                }
                case 6: {
                    return 67;
                }
                case 7: {
                    return 68;
                }
            }
        }


        public static string GetPosition(short position) {
            // Returns a language text key, not display text. Position 12 has no case and yields
            // "unknown".
            switch (position) {
                case 1: {
                    return "commander";
                }
                case 2: {
                    return "lieutenantCommander";
                }
                case 3: {
                    return "lieutenant";
                }
                case 4: {
                    return "crewman";
                }
                case 5: {
                    return "ensign";
                }
                case 10: {
                    return "pirateLord";
                }
                case 11: {
                    return "pirate";
                }
                case 6: {
                    return "passenger";
                }
                case 7: {
                    return "engineer";
                }
                case 8: {
                    return "doctor";
                }
                case 9: {
                    return "waster";
                }
                case 13: {
                    return "cook";
                }
                default: {
                    return "unknown";
                }
            }
        }


        public static string GetName(byte species, byte position) {
            string name = "";
            // Positions 1–5 and 10–12 put the rank text before the species text with no separator
            // added. Positions 6–9 and 13 are appended after a space, so species 1 with position 7
            // gives the catto text, a space and the engineer text.
            switch (position) {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 10:
                case 11:
                case 12: {
                    name += ProgramState.language.GetText(GetPosition(position));
                    break;
                }
            }
            switch (species) {
                case 1:
                    name += ProgramState.language.GetText("catto");
                    break;
                case 2:
                    name += ProgramState.language.GetText("beeboop");
                    break;
                case 3:
                    name += ProgramState.language.GetText("vectron");
                    break;
                case 4:
                    name += ProgramState.language.GetText("lintorian");
                    break;
                case 5:
                    name += ProgramState.language.GetText("grogA");
                    break;
                case 6:
                    name += ProgramState.language.GetText("grogB");
                    break;
                case 7:
                    name += ProgramState.language.GetText("doggo");
                    break;
            }
            switch (position) {
                case 6:
                case 7:
                case 8:
                case 9:
                case 13: {
                    name += " " + ProgramState.language.GetText(GetPosition(position));
                    break;
                }
            }
            return name;
        }


        public static string GetSpecies(byte frame) {
            // Maps a frame back to a species key. The ranges 27–31 and 37–39 and frame 33 give
            // doggo; 26, 32 and 34–36 give catto; 24, 25 and frames from 40 give unknown.
            if (frame >= 0 && frame <= 3) {
                return "catto";
            } else if (frame >= 4 && frame <= 7) {
                return "beeboop";
            } else if (frame >= 8 && frame <= 11) {
                return "vectron";
            } else if (frame >= 12 && frame <= 15) {
                return "lintorian";
            } else if (frame >= 16 && frame <= 19) {
                return "grogA";
            } else if (frame >= 20 && frame <= 23) {
                return "grogB";
            } else if (frame >= 27 && frame <= 31) {
                return "doggo";
            } else if (frame == 26 || frame == 32) {
                return "catto";
            } else if (frame == 33) {
                return "doggo";
            } else if (frame >= 34 && frame <= 36) {
                return "catto";
            } else if (frame >= 37 && frame <= 39) {
                return "doggo";
            }
            return "unknown";
        }
    }
}
