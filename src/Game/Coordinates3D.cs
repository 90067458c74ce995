/*
 * Immutable double-precision point on the X and Z axes with no Y component, whose operators add,
 * multiply component by component or scale, each returning a new value.
 */
namespace Game {
	public readonly struct Coordinates3D {
		public double X { get; }
		public double Z { get; }

		public Coordinates3D(double x, double z) {
			this.X = x;
			this.Z = z;
		}

		public static Coordinates3D operator +(Coordinates3D a, Coordinates3D b) => new Coordinates3D(a.X + b.X, a.Z + b.Z);
		/// <summary>
		/// Component-wise product: (1.5, 2) * (2, 3) gives (3, 6).
		/// </summary>
		public static Coordinates3D operator *(Coordinates3D a, Coordinates3D b) => new Coordinates3D(a.X * b.X, a.Z * b.Z);
		public static Coordinates3D operator *(Coordinates3D a, int b) => new Coordinates3D(a.X * b, a.Z * b);
		/// <summary>
		/// This scalar overload takes fractional factors, so (2, 4) * 0.5 gives (1, 2).
		/// </summary>
		public static Coordinates3D operator *(Coordinates3D a, double b) => new Coordinates3D(a.X * b, a.Z * b);

		public override string ToString() {
			return "3D(" + X + ", " + Z + ")";
		}
	}
}
