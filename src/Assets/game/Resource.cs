/*
 * Loads every asset the game draws into static fields, then builds the objects that depend on
 * those assets, all inside Load. Scenes come from ReadUtil.LoadScene as string arrays and images
 * from ReadUtil.LoadImage as short[,] grids. Many grids are then wrapped in Texture objects at
 * fixed indices of the wall, floor and ceiling arrays. Structure grids are registered in
 * Constant.BUILDING_IMAGES, and the intro slides, cutscenes and database tree are built from grids
 * loaded earlier; the tree is then flattened into flatDatabase. Fields stay null until Load runs,
 * and Load reads ProgramState language and screen values.
 */
using System.Collections.Generic;

namespace Game {
  /// <summary>
  /// Holds no instance state. Every field is public and static, so one copy of each asset is shared
  /// by all code that names Resource, and any caller can reassign an entry after Load has filled
  /// it.
  /// </summary>
  class Resource {
    /// <summary>
    /// Each short[,] field is one image grid exactly as ReadUtil.LoadImage returns it, keyed in
    /// Load by a slash-separated path. All of them read as null before Load runs, so code that
    /// touches them during startup must run after Load.
    /// </summary>
    public static short[,] title;
    public static short[,] transitionDoorTop;
    public static short[,] transitionDoorBottom;
    // Intro-flavour graphics
    public static short[,] introBlank;
    /// <summary>
    /// The intro grids are loaded near the end of Load, just before introFades and introSlides.
    /// introSlides is the only place in this class that passes them on, so moving the slide
    /// construction above their loading would hand null grids to SlidePuppet.
    /// </summary>
    public static short[,] introLeftWall;
    public static short[,] introRightWall;
    public static short[,] introScreen;
    public static short[,] introConsole;
    public static short[,] introChair;
    public static short[,] introTower;
    public static short[,] introTowerTop;
    public static short[,] introGround;
    public static short[,] introShipBig;
    public static short[,] introParticleBig;
    public static short[,] introCloud;
    public static short[,] introLeftBridge;
    public static short[,] introRightBridge;
    public static short[,] introBridge;
    public static short[,] introBridgeConsole;
    public static short[,] introBridgeConsoleLeft;
    public static short[,] introBridgeConsoleRight;
    public static short[,] introCattoLeft;
    public static short[,] introCattoRight;
    public static short[,] introStars;
    public static short[,] introPlanet;
    public static short[,] introShipSmall;
    // Cutscenes
    // Ship scene
    public static short[,] cutsceneShip;
    /// <summary>
    /// The three explosion frames, like the other numbered cutscene fields, are passed together to
    /// a single CutsceneSlide in Load rather than to separate slides.
    /// </summary>
    public static short[,] cutsceneShipExplode1;
    public static short[,] cutsceneShipExplode2;
    public static short[,] cutsceneShipExplode3;
    /// <summary>
    /// The debris grid closes both the first and the last cutscene. Each time it is used in a slide
    /// of length 5 with the text "...".
    /// </summary>
    public static short[,] cutsceneDebris;
    // End scene
    public static short[,] cutsceneShipEat1;
    public static short[,] cutsceneShipEat2;
    public static short[,] cutsceneShipEat3;
    /// <summary>
    /// The eyes grid appears in three Rotingula slides: the first two and the second-to-last.
    /// cutsceneWink is used only in the closing slide.
    /// </summary>
    public static short[,] cutsceneEyes;
    public static short[,] cutsceneJournies1;
    public static short[,] cutsceneJournies2;
    public static short[,] cutsceneJournies3;
    public static short[,] cutsceneAchievements1;
    public static short[,] cutsceneAchievements2;
    public static short[,] cutsceneAchievements3;
    /// <summary>
    /// Catto and doggo form the pair passed with first value 3, the only two-grid slide among the
    /// cutscenes.
    /// </summary>
    public static short[,] cutsceneCatto;
    public static short[,] cutsceneDoggo;
    public static short[,] cutsceneRotingula1;
    public static short[,] cutsceneRotingula2;
    public static short[,] cutsceneRotingula3;
    public static short[,] cutsceneSeed1;
    public static short[,] cutsceneSeed2;
    public static short[,] cutsceneSeed3;
    public static short[,] cutsceneWink;
    // Big seed
    public static short[,] cutsceneFunnel1;
    /// <summary>
    /// The funnel frames make up the only slide of the cutscene at position 2 in the array Load
    /// builds.
    /// </summary>
    public static short[,] cutsceneFunnel2;
    public static short[,] cutsceneFunnel3;
    // Structures
    public static short[,] biosphere;
    /// <summary>
    /// Structure grids serve twice. Load registers each one in Constant.BUILDING_IMAGES under a
    /// numeric key, and the database tree passes the same grid with the same number; for example,
    /// mine is paired with 105 in both places.
    /// </summary>
    public static short[,] conduit;
    public static short[,] crystal;
    public static short[,] dwelling;
    public static short[,] explosionChamber;
    public static short[,] extractor;
    public static short[,] factory;
    public static short[,] garden;
    public static short[,] hotel;
    public static short[,] lab;
    public static short[,] mine;
    public static short[,] refinery;
    public static short[,] road;
    public static short[,] sunlightAbsorber;
    public static short[,] wall;
    public static short[,] yard;
    public static short[,] incinerator;
    public static short[,] picker;
    public static short[,] nursery;
    public static short[,] heatPump;
    // Misc
    public static short[,] cobweb;
    /// <summary>
    /// Loaded from misc/planet, so a search for this asset by its path will not match the field
    /// name.
    /// </summary>
    public static short[,] planetSkybox;
    public static short[,] tv;
    public static short[,] mazeBase;
    /// <summary>
    /// Read from the item folder but kept outside items, so no item index refers to it.
    /// </summary>
    public static short[,] tutorialChronc;
    public static short[,] cosmos;
    public static short[,] bird;
    /// <summary>
    /// Within this class, materials, technology, buildings, systems, cosmos, bird, tytopop and
    /// tytopopHive are passed on only as database page images.
    /// </summary>
    public static short[,] materials;
    public static short[,] technology;
    public static short[,] buildings;
    public static short[,] systems;
    public static short[,] tytopop;
    public static short[,] tytopopHive;

    // Flags
    public static short[,] enGb;
    /// <summary>
    /// The four flag grids are loaded by Load but are not passed to anything else in this class.
    /// </summary>
    public static short[,] enUs;
    public static short[,] es;
    public static short[,] jp;

    /// <summary>
    /// Indexed by item number. Load allocates 263 slots, 0 to 262, and fills only the numbers it
    /// lists. Gaps such as 0, 17, 20 and 23 to 31 stay null, so a reader that asks for an unlisted
    /// number gets null.
    /// </summary>
    public static short[][,] items;
    /// <summary>
    /// Ten digit grids, where index i holds the image loaded from number/number followed by i; for
    /// example, numbers[7] comes from number/number7.
    /// </summary>
    public static short[][,] numbers;

    /// <summary>
    /// Each scene array holds whatever ReadUtil.LoadScene returns for one path under scene/; for
    /// example, bridgeScene comes from scene/bridge.
    /// </summary>
    public static string[] bridgeScene;
    public static string[] shipScene;
    public static string[] quartersScene;
    public static string[] arcadeScene;
    public static string[] tableScene;
    public static string[] tutorialStationScene;
    public static string[] tutorialScrapyardScene;

    // Intro animation
    public static Fade[] introFades;
    /// <summary>
    /// Built at the end of Load together with introFades. Their text is fetched through
    /// ProgramState.language.GetText and their positions are computed from screen values at that
    /// moment. Later changes to the language or screen size are not reflected until Load runs
    /// again.
    /// </summary>
    public static Slide[] introSlides;

    // End animation
    public static Cutscene[] cutscenes;

    /// <summary>
    /// Shelf texture kept beside the array. Wall slots 40, 41 and 42 are each built from it through
    /// the Texture constructor that takes a Texture, which gives three separate Texture objects
    /// rather than one shared reference.
    /// </summary>
    public static Texture emptyShelves;

    /// <summary>
    /// Single-grid variant of the second ship wall, loaded from shipWall2E. No wall slot is built
    /// from it in Load, so outside this field nothing set up here holds it.
    /// </summary>
    public static Texture emptyShipWall2;
    /// <summary>
    /// Two-grid variant from shipWall2A and shipWall2B. Wall slot 34 is a new Texture built from
    /// this one, so this field and that slot are distinct objects.
    /// </summary>
    public static Texture safeShipWall2;
    /// <summary>
    /// Built from slot 31's Texture right after that slot is assigned. It is a separate object from
    /// wallTextures[31], even though both come from the same two centre-view files.
    /// </summary>
    public static Texture safeShipCentreView;

    /// <summary>
    /// Wall textures addressed by number. Load allocates 91 slots and assigns them out of numeric
    /// order. Slot 60 is the only index from 0 to 90 left null, so a new wall texture needs a free
    /// index there, or a larger array once 90 is passed.
    /// </summary>
    public static Texture[] wallTextures;
    /// <summary>
    /// Sixty-one floor slots, 0 to 60, each assigned in Load. A floor texture at 61 or above needs
    /// the allocation in Load raised first; otherwise the assignment throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static Texture[] floorTextures;
    /// <summary>
    /// Eleven ceiling slots, 0 to 10, all assigned in Load. As in the wall and floor arrays, slot 0
    /// comes from texture/debug.
    /// </summary>
    public static Texture[] ceilingTextures;

    /// <summary>
    /// Root of the page tree built at the end of Load. Each branch passes child pages, optionally
    /// with an image and a number. Each leaf passes a title alone or with an image, a number, both,
    /// or two Constant values. Every items entry handed to a page is one that Load fills earlier,
    /// so no page receives a null slot from items.
    /// </summary>
    public static DatabasePage database;
    /// <summary>
    /// Filled last in Load by DatabaseUtil.FlattenDatabase from database. It stays null until the
    /// whole tree, including every grid the tree references, has been built.
    /// </summary>
    public static Dictionary<string, DatabasePage> flatDatabase;

    /// <summary>
    /// Order inside Load matters. Scenes and images are read first, then Texture wrappers, then
    /// BUILDING_IMAGES, items and the remaining grids, and only then the intro slides, cutscenes
    /// and database tree. Those last steps store whatever each field holds at the moment they run.
    /// If a step that reads a field were moved above the load that assigns it, it would store null,
    /// and nothing later would replace that null.
    /// </summary>
    public static void Load() {
      // Scenes are read before any image, but nothing later in Load reads these arrays, so their
      // position in Load does not affect the later steps.
      bridgeScene = ReadUtil.LoadScene("scene/bridge");
      shipScene = ReadUtil.LoadScene("scene/ship");
      quartersScene = ReadUtil.LoadScene("scene/quarters");
      arcadeScene = ReadUtil.LoadScene("scene/arcade");
      tableScene = ReadUtil.LoadScene("scene/table");
      tutorialStationScene = ReadUtil.LoadScene("scene/tutorialStation");
      tutorialScrapyardScene = ReadUtil.LoadScene("scene/tutorialScrapyard");

      // The image loads from here to the flags only assign fields and none reads another, so their
      // order among themselves is free. All of them must still precede the Texture,
      // BUILDING_IMAGES, cutscene and database steps that read them.
      title = ReadUtil.LoadImage("title");
      transitionDoorTop = ReadUtil.LoadImage("transitionDoorTop");
      transitionDoorBottom = ReadUtil.LoadImage("transitionDoorBottom");
      // Cutscene frames are read well before the cutscenes array at the end of Load, which is
      // their only user in this class.
      cutsceneShip = ReadUtil.LoadImage("cutscene/ship");
      cutsceneShipExplode1 = ReadUtil.LoadImage("cutscene/shipExplode1");
      cutsceneShipExplode2 = ReadUtil.LoadImage("cutscene/shipExplode2");
      cutsceneShipExplode3 = ReadUtil.LoadImage("cutscene/shipExplode3");
      cutsceneDebris = ReadUtil.LoadImage("cutscene/debris");
      cutsceneShipEat1 = ReadUtil.LoadImage("cutscene/shipEat1");
      cutsceneShipEat2 = ReadUtil.LoadImage("cutscene/shipEat2");
      cutsceneShipEat3 = ReadUtil.LoadImage("cutscene/shipEat3");
      cutsceneEyes = ReadUtil.LoadImage("cutscene/eyes");
      cutsceneJournies1 = ReadUtil.LoadImage("cutscene/journies1");
      cutsceneJournies2 = ReadUtil.LoadImage("cutscene/journies2");
      cutsceneJournies3 = ReadUtil.LoadImage("cutscene/journies3");
      cutsceneAchievements1 = ReadUtil.LoadImage("cutscene/achievements1");
      cutsceneAchievements2 = ReadUtil.LoadImage("cutscene/achievements2");
      cutsceneAchievements3 = ReadUtil.LoadImage("cutscene/achievements3");
      cutsceneCatto = ReadUtil.LoadImage("cutscene/catto");
      cutsceneDoggo = ReadUtil.LoadImage("cutscene/doggo");
      cutsceneRotingula1 = ReadUtil.LoadImage("cutscene/rotingula1");
      cutsceneRotingula2 = ReadUtil.LoadImage("cutscene/rotingula2");
      cutsceneRotingula3 = ReadUtil.LoadImage("cutscene/rotingula3");
      cutsceneSeed1 = ReadUtil.LoadImage("cutscene/seed1");
      cutsceneSeed2 = ReadUtil.LoadImage("cutscene/seed2");
      cutsceneSeed3 = ReadUtil.LoadImage("cutscene/seed3");
      cutsceneWink = ReadUtil.LoadImage("cutscene/wink");
      cutsceneFunnel1 = ReadUtil.LoadImage("cutscene/funnel1");
      cutsceneFunnel2 = ReadUtil.LoadImage("cutscene/funnel2");
      cutsceneFunnel3 = ReadUtil.LoadImage("cutscene/funnel3");
      // Structure grids must be loaded before the BUILDING_IMAGES registration further down, which
      // adds these same field values under numeric keys.
      biosphere = ReadUtil.LoadImage("structure/biosphere");
      conduit = ReadUtil.LoadImage("structure/conduit");
      crystal = ReadUtil.LoadImage("structure/crystal");
      dwelling = ReadUtil.LoadImage("structure/dwelling");
      explosionChamber = ReadUtil.LoadImage("structure/explosionChamber");
      extractor = ReadUtil.LoadImage("structure/extractor");
      factory = ReadUtil.LoadImage("structure/factory");
      garden = ReadUtil.LoadImage("structure/garden");
      hotel = ReadUtil.LoadImage("structure/hotel");
      lab = ReadUtil.LoadImage("structure/lab");
      mine = ReadUtil.LoadImage("structure/mine");
      refinery = ReadUtil.LoadImage("structure/refinery");
      road = ReadUtil.LoadImage("structure/road");
      sunlightAbsorber = ReadUtil.LoadImage("structure/sunlightAbsorber");
      wall = ReadUtil.LoadImage("structure/wall");
      yard = ReadUtil.LoadImage("structure/yard");
      incinerator = ReadUtil.LoadImage("structure/incinerator");
      picker = ReadUtil.LoadImage("structure/picker");
      nursery = ReadUtil.LoadImage("structure/nursery");
      heatPump = ReadUtil.LoadImage("structure/heatPump");
      // None of these four misc grids is passed on within Load; other code reaches them only
      // through their fields.
      cobweb = ReadUtil.LoadImage("misc/cobweb");
      planetSkybox = ReadUtil.LoadImage("misc/planet");
      tv = ReadUtil.LoadImage("misc/tv");
      mazeBase = ReadUtil.LoadImage("misc/mazeBase");

      // The flag files are named en-gb, en-us, es and jp, while the field names drop the hyphen,
      // as in enGb.
      enGb = ReadUtil.LoadImage("flags/en-gb");
      enUs = ReadUtil.LoadImage("flags/en-us");
      es = ReadUtil.LoadImage("flags/es");
      jp = ReadUtil.LoadImage("flags/jp");

      // The array lengths are fixed here and must exceed the highest index assigned below. The
      // highest indices are 90 for walls, 60 for floors and 10 for ceilings, which gives lengths
      // 91, 61 and 11.
      wallTextures = new Texture[91];
      floorTextures = new Texture[61];
      ceilingTextures = new Texture[11];

      // Slot 0 of all three texture arrays comes from texture/debug, loaded three times into three
      // separate Texture objects.
      wallTextures[0] = new Texture(ReadUtil.LoadImage("texture/debug"));

      // This 32 by 32 grid is built in code instead of loaded from a file. Every cell is set to
      // 16, which gives a uniform image that becomes wall slot 73.
      short[,] stationDoorFrame = new short[32, 32];
      // Both loops cover the full 0 to 31 range, so no cell keeps the default 0 of a newly
      // allocated short array.
      for (int x=0;x<32;x++) { for (int y=0;y<32;y++) { stationDoorFrame[x,y] = 16; } }
      // No field keeps stationDoorFrame; only the Texture at slot 73 was given it. Index 73 is
      // filled before the station run that starts at 1, but only the index decides where it lands.
      wallTextures[73] = new Texture(stationDoorFrame);

      // Station wall
      wallTextures[1] = new Texture(ReadUtil.LoadImage("texture/wall/stationWall"));
      // Station wall slots 1 to 15 are assigned in order. Later station textures sit at 69 to 71,
      // 73 to 77, 79 and 89, so station textures do not form one contiguous block.
      wallTextures[2] = new Texture(ReadUtil.LoadImage("texture/wall/stationWall2"));
      wallTextures[3] = new Texture(ReadUtil.LoadImage("texture/wall/stationWindow"));
      // Slots built from an A and a B file use the two-grid Texture constructor, always with A
      // first. Slot 16 below is the only two-grid slot whose animated field Load then sets to
      // false.
      wallTextures[4] = new Texture(ReadUtil.LoadImage("texture/wall/stationBankA"), ReadUtil.LoadImage("texture/wall/stationBankB"));
      wallTextures[5] = new Texture(ReadUtil.LoadImage("texture/wall/stationDoorClosed"));
      wallTextures[6] = new Texture(ReadUtil.LoadImage("texture/wall/stationDoorOpen"));
      wallTextures[7]= new Texture(ReadUtil.LoadImage("texture/wall/stationScratchedWindow"));
      wallTextures[8]= new Texture(ReadUtil.LoadImage("texture/wall/stationScratchedClosedDoor"));
      wallTextures[9] = new Texture(ReadUtil.LoadImage("texture/wall/stationBar"));
      wallTextures[10] = new Texture(ReadUtil.LoadImage("texture/wall/stationStool"));
      wallTextures[11] = new Texture(ReadUtil.LoadImage("texture/wall/stationArcadeA"), ReadUtil.LoadImage("texture/wall/stationArcadeB"));
      wallTextures[12] = new Texture(ReadUtil.LoadImage("texture/wall/stationDeskAndChairA"), ReadUtil.LoadImage("texture/wall/stationDeskAndChairB"));
      // Slot 89 is assigned among the station entries although its number is far from theirs; the
      // index, not the position in Load, decides where it lands.
      wallTextures[89] = new Texture(ReadUtil.LoadImage("texture/wall/stationAdministrationDeskA"), ReadUtil.LoadImage("texture/wall/stationAdministrationDeskB"));
      wallTextures[13] = new Texture(ReadUtil.LoadImage("texture/wall/stationPartsDoorA"), ReadUtil.LoadImage("texture/wall/stationPartsDoorB"));
      wallTextures[14] = new Texture(ReadUtil.LoadImage("texture/wall/stationBarDoor"));
      wallTextures[15] = new Texture(ReadUtil.LoadImage("texture/wall/stationPirateDoor"));
      // Station TV, debris and adverts use 69 to 71 and 74 to 77. They skip 72 and 73, which hold
      // the cargo worker and the door frame built in code.
      wallTextures[69] = new Texture(ReadUtil.LoadImage("texture/wall/stationTv"));
      wallTextures[70] = new Texture(ReadUtil.LoadImage("texture/wall/stationDebris1A"), ReadUtil.LoadImage("texture/wall/stationDebris1B"));
      wallTextures[71] = new Texture(ReadUtil.LoadImage("texture/wall/stationDebris2"));
      wallTextures[74] = new Texture(ReadUtil.LoadImage("texture/wall/stationAdvert1"));
      wallTextures[75] = new Texture(ReadUtil.LoadImage("texture/wall/stationAdvert2"));
      wallTextures[76] = new Texture(ReadUtil.LoadImage("texture/wall/stationAdvert3"));
      wallTextures[77] = new Texture(ReadUtil.LoadImage("texture/wall/stationAdvertStaticA"), ReadUtil.LoadImage("texture/wall/stationAdvertStaticB"));
      // Slot 78, between 77 and 79, is filled by an inline string further down rather than from a
      // file.
      wallTextures[79] = new Texture(ReadUtil.LoadImage("texture/wall/stationCooler"));
      // pirateKiosk has no station prefix in its file name but is assigned among the station
      // slots, at 80.
      wallTextures[80] = new Texture(ReadUtil.LoadImage("texture/wall/pirateKioskA"), ReadUtil.LoadImage("texture/wall/pirateKioskB"));

      // Slots 26, 78 and 82 are not loaded from files. ArrayUtil.ConvertRlesToShorts turns each
      // comma-separated string into a grid of the width and height passed after it, 32 by 32 here.
      // Editing one of these images means editing its string and keeping what it expands to
      // consistent with that 32 by 32 size.
      wallTextures[26] = new Texture(ArrayUtil.ConvertRlesToShorts("0,0,3,10,1,2,3,2,1,1,3,2,1,1,3,3,1,1,3,17,1,1,3,1,1,3,3,3,0,1,1,2,3,3,1,2,3,8,1,1,3,4,1,3,3,3,1,2,3,2,0,1,2,1,0,1,3,4,1,2,3,14,1,1,3,1,1,2,3,1,1,2,3,2,0,1,2,2,0,1,3,3,1,2,3,14,1,3,3,5,0,5,1,1,3,2,1,1,3,3,1,3,3,3,1,3,3,4,1,3,3,1,0,3,10,4,0,3,1,2,3,4,1,1,3,5,1,2,3,6,0,2,2,1,10,9,0,2,1,2,3,4,1,2,3,3,1,1,3,5,0,1,10,14,0,2,3,7,1,2,3,4,1,1,0,1,10,5,0,3,10,2,0,3,10,3,2,1,0,1,3,1,1,2,3,3,1,2,3,5,0,1,10,5,15,2,2,1,8,2,2,1,15,2,10,4,2,1,0,1,1,1,3,4,1,2,3,1,1,2,3,1,0,1,10,4,7,1,15,10,7,1,10,3,0,1,1,2,3,3,1,2,3,2,1,2,0,1,10,4,15,3,7,6,15,3,10,4,0,1,1,1,3,3,1,1,3,1,0,2,1,2,0,1,10,3,7,1,15,2,7,1,0,2,8,2,0,2,7,1,15,2,7,1,10,3,0,1,1,1,3,1,0,2,1,1,0,1,10,2,0,2,10,4,7,1,15,2,0,8,15,2,7,1,10,3,2,1,0,2,10,1,2,1,0,2,10,3,0,1,10,1,2,1,10,2,8,1,15,2,0,8,15,2,8,1,10,3,2,1,0,1,10,3,0,2,10,4,0,1,2,2,10,1,2,1,8,1,15,2,0,2,8,2,0,2,15,2,8,1,2,1,10,1,2,2,0,1,10,4,0,2,10,4,0,1,2,3,10,1,2,1,8,3,10,4,8,3,10,2,2,2,10,1,0,1,10,4,0,2,10,3,0,1,10,1,2,2,4,1,10,1,2,12,4,1,2,2,10,2,0,1,10,3,0,2,2,1,10,1,0,2,10,1,2,2,4,2,0,1,7,1,15,3,0,1,7,1,15,3,0,1,4,2,2,3,10,1,0,2,2,2,0,1,3,1,0,4,10,3,2,1,4,1,0,1,7,1,15,3,0,1,7,1,15,3,0,1,4,1,2,1,10,3,0,5,1,1,3,1,0,1,2,2,0,2,10,4,0,1,7,1,15,3,0,1,7,1,15,3,0,1,2,1,10,4,0,1,2,2,0,1,1,2,3,2,0,2,2,1,0,1,10,4,0,1,7,1,15,3,0,1,7,1,15,3,0,1,10,5,0,1,2,1,0,1,1,1,3,4,1,1,3,1,0,2,10,3,2,1,0,1,7,1,15,3,0,1,7,1,15,3,0,1,2,2,10,2,0,3,1,1,3,7,1,2,0,1,10,2,2,1,0,1,7,4,0,1,7,4,0,1,2,1,10,3,0,1,1,2,3,10,0,1,10,4,0,9,10,4,0,1,1,1,3,1,1,2,3,9,1,1,0,1,10,2,2,1,10,10,2,1,10,2,0,1,1,1,3,1,1,1,3,9,1,3,0,1,10,2,2,3,10,1,2,2,10,1,2,3,10,2,0,1,1,1,3,10,1,1,3,2,1,1,3,1,1,1,0,1,2,1,10,2,2,7,10,2,0,1,1,2,3,9,1,1,3,1,1,1,3,4,1,1,0,2,2,1,10,6,2,1,0,2,1,3,3,9,1,3,3,4,1,3,0,8,1,1,3,2,1,1,3,10,1,1,3,7,1,2,3,3,1,1,3,2,1,3,3,1,1,1,3,19,1,2,3,2,1,6,3,12,", 32, 32));
      wallTextures[78] = new Texture(ArrayUtil.ConvertRlesToShorts("0,0,16,47,0,7,16,20,0,14,16,16,0,17,16,14,0,19,16,13,0,19,16,12,0,3,16,1,0,17,16,11,0,3,16,1,0,9,4,2,0,6,16,11,0,3,16,1,0,4,4,2,0,3,4,2,0,7,16,10,0,8,4,2,0,3,4,2,0,2,16,1,0,4,16,9,0,9,4,2,0,7,16,2,0,3,16,9,0,19,16,1,0,3,16,9,0,22,16,10,0,22,16,10,0,22,16,10,0,2,16,1,0,10,15,3,0,5,16,11,0,2,16,1,0,8,15,5,0,5,16,10,0,3,16,1,0,8,15,2,0,2,15,1,0,5,16,10,0,3,16,1,0,8,15,1,0,9,16,10,0,23,16,9,0,19,16,1,0,3,16,9,0,8,16,1,0,10,16,1,0,3,16,9,0,8,16,1,0,10,16,1,0,3,16,9,0,14,16,2,0,3,16,1,0,3,16,9,0,11,16,5,0,6,16,11,0,9,16,7,0,5,16,11,0,5,16,1,0,3,16,8,0,4,16,12,0,4,16,2,0,2,16,9,0,3,16,12,0,3,16,4,0,1,16,9,0,3,16,12,0,3,16,4,0,1,16,9,0,2,16,13,0,2,16,5,0,1,16,10,0,1,16,13,0,2,16,16,0,1,16,7,", 32, 32));
      // All three inline strings end with a comma just before the closing quote and pass 32 and 32
      // as the size; keep that form when editing them.
      wallTextures[82] = new Texture(ArrayUtil.ConvertRlesToShorts("0,0,7,1,8,1,7,1,8,1,7,8,15,1,7,10,8,1,7,4,15,1,7,4,8,1,7,10,15,1,7,8,8,1,7,1,8,1,7,4,15,1,7,4,8,11,15,1,7,10,8,1,7,4,15,1,7,4,8,1,7,11,8,10,7,5,15,1,7,4,8,1,7,26,15,1,7,1,8,1,7,2,8,1,7,1,15,2,7,2,15,1,7,1,15,1,7,1,15,1,7,2,15,1,7,1,15,2,7,1,15,3,7,1,15,1,7,2,15,1,7,1,15,1,7,3,8,1,7,2,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,2,7,1,15,1,7,1,15,1,7,2,15,1,7,1,15,1,7,1,15,2,7,1,15,1,7,2,8,3,7,3,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,2,7,1,15,1,7,2,15,3,7,1,15,1,7,1,15,2,7,8,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,2,15,1,7,1,15,1,7,2,15,1,7,1,15,1,7,1,15,1,7,2,15,1,7,8,15,2,7,2,15,3,7,1,15,1,7,2,15,1,7,1,15,2,7,1,15,1,7,1,15,1,7,1,15,1,7,2,15,1,7,37,15,3,7,2,15,2,7,2,15,3,7,1,15,1,7,1,15,1,7,1,15,2,7,1,15,1,7,1,15,1,7,7,15,2,7,3,8,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,2,15,1,7,1,15,1,7,6,15,1,7,3,8,1,7,1,8,1,7,1,15,1,7,1,15,1,7,1,15,3,7,1,15,1,7,1,15,1,7,1,15,2,7,1,15,3,7,3,15,1,7,2,15,1,7,1,8,1,7,3,8,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,1,15,1,7,3,15,1,7,2,15,1,7,4,15,1,7,5,8,1,7,1,15,2,7,2,15,1,7,1,15,1,7,2,15,1,7,2,15,2,7,2,15,1,7,5,15,1,7,1,15,1,7,5,8,1,7,21,15,3,7,1,15,1,7,5,8,1,7,25,15,1,7,2,5,32,8,32,0,32,7,33,15,5,7,3,15,5,7,3,15,5,7,3,15,5,7,2,15,2,7,4,8,1,7,1,15,2,7,4,8,1,7,1,15,2,7,4,8,1,7,1,15,2,7,4,8,1,7,1,15,1,7,2,15,2,7,1,8,1,7,1,15,1,7,2,15,2,7,1,8,1,7,1,15,1,7,2,15,2,7,1,8,1,7,1,15,1,7,2,15,2,7,1,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,5,8,1,7,1,15,1,7,1,8,2,7,2,8,1,7,1,15,1,7,1,8,2,7,2,8,1,7,1,15,1,7,1,8,2,7,2,8,1,7,1,15,1,7,1,8,2,7,2,8,1,7,1,15,1,7,4,8,2,7,1,15,1,7,4,8,2,7,1,15,1,7,4,8,2,7,1,15,1,7,4,8,2,7,2,8,5,7,3,8,5,7,3,8,5,7,3,8,5,7,2,", 32, 32));

      // Slot 16 receives two grids, but its animated field is set to false on the same line,
      // straight after construction. Whatever Texture does with the second grid, this slot ends
      // Load marked as not animated.
      wallTextures[16] = new Texture(ReadUtil.LoadImage("texture/wall/shipWallA"), ReadUtil.LoadImage("texture/wall/shipWallB")); wallTextures[16].animated = false;
      wallTextures[17] = new Texture(ReadUtil.LoadImage("texture/wall/shipDecor"));
      wallTextures[18] = new Texture(ReadUtil.LoadImage("texture/wall/shipWindow"));
      wallTextures[19] = new Texture(ReadUtil.LoadImage("texture/wall/shipDoorOpen"));
      wallTextures[20] = new Texture(ReadUtil.LoadImage("texture/wall/shipDoorClosed"));
      wallTextures[21] = new Texture(ReadUtil.LoadImage("texture/wall/shipHold"));
      wallTextures[22] = new Texture(ReadUtil.LoadImage("texture/wall/shipCoreA"), ReadUtil.LoadImage("texture/wall/shipCoreB"));
      wallTextures[23] = new Texture(ReadUtil.LoadImage("texture/wall/shipKioskA"), ReadUtil.LoadImage("texture/wall/shipKioskB"));
      wallTextures[24] = new Texture(ReadUtil.LoadImage("texture/wall/shipChair"));
      wallTextures[25] = new Texture(ReadUtil.LoadImage("texture/wall/shipRailing"));
      // The ship run skips slot 26 here because slot 26 is the inline-string texture assigned
      // above.
      wallTextures[27] = new Texture(ReadUtil.LoadImage("texture/wall/shipExterior"));
      wallTextures[28] = new Texture(ReadUtil.LoadImage("texture/wall/shipSink"));
      wallTextures[29] = new Texture(ReadUtil.LoadImage("texture/wall/shipJohn"));
      wallTextures[30] = new Texture(ReadUtil.LoadImage("texture/wall/shipLeftView"));
      wallTextures[31] = new Texture(ReadUtil.LoadImage("texture/wall/shipCentreViewA"), ReadUtil.LoadImage("texture/wall/shipCentreViewB"));
      safeShipCentreView = new Texture(wallTextures[31]);
      wallTextures[81] = new Texture(ReadUtil.LoadImage("texture/wall/shipDestructViewA"), ReadUtil.LoadImage("texture/wall/shipDestructViewB"));
      wallTextures[32] = new Texture(ReadUtil.LoadImage("texture/wall/shipRightView"));
      wallTextures[33] = new Texture(ReadUtil.LoadImage("texture/wall/shipDesk"));

      // Both ship wall 2 variants are loaded before slot 34 because slot 34 is constructed from
      // safeShipWall2. Moving slot 34 above this line would pass null to Texture.
      emptyShipWall2 = new Texture(ReadUtil.LoadImage("texture/wall/shipWall2E"));
      safeShipWall2 = new Texture(ReadUtil.LoadImage("texture/wall/shipWall2A"), ReadUtil.LoadImage("texture/wall/shipWall2B"));
      wallTextures[34] = new Texture(safeShipWall2);
      wallTextures[35] = new Texture(ReadUtil.LoadImage("texture/wall/shipBed"));
      wallTextures[36] = new Texture(ReadUtil.LoadImage("texture/wall/shipMachine"));
      wallTextures[37] = new Texture(ReadUtil.LoadImage("texture/wall/shipMachine2A"), ReadUtil.LoadImage("texture/wall/shipMachine2B"));
      wallTextures[38] = new Texture(ReadUtil.LoadImage("texture/wall/shipConsole"));
      wallTextures[39] = new Texture(ReadUtil.LoadImage("texture/wall/shipCargoReadoutA"), ReadUtil.LoadImage("texture/wall/shipCargoReadoutB"));

      // The shelf file is read once and then passed three times, so slots 40 to 42 all come from
      // that single read.
      emptyShelves = new Texture(ReadUtil.LoadImage("texture/wall/shipShelves"));
      wallTextures[40] = new Texture(emptyShelves);
      wallTextures[41] = new Texture(emptyShelves);
      wallTextures[42] = new Texture(emptyShelves);
      // Ship wall 3, the airlock parts and ship wall 4 take 83 to 88, right after the
      // inline-string slot 82.
      wallTextures[83] = new Texture(ReadUtil.LoadImage("texture/wall/shipWall3"));
      wallTextures[84] = new Texture(ReadUtil.LoadImage("texture/wall/shipAirlockOpen"));
      wallTextures[85] = new Texture(ReadUtil.LoadImage("texture/wall/shipAirlockClosed"));
      wallTextures[86] = new Texture(ReadUtil.LoadImage("texture/wall/airlockLightA"), ReadUtil.LoadImage("texture/wall/airlockLightB"));
      wallTextures[87] = new Texture(ReadUtil.LoadImage("texture/wall/airlockWall"));
      wallTextures[88] = new Texture(ReadUtil.LoadImage("texture/wall/shipWall4"));

      // Cargobay
      wallTextures[43] = new Texture(ReadUtil.LoadImage("texture/wall/cargoRaw"));
      // Cargo walls fill 43 to 48, directly after the shelves at 40 to 42; the two-grid cargo
      // worker sits apart at 72.
      wallTextures[44] = new Texture(ReadUtil.LoadImage("texture/wall/cargoProcessed"));
      wallTextures[45] = new Texture(ReadUtil.LoadImage("texture/wall/cargoNon"));
      wallTextures[46] = new Texture(ReadUtil.LoadImage("texture/wall/cargoValuable"));
      wallTextures[47] = new Texture(ReadUtil.LoadImage("texture/wall/cargoAddon"));
      wallTextures[48] = new Texture(ReadUtil.LoadImage("texture/wall/cargoCrazy"));
      wallTextures[72] = new Texture(ReadUtil.LoadImage("texture/wall/cargoWorkerA"), ReadUtil.LoadImage("texture/wall/cargoWorkerB"));

      // Arcade machine
      wallTextures[49] = new Texture(ReadUtil.LoadImage("texture/wall/mazeWall"));
      // Maze textures fill 49 to 59, 61 and 90, so slot 60 is the gap in this stretch.
      wallTextures[50] = new Texture(ReadUtil.LoadImage("texture/wall/mazeGoal"));
      wallTextures[51] = new Texture(ReadUtil.LoadImage("texture/wall/mazeMap"));
      wallTextures[52] = new Texture(ReadUtil.LoadImage("texture/wall/mazeDoorClosedA"), ReadUtil.LoadImage("texture/wall/mazeDoorClosedB"));
      wallTextures[53] = new Texture(ReadUtil.LoadImage("texture/wall/mazeDoorOpenA"), ReadUtil.LoadImage("texture/wall/mazeDoorOpenB"));
      wallTextures[54] = new Texture(ReadUtil.LoadImage("texture/wall/mazeJefferiesTube"));
      wallTextures[55] = new Texture(ReadUtil.LoadImage("texture/wall/mazeCoreSurround"));
      wallTextures[56] = new Texture(ReadUtil.LoadImage("texture/wall/mazeCoreInteriorA"), ReadUtil.LoadImage("texture/wall/mazeCoreInteriorB"));
      wallTextures[57] = new Texture(ReadUtil.LoadImage("texture/wall/mazeWindow"));
      // From here on, the wall array also holds maze pickups and enemies loaded from
      // texture/entity, so wallTextures is not limited to wall surfaces.
      wallTextures[58] = new Texture(ReadUtil.LoadImage("texture/entity/mazePointsA"), ReadUtil.LoadImage("texture/entity/mazePointsB"));
      wallTextures[59] = new Texture(ReadUtil.LoadImage("texture/entity/mazeBaddyA"), ReadUtil.LoadImage("texture/entity/mazeBaddyB"));
      wallTextures[61] = new Texture(ReadUtil.LoadImage("texture/entity/mazeKeyA"), ReadUtil.LoadImage("texture/entity/mazeKeyB"));
      // Slot 90 is the highest wall index, which is why the array allocated above has length 91.
      wallTextures[90] = new Texture(ReadUtil.LoadImage("texture/entity/mazeHealthA"), ReadUtil.LoadImage("texture/entity/mazeHealthB"));

      // Entities
      wallTextures[62] = new Texture(ReadUtil.LoadImage("texture/entity/cattoA"), ReadUtil.LoadImage("texture/entity/cattoB"));
      // Entity slots 62 to 68 all use A and B pairs from texture/entity.
      wallTextures[63] = new Texture(ReadUtil.LoadImage("texture/entity/beeboopA"), ReadUtil.LoadImage("texture/entity/beeboopB"));
      wallTextures[64] = new Texture(ReadUtil.LoadImage("texture/entity/vectronA"), ReadUtil.LoadImage("texture/entity/vectronB"));
      wallTextures[65] = new Texture(ReadUtil.LoadImage("texture/entity/lintorianA"), ReadUtil.LoadImage("texture/entity/lintorianB"));
      wallTextures[66] = new Texture(ReadUtil.LoadImage("texture/entity/grogAA"), ReadUtil.LoadImage("texture/entity/grogAB"));
      wallTextures[67] = new Texture(ReadUtil.LoadImage("texture/entity/grogBA"), ReadUtil.LoadImage("texture/entity/grogBB"));
      wallTextures[68] = new Texture(ReadUtil.LoadImage("texture/entity/doggoA"), ReadUtil.LoadImage("texture/entity/doggoB"));

      // Floor slots are assigned in index order from 0 to 60. Each comes from one file under
      // texture/floor, except slot 0, which reuses texture/debug.
      floorTextures[0] = new Texture(ReadUtil.LoadImage("texture/debug"));
      floorTextures[1] = new Texture(ReadUtil.LoadImage("texture/floor/blueMetal"));
      floorTextures[2] = new Texture(ReadUtil.LoadImage("texture/floor/greenMetal"));
      floorTextures[3] = new Texture(ReadUtil.LoadImage("texture/floor/redMetal"));
      floorTextures[4] = new Texture(ReadUtil.LoadImage("texture/floor/purpleMetal"));
      floorTextures[5] = new Texture(ReadUtil.LoadImage("texture/floor/goldMetal"));
      floorTextures[6] = new Texture(ReadUtil.LoadImage("texture/floor/grate"));
      floorTextures[7] = new Texture(ReadUtil.LoadImage("texture/floor/greenMetalNW"));
      floorTextures[8] = new Texture(ReadUtil.LoadImage("texture/floor/greenMetalNE"));
      floorTextures[9] = new Texture(ReadUtil.LoadImage("texture/floor/greenMetalSW"));
      floorTextures[10] = new Texture(ReadUtil.LoadImage("texture/floor/greenMetalSE"));
      floorTextures[11] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalNW"));
      floorTextures[12] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalNE"));
      floorTextures[13] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalSW"));
      floorTextures[14] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetalSE"));
      floorTextures[15] = new Texture(ReadUtil.LoadImage("texture/floor/turquoiseMetal"));
      floorTextures[16] = new Texture(ReadUtil.LoadImage("texture/floor/matting"));
      floorTextures[17] = new Texture(ReadUtil.LoadImage("texture/floor/blueCarpet"));
      floorTextures[18] = new Texture(ReadUtil.LoadImage("texture/floor/purpleCarpet"));
      // Path pieces come in one family per colour: a junction for each of N, E, S and W, straight
      // NS and WE pieces, and four corners. Turquoise uses 19 to 28, green 33 to 42 and gold 50 to
      // 59, with the X crossings for turquoise, green and gold at 43, 44 and 45.
      floorTextures[19] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathJunctionN"));
      floorTextures[20] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathJunctionE"));
      floorTextures[21] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathJunctionS"));
      floorTextures[22] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathJunctionW"));
      floorTextures[23] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathNS"));
      floorTextures[24] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathWE"));
      floorTextures[25] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathNW"));
      floorTextures[26] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathNE"));
      floorTextures[27] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathSW"));
      floorTextures[28] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathSE"));
      floorTextures[29] = new Texture(ReadUtil.LoadImage("texture/floor/tile"));

      // Airlock floors sit at 30 to 32, while the reversed station variant is placed last, at 60,
      // rather than beside them.
      floorTextures[30] = new Texture(ReadUtil.LoadImage("texture/floor/airlock"));
      floorTextures[31] = new Texture(ReadUtil.LoadImage("texture/floor/airlockAndMatting"));
      floorTextures[32] = new Texture(ReadUtil.LoadImage("texture/floor/airlockAndStation"));
      floorTextures[33] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathJunctionN"));
      floorTextures[34] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathJunctionE"));
      floorTextures[35] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathJunctionS"));
      floorTextures[36] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathJunctionW"));
      floorTextures[37] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathNS"));
      floorTextures[38] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathWE"));
      floorTextures[39] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathNW"));
      floorTextures[40] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathNE"));
      floorTextures[41] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathSW"));
      floorTextures[42] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathSE"));
      floorTextures[43] = new Texture(ReadUtil.LoadImage("texture/floor/turquoisePathX"));
      floorTextures[44] = new Texture(ReadUtil.LoadImage("texture/floor/greenPathX"));
      floorTextures[45] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathX"));
      floorTextures[46] = new Texture(ReadUtil.LoadImage("texture/floor/goldMetalNW"));
      floorTextures[47] = new Texture(ReadUtil.LoadImage("texture/floor/goldMetalNE"));
      floorTextures[48] = new Texture(ReadUtil.LoadImage("texture/floor/goldMetalSW"));
      floorTextures[49] = new Texture(ReadUtil.LoadImage("texture/floor/goldMetalSE"));
      floorTextures[50] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathJunctionN"));
      floorTextures[51] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathJunctionE"));
      floorTextures[52] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathJunctionS"));
      floorTextures[53] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathJunctionW"));
      floorTextures[54] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathNS"));
      floorTextures[55] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathWE"));
      floorTextures[56] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathNW"));
      floorTextures[57] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathNE"));
      floorTextures[58] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathSW"));
      floorTextures[59] = new Texture(ReadUtil.LoadImage("texture/floor/goldPathSE"));
      floorTextures[60] = new Texture(ReadUtil.LoadImage("texture/floor/airlockAndStationReversed"));

      ceilingTextures[0] = new Texture(ReadUtil.LoadImage("texture/debug"));
      // Ceiling corners NW, NE, SW and SE are at 4 to 7, in the same order as the floor corner
      // sets such as greenMetal at 7 to 10.
      ceilingTextures[1] = new Texture(ReadUtil.LoadImage("texture/ceiling/metal"));
      ceilingTextures[2] = new Texture(ReadUtil.LoadImage("texture/ceiling/window"));
      ceilingTextures[3] = new Texture(ReadUtil.LoadImage("texture/ceiling/grate"));
      ceilingTextures[4] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalNW"));
      ceilingTextures[5] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalNE"));
      ceilingTextures[6] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalSW"));
      ceilingTextures[7] = new Texture(ReadUtil.LoadImage("texture/ceiling/metalSE"));
      ceilingTextures[8] = new Texture(ReadUtil.LoadImage("texture/ceiling/scratchedWindow"));
      ceilingTextures[9] = new Texture(ReadUtil.LoadImage("texture/ceiling/light"));
      ceilingTextures[10] = new Texture(ReadUtil.LoadImage("texture/ceiling/airlock"));

      // Keys are added with Add rather than assigned by index, so running Load a second time would
      // add the same keys to the same collection again. The keys recur in the database tree, where
      // each structure page passes its grid with the same number; for example, yard is paired with
      // 109 in both places.
      Constant.BUILDING_IMAGES.Add(109, yard);
      Constant.BUILDING_IMAGES.Add(192, road);
      Constant.BUILDING_IMAGES.Add(196, conduit);
      Constant.BUILDING_IMAGES.Add(95, wall);
      Constant.BUILDING_IMAGES.Add(94, garden);
      Constant.BUILDING_IMAGES.Add(103, dwelling);
      Constant.BUILDING_IMAGES.Add(110, sunlightAbsorber);
      Constant.BUILDING_IMAGES.Add(157, heatPump);
      Constant.BUILDING_IMAGES.Add(111, explosionChamber);
      Constant.BUILDING_IMAGES.Add(105, mine);
      Constant.BUILDING_IMAGES.Add(106, extractor);
      Constant.BUILDING_IMAGES.Add(107, refinery);
      Constant.BUILDING_IMAGES.Add(108, factory);
      Constant.BUILDING_IMAGES.Add(122, biosphere);
      Constant.BUILDING_IMAGES.Add(123, hotel);
      Constant.BUILDING_IMAGES.Add(124, lab);
      Constant.BUILDING_IMAGES.Add(125, crystal);
      // The keys for incinerator, picker and nursery, 112, 113 and 117, match the numbers on their
      // pages under Active buildings.
      Constant.BUILDING_IMAGES.Add(112, incinerator);
      Constant.BUILDING_IMAGES.Add(113, picker);
      Constant.BUILDING_IMAGES.Add(117, nursery);

      // 263 slots, so that the highest filled index, 262 for the friend ship, fits. Entries are
      // filled out of numeric order, such as 66 after 70 and 130 after 161, and the database tree
      // later reads many of them by index.
      items = new short[263][,];
      // Lithrogen
      items[1] = ReadUtil.LoadImage("item/lithrogen");
      // Calcygen
      items[2] = ReadUtil.LoadImage("item/calcygen");
      // Potanium
      items[3] = ReadUtil.LoadImage("item/potanium");
      // Ranium
      items[4] = ReadUtil.LoadImage("item/ranium");
      // Chronc
      items[5] = ReadUtil.LoadImage("item/chronc");
      // Cobron
      items[6] = ReadUtil.LoadImage("item/cobron");
      // Ird
      items[7] = ReadUtil.LoadImage("item/ird");
      // Nipper
      items[8] = ReadUtil.LoadImage("item/nipper");
      // Subalt
      items[9] = ReadUtil.LoadImage("item/subalt");
      // Gomium
      items[10] = ReadUtil.LoadImage("item/gomium");
      // Nitygen
      items[11] = ReadUtil.LoadImage("item/nitygen");
      // Silitz
      items[12] = ReadUtil.LoadImage("item/silitz");
      // Susnic
      items[13] = ReadUtil.LoadImage("item/susnic");
      // Letin
      items[14] = ReadUtil.LoadImage("item/letin");
      // Oxorine
      items[15] = ReadUtil.LoadImage("item/oxorine");
      // Plasnon
      items[16] = ReadUtil.LoadImage("item/plasnon");
      // Oracot
      items[18] = ReadUtil.LoadImage("item/oracot");
      // Dreng
      items[19] = ReadUtil.LoadImage("item/dreng");
      // Bubble
      items[21] = ReadUtil.LoadImage("item/bubble");
      // Salad
      items[22] = ReadUtil.LoadImage("item/salad");

      // Lithrogen canister
      items[32] = ReadUtil.LoadImage("item/lithrogenCanister");
      // Condensed calcygen
      items[33] = ReadUtil.LoadImage("item/condensedCalcygen");
      // Potanium lattice
      items[34] = ReadUtil.LoadImage("item/potaniumLattice");
      // Powdered ranium
      items[35] = ReadUtil.LoadImage("item/powderedRanium");
      // Chronc bar
      items[36] = ReadUtil.LoadImage("item/chroncBar");
      // Refined cobron
      items[37] = ReadUtil.LoadImage("item/refinedCobron");
      // Ird bar
      items[38] = ReadUtil.LoadImage("item/irdBar");
      // Nipper bar
      items[39] = ReadUtil.LoadImage("item/nipperBar");
      // Subalt bar
      items[40] = ReadUtil.LoadImage("item/subaltBar");
      // Gomium bar
      items[41] = ReadUtil.LoadImage("item/gomiumBar");
      // Nitygen canister
      items[42] = ReadUtil.LoadImage("item/nitygenCanister");
      // Silitz pellets
      items[43] = ReadUtil.LoadImage("item/silitzPellets");
      // Refined susnic
      items[44] = ReadUtil.LoadImage("item/refinedSusnic");
      // Letin rod
      items[45] = ReadUtil.LoadImage("item/letinRod");
      // Oxorine canister
      items[46] = ReadUtil.LoadImage("item/oxorineCanister");
      // Meteor
      items[47] = ReadUtil.LoadImage("item/meteor");
      // Pollution canister
      items[48] = ReadUtil.LoadImage("item/pollutionCanister");
      // Old parts
      items[49] = ReadUtil.LoadImage("item/oldParts");

      // Silird
      items[64] = ReadUtil.LoadImage("item/silird");
      // Calron
      items[65] = ReadUtil.LoadImage("item/calron");
      // Chrosnic
      items[67] = ReadUtil.LoadImage("item/chrosnic");
      // Potron
      items[68] = ReadUtil.LoadImage("item/potron");
      // Rantin
      items[69] = ReadUtil.LoadImage("item/rantin");
      // Lemium
      items[70] = ReadUtil.LoadImage("item/lemium");
      // Firework
      items[66] = ReadUtil.LoadImage("item/firework");

      // Organics
      items[96] = ReadUtil.LoadImage("item/organics");
      // Worker
      items[97] = ReadUtil.LoadImage("item/worker");

      // Oracot seed
      items[114] = ReadUtil.LoadImage("item/oracotSeed");
      // Puff seed
      items[118] = ReadUtil.LoadImage("item/puffSeed");
      // Dreng seed
      items[154] = ReadUtil.LoadImage("item/drengSeed");
      // Bubble seed
      items[158] = ReadUtil.LoadImage("item/bubbleSeed");

      // Fuel pump
      items[126] = ReadUtil.LoadImage("item/fuelPump");
      // Juice
      items[128] = ReadUtil.LoadImage("item/juice");
      // Fluff
      items[129] = ReadUtil.LoadImage("item/fluff");
      // Enriched ranium
      items[131] = ReadUtil.LoadImage("item/enrichedRanium");
      // Support
      items[132] = ReadUtil.LoadImage("item/support");
      // Crayons
      items[133] = ReadUtil.LoadImage("item/crayons");
      // Plating
      items[134] = ReadUtil.LoadImage("item/plating");
      // Conductor
      items[135] = ReadUtil.LoadImage("item/conductor");
      // Sunlight cup
      items[136] = ReadUtil.LoadImage("item/sunlightCup");
      // Valuables
      items[137] = ReadUtil.LoadImage("item/valuables");
      // Fuel
      items[138] = ReadUtil.LoadImage("item/fuel");
      // Glass
      items[139] = ReadUtil.LoadImage("item/glass");
      // Poison
      items[140] = ReadUtil.LoadImage("item/poison");
      // Soft plating
      items[141] = ReadUtil.LoadImage("item/softPlating");
      // Plasnon canister
      items[142] = ReadUtil.LoadImage("item/plasnonCanister");
      // Stiff fibres
      items[143] = ReadUtil.LoadImage("item/stiffFibres");
      // Seed tray
      items[161] = ReadUtil.LoadImage("item/seedTray");

      // Hard plating
      items[130] = ReadUtil.LoadImage("item/hardPlating");
      // Gemstone
      items[144] = ReadUtil.LoadImage("item/gemstone");

      // Exterior manipulator
      items[145] = ReadUtil.LoadImage("item/addonGrabber");
      // Integrity field emitter
      items[146] = ReadUtil.LoadImage("item/addonWormHoler");
      // Pink thrusters
      items[147] = ReadUtil.LoadImage("item/addonPinkThrusters");
      // Cyan thrusters
      items[148] = ReadUtil.LoadImage("item/addonCyanThrusters");
      // Mint thrusters
      items[149] = ReadUtil.LoadImage("item/addonMintThrusters");
      // Zoom drive
      items[150] = ReadUtil.LoadImage("item/addonZoomDrive");
      // Radiation compensator
      items[151] = ReadUtil.LoadImage("item/addonRadiationCompensator");
      // Fuel pump
      items[152] = ReadUtil.LoadImage("item/addonFuelPump");
      // Zipp engine
      items[153] = ReadUtil.LoadImage("item/addonZippEngine");
      // Engineering hardening
      items[162] = ReadUtil.LoadImage("item/addonEngineeringHardening");
      // Scanner
      items[163] = ReadUtil.LoadImage("item/addonScanner");

      // Orbs
      items[206] = ReadUtil.LoadImage("item/greyOrb");
      // Orbs occupy 206 to 210 consecutively, and none of them is handed to a database page in
      // Load.
      items[207] = ReadUtil.LoadImage("item/blueOrb");
      items[208] = ReadUtil.LoadImage("item/whiteOrb");
      items[209] = ReadUtil.LoadImage("item/redOrb");
      items[210] = ReadUtil.LoadImage("item/yellowOrb");

      // Pigeli
      items[233] = ReadUtil.LoadImage("item/pigelus");

      // Legal tome
      items[236] = ReadUtil.LoadImage("item/apology");
      // Station kit
      items[237] = ReadUtil.LoadImage("item/stationKit");
      // Planet seed
      items[238] = ReadUtil.LoadImage("item/planetSeed");

      // Friend ship
      items[262] = ReadUtil.LoadImage("misc/friendShip");

      // Urchin collectible
      items[240] = ReadUtil.LoadImage("collectible/urchin");
      // Socks
      items[241] = ReadUtil.LoadImage("collectible/socks");
      // Record
      items[242] = ReadUtil.LoadImage("collectible/record");
      // Ship
      items[243] = ReadUtil.LoadImage("collectible/ship");
      // Relic
      items[244] = ReadUtil.LoadImage("collectible/relic");
      // 437
      items[245] = ReadUtil.LoadImage("collectible/437");
      // Scrolls
      items[246] = ReadUtil.LoadImage("collectible/scrolls");
      // Beandog
      items[247] = ReadUtil.LoadImage("collectible/beandog");
      // Fossil
      items[248] = ReadUtil.LoadImage("collectible/fossil");
      // Trash
      items[249] = ReadUtil.LoadImage("collectible/trash");
      // Blade
      items[250] = ReadUtil.LoadImage("collectible/blade");
      // Robuddy
      items[251] = ReadUtil.LoadImage("collectible/robuddy");
      // Footprint
      items[252] = ReadUtil.LoadImage("collectible/footprint");
      // Flag
      items[253] = ReadUtil.LoadImage("collectible/flag");

      // tutorialChronc is loaded here but not passed on anywhere in Load.
      tutorialChronc = ReadUtil.LoadImage("item/tutorialChronc");

      // These misc grids are loaded after items but before the database tree, which is their only
      // user in Load.
      cosmos = ReadUtil.LoadImage("misc/cosmos");
      bird = ReadUtil.LoadImage("misc/bird");
      materials = ReadUtil.LoadImage("misc/materials");
      technology = ReadUtil.LoadImage("misc/technology");
      buildings = ReadUtil.LoadImage("misc/buildings");
      systems = ReadUtil.LoadImage("misc/systems");
      tytopop = ReadUtil.LoadImage("misc/tytopop");
      tytopopHive = ReadUtil.LoadImage("misc/tytopopHive");

      // Ten slots to match the loop bound below. Raising one without the other either leaves null
      // slots or indexes past the end of the array.
      numbers = new short[10][,];
      for (int i=0;i<10;i++) {
        // i.ToString() gives the digit without padding, so the paths run from number/number0 to
        // number/number9.
        numbers[i] = ReadUtil.LoadImage("number/number" + i.ToString());
      }

      // Intro-flavour graphics
      introBlank = ReadUtil.LoadImage("intro/blank");
      introLeftWall = ReadUtil.LoadImage("intro/leftWall");
      introRightWall = ReadUtil.LoadImage("intro/rightWall");
      introScreen = ReadUtil.LoadImage("intro/screen");
      introConsole = ReadUtil.LoadImage("intro/console");
      introChair = ReadUtil.LoadImage("intro/chair");
      introTower = ReadUtil.LoadImage("intro/tower");
      introTowerTop = ReadUtil.LoadImage("intro/towerTop");
      introGround = ReadUtil.LoadImage("intro/ground");
      introShipBig = ReadUtil.LoadImage("intro/shipBig");
      introParticleBig = ReadUtil.LoadImage("intro/particleBig");
      introCloud = ReadUtil.LoadImage("intro/cloud");
      introLeftBridge = ReadUtil.LoadImage("intro/leftBridge");
      introRightBridge = ReadUtil.LoadImage("intro/rightBridge");
      introBridge = ReadUtil.LoadImage("intro/bridge");
      introBridgeConsole = ReadUtil.LoadImage("intro/bridgeConsole");
      introBridgeConsoleLeft = ReadUtil.LoadImage("intro/bridgeConsoleLeft");
      introBridgeConsoleRight = ReadUtil.LoadImage("intro/bridgeConsoleRight");
      introCattoLeft = ReadUtil.LoadImage("intro/cattoLeft");
      introCattoRight = ReadUtil.LoadImage("intro/cattoRight");
      introStars = ReadUtil.LoadImage("intro/stars");
      introPlanet = ReadUtil.LoadImage("intro/planet");
      introShipSmall = ReadUtil.LoadImage("intro/shipSmall");

      // Nine fades alternate true and false, starting and ending with true, and every true fade
      // lasts 50. Each false length plus the 50 after it equals one intro slide length: 550 + 50 =
      // 600, 400 + 50 = 450, 250 + 50 = 300 and 450 + 50 = 500. The opening 50 matches the first
      // slide. Changing a slide length without adjusting the matching fades puts the two sequences
      // out of step.
      introFades = new Fade[] {
        new Fade(true, 50),
        new Fade(false, 550),
        new Fade(true, 50),
        new Fade(false, 400),
        new Fade(true, 50),
        new Fade(false, 250),
        new Fade(true, 50),
        new Fade(false, 450),
        new Fade(true, 50),
      };
      // Five slides. The first is a blank slide built with 0 cast to short, so the overload that
      // takes a short is chosen. Four scene slides follow, whose last argument is the length that
      // introFades matches. The first three scene slides read text through
      // ProgramState.language.GetText, and the second pads its first two lines with spaces. The
      // last passes three empty strings and position 0, 0. Puppets reuse the same grid many times,
      // such as introChair at twelve offsets in the first scene.
      introSlides = new Slide[] {
        new Slide((short)0, 50),

        new Slide(4,
          ProgramState.language.GetText("intro0_0") + "                                    ",
          ProgramState.language.GetText("intro0_1") + "                                    ",
          ProgramState.language.GetText("intro0_2"),
          ProgramState.midScreenX - 12, ProgramState.screenHeight - 14,
          new SlidePuppet[] {
            new SlidePuppet(introBlank, 16, 16, -0.05f, 0),
            new SlidePuppet(introLeftWall, 32, 16, -0.05f, 0),
            new SlidePuppet(introRightWall, 128, 16, -0.05f, 0),
            new SlidePuppet(introScreen, 64, 16, -0.05f, 0),
            new SlidePuppet(introConsole, 56, 32, -0.075f, 0),
            new SlidePuppet(introChair, 60, 35, -0.08f, 0),
            new SlidePuppet(introChair, 70, 35, -0.08f, 0),
            new SlidePuppet(introConsole, 54, 37, -0.1f, 0),
            new SlidePuppet(introChair, 58, 40, -0.105f, 0),
            new SlidePuppet(introChair, 68, 40, -0.105f, 0),

            new SlidePuppet(introConsole, 80, 32, -0.075f, 0),
            new SlidePuppet(introChair, 84, 35, -0.08f, 0),
            new SlidePuppet(introChair, 94, 35, -0.08f, 0),
            new SlidePuppet(introConsole, 78, 37, -0.1f, 0),
            new SlidePuppet(introChair, 82, 40, -0.105f, 0),
            new SlidePuppet(introChair, 92, 40, -0.105f, 0),

            new SlidePuppet(introConsole, 116, 32, -0.075f, 0),
            new SlidePuppet(introChair, 122, 35, -0.08f, 0),
            new SlidePuppet(introChair, 132, 35, -0.08f, 0),
            new SlidePuppet(introConsole, 134, 37, -0.1f, 0),
            new SlidePuppet(introChair, 140, 40, -0.105f, 0),
            new SlidePuppet(introChair, 150, 40, -0.105f, 0),

            new SlidePuppet(introConsole, 140, 32, -0.075f, 0),
            new SlidePuppet(introChair, 146, 35, -0.08f, 0),
            new SlidePuppet(introChair, 156, 35, -0.08f, 0),
            new SlidePuppet(introConsole, 158, 37, -0.1f, 0),
            new SlidePuppet(introChair, 164, 40, -0.105f, 0),
            new SlidePuppet(introChair, 174, 40, -0.105f, 0),
          }, 600
        ),  // Control room

        new Slide(9, "                                    ",
          "                                    ",
          ProgramState.language.GetText("intro1_0"),
          ProgramState.midScreenX - 8, ProgramState.screenHeight - 14,
          new SlidePuppet[] {
            new SlidePuppet(introGround, 16, 48, 0, -0.04f),
            new SlidePuppet(introCloud, 96, 20, -0.1f, -0.04f),
            new SlidePuppet(introCloud, 16, 30, -0.1f, -0.08f),
            new SlidePuppet(introTowerTop, 18, 48, 0, -0.1f),
            new SlidePuppet(introTower, 18, 64, 0, -0.1f),
            new SlidePuppet(introTower, 18, 80, 0, -0.1f),
            new SlidePuppet(introTower, 18, 96, 0, -0.1f),
            new SlidePuppet(introTower, 18, 112, 0, -0.1f),
            new SlidePuppet(introParticleBig, 48, 70, 0, -0.125f, true),
            new SlidePuppet(introParticleBig, 48, 70, 0, -0.15f, true),
            new SlidePuppet(introShipBig, 40, 70, 0, -0.2f, true),
          }, 450
        ),  // Clouds, tower and ship leaving

        new Slide(0, "                                    ",
          ProgramState.language.GetText("intro2_0"),
          "",
          ProgramState.midScreenX - 12, ProgramState.screenHeight - 14,
          new SlidePuppet[] {
            new SlidePuppet(introBridge, 0, 0),
            new SlidePuppet(introBridge, 64, 0),
            new SlidePuppet(introBridge, 0, 32),
            new SlidePuppet(introBridge, 64, 32),
            new SlidePuppet(introBridgeConsoleLeft, 4, 13),
            new SlidePuppet(introBridgeConsoleLeft, 20, 12),
            new SlidePuppet(introBridgeConsole, 36, 12),
            new SlidePuppet(introBridgeConsole, 52, 12),
            new SlidePuppet(introBridgeConsole, 68, 12),
            new SlidePuppet(introBridgeConsoleRight, 84, 12),
            new SlidePuppet(introBridgeConsoleRight, 100, 13),
            new SlidePuppet(introCattoLeft, 72, 20, 0, 0, true),
            new SlidePuppet(introLeftBridge, 25, 24),
            new SlidePuppet(introRightBridge, 60, 24),
            new SlidePuppet(introChair, 57, 30, 0, 0, true),
            new SlidePuppet(introChair, 31, 32, 0, 0, true),
            new SlidePuppet(introChair, 82, 32, 0, 0, true),
            new SlidePuppet(introCattoLeft, 57, 27, 0, 0, true),
            new SlidePuppet(introCattoLeft, 31, 29, 0, 0, true),
            new SlidePuppet(introCattoRight, 82, 29, 0, 0, true),
          }, 300
        ), // Bridge

        new Slide(0, "", "", "", 0, 0,
          new SlidePuppet[] {
            new SlidePuppet(introStars, 16, 16),
            new SlidePuppet(introPlanet, 16, 28, -0.04f, 0.04f),
            new SlidePuppet(introShipSmall, 32, 40, 0.04f, -0.02f),
          }, 500
        ) // Flying around planet
      };

      // Four cutscenes, identified here only by position: ship at 0, Rotingula at 1, big seed at 2
      // and endgame at 3. In every slide, the first number tracks how many grids follow the text:
      // 0 comes with one grid or null, 2 with three grids, and 3 with two, as in the catto and
      // doggo slide. Slides with empty text and a null grid, each of length 10, separate the
      // Rotingula scenes. Unlike the intro, this text is literal and not read through
      // ProgramState.language.
      cutscenes = new Cutscene[]{
        // Intro/ship cutscene
        new Cutscene(new CutsceneSlide[] {
          new CutsceneSlide(0, "", "", "", cutsceneShip, 10),
          new CutsceneSlide(2, "POW", "", "", cutsceneShipExplode1, cutsceneShipExplode2, cutsceneShipExplode3, 20),
          new CutsceneSlide(0, "...", "", "", cutsceneDebris, 5),
        }),

        // Rotingula cutscene
        new Cutscene(new CutsceneSlide[] {
          new CutsceneSlide(0, "", "", "", cutsceneEyes, 10),
          new CutsceneSlide(0, "Spawn of us...", "greeting...", "", cutsceneEyes, 30),
          new CutsceneSlide(0, "", "", "", null, 10),

          new CutsceneSlide(2, "Your journies...", "have been...", "noted.", cutsceneJournies1, cutsceneJournies2, cutsceneJournies3, 60),
          new CutsceneSlide(0, "", "", "", null, 10),

          new CutsceneSlide(2, "Your achivements...", "noticed...", "gladly.", cutsceneAchievements1, cutsceneAchievements2, cutsceneAchievements3, 60),
          new CutsceneSlide(0, "", "", "", null, 10),

          new CutsceneSlide(3, "We seed worlds...", "yours...", "& others...", cutsceneCatto, cutsceneDoggo, 60),
          new CutsceneSlide(0, "", "", "", null, 10),

          new CutsceneSlide(2, "We are Rotingula.", "We are you.", "You are we.", cutsceneRotingula1, cutsceneRotingula2, cutsceneRotingula3, 60),
          new CutsceneSlide(0, "", "", "", null, 10),

          new CutsceneSlide(2, "We grant you...", "a world seed...", "of our power.", cutsceneSeed1, cutsceneSeed2, cutsceneSeed3, 80),
          new CutsceneSlide(0, "", "", "", null, 10),
          new CutsceneSlide(0, "Use it well...", "", "", cutsceneEyes, 30),
          new CutsceneSlide(0, "Use it well...", "", "Best before: see date on lid.", cutsceneWink, 30),
        }),

        // Big seed cutscene
        new Cutscene(new CutsceneSlide[] {
          new CutsceneSlide(2, "[Gathering energy]", "", "[Solar mass reducing]", cutsceneFunnel1, cutsceneFunnel2, cutsceneFunnel3, 50),
        }),

        // Endgame cutscene
        new Cutscene(new CutsceneSlide[] {
          new CutsceneSlide(2, "CRUNCH", "", "", cutsceneShipEat1, cutsceneShipEat2, cutsceneShipEat3, 30),
          new CutsceneSlide(0, "...", "", "", cutsceneDebris, 5),
        }),
      };

      // Database
      database = new DatabasePage("Cosmic Database", new DatabasePage[]{
        new DatabasePage("Cosmos", new DatabasePage[]{
          new DatabasePage("Pirates"),
          new DatabasePage("Life", new DatabasePage[]{
            new DatabasePage("Beeboops", 97),
            new DatabasePage("Vectrons", 97),
            new DatabasePage("Lintorians", 97),
            new DatabasePage("Grog"),
            new DatabasePage("Tytopops", tytopop, 204),
            new DatabasePage("Gutteli"),
            new DatabasePage("Drengeli"),
            new DatabasePage("Pigeli", items[233], 233),
            new DatabasePage("Sky whales"),
            new DatabasePage("Birds", bird, 193),
            new DatabasePage("Plants", 119),
          }),
          new DatabasePage("Systems", systems),
          new DatabasePage("Law", items[236]),
          new DatabasePage("Guide", items[246]),
        }, cosmos, 144),
        new DatabasePage("Ship", new DatabasePage[]{
          new DatabasePage("Addons", new DatabasePage[]{
            new DatabasePage("Exterior manipulator", items[145], 145),
            new DatabasePage("Integrity field emitter", items[146], 146),
            new DatabasePage("Zoom drive", items[150], 150),
            new DatabasePage("Interference compensator", items[151], 151),
            new DatabasePage("Fuel injector", items[152], 152),
            new DatabasePage("Zipp engine", items[153], 153),
            new DatabasePage("Engineering hardening", items[162], 162),
            new DatabasePage("Long range scanner", items[163], 163),
            new DatabasePage("Thrusters", items[148], 148),
          }),
          new DatabasePage("Rooms", new DatabasePage[]{
            new DatabasePage("Bridge"),
            new DatabasePage("Readyroom"),
            new DatabasePage("Cargo bay"),
            new DatabasePage("Quarters"),
            new DatabasePage("Restroom facilities"),
            new DatabasePage("Engineering"),
            new DatabasePage("Docking port"),
          }),
          new DatabasePage("Crew", new DatabasePage[]{
            new DatabasePage("Commander"),
            new DatabasePage("Lt. Commander"),
            new DatabasePage("Lieutenant"),
            new DatabasePage("Crewman"),
            new DatabasePage("Ensign"),
            new DatabasePage("Engineer"),
            new DatabasePage("Pirate Lord"),
            new DatabasePage("Pirate"),
            new DatabasePage("Cook"),
          }),
          new DatabasePage("Fleet", items[262]),
          new DatabasePage("Petroop", 138),
        }, items[262], 235),
        new DatabasePage("Materials", new DatabasePage[]{
          new DatabasePage("Elements", new DatabasePage[]{
            new DatabasePage("Oxorine", items[15], 15),
            new DatabasePage("Lithrogen", items[1], 1),
            new DatabasePage("Nitygen", items[11], 11),
            new DatabasePage("Plasnon", items[16], 16),
            new DatabasePage("Pollution", 17),
            new DatabasePage("Calcygen", items[2], 2),
            new DatabasePage("Potanium", items[3], 3),
            new DatabasePage("Ranium", items[4], 4),
            new DatabasePage("Chronc", items[5], 5),
            new DatabasePage("Cobron", items[6], 6),
            new DatabasePage("Ird", items[7], 7),
            new DatabasePage("Nipper", items[8], 8),
            new DatabasePage("Subalt", items[9], 9),
            new DatabasePage("Gomium", items[10], 10),
            new DatabasePage("Silitz", items[12], 12),
            new DatabasePage("Susnic", items[13], 13),
            new DatabasePage("Letin", items[14], 14),
          }),
          new DatabasePage("Compounds & substances", new DatabasePage[]{
            new DatabasePage("Silird", items[64], 64),
            new DatabasePage("Calron", items[65], 65),
            new DatabasePage("Chrosnic", items[67], 67),
            new DatabasePage("Potron", items[68], 68),
            new DatabasePage("Rantin", items[69], 69),
            new DatabasePage("Lemium", items[70], 70),
            new DatabasePage("Fireworks", items[66], 66),
            new DatabasePage("Rock", 98),
            new DatabasePage("Soil", 99),
            new DatabasePage("Ice", 102),
            new DatabasePage("Lava", 20),
            new DatabasePage("Organics", items[96], 96),
            new DatabasePage("Gemstones", items[144], 144),
            new DatabasePage("Clouds", 197),
          }),
          new DatabasePage("Processed materials", new DatabasePage[]{
            new DatabasePage("Oxorine canister", items[46], 46),
            new DatabasePage("Plasnon canister", items[142], 142),
            new DatabasePage("Pollution canister", items[48], 48),
            new DatabasePage("Lithrogen canister", items[32], 32),
            new DatabasePage("Nitygen canister", items[42], 42),
            new DatabasePage("Condensed calcygen", items[33], 33),
            new DatabasePage("Potanium lattice", items[34], 34),
            new DatabasePage("Powdered ranium", items[35], 35),
            new DatabasePage("Chronc bar", items[36], 36),
            new DatabasePage("Refined cobron", items[37], 37),
            new DatabasePage("Ird bar", items[38], 38),
            new DatabasePage("Nipper bar", items[39], 39),
            new DatabasePage("Subalt bar", items[40], 40),
            new DatabasePage("Gomium bar", items[41], 41),
            new DatabasePage("Silitz pellets", items[43], 43),
            new DatabasePage("Refined susnic", items[44], 44),
            new DatabasePage("Letin rod", items[45], 45),
            new DatabasePage("Salad", items[22], 22),
            new DatabasePage("Old parts", items[49], 49),
          }),
          new DatabasePage("Products", new DatabasePage[]{
            new DatabasePage("Juice", items[128], 128),
            new DatabasePage("Fuel", items[138], 138),
            new DatabasePage("Fluff", items[129], 129),
            new DatabasePage("Hard plating", items[130], 130),
            new DatabasePage("Enriched ranium", items[131], 131),
            new DatabasePage("Support", items[132], 132),
            new DatabasePage("Crayons", items[133], 133),
            new DatabasePage("Plating", items[134], 134),
            new DatabasePage("Conductor", items[135], 135),
            new DatabasePage("Sunlight cup", items[136], 136),
            new DatabasePage("Valuables", items[137], 137),
            new DatabasePage("Glass", items[139], 139),
            new DatabasePage("Poison", items[140], 140),
            new DatabasePage("Soft plating", items[141], 141),
            new DatabasePage("Stiff fibres", items[143], 143),
            new DatabasePage("Seed tray", items[161], 161),
          }),
        }, materials, 134),
        new DatabasePage("Technology", new DatabasePage[]{
          new DatabasePage("Farming", new DatabasePage[]{
            new DatabasePage("Oracot plants", items[114], 114),
            new DatabasePage("Puff plants", items[118], 118),
            new DatabasePage("Bubble plants", items[158], 158),
            new DatabasePage("Dreng plants", items[154], 154),
            new DatabasePage("Bugs", items[233], 233),
          }),
          new DatabasePage("Road", road, 192),
          new DatabasePage("Conduit", conduit, 196),
          new DatabasePage("Automation", Constant.DATABASE_AUTOMATION_GROUND, Constant.DATABASE_AUTOMATION_AIR),
        }, technology, 142),
        new DatabasePage("Buildings", new DatabasePage[]{
          new DatabasePage("Active buildings", new DatabasePage[]{
            new DatabasePage("Mine", mine, 105),
            new DatabasePage("Extractor", extractor, 106),
            new DatabasePage("Refinery", refinery, 107),
            new DatabasePage("Factory", factory, 108),
            new DatabasePage("Incinerator", incinerator, 112),
            new DatabasePage("Picker", picker, 113),
            new DatabasePage("Nursery", nursery, 117),
            new DatabasePage("Lab", lab, 124),
            new DatabasePage("Tytopop hive", tytopopHive, 205),
          }),
          new DatabasePage("Passive buildings", new DatabasePage[]{
            new DatabasePage("Yard", yard, 109),
            new DatabasePage("Biosphere", biosphere, 122),
            new DatabasePage("Garden", garden, 94),
            new DatabasePage("Wall", wall, 95),
            new DatabasePage("Hotel", hotel, 123),
            new DatabasePage("Crystal", crystal, 125),
            new DatabasePage("Petroop pump", items[126], 126),
            new DatabasePage("Dock", 104),
          }),
          new DatabasePage("Dwelling", dwelling, 103),
          new DatabasePage("Power sources", new DatabasePage[]{
            new DatabasePage("Sunlight absorber", sunlightAbsorber, 110),
            new DatabasePage("Heat pump", heatPump, 157),
            new DatabasePage("Explosion chamber", explosionChamber, 111),
          }),
          new DatabasePage("Superstructures", new DatabasePage[]{
            new DatabasePage("Petroop station PS010203", Constant.DATABASE_PETROOP_STATION_GROUND, Constant.DATABASE_PETROOP_STATION_AIR),
            new DatabasePage("███ticle accelerator PA404218", Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_GROUND, Constant.SUPER_STRUCTURE_PARTICLE_ACCELERATOR_AIR),
            new DatabasePage("Terraformer TF231760", Constant.SUPER_STRUCTURE_TERRAFORMER_GROUND, Constant.SUPER_STRUCTURE_TERRAFORMER_AIR),
            new DatabasePage("Ship factory SF116240", Constant.SUPER_STRUCTURE_SHIP_FACTORY_GROUND, Constant.SUPER_STRUCTURE_SHIP_FACTORY_AIR),
            new DatabasePage("Verse port█l VP299046", Constant.SUPER_STRUCTURE_VERSE_PORTAL_GROUND, Constant.SUPER_STRUCTURE_VERSE_PORTAL_AIR),
            new DatabasePage("Energy funnel EF3702█9", Constant.DATABASE_ENERGY_FUNNEL_GROUND, Constant.DATABASE_ENERGY_FUNNEL_AIR),
          }),
        }, buildings, 132),
      });

      // Runs last because FlattenDatabase receives the finished tree. The tree's numbers are not
      // unique: 233 is used for both Pigeli and Bugs, 138 for Petroop and Fuel, and 97 for three
      // Life pages, so a lookup by number alone can match more than one page. Where a page
      // receives items[n] and a number, the number is n, except for the Ship branch, which pairs
      // items[262] with 235.
      flatDatabase = DatabaseUtil.FlattenDatabase(database);
    }
  }
}
