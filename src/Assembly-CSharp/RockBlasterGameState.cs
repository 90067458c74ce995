/*
 * Live rock shooting game state in static fields, written by RockBlasterProcessor and read by
 * RockBlasterRenderer: ship, bullet and rock pools with their next-slot indices, counters and
 * points.
 */
namespace Game.RockBlaster
{
	internal class RockBlasterGameState
	{
		public static bool alive = false;

		public static bool canStart = false;

		public static byte shipDirection = 0;

		public static int shipX = 0;

		public static int shipY = 0;

		public static Bullet[] bullets = new Bullet[64];

		public static Rock[] rocks = new Rock[64];

		public static int lastBullet = 0;

		public static int lastRock = 0;

		public static int rockTicks = 0;

		public static int endGameCount = 0;

		public static int points = 0;
	}
}
