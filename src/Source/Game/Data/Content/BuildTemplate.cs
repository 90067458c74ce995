/*
 * Pairs a tile with the resource grid stored for building it.
 */
namespace Game {
	public class BuildTemplate {
		public byte tile;
		public byte[,] resources;

		public BuildTemplate(byte tile, byte[,] resources) {
			this.tile = tile;
			this.resources = resources;
		}
	}
}
