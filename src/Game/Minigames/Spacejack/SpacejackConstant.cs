/*
 * Constants shared by the Spacejack processor and renderer: hand and target limits, mode codes,
 * seat indices for the four players, the AI drawing and betting margins, the bet cap and two
 * colour palettes.
 */
namespace Game.Spacejack
{
    class SpacejackConstant
    {
        public const byte MAX_HAND = 5;
        public const byte GOAL_VALUE = 21;
        public const byte AVERAGE_VALUE = 7;

        // Modes
        public const byte END = 0;
        public const byte DEAL = 1;
        public const byte DRAW = 2;
        public const byte OTHER_PLAYERS_DRAW = 3;
        public const byte BET = 4;
        public const byte REVEAL = 5;

        // Players
        public const byte BOTTOM_PLAYER = 0;
        public const byte LEFT_PLAYER = 1;
        public const byte TOP_PLAYER = 2;
        public const byte RIGHT_PLAYER = 3;
        public const byte NO_PLAYER = 4;

        // AI Comfort Zones
        public const byte LEFT_DRAW_COMFORT_ZONE = 3;
        public const byte TOP_DRAW_COMFORT_ZONE = 2;
        public const byte RIGHT_DRAW_COMFORT_ZONE = 1;

        /// <summary>
        /// Subtracted from 21 to give the closest total an AI seat must beat before it bets: left
        /// needs more than 17, top more than 16 and right more than 15.
        /// </summary>
        public const byte LEFT_BET_COMFORT_ZONE = 4;
        public const byte TOP_BET_COMFORT_ZONE = 5;
        public const byte RIGHT_BET_COMFORT_ZONE = 6;

        // Bet limits
        public const int HIGHEST_BET = 10000;

        public static readonly short[] CARD_BACK_COLOURS = new short[] { 1, 6, 4, 5 };
        public static readonly short[] TABLE_COLOURS = new short[] { 2, 10, 6, 1, 9 };
    }
}
