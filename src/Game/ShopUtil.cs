/*
 * Moves the shop cursor through the current menu with wrap-around, and buys or sells the selected
 * item for chits. List prices are adjusted by the index of the entity the player is in. A price of
 * -1 means that side of the trade is refused. Trading from the external room also sets a piracy
 * headline naming the entity.
 */
namespace Game {
  class ShopUtil {
    /// <summary>
    /// Wraps from the first row to the last: with 4 rows, moving up from 0 gives 3.
    /// </summary>
    public static void MoveShopChoiceUp() {
      if (GameState.menuChoice <= 0) {
        GameState.menuChoice = (byte)(GameState.currentMenu.GetLength(0) - 1);
      } else {
        GameState.menuChoice--;
      }
    }

    public static void MoveShopChoiceDown() {
      if (GameState.menuChoice >= (byte)(GameState.currentMenu.GetLength(0) - 1)) {
        GameState.menuChoice = 0;
      } else {
        GameState.menuChoice++;
      }
    }

    public static void BuyFromShop(Entity entity, Beeper beeper) {
      // In unlimitedMode the purchase goes through even when chits are short, and the adjusted
      // price is still subtracted.
      if (GameState.currentMenu[GameState.menuChoice].BuyPrice > -1) {
        int buyPrice = AdjustBuyPrice(GameState.currentMenu[GameState.menuChoice].BuyPrice, GameState.inEntity);
        if (GameState.chits >= buyPrice || GameState.unlimitedMode) {
          beeper.BeepAcknowledge();
          GameState.chits -= buyPrice;
          InventoryUtil.Give((byte)GameState.currentMenu[GameState.menuChoice].ItemId);

          if (GameState.room == Constant.ROOM_EXTERNAL) {
            GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
          }
        } else {
          beeper.BeepError();
          ProgramUtil.Warn(ProgramState.language.GetText("noFunds"));
        }
      } else {
        beeper.BeepError();
        ProgramUtil.Warn(ProgramState.language.GetText("shopWontSell"));
      }
    }

    public static void SellToShop(Entity entity, Beeper beeper) {
      if (GameState.currentMenu[GameState.menuChoice].SellPrice > -1) {
        // Selling an item that is not in the inventory does nothing, with no beep and no warning.
        if (InventoryUtil.Contains((byte)GameState.currentMenu[GameState.menuChoice].ItemId)) {
          beeper.BeepAcknowledge();
          GameState.chits += AdjustSellPrice(GameState.currentMenu[GameState.menuChoice].SellPrice, GameState.inEntity);
          InventoryUtil.Take((byte)GameState.currentMenu[GameState.menuChoice].ItemId);

          if (GameState.room == Constant.ROOM_EXTERNAL) {
            GameState.headline = ProgramState.language.GetText("eventPirate") + entity.name;
          }
        }
      } else {
        beeper.BeepError();
        ProgramUtil.Warn(ProgramState.language.GetText("shopWontBuy"));
      }
    }

    /// <summary>
    /// The multiple-of-3 rule wins over the even rule. Index 6 adds 5, index 4 turns 20 into 15,
    /// and a price of 5 or less is never lowered. The result is clamped to 0..99999.
    /// </summary>
    public static int AdjustBuyPrice(int price, int entityIndex) {
      if (entityIndex % 3 == 0) {
        // Be greedy every third station
        price += 5;
      } else if (price > 5 && entityIndex % 2 == 0) {
        // Be generous every second station
        price -= 5;
      }
      if (price < 0) {
        price = 0;
      }
      if (price > 99999) {
        price = 99999;
      }
      return price;
    }

    /// <summary>
    /// Index 20 is a multiple of both 4 and 5 and gets the +1, while index 5 turns 10 into 9. The
    /// result is clamped to 0..99999, as buy prices are.
    /// </summary>
    public static int AdjustSellPrice(int price, int entityIndex) {
      if (entityIndex % 4 == 0) {
        // Be generous every fourth station
        price++;
      } else if (price > 0 && entityIndex % 5 == 0) {
        // Be greedy every fifth station
        price--;
      }
      if (price < 0) {
        price = 0;
      }
      if (price > 99999) {
        price = 99999;
      }
      return price;
    }
  }
}
