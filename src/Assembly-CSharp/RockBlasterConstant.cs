/*
 * Fixed numbers for the rock shooting game. RockBlasterProcessor and RockBlasterRenderer write
 * matching literal numbers instead of these names, so editing a value here alone leaves their
 * behaviour unchanged.
 */
namespace Game.RockBlaster
{
	internal class RockBlasterConstant
	{
		public const byte BULLETS = 64;

		public const byte BULLET_HORIZONTAL_TICKS = 40;

		public const byte BULLET_VERTICAL_TICKS = 20;

		public const byte ROCKS = 64;

		public const byte SPAWN_RATE = 200;

		/// <summary>
		/// Half of SPAWN_RATE. rockTicks starting at 100 brings the first rock after 101 move steps
		/// instead of 201.
		/// </summary>
		public const byte HALF_SPAWN_RATE = 100;

		public const byte END_GAME_TICKS = 200;

		public const byte BIG_ROCK_RADIUS = 6;

		public const byte SMALL_ROCK_RADIUS = 3;

		public const byte MIN_HEALTH = 2;

		public const byte MAX_HEALTH = 10;

		public const byte BIG_ROCK_THRESHOLD = 5;

		public const byte BIG_ROCK_POINTS = 100;

		public const byte SMALL_ROCK_POINTS = 10;

		public const byte PLAY_AREA_WIDTH = 79;

		public const byte PLAY_AREA_HEIGHT = 39;

		public const short PROCESS_TICK = 20;

		public const int START_HIGH_SCORE = 1337;

		public const int BULLET_DELAY = 250;

		public const float IDLE_SPEED = 0.06f;

		public const float SHATTER_SPEED = 0.2f;
	}
}
