/*
 * One map face that refers to nodes by index: a wall joins two nodes, while a floor or ceiling
 * face uses a single node.
 */
namespace Game {
	class Face3D {
		public bool isTransparent;
		public int nodeIndexA, nodeIndexB, textureIndex;

		// Floor / ceiling
		public Face3D(int nodeIndex, int textureIndex, bool isTransparent) {
			this.nodeIndexA = nodeIndex;
			// The value -1 marks a single-node face, and Map3D tests for it to tell floor and
			// ceiling faces apart from walls.
			this.nodeIndexB = -1;
			this.textureIndex = textureIndex;
			this.isTransparent = isTransparent;
		}

		// Wall
		public Face3D(int nodeIndexA, int nodeIndexB, int textureIndex, bool isTransparent) {
			this.nodeIndexA = nodeIndexA;
			this.nodeIndexB = nodeIndexB;
			this.textureIndex = textureIndex;
			this.isTransparent = isTransparent;
		}
	}
}
