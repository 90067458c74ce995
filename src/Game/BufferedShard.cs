/*
 * Immutable record of one shard queued for drawing: its distance, texture column and id, height
 * and screen column, all set once in the constructor.
 */
namespace Game {
	public readonly struct BufferedShard {
		public int Distance { get; }
		public int TextureX { get; }
		public int TextureId { get; }
		public int Height { get; }
		public int DrawX { get; }

		public BufferedShard(int distance, int textureX, int textureId, int height, int drawX) {
			this.Distance = distance;
			this.TextureX = textureX;
			this.TextureId = textureId;
			this.Height = height;
			this.DrawX = drawX;
		}
	}
}
