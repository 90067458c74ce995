/*
 * Carries one cutscene slide's mode, three text lines, up to three images and how long it is
 * shown. Each constructor fills every field through Initialise and then sets one hasImage flag for
 * each image passed, true only when that image is non-null.
 */
namespace Game {
	class CutsceneSlide {
		public bool hasImage1, hasImage2, hasImage3;
		public byte mode;
		public short displayFor;
		public short[,] image1, image2, image3;
		public string topLine, middleLine, bottomLine;

		/// <param name="displayFor">Cutscene ticks to display this slide for</param>
		public CutsceneSlide(byte mode, string topLine, string middleLine, string bottomLine, short displayFor) {
			// The text-only constructor leaves every hasImage flag at its default of false.
			Initialise(mode, topLine, middleLine, bottomLine, null, null, null, displayFor);
		}
		public CutsceneSlide(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short displayFor) {
			Initialise(mode, topLine, middleLine, bottomLine, image1, null, null, displayFor);
			// The flag is worked out after Initialise, so passing a null image1 still leaves
			// hasImage1 false.
			hasImage1 = image1 != null;
		}
		public CutsceneSlide(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, short displayFor) {
			Initialise(mode, topLine, middleLine, bottomLine, image1, image2, null, displayFor);
			hasImage1 = image1 != null;
			hasImage2 = image2 != null;
		}
		public CutsceneSlide(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, short[,] image3, short displayFor) {
			Initialise(mode, topLine, middleLine, bottomLine, image1, image2, image3, displayFor);
			hasImage1 = image1 != null;
			hasImage2 = image2 != null;
			hasImage3 = image3 != null;
		}

		/// <summary>
		/// Initialise sets no hasImage flag, so code that refills an existing slide through it must
		/// also set those flags to match the new images.
		/// </summary>
		public void Initialise(byte mode, string topLine, string middleLine, string bottomLine, short[,] image1, short[,] image2, short[,] image3, short displayFor) {
			this.mode = mode;
			this.topLine = topLine;
			this.middleLine = middleLine;
			this.bottomLine = bottomLine;
			this.image1 = image1;
			this.image2 = image2;
			this.image3 = image3;
			this.displayFor = displayFor;
		}
	}
}
