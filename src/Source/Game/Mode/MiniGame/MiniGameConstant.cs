/*
 * Fixed numeric values for the card mini game: a byte code for each of the 52 cards, the card's
 * cell size and its halves, the deck size, and tick intervals for dealing, card movement and
 * fidgeting.
 */
namespace Game
{
	/// <summary>
	/// This is a static collection of constants for the card mini game.
	/// </summary>
	internal class MiniGameConstant
	{
		/// <summary>
		/// Cards are numbered suit by suit in the order hearts, diamonds, clubs, spades, with ace
		/// low, so a code is suit index × 13 + rank − 1. For example, CLUBS_5 is 2 × 13 + 4 = 30,
		/// and the codes run from 0 to CARDS_IN_DECK − 1.
		/// </summary>
		public const byte HEARTS_ACE = 0;
		public const byte HEARTS_2 = 1;
		public const byte HEARTS_3 = 2;
		public const byte HEARTS_4 = 3;
		public const byte HEARTS_5 = 4;
		public const byte HEARTS_6 = 5;
		public const byte HEARTS_7 = 6;
		public const byte HEARTS_8 = 7;
		public const byte HEARTS_9 = 8;
		public const byte HEARTS_10 = 9;
		public const byte HEARTS_JACK = 10;
		public const byte HEARTS_QUEEN = 11;
		public const byte HEARTS_KING = 12;
		public const byte DIAMONDS_ACE = 13;
		public const byte DIAMONDS_2 = 14;
		public const byte DIAMONDS_3 = 15;
		public const byte DIAMONDS_4 = 16;
		public const byte DIAMONDS_5 = 17;
		public const byte DIAMONDS_6 = 18;
		public const byte DIAMONDS_7 = 19;
		public const byte DIAMONDS_8 = 20;
		public const byte DIAMONDS_9 = 21;
		public const byte DIAMONDS_10 = 22;
		public const byte DIAMONDS_JACK = 23;
		public const byte DIAMONDS_QUEEN = 24;
		public const byte DIAMONDS_KING = 25;
		public const byte CLUBS_ACE = 26;
		public const byte CLUBS_2 = 27;
		public const byte CLUBS_3 = 28;
		public const byte CLUBS_4 = 29;
		public const byte CLUBS_5 = 30;
		public const byte CLUBS_6 = 31;
		public const byte CLUBS_7 = 32;
		public const byte CLUBS_8 = 33;
		public const byte CLUBS_9 = 34;
		public const byte CLUBS_10 = 35;
		public const byte CLUBS_JACK = 36;
		public const byte CLUBS_QUEEN = 37;
		public const byte CLUBS_KING = 38;
		public const byte SPADES_ACE = 39;
		public const byte SPADES_2 = 40;
		public const byte SPADES_3 = 41;
		public const byte SPADES_4 = 42;
		public const byte SPADES_5 = 43;
		public const byte SPADES_6 = 44;
		public const byte SPADES_7 = 45;
		public const byte SPADES_8 = 46;
		public const byte SPADES_9 = 47;
		public const byte SPADES_10 = 48;
		public const byte SPADES_JACK = 49;
		public const byte SPADES_QUEEN = 50;
		public const byte SPADES_KING = 51;

		public const byte CARD_WIDTH = 10;
		public const byte CARD_HEIGHT = 7;
		/// <summary>
		/// The halves are the integer halves of the full size, so the height of 7 halves to 3,
		/// rounding down.
		/// </summary>
		public const byte HALF_CARD_WIDTH = 5;
		public const byte HALF_CARD_HEIGHT = 3;

		/// <summary>
		/// Equals four suits of thirteen, which is one more than the SPADES_KING code.
		/// </summary>
		public const byte CARDS_IN_DECK = 52;

		public const int DEAL_TICK = 250;
		public const int CARD_VERTICAL_MOVE_TICK = 20;
		public const int CARD_HORIZONTAL_MOVE_TICK = 7;
		public const int FIDGET_TICK = 5000;
	}
}
