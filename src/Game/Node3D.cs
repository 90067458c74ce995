/*
 * Map vertex holding a position and a tile, plus scale, distance and angle fields that the
 * constructor leaves at zero.
 */
namespace Game {
	class Node3D {
		public double x, y, z, horizontalScale, distance, angleToNode;
		public int tileX, tileZ;

		public Node3D(double x, double y, double z, int tileX, int tileZ) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.tileX = tileX;
			this.tileZ = tileZ;
		}
	}
}
