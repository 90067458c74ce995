namespace Game {
	class ShipParticle {
		public byte dir;
		public short colour, lowColour;
		public int x, z, ticks;

		public ShipParticle(byte dir, int x, int z, int ticks, short colour) {
			Initialise(dir, x, z, ticks, colour);
		}
		public void Initialise(byte dir, int x, int z, int ticks, short colour) {
			this.dir = dir;
			this.x = x;
			this.z = z;
			this.ticks = ticks;
			this.colour = colour;
			// Palette colours above 7 get a darker shade for lowColour. Colours 0..7 keep their
			// own, so lowColour equals colour for them.
			if (this.colour > 7) {
				this.lowColour = Colour.Darken(this.colour);
			} else {
				this.lowColour = this.colour;
			}
		}
		// Directions 0-7 move the particle; FALLOFF stays put and darkens as it runs out (BodyRenderer, SystemRenderer)
		public const byte FALLOFF = 8;
	}
}
