/*
 * Fixed numbers for the maze game: state codes, entity kinds, spawn chances, sizes, dig counts,
 * tick lengths, field of view, scales, tile codes and wall texture indices. Several values depend
 * on others, and nothing enforces this. Each HALF_ value is half of its partner, DOUBLE_FOV is
 * twice FOV, and MAX_COORDINATE is one less than the 20-tile side. Change them together.
 */
namespace Game.MazeBase
{
	internal class MazeBaseConstant
	{
		/// <summary>
		/// MazeBaseGameState.state starts at STATE_MENU, so the maze game opens on the menu.
		/// </summary>
		public const byte STATE_MENU = 0;

		public const byte STATE_GAME = 1;

		public const byte STATE_WIN = 2;

		public const byte STATE_LOSE = 3;

		/// <summary>
		/// Four entity kinds, numbered 0 to 3.
		/// </summary>
		public const byte ENT_POINT = 0;

		public const byte ENT_BADDY = 1;

		public const byte ENT_KEY = 2;

		public const byte ENT_HEALTH = 3;

		public const byte POINTS_CHANCE = 10;

		public const byte HEALTH_CHANCE = 20;

		public const byte MAP_X_MOD = 5;

		public const byte MAP_Z_MOD = 2;

		public const byte VIGNETTE_TIME = 25;

		public const short MAZE_BASE_WORLD_3D_SIZE = 20;

		public const short HALF_MAZE_BASE_WORLD_3D_SIZE = 10;

		public const short JEFFERIES_TUBE_CHANCE = 10;

		public const int MAP_DIG_ITERATIONS = 1000;

		public const int HALF_MAP_DIG_ITERATIONS = 500;

		public const int BADDY_WALK_SPEED = 1;

		public const int MAZE_BASE_WALL_FOG_RANGE = -40;

		public const int MAZE_BASE_FLOOR_FOG_RANGE = 16;

		public const int MAX_HEALTH = 10;

		public const int HEALTH_AMOUNT = 3;

		public const long ENTITY_THINK_TICK = 2000L;

		public const long ENTITY_MOVE_TICK = 100L;

		public const long BADDY_ATTACK_TICK = 1000L;

		public const long PLAYER_ATTACK_TICK = 5L;

		public const double FOV = 60.0;

		public const double DOUBLE_FOV = 120.0;

		public const double HALF_FOV = 30.0;

		public const double HORIZONTAL_SCALE_3D = 108.0;

		public const double VERTICAL_SCALE_3D = 2.0;

		/// <summary>
		/// POINTS_PER_LEVEL and FLOOR_COLOURS each hold five entries. Any index into either must
		/// stay between 0 and 4.
		/// </summary>
		public static readonly byte[] POINTS_PER_LEVEL = new byte[]
		{
			4,
			6,
			8,
			16,
			1
		};

		public static readonly short[] FLOOR_COLOURS = new short[]
		{
			1,
			2,
			4,
			5,
			6
		};

		// Wall tiles of the maze (MazeBaseGameState.map.wallTiles), as MazeBaseGenerationUtil digs them.
		public const short TILE_WALL_MAZE = 15;
		public const short TILE_GOAL = 16;
		public const short TILE_LOCKED_DOOR = 17;
		public const short TILE_UNLOCKED_DOOR = 18;
		public const short TILE_JEFFERIES_TUBE1 = 19;
		public const short TILE_WARP_CORE = 20;
		public const short TILE_WALL_MAZE_WALL = 21;

		// Indices into Resource.wallTextures (the arcade machine textures).
		public const byte TEXTURE_MAZE_WALL = 49;
		public const byte TEXTURE_GOAL = 50;
		public const byte TEXTURE_MAZE_WALL_FANCY = 51;
		public const byte TEXTURE_LOCKED_DOOR = 52;
		public const byte TEXTURE_UNLOCKED_DOOR = 53;
		public const byte TEXTURE_JEFFERIES_TUBE1 = 54;
		public const byte TEXTURE_WARP_CORE_BASE = 55;
		public const byte TEXTURE_WARP_CORE = 56;
		public const byte TEXTURE_MAZE_WALL_WALL = 57;

		// The maze is 20 by 20 tiles; a wall tile adds 4 of the map's 2048 nodes.
		public const int MAX_COORDINATE = 19;
		/// <summary>
		/// 2044 is 2048 minus the 4 nodes of a single wall tile.
		/// </summary>
		public const int MAX_VERTEX_COORDINATES = 2044;
	}
}
