/*
 * Static fields holding a single Spacejack round, written by the processor and read by the
 * renderer. The array fields start null and must be assigned before the processor deals.
 */
namespace Game.Spacejack
{
    class SpacejackGameState
    {
        public static bool halt;
        public static bool playerBottomFold;
        public static bool playerLeftFold;
        public static bool playerTopFold;
        public static bool playerRightFold;
        /// <summary>
        /// One flag per card number 0–51; GetRandomCard marks each pick, so a marked number is
        /// never picked again.
        /// </summary>
        public static bool[] cardsInPlay;

        public static byte mode;
        public static byte dealCounter;
        /// <summary>
        /// Next slot in cards, which DealCard advances on every call. Each seat's LastCard counter
        /// is likewise the next free slot in that seat's hand.
        /// </summary>
        public static byte lastCard;
        public static byte playerBottomLastCard;
        public static byte playerLeftLastCard;
        public static byte playerTopLastCard;
        public static byte playerRightLastCard;
        public static byte playerBetting;
        public static byte playerWon;
        public static byte leftFrame;
        public static byte topFrame;
        public static byte rightFrame;

        public static int pot;
        public static int lastPot;
        public static int playerBottomBet;
        public static int playerLeftBet;
        public static int playerTopBet;
        public static int playerRightBet;
        public static int lastHighestBet;

        public static Card[] cards;
        public static Card[] playerBottomHand;
        public static Card[] playerLeftHand;
        public static Card[] playerTopHand;
        public static Card[] playerRightHand;
    }
}
