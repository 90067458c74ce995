/*
 * Checks constants-table rules through the code that uses them. Option lists are driven through a
 * MenuProcessor, while ShopUtil buys and sells with fresh inventories. TileUtil builds, destroys
 * and finds super structures on a new Entity. The tests set the static ProgramState and GameState
 * they need and put parts of it back afterwards. The class sits in the "Global state" collection
 * so that xUnit runs it serially with the other classes of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Game.Tests
{
    // The rules the constants table carries that jobs rest on: the options each front end lists are options the
    // menu changes, shops trade named items without handing out money, and what is built comes back when destroyed
    // and makes the super structures.
    [Collection("Global state")]
    public class ConstantTests
    {
        // Every option of each front end's list changes a setting when the menu steps it left or right
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void EachListedOptionIsOneTheOptionsMenuChanges(bool isWindows, bool isUnity)
        {
            // A new directory named by a fresh Guid per run, used as the resource path while the
            // options are stepped, and deleted in the finally block.
            string directory = Path.Combine(Path.GetTempPath(), "startron-options-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(directory);
            ProgramState.resourcePath = directory;
            // The two data rows pick the list checked at the options line: (false, false) checks
            // the Linux options and (true, true) the Unity options.
            ProgramState.isWindows = isWindows;
            ProgramState.isUnity = isUnity;
            ProgramState.beeperOn = false;
            ReadUtil.LoadLanguages();
            InitialisationUtil.ResetSettings();
            // Two extra language codes, both mapped to the default language, give the language
            // option further entries to step through.
            ProgramState.languages["aa"] = ProgramState.defaultLanguage;
            ProgramState.languages["bb"] = ProgramState.defaultLanguage;
            ProgramState.availableLanguages.AddRange(new[] { "aa", "bb" });
            Input input = new Input();
            Sdars.input = input;
            MenuProcessor menuProcessor = new MenuProcessor(input, new Beeper());
            string[] options = isWindows ? (isUnity ? Constant.UNITY_OPTIONS : Constant.WINDOWS_OPTIONS) : Constant.LINUX_OPTIONS;

            try
            {
                for (int i = 0; i < options.Length; i++)
                {
                    ProgramState.mode = ProgramMode.MENU;
                    ProgramState.menuMode = ProgramState.MENU_MODE_OPTIONS;
                    ProgramState.optionsChoice = (byte)i;
                    string before = Settings();

                    // 'd' steps the option right. If that changed nothing, for example because the
                    // option was already at its last value, 'a' steps it left instead.
                    Press(input, menuProcessor, 'd');

                    if (Settings() == before)
                    {
                        Press(input, menuProcessor, 'a');
                    }

                    // The option passes if either step changed the joined settings string.
                    Assert.True(Settings() != before, "option " + options[i] + " changes nothing");
                }
            }
            finally
            {
                // Resets the settings and menu state the loop changed, so later tests start from
                // the defaults and English.
                ProgramState.resourcePath = "";
                ProgramState.languages.Clear();
                ProgramState.availableLanguages.Clear();
                InitialisationUtil.ResetSettings();
                InitialisationUtil.SwitchLanguage("en-gb");
                ProgramState.menuMode = ProgramState.MENU_MODE_MENU_BAR;
                Directory.Delete(directory, true);
            }
        }

        // Each item a shop deals in has a name, and buying it and selling it back costs money at every station
        [Fact]
        public void ShopsDealInNamedItemsAndABuyBackLosesMoney()
        {
            Language language = new DefaultLanguage();
            ProgramState.beeperOn = false;
            GameState.room = Constant.ROOM_NONE;
            GameState.unlimitedMode = false;
            Beeper beeper = new Beeper();
            ShopItem[][] shops = { Constant.PARTS_MENU, Constant.ADDONS_MENU, Constant.SCRAP_MENU, Constant.PIRATE_MENU, Constant.BAR_MENU, Constant.SHIP_FACTORY_MENU };

            foreach (ShopItem[] shop in shops)
            {
                GameState.currentMenu = shop;

                for (byte choice = 0; choice < shop.Length; choice++)
                {
                    ShopItem item = shop[choice];
                    // Item names come from DefaultLanguage's tile table, keyed by item id.
                    Assert.True(language.tile.ContainsKey((short)item.ItemId), "no name for item " + item.ItemId);

                    // Only items with both a buy price and a sell price above METADATA_NULL get
                    // the round trip.
                    if (item.BuyPrice > Constant.METADATA_NULL && item.SellPrice > Constant.METADATA_NULL)
                    {
                        // Repeats the trade at entities 0 to 59. Each run starts from an empty
                        // 30-slot inventory and 100000 chits. Buying one item and selling it back
                        // must leave none of it and fewer chits; for example, buying at 100 and
                        // selling at 90 leaves 99990.
                        for (int station = 0; station < 60; station++)
                        {
                            GameState.inEntity = station;
                            GameState.menuChoice = choice;
                            GameState.inventory = new short[30, 2];
                            GameState.chits = 100000;

                            ShopUtil.BuyFromShop(null, beeper);
                            ShopUtil.SellToShop(null, beeper);

                            Assert.Equal(0, InventoryUtil.GetAmount((byte)item.ItemId));
                            Assert.True(GameState.chits < 100000, "buying back " + item + " makes money at station " + station);
                        }
                    }
                }
            }

            // Clears the shop state so later code sees no open menu.
            GameState.currentMenu = null;
            GameState.menuChoice = 0;
        }

        // A building from the build menu, or one destroyed for its cargo, is what destroying its tile gives back,
        // so deconstructing finds its template
        [Fact]
        public void WhatIsBuiltIsWhatDestroyingItGivesBack()
        {
            GameState.inventory = new short[30, 2];
            List<BuildTemplate> templates = new List<BuildTemplate>(Constant.BUILD_MENU);
            templates.AddRange(Constant.DESTROY_TEMPLATES);

            foreach (BuildTemplate template in templates)
            {
                // Each template gets a fresh entity whose tile (10, 10) has ground 98 and air 0.
                // Adding the template's tile there and destroying it must return that same tile.
                Entity entity = new Entity("Test", Entity.TYPE_ROCKS, 0, 100, 0);
                entity.SetGroundRaw(10, 10, 98);
                entity.SetAirRaw(10, 10, 0);

                TileUtil.Add(entity, 10, 10, template.tile);

                Assert.Equal(template.tile, TileUtil.Destroy(entity, 10, 10));
            }
        }

        // Each super structure's parts laid out as its pattern says are found as that structure
        [Theory]
        [InlineData("verse portal", 212)]
        [InlineData("particle accelerator", 213)]
        [InlineData("ship factory", 214)]
        [InlineData("terraformer", 215)]
        [InlineData("orb", 206)]
        public void ASuperStructureBuiltFromItsPatternIsFound(string name, byte structure)
        {
            Dictionary<string, byte[][,]> patterns = new Dictionary<string, byte[][,]> {
                ["verse portal"] = new[] { Constant.SUPER_STRUCTURE_VERSE_PORTAL_GROUND, Constant.SUPER_STRUCTURE_VERSE_PORTAL_AIR },
                ["particle accelerator"] = new[] { Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND, Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR },
                ["ship factory"] = new[] { Constant.SUPER_STRUCTURE_SHIP_FACTORY_GROUND, Constant.SUPER_STRUCTURE_SHIP_FACTORY_AIR },
                ["terraformer"] = new[] { Constant.SUPER_STRUCTURE_TERRAFORMER_GROUND, Constant.SUPER_STRUCTURE_TERRAFORMER_AIR },
                ["orb"] = new[] { Constant.SUPER_STRUCTURE_ORB_GROUND, Constant.SUPER_STRUCTURE_ORB_AIR }
            };
            // Index 0 of each pattern pair is the ground layer and index 1 the air layer.
            byte[,] ground = patterns[name][0];
            byte[,] air = patterns[name][1];
            Entity entity = new Entity("Test", Entity.TYPE_ROCKS, 0, 100, 0);

            // The pattern is laid out from (8, 6), with a column as x and a row as z.
            for (int row = 0; row < ground.GetLength(0); row++)
            {
                for (int column = 0; column < ground.GetLength(1); column++)
                {
                    // 254 is any ground (rock here), 255 a tile left as it is (rock below, nothing above)
                    entity.SetGroundRaw(8 + column, 6 + row, ground[row, column] >= 254 ? (byte)98 : ground[row, column]);
                    entity.SetAirRaw(8 + column, 6 + row, air[row, column] == 255 ? (byte)0 : air[row, column]);
                }
            }

            // Asking from the pattern's first corner (8, 6) must give the structure value of the
            // data row.
            Assert.Equal(structure, TileUtil.FindSuperStructure(entity, 8, 6));
        }

        /// <summary>
        /// Feeds the upper-case letter as key code and the lower-case one as character, runs one
        /// menu tick, then clears the input.
        /// </summary>
        private static void Press(Input input, MenuProcessor menuProcessor, char key)
        {
            input.Feed(char.ToUpper(key), char.ToLower(key));
            menuProcessor.Process();
            input.Clear();
        }

        /// <summary>
        /// Joins nineteen settings into one string, so a change to any of them makes the string
        /// differ. A change to a setting outside this list would read as "changes nothing".
        /// </summary>
        private static string Settings()
        {
            return string.Join(",", ProgramState.languageSelector, ProgramState.forceQwerty, ProgramState.autosaveInterval,
                ProgramState.obfuscatePlayerData, ProgramState.transitionCinematicsMode, ProgramState.uiAnimation,
                ProgramState.drawBackgroundEntities, ProgramState.beeperOn, ProgramState.beeperVolume,
                ProgramState.refreshLinuxTerminalOnDraw, ProgramState.musicMode, ProgramState.musicVolume,
                ProgramState.neutralInterfaceColour, ProgramState.actionInterfaceColour, ProgramState.highlightCharacterMode,
                ProgramState.fogOn3d, ProgramState.renderMode3d, ProgramState.simple3dEntities, ProgramState.fullScreen);
        }
    }
}
