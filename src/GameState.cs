/*
 * Holds the program's mutable state as public static fields on one class with no methods, so any
 * code in the assembly reads and writes the same values directly, and the class itself does no
 * locking or checking of them. Fields with initialisers get their values when the type is first
 * touched, in the order they appear in the text. At that moment the star field and the 2048 by
 * 2048 map are built, and ProgramState's screen size and Resource.database are read. Fields
 * without initialisers start at the language defaults. The reference-typed ones left null, such as
 * the systems, signs and ships arrays, must be assigned before they are indexed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	/// <summary>
	/// Being internal, this state is visible only within this assembly. Every member is static, so
	/// there is one copy per application domain and no instance is needed to reach it.
	/// </summary>
	internal class GameState
	{
		// ****** STATICS ******

		// General variables.
		public static byte[,] stars = InitialisationUtil.GenerateStarField( ProgramState.screenWidth * 2, ProgramState.screenHeight, 0 );
		public static byte perspective = 0;
        public static byte storyPoint = 0;
		public static byte buildChoice = 0;
		/// <summary>
		/// room and lastRoom both start at 5, while roomToPathTo starts at 255, the largest value a
		/// byte can hold.
		/// </summary>
		public static byte room = 5;
		public static byte lastRoom = 5;
		public static byte captainsLogLine = 0;
		public static byte menuChoice = 0;
		public static byte cargoChoice = 0;
		public static byte componentChoice = 0;
		public static byte shipDirection = 0;
		/// <summary>
		/// crewFrames has six entries, the same as the number of rows in the crew array further
		/// down.
		/// </summary>
		public static byte[] crewFrames = new byte[ 6 ];
		public static byte lookingAtCollectible = 0;
		public static byte bridgeInterface = 0;
		public static byte roomToPathTo = 255;

		public static bool buildMenuOpen = false;
		public static bool captainsLogOpen = false;
		public static bool transmissionsOpen = false;
		public static bool flashTransmission = false;
		public static bool suppliedMineFlag = false;
		public static bool suppliedRefineryFlag = false;
		public static bool destructionSystemOn = false;
		public static bool shields = false;
		public static bool drawRamLines = false;
		public static bool drawEvasion = false;
		public static bool energyFunnelZoomedIn = false;
		public static bool placingSign = false;
		public static bool flipSide = false;
		public static bool[] shipComponents = new bool[ 5 ];
		public static bool searchingForSystem = false;
		public static bool searchingForShip = false;
		public static bool searchingForPage = false;

		public static short mineTick = 0;
		public static short cosmosTick = 0;
		/// <summary>
		/// trackCargo and showInfoForTile are shorts that start at -1, which is never a valid array
		/// index. Several int fields below also start at -1.
		/// </summary>
		public static short trackCargo = -1;

		public static short showInfoForTile = -1;
		public static int checkForSuperStructureX = -1;
		public static int checkForSuperStructureZ = -1;
		public static int systemCount = 0;
		public static int inSystem = -1;
		public static int inEntity = -1;
		public static int lastShipParticle = 0;
		public static int lastGravityParticle = 0;
		public static int lastSystem = 0;
		public static int lastEntity = 0;
		public static int zoom = 1;
		public static int targetZoom = 1;
		public static int seekingZoom = 1;
		public static int bankTransactionSize = 1;
		public static int placeSignInSystem = -1;
		public static int placeSignOnEntity = -1;
		public static int placeSignAtX = -1;
		public static int placeSignAtZ = -1;
		public static int signCount = 0;
		public static int shipCount = 0;
		public static int selectedShip = 0;
		public static int selectedOrder = 0;
		public static int jobIndex = -1;
		public static int viewingTransmission = 0;
		public static int wormholeTargetSystem = -1;
		public static int energyFunnelAimSystem = -1;
		public static int energyFunnelAimEntity = -1;
		public static int pickedUpCargo = -1;
		public static int hoveringSystemIndex = -1;
		public static int trackBuildTemplate = -1;

		public static int lastZoom = 1;
		public static short showInfoForCrew = -1;

		public static float zoomReal = 1;

		public static double camera3dX = 0;
		public static double camera3dY = 0;
		public static double camera3dZ = 0;
		public static double camera3dAngleX = 0;
		public static double camera3dAngleY = 0;

		/// <summary>
		/// The map is allocated eagerly at type initialisation with dimensions 2048 by 2048. Its
		/// memory cost is therefore paid on the first access to any GameState field.
		/// </summary>
		public static Map3D shipAndStationMap = new Map3D( 2048, 2048, true, true );
		/// <summary>
		/// Both particle arrays are fixed at 256 slots. A value in lastShipParticle or
		/// lastGravityParticle can index them only while it stays between 0 and 255.
		/// </summary>
		public static ShipParticle[] shipParticles = new ShipParticle[ 256 ];
		public static GravityParticle[] gravityParticles = new GravityParticle[ 256 ];
		public static byte[] addons = new byte[ 8 ];
		public static byte[] collectibles = new byte[ 16 ];
		/// <summary>
		/// crew is six rows of two bytes and inventory is thirty rows of two shorts. Both are
		/// rectangular arrays indexed as [row, column], so inventory[29, 1] is the last element.
		/// </summary>
		public static byte[,] crew = new byte[ 6, 2 ];
		public static short[,] inventory = new short[ 30, 2 ];
		/// <summary>
		/// bounties starts as an empty list, so Add and Count work at once. transmissions, by
		/// contrast, starts null and must be assigned first.
		/// </summary>
		public static List<int> bounties = new List<int>();
		/// <summary>
		/// captainsLog has sixteen slots, each null until filled. captainsLogLine is a byte, so as
		/// an index into this array only 0 to 15 stay in range.
		/// </summary>
		public static string[] captainsLog = new string[ 16 ];
		public static byte transientGroundTile = 0;
		public static byte transientGroundTileNorth = 0;
		public static byte transientGroundTileEast = 0;
		public static byte transientGroundTileSouth = 0;
		public static byte transientGroundTileWest = 0;
		public static byte transientReflectionTile = 0;
		public static byte transientAirTile = 0;
		public static byte transientAirStatus = 0;

		public static bool playerDataObfuscated = false;
		public static bool convertFuelToPetroop = false;
		public static bool doggos = false;
		public static bool hasFoundSanctuary = false;
		public static bool hasWormholed = false;

		public static byte player3dDirection;

		public static short engineColour;

		public static int cosmosPosX = 0;
		public static int cosmosPosZ = 0;
		public static int systemPosX = 0;
		public static int systemPosZ = 0;
		public static int bodyPosX = 0;
		public static int bodyPosZ = 0;
		public static int chits = 0;
		public static int bankChits = 0;
		public static int visitedSystems = 0;
		public static int rockBlasterHighScore = 0;
		public static int lintorSystemIndex = -1;
		public static int beebopSystemIndex = -1;
		public static int grogothSystemIndex = -1;
		public static int petroop = 0;
		public static int maxPetroop = 0;
		public static int fine = 0;
		public static int fuelConversionTicks = 0;
		public static int player3dX;
		public static int player3dZ;
		public static int player3dLookingAtX;
		public static int player3dLookingAtZ;
		public static int wormholedFromSystem = -1;

		public static float galaxyAngle = 0f;

		/// <summary>
		/// These three clock values are 64-bit; lastBridgeMessageTime alone starts at -1 rather
		/// than 0.
		/// </summary>
		public static long cosmosClock = 0;
		public static long generated = 0;
		public static long lastBridgeMessageTime = -1;

		public static string headline = null;
		public static string originalVersion = null;
		public static List<Transmission> transmissions = null;


		// Cosmos variables.
		public static System[] systems = null;
		public static Sign[] signs = null;
		public static Ship[] ships = null;
		public static short transientResourceCount = 0;
		public static int transientPlayerTileX = 0;
		public static int transientPlayerTileZ = 0;
		public static int transientReflectionX = 0;
		public static int transientReflectionZ = 0;
		public static double transientCameraAngleY = 0;
		/// <summary>
		/// These ship lists start null, unlike bounties, so they must be created or assigned before
		/// anything is added to them.
		/// </summary>
		public static List<Ship> transientSystemShips = null;
		public static List<Ship> transientBountyShips = null;

		// System vars.
		public static bool parkingOrbit = false;
		public static bool conversationCanBeRecruited = false;
		public static bool panningView = false;
		public static bool dampeners = false;

		/// <summary>
		/// Fields in this block with no initialiser, such as userInterface or targetEntity, still
		/// start at 0 through the language defaults. The explicit = 0 on their neighbours gives the
		/// same value.
		/// </summary>
		public static byte encounterCountdown = 0;
		public static byte userInterface;
		public static byte destructionCode = 0;
		public static byte destructionCountdown;
		public static byte selectedCrewMember;
		public static byte conversationRecruitSpecies;
		public static byte conversationRecruitPosition;
		public static byte leftBridgeCrew;
		public static byte rightBridgeCrew;
		public static short bridgeDrawOffsetX = 0;
		public static short bridgeDrawOffsetY = 0;
		public static int targetEntity;
		public static int lastSystemPosX = 0;
		public static int lastSystemPosY = 0;
		public static int lastBodyPosX = 0;
		public static int lastBodyPosY = 0;
		public static int evasionAngle = 0;
		public static int systemCamPosX = 0;
		public static int systemCamPosZ = 0;
		public static int bodyCamPosX = 0;
		public static int bodyCamPosZ = 0;
		public static int viewPanOffsetX = 0;
		public static int viewPanOffsetZ = 0;
		public static int smoothedShipAngle = 0;

		public static float systemRealX = 0;
		public static float systemRealZ = 0;
		public static float systemVelocityX = 0;
		public static float systemVelocityZ = 0;
		
		public static double fov = 0;
		public static double fovOverlap = 0;
		public static double doubleFov = 0;
		public static double animatedFlatSampleU = 0;
		public static double animatedFlatSampleV = 0;

		public static string leftBridgeChat = null;
		public static string rightBridgeChat = null;

		public static Transmission conversation = null;
		public static ShopItem[] currentMenu = null;
		public static Waypoint waypointToMoveTo;

		/// <summary>
		/// Resource.database is read once, when GameState is initialised. A later assignment to
		/// Resource.database does not change this field.
		/// </summary>
		public static DatabasePage currentDatabasePage = Resource.database;
		public static System menuSystem;
		public static Entity menuPlanet;

		public static string twiddledShips = "";
		public static string cosmosName;
		public static string cosmosReadout;
		public static string desiredCosmosName;
		/// <summary>
		/// These arrays start null. Each element of the two-dimensional array is itself a byte
		/// array that has to be created separately.
		/// </summary>
		public static byte[,][] databasePlanet3dRles = null;
		public static byte[,][] pirateDatabasePlanet3dRles = null;

		/// <summary>
		/// The planet light angles start at -45 and -60, and both cone angles at 10. Float fields
		/// here without an initialiser, such as wormAngle and windowScale, start at 0.
		/// </summary>
		public static float centreScale = 1;
		public static float planet3dLightAngleX = -45;
		public static float planet3dLightAngleY = -60;
		public static float planet3dLightConeAngleX = 10;
		public static float planet3dLightConeAngleY = 10;
		public static float databaseIntroScale = 0.05f;
		public static float wormAngle;
		public static float wormholeAngle;
		public static float pulsarAngle;
		public static float windowScale;
		public static float lerpedGalaxyAngle;

		public static short cutsceneFrame = 0;
		public static byte cutsceneIndex = 0;
		public static byte cutsceneSlide = 0;

		public static short introFrame = 0;
		public static byte introSlide = 0;
		public static byte introFade = 0;
		
        public static int gasGiantAngle = 0;
        public static int energyFunnelFiredPosX = 0;
		public static int energyFunnelFiredPosY = 0;
		public static int energyFunnelDrawToX = 0;
		public static int tileCount3d = 0;
		public static int entityCount3d = 0;
		public static int databaseIntroPositionX = 50;
		public static int databaseIntroPositionY = 20;
		public static int firstUnusedActiveTile = 0;
		public static int lastActiveTile = 0;
		public static int floodFillResets = 0;
		public static int databaseCursor = 0;
		public static byte lastPerspective = 0;
		public static int highlightedCosmos;
		public static int activeTileTick = 0;
		public static int planet3dAngleX = 0;
		public static int planet3dAngleY = 0;
		public static int orbitAngle = 0;
		public static int lastFilledX = 0;
		public static int lastFilledZ = 0;
		public static int wormholeRipTicks = 0;
		public static int phospheneX = 0;
		public static int phospheneY = 0;
		public static short pickedResource;
		public static short pickedTileResult;
		public static int pickedFromX = 0;
		public static int pickedFromZ = 0;
		public static int pickedFromX2 = 0;
		public static int pickedFromZ2 = 0;
		public static int drawPickerFromX = 0;
		public static int drawPickerFromZ = 0;
		public static int drawPickerToX = 0;
		public static int drawPickerToZ = 0;
		public static int drawPlacerFromX = 0;
		public static int drawPlacerFromZ = 0;
		public static int drawPlacerToX = 0;
		public static int drawPlacerToZ = 0;
		public static int cancelFloodOnX = 0;
		public static int cancelFloodOnZ = 0;
		public static int alphaShardIndex = 0;
		public static int shootingStarX = 0;
		public static int shootingStarY = 0;
		public static int runningProcessShipIndex;
		public static short databaseIntroSequence;

		public static long transmissionStaticUpdate = 0;
		public static long lastSelfDestructCountdownTime = 0;
		public static long lastFutonJoke = 0;

		public static bool unlimitedMode;
		public static bool showPlacerLines;
		public static bool vibrate;
		public static bool atLeastOneCosmosExists;
		public static bool systemAvailable;
		public static bool bodyAvailable;
		public static bool bodyHasTerraformer;
		public static bool bodyHasEnergyFunnel;
		public static bool recalculating3dGeometry = false;
		public static bool activeTilesDirty = false;
		public static bool justGenerated = false;
		public static bool cancelFlood = false;
		public static bool displayMenuHelp = false;
		public static bool magic = false;
		public static bool cosmosNameJustUsed = false;
		public static bool databaseCursoring = false;

		public static bool anyCosmosExists = false;

		/// <summary>
		/// fogMap3d and floodFillMap are given no size here and stay null until assigned.
		/// databaseFadeImage, by contrast, is allocated now with one cell per character of
		/// Graphics2D's grid.
		/// </summary>
		public static bool[,] fogMap3d;
		public static bool[,] floodFillMap;
		public static bool[,] databaseFadeImage = new bool[ Graphics2D.CHARACTERS_WIDE, Graphics2D.CHARACTERS_HIGH ];


		public static byte tileFrame = 0;
		public static byte transitioningToPerspective;
		public static byte transitioningToRoom;
		public static byte energyFunnelFired;
		
		/// <summary>
		/// bufferedIntroImage is twice the character grid's height and screenFadeImage half its
		/// width. With a grid 80 wide and 25 high, they would be 80 by 50 and 40 by 25. The halving
		/// is integer division, so an odd width of 81 would also give 40.
		/// </summary>
		public static short[,] bufferedIntroImage = new short[ Graphics2D.CHARACTERS_WIDE, Graphics2D.CHARACTERS_HIGH * 2 ];
		public static short[,] screenFadeImage = new short[ Graphics2D.CHARACTERS_WIDE / 2, Graphics2D.CHARACTERS_HIGH ];

		/// <summary>
		/// waveMap holds 256 by 64 bytes, 16,384 in all, allocated at type initialisation.
		/// </summary>
		public static byte[,] waveMap = new byte[ 256, 64 ];

		// Render information.
		public static ActiveTile[] activeTiles;

		public static CosmosInfo[] cosmosInfos;

		/// <summary>
		/// Being const, these values are fixed at compile time and copied into every place that
		/// uses them. ENERGY_FUNNEL_FIRED_MAX is a byte like the energyFunnelFired field, so
		/// assigning it to that field needs no cast.
		/// </summary>
		public const byte ENERGY_FUNNEL_FIRED_MAX = 16;
		/// <summary>
		/// ZOOM_MIN and ZOOM_PLANET are ints like zoom and targetZoom, so they can be assigned to
		/// or compared with those fields directly.
		/// </summary>
		public const int ZOOM_MIN = 100;
		public const int ZOOM_PLANET = 500;
	}
}
