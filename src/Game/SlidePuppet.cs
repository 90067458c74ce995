/*
 * An image placed at a position with a velocity and a vibrate flag; the shorter constructors
 * default the velocity to zero and vibrate to false.
 */
namespace Game {
	class SlidePuppet {
		public bool vibrate;
		public short[,] image;
		public float x, y, vx, vy;

		public SlidePuppet(short[,] image, int x, int y) {
			Initialise(image, x, y, 0, 0, false);
		}
		public SlidePuppet(short[,] image, int x, int y, float vx, float vy) {
			Initialise(image, x, y, vx, vy, false);
		}
		public SlidePuppet(short[,] image, int x, int y, float vx, float vy, bool vibrate) {
			Initialise(image, x, y, vx, vy, vibrate);
		}

		private void Initialise(short[,] image, int x, int y, float vx, float vy, bool vibrate) {
			this.image = image;
			// Integer start positions are kept as floats, so vx and vy can move them by fractions.
			this.x = x;
			this.y = y;
			this.vx = vx;
			this.vy = vy;
			this.vibrate = vibrate;
		}
	}
}
