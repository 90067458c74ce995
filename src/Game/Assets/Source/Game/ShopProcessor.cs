/*
 * Handles one frame of shop input for the given entity. HandleShop shows item info, buys or sells
 * the item at GameState.menuChoice in GameState.currentMenu, and moves that choice. It does
 * nothing while a conversation is active or no menu is loaded. HandleShopContext then checks the
 * context menu for leaving. The actual trades and price handling are done by ShopUtil.
 */
using UnityEngine;

namespace Game
{
    class ShopProcessor
    {
        private Beeper beeper;
        private Input input;

        public ShopProcessor(Input input, Beeper beeper)
        {
            this.input  = input;
            this.beeper = beeper;
        }

        public void Process(Entity entity)
        {
            HandleShop(entity);
            HandleShopContext();
        }

        private void HandleShop(Entity entity)
        {
            // Every step below indexes GameState.currentMenu, so the null test must come first.
            if (!ProgramState.typing && !ProgramState.keyLock && GameState.currentMenu != null && GameState.conversation == null)
            {
                if (input.GetAnyKey())
                {
                    GameState.showInfoForTile = -1;
                }
                if (Sdars.GetAction(Sdars.SHOP_LEFT_MENU) == Sdars.ACTION_INFO)
                {
                    beeper.BeepAcknowledge();
                    GameState.showInfoForTile = (short)GameState.currentMenu[GameState.menuChoice].ItemId;
                }
                switch (Sdars.GetAction(Sdars.SHOP_RIGHT_MENU))
                {
                    case Sdars.ACTION_BUY:
                        Buy(entity);
                        break;
                    case Sdars.ACTION_SELL:
                        Sell(entity);
                        break;
                }
                switch (Sdars.GetAction(Sdars.VERTICAL_MENU))
                {
                    case Sdars.ACTION_CURSOR_UP:
                        beeper.BeepMessage();
                        ShopUtil.MoveShopChoiceUp();
                        break;
                    case Sdars.ACTION_CURSOR_DOWN:
                        beeper.BeepMessage();
                        ShopUtil.MoveShopChoiceDown();
                        break;
                }
                // The plus and minus keys are shortcuts for buy and sell. They record
                // Sdars.lastAction the same way a menu choice would.
                if (input.plusKey)
                {
                    Sdars.lastAction = Sdars.ACTION_BUY;
                    Buy(entity);
                }
                if (input.minusKey)
                {
                    Sdars.lastAction = Sdars.ACTION_SELL;
                    Sell(entity);
                }
            }
        }

        /// <summary>
        /// Without Ctrl a single BuyFromShop call is made. With Ctrl, purchases repeat while
        /// GameState.chits covers the price, which is adjusted once through AdjustBuyPrice before
        /// the loop starts.
        /// </summary>
        private void Buy(Entity entity)
        {
            if (input.ctrl)
            {
                // A buy price of METADATA_NULL or lower means the shop does not sell this item, so
                // the bulk purchase is refused with a warning.
                if (GameState.currentMenu[GameState.menuChoice].BuyPrice > Constant.METADATA_NULL)
                {
                    int price = ShopUtil.AdjustBuyPrice(GameState.currentMenu[GameState.menuChoice].BuyPrice, GameState.inEntity);
                    while (GameState.chits >= price)
                    {
                        ShopUtil.BuyFromShop(entity, beeper);
                    }
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("shopWontSell"));
                }
            }
            else
            {
                ShopUtil.BuyFromShop(entity, beeper);
            }
        }

        /// <summary>
        /// With Ctrl, SellToShop repeats while the inventory still holds the selected item's id,
        /// provided the shop has a sell price for it above METADATA_NULL.
        /// </summary>
        private void Sell(Entity entity)
        {
            if (input.ctrl)
            {
                if (GameState.currentMenu[GameState.menuChoice].SellPrice > Constant.METADATA_NULL)
                {
                    while (InventoryUtil.Contains((byte)GameState.currentMenu[GameState.menuChoice].ItemId))
                    {
                        ShopUtil.SellToShop(entity, beeper);
                    }
                }
                else
                {
                    beeper.BeepError();
                    ProgramUtil.Warn(ProgramState.language.GetText("shopWontBuy"));
                }
            }
            else
            {
                ShopUtil.SellToShop(entity, beeper);
            }
        }

        private void HandleShopContext()
        {
            if (!ProgramState.typing && !ProgramState.keyLock && Sdars.GetAction(Sdars.SHOP_CONTEXT_MENU) == Sdars.ACTION_BACK)
            {
                beeper.BeepAcknowledge();
                Leave();
            }
        }

        /// <summary>
        /// Unlike the other rooms' Leave methods, this one makes no sound itself; HandleShopContext
        /// beeps before calling it.
        /// </summary>
        private void Leave()
        {
            GameState.menuChoice = 0;
            GameState.room = Constant.ROOM_NONE;
        }
    }
}
