/*
 * One fade step with a direction flag and a duration, stored as given.
 */
namespace Game {
	class Fade {
		public bool fadeDirection;
		public short displayFor;

		public Fade(bool fadeDirection, short displayFor) {
			this.fadeDirection = fadeDirection;
			this.displayFor = displayFor;
		}
	}
}
