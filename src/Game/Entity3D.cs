/*
 * Entity on the tile grid whose real position starts at the tile coordinates times 8, so tile (3,
 * 5) gives (24, 40).
 */
namespace Game {
	class Entity3D {
		public byte type;
		public int node, tileX, tileZ;
		public double realX, realZ;

		public Entity3D(int tileX, int tileZ, byte type) {
			this.tileX = tileX;
			this.tileZ = tileZ;
			this.realX = tileX * 8d;
			this.realZ = tileZ * 8d;
			this.type = type;
		}
	}
}
