namespace Game.MazeBase
{
	internal class MazeBaseConstant
	{
		public const byte STATE_MENU = 0;

		public const byte STATE_GAME = 1;

		public const byte STATE_WIN = 2;

		public const byte STATE_LOSE = 3;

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
		public const byte ENTITY_COLLECTIBLE_POINT = 101; // GAP
		public const byte ENTITY_ENEMY_LEMON = 102; // GAP
		public const byte ENTITY_HAPPY_FLOWER = 103; // GAP
		public const byte ENTITY_KEY = 104; // GAP
		public const int MAX_COORDINATE = 101; // GAP
		public const int MAX_VERTEX_COORDINATES = 102; // GAP
		public const byte STATE_PORTAL = 105; // GAP
		public const byte TEXTURE_GOAL = 106; // GAP
		public const byte TEXTURE_JEFFERIES_TUBE1 = 107; // GAP
		public const byte TEXTURE_LOCKED_DOOR = 108; // GAP
		public const byte TEXTURE_MAZE_WALL = 109; // GAP
		public const byte TEXTURE_MAZE_WALL_FANCY = 110; // GAP
		public const byte TEXTURE_MAZE_WALL_WALL = 111; // GAP
		public const byte TEXTURE_UNLOCKED_DOOR = 112; // GAP
		public const byte TEXTURE_WARP_CORE = 113; // GAP
		public const byte TEXTURE_WARP_CORE_BASE = 114; // GAP
		public const short TILE_GOAL = 101; // GAP
		public const short TILE_JEFFERIES_TUBE1 = 102; // GAP
		public const short TILE_LOCKED_DOOR = 103; // GAP
		public const short TILE_UNLOCKED_DOOR = 104; // GAP
		public const short TILE_WALL_MAZE = 105; // GAP
		public const short TILE_WALL_MAZE_WALL = 106; // GAP
		public const short TILE_WARP_CORE = 107; // GAP
	}
}
