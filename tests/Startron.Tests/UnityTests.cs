/*
 * Drives the Unity front end and the editing tools by setting Unity input, time and scene objects
 * by hand and calling the components' private frame methods through reflection, one step at a
 * time. TerminalHandler's key mapping, menu and music are checked against Program.input, the
 * opened link, full screen, quitting and the clip played. EdiToolsScene builds the named objects
 * and fields EdiToolsHandler needs, and the Texture helper turns the mouse wheel and clicks on a
 * tile, for painting textures, maps and making or reformatting a changelog post. Each test
 * restores the static settings and input state it changed, since these carry over to later tests.
 */
using System;
using System.IO;
using System.Reflection;
using EdiTools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class UnityTests
    {
        [Fact]
        public void TerminalHandlerMapsUnityKeysIntoTheGamesInput()
        {
            // Program.input is static, so the old value is kept and put back at the end.
            Input previousInput = Program.input;
            Program.input = new Input();
            ProgramState.forceQwerty = false;
            ProgramState.typing = false;
            TerminalHandler handler = new GameObject("Terminal").AddComponent<TerminalHandler>();
            handler.keyRepeat = 0.05f;
            handler.keyRepeatWait = 0.4f;
            // Every mapped frame counts as a quarter second towards the key-repeat timing.
            UnityEngine.Time.deltaTime = 0.25f;

            // Letters come from the typed text, while F5 and the backquote come from the keys held
            // down.
            UnityEngine.Input.inputString = "a";
            UnityEngine.Input.SetKey(KeyCode.F5, true);
            UnityEngine.Input.SetKey(KeyCode.BackQuote, true);
            Frame(handler);
            Assert.True(Program.input.aKey);
            Assert.True(Program.input.f5Key);
            Assert.True(Program.input.gravKey);

            // a held arrow: once, then again once held longer than keyRepeatWait
            UnityEngine.Input.SetKey(KeyCode.LeftArrow, true);
            bool[] left = new bool[4];
            for (int i = 0; i < left.Length; i++)
            {
                // Input is cleared before each frame, so each entry records only what that frame
                // mapped.
                Program.input.Clear();
                Frame(handler);
                left[i] = Program.input.leftKey;
            }
            // The arrow is reported on the frame it goes down, not on the next two, and again on
            // the fourth once held past the repeat wait.
            Assert.Equal(new bool[] { true, false, false, true }, left);
            // F5 stays held but is reported only on its first frame.
            Assert.False(Program.input.f5Key); // F5 only when it goes down

            // forcing QWERTY, the letter comes from the key pressed, not from the text typed
            ProgramState.forceQwerty = true;
            UnityEngine.Input.SetKey(KeyCode.B, true);
            Program.input.Clear();
            Frame(handler);
            Assert.True(Program.input.bKey);
            ProgramState.forceQwerty = false;

            UnityEngine.Input.Reset();
            Program.input = previousInput;
        }

        // The menu on Unity asks the host for what only it does: full screen (the option), the Discord link (D on the menu
        // bar), the website (S in the credits) and quitting (q)
        [Fact]
        public void TheMenuAsksTheHostForFullScreenTheLinksAndQuitting()
        {
            // The game runs in a temporary directory here and is deleted at the end along with it.
            string directory = StartUp.InTemporaryDirectory("unity-menu");
            ProgramState.isUnity = ProgramState.isWindows = true;
            ProgramState.optionsChoice = 0;
            ProgramState.fullScreen = false; // as the window starts
            Program.input = new Input();
            Program.beeper = new Beeper();
            // A processor is wired to the new input and beeper, so key mapping and processing
            // share the same input.
            ProgramState.processingHandler = new Processor(Program.input, Program.beeper);
            GameObject terminal = new GameObject("Terminal");
            TerminalHandler handler = terminal.AddComponent<TerminalHandler>();
            handler.acknowledgeBeep = new AudioClip();
            // The private beeper field is set by reflection to an audio source, as Start would set
            // it.
            typeof(TerminalHandler).GetField("beeper", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(handler, terminal.AddComponent<AudioSource>()); // as Start finds it
            // The console reaches the host through this handler, for full screen, links and
            // quitting.
            UnityConsole.terminalHandler = handler;

            Key(handler, 'o');
            // Moves the options cursor down to the full-screen entry by its index in the Unity
            // options list.
            for (int i = 0; i < Array.IndexOf(Constant.UNITY_OPTIONS, Constant.FULL_SCREEN); i++)
            {
                Key(handler, 's');
            }
            // Choosing the option turns on the host's full screen.
            Key(handler, 'd');
            Assert.True(Screen.fullScreen);
            Key(handler, 'o');

            Key(handler, 'd');
            Assert.Equal(ProgramState.language.GetText("discordLink"), Application.lastOpenedURL);
            Key(handler, 'c');
            Key(handler, 's');
            Assert.Equal(ProgramState.language.GetText("websiteLink"), Application.lastOpenedURL);
            // Before quitting, the menu is left again; quitting then needs a confirming space.
            Key(handler, 'l');
            Key(handler, 'q');
            Key(handler, ' ');
            Assert.True(Application.quitRequested);

            // The menu, resource path and settings are put back so later tests start with default
            // options.
            ProgramState.isUnity = ProgramState.isWindows = false;
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.resourcePath = "";
            InitialisationUtil.ResetSettings();
            Directory.Delete(directory, true);
        }

        // One Unity frame of TerminalHandler with a key typed: its keys, the processing and the window
        private static void Key(TerminalHandler handler, char key)
        {
            UnityEngine.Input.inputString = key.ToString();
            // The char is cast to KeyCode, which matches for lowercase letters and space, as Unity
            // gives these key codes their character values.
            UnityEngine.Input.SetKey((KeyCode)key, true);
            // These run in the order a frame uses: map the keys, process them, then apply window
            // changes.
            foreach (string method in new string[] { "HandleInputMapping", "HandleProcessing", "HandleWindow" })
            {
                typeof(TerminalHandler).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(handler, null);
            }
            // Releasing every key after the one frame keeps the key from counting as still held at
            // the next call.
            UnityEngine.Input.Reset();
        }

        // Cycle music: a track plays its clip's length, then the next one starts
        [Fact]
        public void CycleMusicMovesOnToTheNextTrackOnceAClipHasPlayedItsLength()
        {
            TerminalHandler handler = new GameObject("Terminal").AddComponent<TerminalHandler>();
            handler.musicPlayer = new GameObject("MusicPlayer").AddComponent<AudioSource>();
            handler.musics = new AudioClip[7];
            for (int i = 0; i < handler.musics.Length; i++)
            {
                // Every clip lasts 10 seconds, so a track started at time 0 ends at 10.
                handler.musics[i] = new AudioClip { name = "music" + i, length = 10 };
            }
            ProgramState.mode = ProgramMode.MENU;
            ProgramState.musicMode = ProgramState.lastMusicMode = 1;
            ProgramState.musicTrack = 2;
            GameState.inSystem = -1;
            // Menu mode with no system sets the situation the music is picked for.
            GameState.room = 5;

            UnityEngine.Time.time = 0;
            Music(handler);
            UnityEngine.Time.time = 9;
            Music(handler);
            // At 9 seconds the clip has not played its length, so track 2 still plays.
            Assert.Equal("music2", handler.musicPlayer.lastClip.name);

            UnityEngine.Time.time = 11;
            Music(handler);
            Music(handler);
            // At 11 seconds, past the 10-second length, the next track, 3, is playing.
            Assert.Equal("music3", handler.musicPlayer.lastClip.name);

            // Time and the music settings are reset so later music checks start from the
            // beginning.
            UnityEngine.Time.time = 0;
            InitialisationUtil.ResetSettings();
            ProgramState.lastMusicMode = 0;
            ProgramState.musicTrack = 0;
            ProgramState.lastMusicTrack = -1;
        }

        [Fact]
        public void TextureDrawerSavesImagesThatLoadImageReadsAndLoadsThemBack()
        {
            string directory = Path.Combine(Path.GetTempPath(), "startron-unity-tests");
            Directory.CreateDirectory(Path.Combine(directory, "res"));
            string previousResourcePath = ProgramState.resourcePath;
            // LoadImage is given only a name and reads it from the res folder under this path, so
            // the folder is created and the path ends in a slash.
            ProgramState.resourcePath = directory + "/";
            (EdiToolsHandler ediTools, TextureHandler texture) = EdiToolsScene();

            // 3 wide, 2 high: the top right tile yellow (14), the rest filled transparent (16)
            ediTools.ChooseTextureDrawer();
            ediTools.xField.text = "3";
            ediTools.yField.text = "2";
            // Resizing to 3 by 2 applies the sizes typed into the two fields.
            ediTools.ChooseResize();
            Texture(ediTools, texture, 2, 1, wheelFrames: 14, leftButton: true, fill: false);
            // Two more wheel frames take the colour from 14 to 16, and F fills every tile still
            // empty, leaving the painted 14.
            Texture(ediTools, texture, 0, 0, wheelFrames: 2, leftButton: false, fill: true);

            // Tile (2, 1) is in the top row of a two-high texture, so the image stores it at [2,
            // 0].
            short[,] expected = { { 16, 16 }, { 16, 16 }, { 14, 16 } }; // [x, y], y down from the top
            ediTools.ChooseSaveBitmapTexture();
            string bitmap = ediTools.textureDataField.text;
            File.WriteAllText(Path.Combine(directory, "res", "bitmap.img"), bitmap);
            // Both the plain and the run-length formats must read back to the same image.
            Assert.Equal(expected, ReadUtil.LoadImage("bitmap"));
            ediTools.ChooseSaveRleTexture();
            string rle = ediTools.textureDataField.text;
            File.WriteAllText(Path.Combine(directory, "res", "rle.img"), rle);
            Assert.Equal(expected, ReadUtil.LoadImage("rle"));

            foreach (string saved in new string[] { bitmap, rle })
            {
                ediTools.ChooseClear();
                // Clearing sets every tile to 0, so a later 14 can only come from the loaded data.
                Assert.Equal(0, texture.GetTile(2, 1));
                ediTools.textureDataField.text = saved;
                ediTools.ChooseLoadTexture();
                Assert.Equal(14, texture.GetTile(2, 1));
                Assert.Equal(16, texture.GetTile(0, 0));
                Assert.Equal(16, texture.GetTile(2, 0));
            }

            UnityEngine.Input.Reset();
            Physics.hostHit = null;
            ProgramState.resourcePath = previousResourcePath;
            Directory.Delete(directory, true);
        }

        [Fact]
        public void PostCreatorMakesAForumPostOfTheChangelog()
        {
            (EdiToolsHandler ediTools, _) = EdiToolsScene();
            ediTools.ChoosePostCreator();
            // Each DONE line is sorted into a section by its bracketed tag: Twiddle, Bug or
            // Command.
            ediTools.creatorField.text = "// 0.136\n" +
                "// DONE: Shops restock every day [Twiddle]\n" +
                "// DONE: The scrapyard no longer hangs [Bug]\n" +
                "// DONE: Added the give command [Command]\n"; // pasted with the last line's break
            ediTools.ChooseCreate();

            string[] post = ediTools.creatorField.text.Split('\n');
            // The title takes the version number from the first line.
            Assert.Contains("[size=40pt]Update 0.136[/size]", post[0]);
            Assert.Equal(new string[] { "[font=Consolas]Tweaks & updates:[/font]", " :handjoystick: Shops restock every day" }, post[2..4]);
            // Sections are separated by lines between them: each heading comes two lines after the
            // previous section's single entry.
            Assert.Equal(new string[] { "[font=Consolas]Bugs fixed in this version:[/font]", " :handanykey: The scrapyard no longer hangs" }, post[6..8]);
            Assert.Equal(new string[] { "[font=Consolas]Dev stuff:[/font]", " :ninja: Added the give command" }, post[10..12]);
        }

        [Fact]
        public void PostSanitiserMakesTheAnnouncementOfAForumPost()
        {
            (EdiToolsHandler ediTools, _) = EdiToolsScene();
            ediTools.ChoosePostSanitiser();
            ediTools.sanitiserField.text = "[font=Lucida Console][size=5pt][color=blue][glow=gray,100,100][size=40pt]Update 0.136[/size][/glow][/color][/size]\n" +
                "[hr]\n" +
                " :handjoystick: Shops restock every day\n" +
                " :handanykey: The scrapyard no longer hangs\n" +
                " :ninja: Added the give command";
            // The announcement keeps the version, adds a heading and link lines, turns each
            // entry's emoji into its section with a bold heading and renamed emoji, and leaves out
            // the :ninja: entry.
            ediTools.ChooseSanitise();

            Assert.Equal("**Startron 0.136 has been released!**\n" +
                "https://downloads.example/download\n" +
                "@Startron Updates\n" +
                "\n" +
                "**Tweaks & updates**\n" +
                " :joystick: Shops restock every day\n" +
                "\n" +
                "**Bugs fixed in this version**\n" +
                " :keyboard: The scrapyard no longer hangs", ediTools.sanitiserField.text);
        }

        [Fact]
        public void MapEditorPaintsATileSavesTheMapAndLoadsItBack()
        {
            (EdiToolsHandler ediTools, TextureHandler texture) = EdiToolsScene();
            MapHandler floors = GameObject.Find("FloorMapHandler").GetComponent<MapHandler>();

            // matting (floor 3) on tile (2, 1) of the 3 x 2 floor map
            ediTools.ChooseMapEditor();
            ediTools.ChooseMapEditorMode(EdiToolsHandler.MAP_EDITOR_MODE_FLOOR);
            // Three wheel frames choose floor 3, and a left click paints it on tile (2, 1).
            Texture(ediTools, texture, 2, 1, wheelFrames: 3, leftButton: true, fill: false);
            Assert.Equal("Drawing floors: Matting", ediTools.readout.text);
            Assert.Equal(3, floors.GetTile(2, 1));

            ediTools.ChooseSaveMap();
            string saved = ediTools.mapDataField.text;
            // The saved map lists rows from the top, so tile (2, 1) is the third value in the
            // first line.
            Assert.Equal("0,0,3,\n0,0,0,", saved); // the top row first
            // Holding L through one editor Update clears the map, shown by the tile going back to
            // 0.
            UnityEngine.Input.SetKey(KeyCode.L, true); // clears the map
            Call(ediTools, "Update");
            UnityEngine.Input.Reset();
            Assert.Equal(0, floors.GetTile(2, 1));
            ediTools.mapDataField.text = saved;
            ediTools.ChooseLoadMap();
            Assert.Equal(3, floors.GetTile(2, 1));

            // The ray hit is cleared so a later test does not click on this scene.
            Physics.hostHit = null;
        }

        private static void Music(TerminalHandler handler)
        {
            typeof(TerminalHandler).GetMethod("HandleMusic", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(handler, null);
        }

        // One Unity frame of TerminalHandler's key mapping
        private static void Frame(TerminalHandler handler)
        {
            typeof(TerminalHandler).GetMethod("HandleInputMapping", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(handler, null);
            // Moving to the next frame makes a key held from now on count as held, not newly
            // pressed, as the repeat test needs.
            UnityEngine.Input.NextFrame();
        }

        // The wheel turned down so many frames (the next colours), then a frame over tile (x, z): paint or fill
        private static void Texture(EdiToolsHandler ediTools, TextureHandler texture, int x, int z, int wheelFrames, bool leftButton, bool fill)
        {
            // The ray is set to hit the middle of tile (x, z) on the texture's collider, which is
            // where the editor paints.
            Physics.hostHit = new RaycastHit(new Vector3(x + 0.5f, 0, z + 0.5f), texture.GetComponent<Collider>());
            UnityEngine.Input.SetAxis("Mouse ScrollWheel", -0.1f);
            // Each editor Update with the wheel turned down moves the chosen colour on by one.
            for (int i = 0; i < wheelFrames; i++)
            {
                Call(ediTools, "Update");
                UnityEngine.Input.NextFrame();
            }
            UnityEngine.Input.SetAxis("Mouse ScrollWheel", 0);
            UnityEngine.Input.SetMouseButton(0, leftButton);
            // With F held the frame fills instead of painting; the left button decides whether
            // painting happens.
            UnityEngine.Input.SetKey(KeyCode.F, fill);
            Call(ediTools, "Update");
            UnityEngine.Input.Reset();
        }

        // The objects EdiToolsHandler finds by name, and its own fields as the inspector sets them
        private static (EdiToolsHandler, TextureHandler) EdiToolsScene()
        {
            // Start finds these objects by name, so they must exist before it runs.
            Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
            new GameObject("TextureDrawerProps");
            new GameObject("MapEditorProps");
            new GameObject("ObjectMarker");
            GameObject textureObject = new GameObject("TextureHandler");
            textureObject.AddComponent<MeshFilter>();
            textureObject.AddComponent<Collider>();
            TextureHandler texture = textureObject.AddComponent<TextureHandler>();
            texture.tilesAcrossTexture = 16;
            texture.tilesUpTexture = 2;
            GameObject showerObject = new GameObject("TextureShower");
            showerObject.AddComponent<MeshFilter>();
            TextureShower shower = showerObject.AddComponent<TextureShower>();
            shower.tilesAcrossTexture = 16;
            shower.tilesUpTexture = 2;
            foreach (string name in new string[] { "GeometryMapHandler", "FloorMapHandler", "CeilingMapHandler", "TextureMapHandler" })
            {
                MapHandler map = new GameObject(name).AddComponent<MapHandler>();
                map.width = 3;
                map.height = 2;
                // Each map handler is started before the editor so its 3 by 2 map is in place when
                // the editor looks for it.
                Call(map, "Start");
            }

            EdiToolsHandler ediTools = new GameObject("EdiTools").AddComponent<EdiToolsHandler>();
            ediTools.menu = new GameObject("Menu");
            ediTools.postCreator = new GameObject("PostCreator");
            ediTools.postSanitiser = new GameObject("PostSanitiser");
            ediTools.textureDrawer = new GameObject("TextureDrawer");
            ediTools.mapEditor = new GameObject("MapEditor");
            ediTools.creatorField = new GameObject("CreatorField").AddComponent<InputField>();
            ediTools.sanitiserField = new GameObject("SanitiserField").AddComponent<InputField>();
            ediTools.textureDataField = new GameObject("TextureDataField").AddComponent<InputField>();
            ediTools.xField = new GameObject("XField").AddComponent<InputField>();
            ediTools.yField = new GameObject("YField").AddComponent<InputField>();
            ediTools.mapDataField = new GameObject("MapDataField").AddComponent<InputField>();
            ediTools.readout = new GameObject("Readout").AddComponent<Text>();
            ediTools.coordinates = new GameObject("Coordinates").AddComponent<Text>();
            Call(texture, "Start");
            Call(shower, "Start");
            // The editor starts last, after the texture and shower it works with have started.
            Call(ediTools, "Start");
            return (ediTools, texture);
        }

        private static void Call(object target, string message)
        {
            // Only non-public instance methods without arguments are found; a public or missing
            // method makes GetMethod return null and the call throw.
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        }
    }
}
