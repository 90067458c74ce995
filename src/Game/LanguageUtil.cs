/*
 * Builds display text. It generates random names for stations, planets, comets, materials and
 * unknown entities, a multi-entry crash log and random patron chatter, and it maps small codes to
 * language keys. Every random choice comes from one static Random shared by all methods in the
 * class. Most visible words are fetched from ProgramState.language by key, so the output follows
 * the loaded language. Line breaks in the longer texts are written as <br/> markers, the same
 * marker WrapText inserts.
 */
using System;

namespace Game
{
    public class LanguageUtil
    {

        /// <summary>
        /// Created once in the static constructor and shared by every generator below.
        /// </summary>
        private static readonly Random random;

        static LanguageUtil()
        {
            random = new Random();
        }


        public static string GenerateStationName(System system)
        {
            // One chance in 100 returns a fixed name. Otherwise one of six suffix keys is picked
            // evenly and appended to the system name after a space.
            if (random.Next(100) == 0)
            {
                return "Port Manteau";
            }
            switch (random.Next(6))
            {
                case 0:
                    {
                        return system.name + " " +
                            ProgramState.language.GetText("nameStation");
                    }
                case 1:
                    {
                        return system.name + " " +
                            ProgramState.language.GetText("namePlatform");
                    }
                case 2:
                    {
                        return system.name + " " +
                            ProgramState.language.GetText("nameOutpost");
                    }
                case 3:
                    {
                        return system.name + " " +
                            ProgramState.language.GetText("nameBase");
                    }
                case 4:
                    {
                        return system.name + " " +
                            ProgramState.language.GetText("nameArray");
                    }
                default:
                    {
                        return system.name + " " +
                            ProgramState.language.GetText("nameConstruct");
                    }
            }
        }


        public static string GeneratePlanetName()
        {
            var planetName =
                GenerationConstant.PLANET_NAME_PREFIXES[random.Next(GenerationConstant.PLANET_NAME_PREFIXES.Length)];
            // random.Next(1, 2) only returns 1, so exactly one suffix is appended.
            for (int i = random.Next(1, 2); i > 0; i--)
            {
                planetName += GenerationConstant.PLANET_NAME_SUFFIXES[random.Next(GenerationConstant.PLANET_NAME_SUFFIXES.Length)];
            }
            // 97 to 122 are the ASCII codes of 'a' to 'z'. Each pass turns three equal lowercase
            // letters into two, so "Zorrrak" becomes "Zorrak". Replace works left to right without
            // overlap, so four in a row ("rrrr") only shrinks to three.
            for (int i = 97; i <= 122; i++)
            {
                planetName = planetName.Replace((((char)i) +
                    "" + ((char)i) + "" + ((char)i)).ToString(),
                    (((char)i) + "" + ((char)i)).ToString());
            }
            return planetName;
        }


        public static string GenerateCometName(System system)
        {
            // The prefix is the comet word, a space, the system name's first character and a dash.
            var cometName = ProgramState.language.GetText("comet") + " " +
                system.name[0] + "-";
            // The loop bound calls random.Next(4) again on every iteration, so the tail is 2 to 5
            // characters long, with shorter tails more likely. Positions 0 and 3 are digits and
            // the rest are capital letters, giving for example "-4QK7".
            for (int i = 0; i < 2 + random.Next(4); i++)
            {
                if (i % 3 == 0)
                {
                    cometName += (char)(random.Next(10) + '0');
                }
                else
                {
                    cometName += (char)(random.Next(26) + 'A');
                }
            }
            return cometName;
        }


        public static string GenerateMaterialName()
        {
            // Picks one of the keys materialName1 to materialName4.
            return ProgramState.language.GetText(
                "materialName" + (1 + random.Next(4)));
        }


        public static string GenerateUnknownName()
        {
            // The unknown-entity word is followed by a space and one capital letter from A to Z.
            return ProgramState.language.GetText("unknownEntity") +
                " " + (char)(random.Next(26) + 'A');
        }


        public static string GetRandomScrapString(int index)
        {
            // The index wraps by modulo, so with a list of 10 entries, index 23 returns entry 3.
            return Constant.RANDOM_SCRAP_STRINGS[index %
                Constant.RANDOM_SCRAP_STRINGS.Length];
        }


        public static string GetDirectionName(byte direction)
        {
            // Codes 0 to 7 step clockwise from north: even codes are the four cardinal points and
            // odd codes the diagonals, matching the moves in ParticleUtil.ProcessShipParticle. Any
            // other value gives "noDir".
            switch (direction)
            {
                case 0:
                    {
                        return "north";
                    }
                case 2:
                    {
                        return "east";
                    }
                case 4:
                    {
                        return "south";
                    }
                case 6:
                    {
                        return "west";
                    }
                case 1:
                    {
                        return "northEast";
                    }
                case 7:
                    {
                        return "northWest";
                    }
                case 3:
                    {
                        return "southEast";
                    }
                case 5:
                    {
                        return "southWest";
                    }
            }
            return "noDir";
        }


        public static string GetDetail3dName(byte detailLevel)
        {
            switch (detailLevel)
            {
                case 0:
                    {
                        return "renderMode3dNormal";
                    }
                case 1:
                    {
                        return "renderMode3dAntiAliased";
                    }
                case 2:
                    {
                        return "renderMode3dChunky";
                    }
            }
            // Unknown levels fall back to the normal mode key, the same result as 0.
            return "renderMode3dNormal";
        }
        

        public static string GenerateCrashLog(System system, Entity entity)
        {
            var language = ProgramState.language;
            var prefix = "actionCrashed";

            // The crash entry is built first, from the entity passed in, because the loop below
            // may replace entity with nearby ones.
            string lastEntry;
            {
                var crashIndex = random.Next(5);
                lastEntry = language.GetText(prefix + crashIndex.ToString(), entity.name);
            }

            // Writes 3 to 5 routine entries. The day number starts somewhere from 0 to 9998.
            var entryCount = 3 + random.Next(3);
            var ship = "";
            var firstEntry = ProgramState.language.GetText("crashData") + "<br/>";
            var sol = random.Next(9999);

            for (var i = 0; i < entryCount; i++)
            { // entries
                ship += ProgramState.language.GetText("sol", sol) + "<br/>";
                var action = random.Next(7);
                // Draws 0 to 6. Values 0 and 1 fall through to the default loaded entry, and 2 to
                // 6 pick the other actions.
                switch (action)
                {
                    case 2:
                        {
                            ship += ProgramState.language.GetText("actionUnloaded", entity.name);
                            break;
                        }
                    case 3:
                        {
                            ship += ProgramState.language.GetText("actionJettisoned", entity.name);
                            break;
                        }
                    case 4:
                        {
                            ship += ProgramState.language.GetText("actionFaffed", entity.name);
                            break;
                        }
                    case 5:
                        {
                            ship += ProgramState.language.GetText("actionInvestigated", entity.name);
                            break;
                        }
                    case 6:
                        {
                            ship += ProgramState.language.GetText("actionFired", entity.name);
                            break;
                        }
                    case 7:
                        {
                            ship += ProgramState.language.GetText("actionRepaired", entity.name);
                            break;
                        }
                    default:
                        {
                            ship += ProgramState.language.GetText("actionLoaded", entity.name);
                            break;
                        }
                }
                ship += "<br/>════════════════════════════════════════════════════<br/>";
                // Each entry advances the day by 0 to 9, so the days never go backwards and the
                // crash entry carries the last value.
                sol += random.Next(10);
                // Later entries name a nearby entity when GetNearbyEntity returns one. A null
                // result keeps the previous entity.
                var tempEntity = SystemUtil.GetNearbyEntity(system);
                if (tempEntity != null)
                {
                    entity = tempEntity;
                }
            }

            // crash report
            var secondEntry = ProgramState.language.GetText("sol", sol) + "<br/>";
            secondEntry += lastEntry + "<br/>";
            secondEntry += "<br/>++++++++++++++++++++++++++++++++++++++++++++++++++++<br/>";
            // salvage report
            var thirdEntry = ProgramState.language.GetText("salvagedData") + "<br/>";
            // Appends one of the keys orbClue0 to orbClue4.
            thirdEntry += ProgramState.language.GetText("orbClue" + random.Next(5));

            // The parts come in this order: the crash-data header, the routine entries, the crash
            // entry, then the salvaged data with its clue.
            return firstEntry + ship + secondEntry + thirdEntry;
        }


        public static string GetOnOffString(bool onOff)
        {
            return ProgramState.language.GetText(onOff ? "on" : "off");
        }
        

        /// <summary>
        /// Greedy word wrap that splits on single spaces. With width 10, "aa bbb cccc dd" gives "aa
        /// bbb&lt;br/&gt;cccc dd": "cccc" does not fit after "aa bbb " (7 + 4 is not under 10), so
        /// it starts a new line. Words longer than width are never split.
        /// </summary>
        public static string WrapText(string text, int width)
        {
            var wrappedText = "";
            var words = text.Split(' ');
            var temp = "";
            var i = 0;
            foreach (var word in words)
            {
                // temp keeps a trailing space after each word, so the length test counts the
                // separators as well.
                if (temp.Length + word.Length < width)
                {
                    temp += word + " ";
                }
                else
                {
                    // For the first word, temp is still empty, so no break is added in front of
                    // it. Any later word that does not fit closes the current line with <br/>.
                    if (i > 0)
                    { 
                        wrappedText += temp.Trim() + "<br/>";
                        temp = word + " ";
                    }
                    else
                    {
                        wrappedText += temp.Trim();
                        temp = word + " ";
                    }
                }
                i++;
            }
            wrappedText += temp;
            return wrappedText.Trim();
        }
        

        private static string GetRandomAdjective()
        {
            return ProgramState.language.GetText(Constant.RANDOM_ADJECTIVES[random.Next(Constant.RANDOM_ADJECTIVES.Length)]);
        }

        private static string GetRandomNoun()
        {
            // Case 0 gives a tile name. Centre, entity and tile names are lowercased, but species
            // names are not.
            switch (random.Next(4))
            {
                case 1:
                    {
                        return ProgramState.language.GetCentreName(Constant.RANDOM_CENTRES[random.Next(Constant.RANDOM_CENTRES.Length)]).ToLower();
                    }
                case 2:
                    {
                        return ProgramState.language.GetText(Constant.RANDOM_ENTITIES[random.Next(Constant.RANDOM_ENTITIES.Length)]).ToLower();
                    }
                case 3:
                    {
                        return GetRandomSpecies();
                    }
                default:
                    {
                        return GetRandomTile();
                    }
            }
        }

        private static string GetRandomSpecies()
        {
            switch (random.Next(5))
            {
                case 0:
                    {
                        return ProgramState.language.GetText("beeboop");
                    }
                case 1:
                    {
                        return ProgramState.language.GetText("vectron");
                    }
                case 2:
                    {
                        return ProgramState.language.GetText("lintorian");
                    }
                case 3:
                    {
                        return ProgramState.language.GetText("grogA");
                    }
                default:
                    {
                        return ProgramState.language.GetText("grogB");
                    }
            }
        }

        private static string GetRandomTile()
        {
            return ProgramState.language.GetTileName(
                Constant.RANDOM_TILES[random.Next(Constant.RANDOM_TILES.Length)]).ToLower();
        }

        public static string GetRandomNonsense()
        {
            // Draws 0 to 5, with 0 taking the default patronNonsense0 template. Templates 1 and 3
            // take a species, an adjective and a noun, template 2 takes a tile, and the others
            // take an adjective and a noun.
            switch (random.Next(6))
            {
                case 1:
                    {
                        return ProgramState.language.GetText("patronNonsense1",
                            GetRandomSpecies(), GetRandomAdjective(),
                            GetRandomNoun());
                    }
                case 2:
                    {
                        return ProgramState.language.GetText("patronNonsense2",
                            GetRandomTile());
                    }
                case 3:
                    {
                        return ProgramState.language.GetText("patronNonsense3",
                            GetRandomSpecies(), GetRandomAdjective(),
                            GetRandomNoun());
                    }
                case 4:
                    {
                        return ProgramState.language.GetText("patronNonsense4",
                            GetRandomAdjective(), GetRandomNoun());
                    }
                case 5:
                    {
                        return ProgramState.language.GetText("patronNonsense5",
                            GetRandomAdjective(), GetRandomNoun());
                    }
                case 6:
                    {
                        return ProgramState.language.GetText("patronNonsense6",
                            GetRandomAdjective(), GetRandomNoun());
                    }
                default:
                    {
                        return ProgramState.language.GetText("patronNonsense0",
                            GetRandomAdjective(), GetRandomNoun());
                    }
            }
        }
        
    }

}
