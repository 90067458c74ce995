/*
 * Holds the array of slides that make up one cutscene, stored as given.
 */
namespace Game {
	class Cutscene {
		public CutsceneSlide[] slides;

		public Cutscene(CutsceneSlide[] slides) {
			this.slides = slides;
		}
	}
}
