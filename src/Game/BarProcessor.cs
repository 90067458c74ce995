/*
 * Drives the bar room each frame. With no conversation open, it runs the shop (cursor, buy, sell
 * and item info) and the bar context menu. That menu can open an arcade game or spacejack, or
 * start a patron conversation or a job offer. Once GameState.conversation is set, only the
 * conversation controls run. A conversation is a random patron line, a recruit offer paid with
 * item 18 in amounts from Constant.RECRUIT_ORACOTS, or a job from Constant.WORK_TYPES tracked by
 * GameState.jobIndex. Closing it with l or Escape clears the conversation, jobIndex and the
 * recruit flag together. The Random field drives the patron and recruit choices in Converse.
 */
namespace Game {
    internal class BarProcessor {
        private Beeper beeper;
        private Input input;
        private global::System.Random random;

        public BarProcessor(Input input, Beeper beeper) {
            this.input = input;
            this.beeper = beeper;

            random = new global::System.Random();
        }

        /// <summary>
        /// The shop and context menu are skipped while a conversation is open, so their actions
        /// cannot fire underneath it.
        /// </summary>
        public void Process(System system, Entity entity) {
            if (GameState.conversation == null) {
                HandleShop(entity);
                HandleShopContext(system, entity);
            }
            else {
                HandleConversation(system, entity);
            }
        }

        /// <summary>
        /// The arcade game is fixed per bar by (inSystem + inEntity) % 3. Remainder 0 resets
        /// RockBlaster and goes to room 7, and remainder 1 resets MazeBase and goes to room 11.
        /// Remainder 2 does nothing, and HandleShopContext does not offer the action there. For
        /// example, system 4 and entity 2 give 0.
        /// </summary>
        private void EnterArcadeCabinet() {
            if ((GameState.inSystem + GameState.inEntity) % 3 == 0) {
                GameState.room = 7;
                MiniGameUtil.ResetRockBlaster();
            }
            else if ((GameState.inSystem + GameState.inEntity) % 3 == 1) {
                GameState.room = 11;
                MiniGameUtil.ResetMazeBase();
            }
        }

        public void Converse(System system, Entity entity) {
            bool piratePort = EntityUtil.IsPiratePort(system, entity);

            // selector, from 0 to 32, picks the patron text key. A selector of 0 also forces
            // species 4 and rules out a recruit offer.
            int selector = random.Next(33);
            byte speciesId = (byte) random.Next(16);
            if (selector == 0) {
                speciesId = 4;
            }

            // Otherwise a recruit offer comes with 1 in 5 odds. Its species is 2, 3 or 4 with
            // equal odds. Pirate ports offer only positions 10 or 11, and other ports offer one of
            // eight positions.
            if (selector != 0 && random.Next(5) == 0) {
                switch (random.Next(3)) {
                    case 0: {
                        GameState.conversationRecruitSpecies = 2;
                        break;
                    }
                    case 1: {
                        GameState.conversationRecruitSpecies = 3;
                        break;
                    }
                    default: {
                        GameState.conversationRecruitSpecies = 4;
                        break;
                    }
                }

                if (piratePort) {
                    switch (random.Next(2)) {
                        case 0: {
                            GameState.conversationRecruitPosition = 10;
                            break;
                        }
                        default: {
                            GameState.conversationRecruitPosition = 11;
                            break;
                        }
                    }
                }
                else {
                    switch (random.Next(8)) {
                        case 0: {
                            GameState.conversationRecruitPosition = 2;
                            break;
                        }
                        case 1: {
                            GameState.conversationRecruitPosition = 3;
                            break;
                        }
                        case 2: {
                            GameState.conversationRecruitPosition = 4;
                            break;
                        }
                        case 3: {
                            GameState.conversationRecruitPosition = 5;
                            break;
                        }
                        case 4: {
                            GameState.conversationRecruitPosition = 7;
                            break;
                        }
                        case 5: {
                            GameState.conversationRecruitPosition = 8;
                            break;
                        }
                        case 6: {
                            GameState.conversationRecruitPosition = 9;
                            break;
                        }
                        case 7: {
                            GameState.conversationRecruitPosition = 13;
                            break;
                        }
                        default: {
                            GameState.conversationRecruitPosition = 2;
                            break;
                        }
                    }
                }

                // The Transmission uses a random frame for the recruit's species and -1 for its
                // four position arguments, and its text names the candidate.
                GameState.conversation = new Transmission(CrewUtil.GetRandomFrame(GameState.conversationRecruitSpecies), -1, -1, -1, -1, ProgramState.language.GetText("recruitConversation", CrewUtil.GetName(GameState.conversationRecruitSpecies, GameState.conversationRecruitPosition)));
                GameState.conversationCanBeRecruited = true;
            }
            else {
                // In doggos mode, species 0 to 3 are shifted to 27 to 30.
                if (GameState.doggos && speciesId >= 0 && speciesId <= 3) {
                    speciesId += 27;
                }
                // A further 1 in 5 chance swaps the patron line for nonsense text; otherwise the
                // key is patronConversation followed by selector.
                GameState.conversation = new Transmission(speciesId, -1, -1, -1, -1, random.Next(5) == 0 ? LanguageUtil.GetRandomNonsense() : ProgramState.language.GetText("patronConversation" + selector));
                GameState.conversationCanBeRecruited = false;
            }
        }

        /// <summary>
        /// The job depends only on location and entity.varC. HandleJobConversation increments varC
        /// after each hand-in, so the same bar moves on to the next work type. For example, system
        /// 3, entity 1 and varC 0 with 10 work types give index 4.
        /// </summary>
        private void ProposeJob(Entity entity) {
            int index = (GameState.inSystem + GameState.inEntity + entity.varC) % Constant.WORK_TYPES.Length;
            WorkOrder work = Constant.WORK_TYPES[index];
            byte speciesId = work.Species;
            // In doggos mode, species 1 is shown as species 7.
            if (GameState.doggos && speciesId == 1) {
                speciesId = 7;
            }
            byte frame = CrewUtil.GetRandomFrame(speciesId);
            // The placeholders {amount}, {resource} and {reward} are filled from the work order.
            string speech = ProgramState.language.GetText(work.Speech).Replace("{amount}", work.Quantity.ToString()).Replace("{resource}", ProgramState.language.GetTileName(work.Resource)).Replace("{reward}", work.Reward.ToString());
            // A jobIndex above -1 marks the open conversation as a job, so HandleConversation
            // sends the h key to the hand-in.
            GameState.jobIndex = index;
            GameState.conversation = new Transmission(frame, -1, -1, -1, -1, speech);
            GameState.conversationCanBeRecruited = false;
        }

        private void HandleConversation(System system, Entity entity) {
            if ((!ProgramState.typing) && (!ProgramState.keyLock)) {
                // Job conversations are not recruitable, so with a job open the t key below can
                // still start a patron conversation.
                if (GameState.jobIndex > -1) {
                    HandleJobConversation(entity);
                }

                if (GameState.conversationCanBeRecruited) {
                    if (input.eKey) {
                        // unlimitedMode skips both the cost check and the deduction, but a full
                        // crew still refuses the recruit.
                        if ((InventoryUtil.GetAmount(18) >= Constant.RECRUIT_ORACOTS[GameState.conversationRecruitPosition]) || GameState.unlimitedMode) {
                            if (CrewUtil.Add(GameState.conversationRecruitSpecies, GameState.conversationRecruitPosition)) {
                                beeper.BeepAcknowledge();
                                if (!GameState.unlimitedMode) {
                                    InventoryUtil.Take(18, (short) Constant.RECRUIT_ORACOTS[GameState.conversationRecruitPosition]);
                                }
                                ProgramUtil.Message(ProgramState.language.GetText("recruited", CrewUtil.GetName(GameState.conversationRecruitSpecies, GameState.conversationRecruitPosition), Constant.RECRUIT_ORACOTS[GameState.conversationRecruitPosition]));
                            }
                            else {
                                beeper.BeepError();
                                ProgramUtil.Warn(ProgramState.language.GetText("warnCrewFull"));
                            }
                            // The recruit offer closes whether or not the crew had room; only a
                            // cost shortfall leaves it open.
                            GameState.conversation = null;
                            GameState.conversationCanBeRecruited = false;
                        }
                        else {
                            beeper.BeepError();
                            ProgramUtil.Warn(ProgramState.language.GetText("warnOracots"));
                        }
                    }
                }
                else {
                    if (input.tKey) {
                        beeper.BeepMessage();
                        Converse(system, entity);
                    }
                }

                // l or Escape closes any kind of conversation and clears all three pieces of
                // conversation state.
                if (input.lKey || input.escapeKey) {
                    beeper.BeepMessage();
                    GameState.jobIndex = -1;
                    GameState.conversation = null;
                    GameState.conversationCanBeRecruited = false;
                }
            }
        }

        /// <summary>
        /// Hand-in needs the full quantity unless unlimitedMode is on. Take is still called in that
        /// mode. Success pays job.Reward, adds 50 rating for job.Faction and increments varC, so
        /// the next ProposeJob moves on in WORK_TYPES.
        /// </summary>
        private void HandleJobConversation(Entity entity) {
            if (input.hKey) {
                WorkOrder job = Constant.WORK_TYPES[GameState.jobIndex];
                byte resource = job.Resource;
                short amount = job.Quantity;
                if (InventoryUtil.GetAmount(resource) >= amount || GameState.unlimitedMode) {
                    beeper.BeepAcknowledge();
                    InventoryUtil.Take(resource, amount);
                    GameState.chits += job.Reward;
                    EntityUtil.ModifyRating(entity, job.Faction, 50);
                    entity.varC++;
                    ProgramUtil.Message(ProgramState.language.GetText("gained", job.Reward));
                    GameState.jobIndex = -1;
                    GameState.conversation = null;
                    GameState.conversationCanBeRecruited = false;
                }
                else {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("cannotHandIn"));
                }
            }
        }

        private void HandleShop(Entity entity) {
            if ((!ProgramState.typing) && (!ProgramState.keyLock) && GameState.currentMenu != null && GameState.conversation == null) {
                // Any key hides an open item info panel before the menus are read, so action 31
                // below can reopen it on the same frame.
                if (input.GetAnyKey()) {
                    GameState.showInfoForTile = -1;
                }

                switch (Sdars.GetAction(Sdars.SHOP_LEFT_MENU)) {
                    case 31: {
                        beeper.BeepAcknowledge();
                        GameState.showInfoForTile = (short) GameState.currentMenu[GameState.menuChoice].ItemId;
                        break;
                    }
                }

                switch (Sdars.GetAction(Sdars.SHOP_RIGHT_MENU)) {
                    case 81: {
                        Buy(entity);
                        break;
                    }

                    case 82: {
                        Sell(entity);
                        break;
                    }
                }

                switch (Sdars.GetAction(Sdars.VERTICAL_MENU)) {
                    case 2: {
                        beeper.BeepMessage();
                        ShopUtil.MoveShopChoiceUp();
                        break;
                    }

                    case 3: {
                        beeper.BeepMessage();
                        ShopUtil.MoveShopChoiceDown();
                        break;
                    }
                }

                // The + and - keys set Sdars.lastAction as if menu actions 81 and 82 had been
                // chosen, then buy or sell.
                if (input.plusKey) {
                    Sdars.lastAction = 81;
                    Buy(entity);
                }

                if (input.minusKey) {
                    Sdars.lastAction = 82;
                    Sell(entity);
                }
            }
        }

        /// <summary>
        /// With ctrl held, buying repeats while chits cover the price from ShopUtil.AdjustBuyPrice
        /// for the current entity. A BuyPrice below 0 means the shop does not sell the item.
        /// </summary>
        private void Buy(Entity entity) {
            if (input.ctrl) {
                if (GameState.currentMenu[GameState.menuChoice].BuyPrice > -1) {
                    int price = ShopUtil.AdjustBuyPrice(GameState.currentMenu[GameState.menuChoice].BuyPrice, GameState.inEntity);
                    while (GameState.chits >= price) {
                        ShopUtil.BuyFromShop(entity, beeper);
                    }
                }
                else {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("shopWontSell"));
                }
            }
            else {
                ShopUtil.BuyFromShop(entity, beeper);
            }
        }

        /// <summary>
        /// With ctrl held, selling repeats until none of the selected item is left. A SellPrice
        /// below 0 means the shop does not buy it.
        /// </summary>
        private void Sell(Entity entity) {
            if (input.ctrl) {
                if (GameState.currentMenu[GameState.menuChoice].SellPrice > -1) {
                    while (InventoryUtil.Contains((byte) GameState.currentMenu[GameState.menuChoice].ItemId)) {
                        ShopUtil.SellToShop(entity, beeper);
                    }
                }
                else {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("shopWontBuy"));
                }
            }
            else {
                ShopUtil.SellToShop(entity, beeper);
            }
        }

        private void HandleShopContext(System system, Entity entity) {
            if ((!ProgramState.typing) && (!ProgramState.keyLock)) {
                // The arcade action is offered only for remainders 0 and 1, the same cases that
                // EnterArcadeCabinet handles.
                Sdars.availableActions[87] = ((GameState.inSystem + GameState.inEntity) % 3 == 0 || (GameState.inSystem + GameState.inEntity) % 3 == 1);

                switch (Sdars.GetAction(Sdars.BAR_CONTEXT_MENU)) {
                    case 87: {
                        beeper.BeepMessage();
                        EnterArcadeCabinet();
                        break;
                    }

                    case 84: {
                        beeper.BeepMessage();
                        Converse(system, entity);
                        break;
                    }

                    case 85: {
                        beeper.BeepMessage();
                        MiniGameUtil.ResetSpacejack();
                        GameState.room = 9;
                        break;
                    }

                    case 86: {
                        beeper.BeepMessage();
                        ProposeJob(entity);
                        break;
                    }

                    case 19: {
                        // This class's Leave makes no sound of its own, so this branch beeps
                        // before calling it.
                        beeper.BeepAcknowledge();
                        Leave();
                    break;
                    }
                }
            }
        }

        private void Leave() {
            GameState.menuChoice = 0;
            GameState.room = 5;
        }
    }
}
