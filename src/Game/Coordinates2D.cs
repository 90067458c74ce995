/*
 * Immutable integer 2D point with component-wise addition and multiplication and scaling by an
 * integer, where every operator returns a new value.
 */
namespace Game {
	public readonly struct Coordinates2D {
		public int X { get; }
		public int Y { get; }

		public Coordinates2D(int x, int y) {
			this.X = x;
			this.Y = y;
		}

		public static Coordinates2D operator +(Coordinates2D a, Coordinates2D b) => new Coordinates2D(a.X + b.X, a.Y + b.Y);
		/// <summary>
		/// This multiplies component by component and is not a dot product: (2, 3) * (4, 5) gives
		/// (8, 15).
		/// </summary>
		public static Coordinates2D operator *(Coordinates2D a, Coordinates2D b) => new Coordinates2D(a.X * b.X, a.Y * b.Y);
		public static Coordinates2D operator *(Coordinates2D a, int b) => new Coordinates2D(a.X * b, a.Y * b);

		public override string ToString() {
			return "2D(" + X + ", " + Y + ")";
		}
	}
}
