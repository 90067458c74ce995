/*
 * Live maze game state, kept in static fields shared by every user of the class: state code,
 * facing, attack and animation frames, vignette timing, level, points, health, keys, camera angle
 * and the 3D map.
 */
namespace Game.MazeBase
{
	internal class MazeBaseGameState
	{
		public static byte state = MazeBaseConstant.STATE_MENU;

		public static byte direction = 0;

		public static bool attacking = false;

		public static byte swordPosition = 0;

		public static byte playerFrame = 0;

		public static int tileCount = 0;

		public static short vignetteColour = 0;

		public static short vignetteTicks = 0;

		public static int level = 0;

		public static int points = 0;

		public static int health = 0;

		public static int keys = 0;

		public static int camAngle = 0;

		public static Map3D map = new Map3D(2048, 2048, true, true);
	}
}
