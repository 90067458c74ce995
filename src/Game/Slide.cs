/*
 * One slide of a scripted sequence: a wipe colour, three text lines at a text position, optional
 * puppets and a display duration. Every constructor passes through Initialise, which also stores
 * the length of each line. Overloads that take one image wrap it in a single SlidePuppet at (0,
 * 0), and overloads without text use empty strings.
 */
namespace Game {
	class Slide {
		public short displayFor;
		public short wipeColour;
		public int textX, textY, textLength, topLineLength, middleLineLength, bottomLineLength;
		public SlidePuppet[] slidePuppets;
		public string topLine, middleLine, bottomLine;

		public Slide(short displayFor) {
			// Wipe colour defaults to 0 and slidePuppets stays null, so code drawing puppets must
			// allow for a null array.
			Initialise(0, "", "", "", 0, 0, null, displayFor);
		}
		public Slide(short wipeColour, short displayFor) {
			Initialise(wipeColour, "", "", "", 0, 0, null, displayFor);
		}
		public Slide(short wipeColour, short[,] image, short displayFor) {
			// The image becomes a one-element puppet array placed at (0, 0) with no velocity.
			Initialise(wipeColour, "", "", "", 0, 0, new SlidePuppet[] { new SlidePuppet(image, 0, 0) }, displayFor);
		}
		public Slide(short wipeColour, string topLine, string middleLine, string bottomLine, int textX, int textY, short displayFor) {
			Initialise(wipeColour, topLine, middleLine, bottomLine, textX, textY, null, displayFor);
		}
		public Slide(short wipeColour, string topLine, string middleLine, string bottomLine, int textX, int textY, short[,] image, short displayFor) {
			Initialise(wipeColour, topLine, middleLine, bottomLine, textX, textY, new SlidePuppet[] { new SlidePuppet(image, 0, 0) }, displayFor);
		}
		public Slide(short wipeColour, string topLine, string middleLine, string bottomLine, int textX, int textY, SlidePuppet slidePuppet, short displayFor) {
			// A single puppet is wrapped in a one-element array so that every slide stores its
			// puppets the same way.
			Initialise(wipeColour, topLine, middleLine, bottomLine, textX, textY, new SlidePuppet[] { slidePuppet }, displayFor);
		}
		public Slide(short wipeColour, string topLine, string middleLine, string bottomLine, int textX, int textY, SlidePuppet[] slidePuppets, short displayFor) {
			Initialise(wipeColour, topLine, middleLine, bottomLine, textX, textY, slidePuppets, displayFor);
		}

		/// <summary>
		/// Every line must be non-null, because its length is read here. The lengths are counted
		/// once and are not updated if a line field changes later.
		/// </summary>
		public void Initialise(short wipeColour, string topLine, string middleLine, string bottomLine, int textX, int textY, SlidePuppet[] slidePuppets, short displayFor) {
			this.wipeColour = wipeColour;
			this.topLine = topLine;
			this.middleLine = middleLine;
			this.bottomLine = bottomLine;
			this.topLineLength = topLine.Length;
			this.middleLineLength = middleLine.Length;
			this.bottomLineLength = bottomLine.Length;
			this.textX = textX;
			this.textY = textY;
			this.slidePuppets = slidePuppets;
			this.displayFor = displayFor;
		}
	}
}
