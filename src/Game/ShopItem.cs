/*
 * Immutable shop entry pairing an item id with a buy price and a sell price; the constructor's
 * resource argument becomes ItemId.
 */
namespace Game {
	public readonly struct ShopItem {
		public int ItemId { get; }
		public int BuyPrice { get; }
		public int SellPrice { get; }

		public ShopItem(int resource, int buyPrice, int sellPrice) {
			this.ItemId = resource;
			this.BuyPrice = buyPrice;
			this.SellPrice = sellPrice;
		}

		public override string ToString() {
			return "ShopItem(" + ItemId + ": " + BuyPrice + ", " + SellPrice + ")";
		}
	}
}
