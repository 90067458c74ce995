/*
 * Builds and holds a 3D map as fixed-size arrays of nodes and faces, filled in order, with
 * lastNode and lastFace counting the slots in use. Faces refer to nodes by index, so each node has
 * to be added before any face that uses it. The cull variants add a face only when no face with
 * matching node positions exists; when one does exist, they delete it instead, so a face added
 * twice at the same place removes both copies. Alongside the geometry, the map carries tile grids,
 * feature coordinates and waypoints.
 */
using Game;

namespace Game {
	class Map3D {
		public bool drawCeiling, drawFloor;
		public byte[,] textureTiles; // Stores the prefabs from which the map was built
		public byte[,] floorTiles, ceilingTiles; // Size flexibility from using byte arrays is worth the conversion time every combat
		public short[,] wallTiles;
		public int maxNodes, maxFaces, lastNode, lastFace;
		public Node3D[] nodes;
		public Face3D[] faces;
		public Entity3D[] entities;
		public byte arcadeMachineX, arcadeMachineZ, partsDoorX, partsDoorZ, pirateDoorX, pirateDoorZ, adminDoorX, adminDoorZ;
		public byte[,] scratchedWallWindows, scratchedDoors, scratchedCeilingWindows, brokenLights, brokenCables, npcs;
		public short waypointPartsOrAddonsShop, waypointBarShop, waypointsUnused, waypointBank, waypointScrapShop, waypointPirateShop, waypointAdministration, waypointDatabase;
		public Waypoint[] waypoints;

		public Map3D(int maxNodes, int maxFaces, bool drawCeiling, bool drawFloor) {
			this.maxNodes = maxNodes;
			this.maxFaces = maxFaces;
			this.drawCeiling = drawCeiling;
			this.drawFloor = drawFloor;
			// Both sizes are fixed here, so adding more than maxNodes nodes or maxFaces faces
			// throws IndexOutOfRangeException.
			nodes = new Node3D[this.maxNodes];
			faces = new Face3D[this.maxFaces];
		}

		public void Reset() {
			lastNode = 0;
			lastFace = 0;
			// Reset allocates fresh arrays instead of clearing the old ones and leaves every other
			// map field as it was.
			nodes = new Node3D[maxNodes];
			faces = new Face3D[maxFaces];
		}
		public void AddNode(double x, double z) {
			// A flat node gets y 0 and tile (0, 0).
			AddNode(x, 0, z, 0, 0);
		}
		public void AddNode(double x, double z, int tileX, int tileZ) {
			AddNode(x, 0, z, tileX, tileZ);
		}
		public void AddNode(double x, double y, double z, int tileX, int tileZ) {
			nodes[lastNode] = new Node3D(x, y, z, tileX, tileZ);
			lastNode++;
		}
		public void AddFace(int nodeA, int nodeB, int textureId) {
			// Transparency is copied from the wall texture table when the face is made, so
			// textureId must be a valid index into that table.
			faces[lastFace] = new Face3D(nodeA, nodeB, textureId, Resource.wallTextures[textureId].isTransparent);
			lastFace++;
		}
		public void AddFaceWithCull(int nodeA, int nodeB, int textureId) {
			// When a matching wall already exists, FaceExists deletes it and the new wall is not
			// added, so both are gone.
			if (!FaceExists(nodeA, nodeB)) {
				faces[lastFace] = new Face3D(nodeA, nodeB, textureId, Resource.wallTextures[textureId].isTransparent);
				lastFace++;
			}
		}
		public void AddFace(int node, int textureId) {
			faces[lastFace] = new Face3D(node, textureId, Resource.wallTextures[textureId].isTransparent);
			lastFace++;
		}
		public void AddFaceWithCull(int node, int textureId) {
			if (!FaceExists(node)) {
				faces[lastFace] = new Face3D(node, textureId, Resource.wallTextures[textureId].isTransparent);
				lastFace++;
			}
		}

		/// <summary>
		/// Walls match by node position in either order, and single-node faces are skipped. Only
		/// the first match is removed.
		/// </summary>
		private bool FaceExists(int nodeA, int nodeB) {
			for (int i = 0; i < lastFace; i++) {
				if (faces[i].nodeIndexB == -1) continue;
				if ((NodesMatch(faces[i].nodeIndexA, nodeA) && NodesMatch(faces[i].nodeIndexB, nodeB)) ||
						(NodesMatch(faces[i].nodeIndexA, nodeB) && NodesMatch(faces[i].nodeIndexB, nodeA))) {
					// Removing inside the loop causes no problem because the method returns
					// straight away.
					RemoveFace(i);
					return true;
				}
			}
			return false;
		}
		private bool FaceExists(int node) {
			for (int i = 0; i < lastFace; i++) {
				// Only single-node faces whose node sits at the same position count as a match.
				if (NodesMatch(faces[i].nodeIndexA, node) && faces[i].nodeIndexB == -1) {
					RemoveFace(i);
					return true;
				}
			}
			return false;
		}
		private bool NodesMatch(int nodeA, int nodeB) {
			// Positions match when X and Z are each within 0.01, and Y is ignored, so a node at x
			// 4.005 matches one at x 4.0.
			return nodes[nodeA].x >= nodes[nodeB].x - 0.01 && nodes[nodeA].x <= nodes[nodeB].x + 0.01 &&
							nodes[nodeA].z >= nodes[nodeB].z - 0.01 && nodes[nodeA].z <= nodes[nodeB].z + 0.01;
		}
		private void RemoveFace(int faceIndex) {
			// Later faces shift down one slot to keep their order. The old last slot keeps its
			// reference, but the loops here read only below lastFace.
			for (int i = faceIndex; i < lastFace - 1; i++) {
				faces[i] = faces[i + 1];
			}
			lastFace--;
		}
	}
}
