/*
 * Runs a small Unity tool with five screens: a menu, two text converters for release notes, a
 * tile-based texture painter and a layered map editor. SetState swaps which UI panels and scene
 * props are active and moves the camera, and Update sends each frame's input to the painter or map
 * editor handler for the current state. Both painters share the marker, brush size and
 * selected-value fields, and UpdateDrawingWith checks the selected value against the range of the
 * current screen or layer. The public Choose methods are the button entry points: they convert
 * post text, resize or clear the texture, and save or load texture and map data as comma text.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace EdiTools
{

    /// <summary>
    /// Needs a scene holding every object that Start looks up by name, and inspector references for
    /// the public panels and fields. A missing name makes GetComponent or transform fail on null
    /// and stops setup.
    /// </summary>
    public class EdiToolsHandler : MonoBehaviour
	{

        #region constants

        /// <summary>
        /// Screen ids passed to SetState; any value its switch does not match falls back to the
        /// menu.
        /// </summary>
        public const int STATE_MENU = 0;
        public const int STATE_POST_CREATOR = 1;
        public const int STATE_POST_SANITISER = 2;
        public const int STATE_TEXTURE_DRAWER = 3;
        public const int STATE_MAP_EDITOR = 4;

        /// <summary>
        /// Range of texture values the painter accepts, 0 to 16 inclusive; the wheel stops at both
        /// ends, and a single-space token in loaded data is written as 16.
        /// </summary>
        public const int BLACK = 0;
        public const int TRANSPARENT = 16;

        /// <summary>
        /// Layer ids for mapEditorMode. They pick the MapHandler being edited and the name list
        /// used by the readout; any other value is treated as geometry.
        /// </summary>
        public const int MAP_EDITOR_MODE_GEOMETRY = 0;
        public const int MAP_EDITOR_MODE_FLOOR = 1;
        public const int MAP_EDITOR_MODE_CEILING = 2;
        public const int MAP_EDITOR_MODE_TEXTURE = 3;

        /// <summary>
        /// Camera placements that SetState applies when entering the painter and the map editor.
        /// </summary>
        public static readonly Vector3 TEXTURE_DRAWER_POSITION = new Vector3(30,10,30);
        public static readonly Vector3 TEXTURE_DRAWER_ANGLES = new Vector3(90,0,0);

        public static readonly Vector3 MAP_EDITOR_POSITION = new Vector3(30,10,15);
        public static readonly Vector3 MAP_EDITOR_ANGLES = new Vector3(75,10,0);

        /// <summary>
        /// Readout names for geometry values, indexed by tile value. The 12 entries allow values 0
        /// to 11 in geometry mode, and 0 is the empty cell that MapArea never spawns.
        /// </summary>
        public static readonly string[] GEOMETRY_NAMES = new string[]{
            "Empty",
            "Solid",
            "North",
            "East",
            "South",
            "West",
            "North-east",
            "South-east",
            "South-west",
            "North-west",
            "Billboard",
            "Billboard surrounded"
        };

        /// <summary>
        /// Floor readout names; the 12 entries allow floor values 0 to 11.
        /// </summary>
        public static readonly string[] FLOOR_NAMES = new string[]{
            "Empty",
            "Blue metal",
            "Green metal",
            "Matting",
            "Blue north-east",
            "Blue south-east",
            "Blue south-west",
            "Blue north-west",
            "Green north-east",
            "Green south-east",
            "Green south-west",
            "Green north-west"
        };

        /// <summary>
        /// Ceiling readout names; the 8 entries allow ceiling values 0 to 7.
        /// </summary>
        public static readonly string[] CEILING_NAMES = new string[]{
            "Empty",
            "Metal",
            "Window",
            "Matting",
            "North-east",
            "South-east",
            "South-west",
            "North-west"
        };

        /// <summary>
        /// Texture-layer names. With 17 entries the list's limit matches the wheel's upper stop of
        /// 16, so scrolling can reach every entry.
        /// </summary>
        public static readonly string[] TEXTURE_NAMES = new string[]{
            "Wall",
            "Window",
            "Open door",
            "Closed door",
            "Shelf",
            "Engine",
            "Decor",
            "Kiosk",
            "Desk",
            "Railing left",
            "Railing centre",
            "Railing right",
            "Chair",
            "Toilet",
            "Sink",
            "Bed",
            "Bank"
        };

        #endregion
        #region parent variables

        /// <summary>
        /// Panels that SetState shows one at a time.
        /// </summary>
        public GameObject menu;
        public GameObject postCreator;
        public GameObject postSanitiser;
        public GameObject textureDrawer;
        public GameObject mapEditor;

        /// <summary>
        /// Text fields the Choose methods read and overwrite: post text in and out, texture data,
        /// the resize width and height, and map data.
        /// </summary>
        public InputField creatorField;
        public InputField sanitiserField;
        public InputField textureDataField;
        public InputField xField;
        public InputField yField;
        public InputField mapDataField;

        /// <summary>
        /// readout names the selected map value; coordinates shows the tile under the cursor in the
        /// map editor.
        /// </summary>
        public Text readout;
        public Text coordinates;

        #endregion
        #region instance variables

        // State
        int state;

        // Selection managers
        int markerX;
        /// <summary>
        /// Tile under the cursor from the last raycast hit, shared by both painters. It keeps its
        /// old value when the ray misses, so F still fills from the last cell hit.
        /// </summary>
        int markerZ;
        /// <summary>
        /// Value painted on left click: a texture index 0 to 16 in the painter, or a layer value in
        /// the map editor. It is kept across screen switches, so the map editor can start with a
        /// value left by the painter until a mode button resets it to 0.
        /// </summary>
        int drawingWith;
        /// <summary>
        /// Brush radius, 0 to 25. The brush covers a square of side 2*placementSize+1; for example,
        /// 2 gives 5x5 = 25 tiles.
        /// </summary>
        int placementSize;

        // Map editor mode
        int mapEditorMode;

        /// <summary>
        /// Markers moved to the centre of the tile under the cursor. textureMarker is the
        /// TextureShower object's own transform, so the preview of the selected texture follows the
        /// cursor.
        /// </summary>
        Transform textureMarker;
        Transform objectMarker;

        /// <summary>
        /// Scene props toggled together with their screens.
        /// </summary>
        GameObject textureDrawerProps;
        GameObject mapEditorProps;

        Camera mainCamera;

        // Texture drawing
        TextureHandler textureHandler;
        /// <summary>
        /// Painter grid, and the preview that shows the selected texture.
        /// </summary>
        TextureShower textureShower;

        // Map editing
        MapHandler geometryMapHandler;
        /// <summary>
        /// One grid per map layer; HandleMapEditor, ChooseSaveMap and ChooseLoadMap pick one by
        /// mapEditorMode.
        /// </summary>
        MapHandler floorMapHandler;
        MapHandler ceilingMapHandler;
        MapHandler textureMapHandler;

        #endregion
        #region change states

        /// <summary>
        /// The lookups must come before SetState. SetState deactivates the props, and
        /// GameObject.Find only returns active objects, so a later search would not find them.
        /// </summary>
        void Start()
		{

            mainCamera = Camera.main;
            textureDrawerProps = GameObject.Find("TextureDrawerProps");
            mapEditorProps = GameObject.Find("MapEditorProps");
            textureHandler = GameObject.Find("TextureHandler").GetComponent<TextureHandler>();
            textureShower = GameObject.Find("TextureShower").GetComponent<TextureShower>();
            textureMarker = GameObject.Find("TextureShower").transform;

            geometryMapHandler = GameObject.Find("GeometryMapHandler").GetComponent<MapHandler>();
            floorMapHandler = GameObject.Find("FloorMapHandler").GetComponent<MapHandler>();
            ceilingMapHandler = GameObject.Find("CeilingMapHandler").GetComponent<MapHandler>();
            textureMapHandler = GameObject.Find("TextureMapHandler").GetComponent<MapHandler>();
            objectMarker = GameObject.Find("ObjectMarker").transform;

            SetState(STATE_MENU);
            
        }

        /// <summary>
        /// Hides every panel and prop first, then enables only those for newState, so one screen
        /// shows at a time. The camera moves only for the painter and the map editor; other screens
        /// keep its last placement. newState is stored even when no case matches it, and then it
        /// behaves as the menu because Update dispatches nothing for it.
        /// </summary>
        void SetState(int newState)
        {

            menu.SetActive(false);
            postCreator.SetActive(false);
            postSanitiser.SetActive(false);
            textureDrawer.SetActive(false);
            mapEditor.SetActive(false);
            textureDrawerProps.SetActive(false);
            mapEditorProps.SetActive(false);

            switch (newState) {

                // Covers STATE_MENU as well as any unknown id.
                default:

                    menu.SetActive(true);

                break;
                case STATE_POST_CREATOR:

                    postCreator.SetActive(true);

                break;
                case STATE_POST_SANITISER:

                    postSanitiser.SetActive(true);

                break;
                case STATE_TEXTURE_DRAWER:

                    textureDrawer.SetActive(true);
                    textureDrawerProps.SetActive(true);

                    mainCamera.transform.localPosition = TEXTURE_DRAWER_POSITION;
                    mainCamera.transform.localEulerAngles = TEXTURE_DRAWER_ANGLES;
                    // A larger orthographic size shows more of the scene: 30 here, 10 in the map
                    // editor.
                    mainCamera.orthographicSize = 30;

                break;
                case STATE_MAP_EDITOR:
                
                    mapEditor.SetActive(true);
                    mapEditorProps.SetActive(true);

                    mainCamera.transform.localPosition = MAP_EDITOR_POSITION;
                    mainCamera.transform.localEulerAngles = MAP_EDITOR_ANGLES;
                    mainCamera.orthographicSize = 10;

                break;

            }

            state = newState;

        }

        /// <summary>
        /// Escape is checked before the dispatch, so on that frame the state is already the menu
        /// and neither handler runs.
        /// </summary>
        void Update()
        {
            
            if (Input.GetKeyDown(KeyCode.Escape)) {

                SetState(STATE_MENU);

            }

            switch (state) {

                case STATE_TEXTURE_DRAWER:
                
                    HandleTextureDrawer();

                break;
                case STATE_MAP_EDITOR:

                    HandleMapEditor();

                break;

            }

        }

        #endregion
        #region texture drawer

        /// <summary>
        /// Painter input for each frame. A raycast from the cursor onto the grid moves the marker;
        /// left click paints and middle click samples. The wheel changes the value, or the brush
        /// size while Ctrl is held, and F flood fills. Last, the preview is set to cell (value %
        /// 16, value / 16), so 5 shows (5,0) and 16 shows (0,1).
        /// </summary>
        void HandleTextureDrawer()
        {

            // Get scroll wheel
            float wheel = Input.GetAxis("Mouse ScrollWheel");

            // Check for raycast
            Vector3 point = Vector3.zero;

            RaycastHit hit;
            // The ray is limited to 100 units. When it hits nothing in range, the marker stays
            // where it was.
            if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 100)) {

                point = hit.point;

                if (hit.collider != null) {

                    // Converts the hit point into the grid's local space, so tile (0,0) starts at
                    // the grid's origin.
                    Vector3 intersection = textureHandler.transform.InverseTransformPoint(point);

                    // The cast truncates toward zero: local x 3.7 gives tile 3, but -0.4 also
                    // gives tile 0, and -1.2 gives -1.
                    int intersectionX = (int) intersection.x;
                    int intersectionZ = (int) intersection.z;

                    markerX = intersectionX;
                    markerZ = intersectionZ;

                    // Adding 0.5 centres the marker in its tile.
                    textureMarker.transform.localPosition = new Vector3(markerX + 0.5f, 0, markerZ + 0.5f);

                    // IsPointerOverGameObject blocks painting while the cursor is over UI, so
                    // clicking a button doesn't also paint the grid underneath.
                    if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject()) {

                        // Square brush centred on the marker. Near the edges, indices can fall
                        // outside the grid; they are passed on unchanged.
                        for (int x=markerX-placementSize; x<=markerX+placementSize; x++ ) {

                            for (int z=markerZ-placementSize; z<=markerZ+placementSize; z++) {
                            
                                textureHandler.UpdateTile(x, z, drawingWith);

                            }

                        }
                    
                    }

                    // The middle button samples the tile under the cursor and makes it the new
                    // value.
                    if (Input.GetMouseButton(2) && !EventSystem.current.IsPointerOverGameObject()) {

                        // Update tile colour
                        UpdateDrawingWith(textureHandler.GetTile(markerX, markerZ));

                    }

                }

            }

            // Placement size / drawing with
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {

                // Placement size
                if (wheel > 0f) {

                    // A positive wheel axis (scrolling forward) shrinks the brush and a negative
                    // one grows it, clamped to 0..25.
                    if (placementSize > 0) placementSize--;

                } else if (wheel < 0f) {

                    if (placementSize < 25) placementSize++;

                }

            } else {

                // Drawing with
                if (wheel > 0f) {

                    // Scrolling forward steps the value down and scrolling back steps it up,
                    // stopping at BLACK and TRANSPARENT; UpdateDrawingWith checks the range again.
                    if (drawingWith > BLACK) UpdateDrawingWith(drawingWith -1);

                } else if (wheel < 0f) {

                    if (drawingWith < TRANSPARENT) UpdateDrawingWith(drawingWith +1);

                }

            }

            // Handle fill key
            if (Input.GetKeyDown(KeyCode.F)) {

                // Fills the connected region that shares the marker tile's value. It uses the last
                // marker even when the cursor is now off the grid.
                Fill(markerX, markerZ, textureHandler.GetTile(markerX, markerZ), drawingWith);

            }
            
            // Readout
            textureShower.SetUv(drawingWith % TRANSPARENT, drawingWith / TRANSPARENT);

        }

        #endregion
        #region map editor

        /// <summary>
        /// Map editor input for each frame: pan the camera, choose the active layer and clear it on
        /// L. Then comes the same marker, paint, sample and wheel handling as the painter, but
        /// against the chosen MapHandler. No preview is refreshed here; the readout text is set
        /// inside UpdateDrawingWith.
        /// </summary>
        void HandleMapEditor()
        {

            // Camera position
            int unitsPerSecond = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) ? 100 : 25;

            // Reads the Horizontal and Vertical input axes, scaled by a speed of 25 units per
            // second, or 100 while Shift is held.
            float cameraX = Input.GetAxis("Horizontal") * unitsPerSecond;
            float cameraY = Input.GetAxis("Vertical") * unitsPerSecond;

            // Moves along world X and Z, so the tilted camera pans across the map without changing
            // height. Scaling by deltaTime keeps the speed independent of frame rate.
            mainCamera.transform.Translate(cameraX * Time.deltaTime, 0, cameraY * Time.deltaTime, Space.World);


            // Get map handler
            MapHandler mapHandler = mapEditorMode == MAP_EDITOR_MODE_FLOOR ? floorMapHandler :
                                    mapEditorMode == MAP_EDITOR_MODE_CEILING ? ceilingMapHandler :
                                    mapEditorMode == MAP_EDITOR_MODE_TEXTURE ? textureMapHandler :
                                    geometryMapHandler;

            // Clear
            if (Input.GetKeyDown(KeyCode.L)) {

                // L clears only the active layer.
                mapHandler.ClearMap(0);

            }

            // Get scroll wheel
            float wheel = Input.GetAxis("Mouse ScrollWheel");

            // Check for raycast
            Vector3 point = Vector3.zero;

            RaycastHit hit;
            if (Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 100)) {

                point = hit.point;

                if (hit.collider != null) {

                    // Tile coordinates come from TextureHandler's local space here too, so map
                    // tiles line up with the cursor only while the map grid shares that placement.
                    Vector3 intersection = textureHandler.transform.InverseTransformPoint(point);

                    int intersectionX = (int) intersection.x;
                    int intersectionZ = (int) intersection.z;

                    markerX = intersectionX;
                    markerZ = intersectionZ;

                    // Shows the tile coordinates, for example 3,7.
                    coordinates.text = markerX + "," + markerZ;

                    objectMarker.transform.localPosition = new Vector3(markerX + 0.5f, 0, markerZ + 0.5f);

                    // MapHandler.UpdateTile ignores cells out of range, so at the edge a brush
                    // paints only the part that lies inside the grid.
                    if (Input.GetMouseButton(0) && !EventSystem.current.IsPointerOverGameObject()) {

                        for (int x=markerX-placementSize; x<=markerX+placementSize; x++ ) {

                            for (int z=markerZ-placementSize; z<=markerZ+placementSize; z++) {
                            
                                // No filling yet, just clicking each
                                mapHandler.UpdateTile(x, z, drawingWith);

                            }

                        }
                    
                    }

                    // The sampled value goes through UpdateDrawingWith and is kept only if the
                    // active layer's name list covers it.
                    if (Input.GetMouseButton(2) && !EventSystem.current.IsPointerOverGameObject()) {

                        // Update tile colour
                        UpdateDrawingWith(mapHandler.GetTile(markerX, markerZ));

                    }

                }

            }

            // Placement size / drawing with
            if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {

                // Placement size
                if (wheel > 0f) {

                    // Same brush-size clamp as the painter, 0..25.
                    if (placementSize > 0) placementSize--;

                } else if (wheel < 0f) {

                    if (placementSize < 25) placementSize++;

                }

            } else {

                // Drawing with
                if (wheel > 0f) {

                    // The wheel is bounded to 0..16 here as well. UpdateDrawingWith then rejects
                    // values past the active layer's list, so geometry stays at 11 when scrolling
                    // beyond it.
                    if (drawingWith > BLACK) UpdateDrawingWith(drawingWith -1);

                } else if (wheel < 0f) {

                    if (drawingWith < TRANSPARENT) UpdateDrawingWith(drawingWith +1);

                }

            }
        }

        /// <summary>
        /// Four-way flood fill on the texture grid, using an explicit stack instead of recursion,
        /// which keeps large regions from hitting depth limits. Each popped cell is skipped if it
        /// is out of bounds or doesn't equal replace; otherwise it is overwritten and its four
        /// neighbours are pushed. Example: on a 3x1 row 0,0,1 starting at (0,0) with replace 0 and
        /// replaceWith 5, the first two cells become 5 and the third stops the spread. y here is
        /// the grid's z index.
        /// </summary>
        void Fill(int x, int y, int replace, int replaceWith)
        {

            Stack<(int x, int y)> pending = new Stack<(int x, int y)>();
            pending.Push((x, y));

            while (pending.Count > 0) {

                (int x, int y) p = pending.Pop();

                // If we're replacing with the same thing or we're outside the area, skip
                if ( replace == replaceWith || p.x < 0 || p.x >= textureHandler.width || p.y < 0 || p.y >= textureHandler.height || textureHandler.GetTile(p.x, p.y) != replace ) {

                    // If the two values were equal, painted cells would still match replace and
                    // the fill would never end. Skipping every cell in that case makes the call do
                    // nothing.
                    continue;

                }

                // Replace at this point
                textureHandler.UpdateTile(p.x, p.y, replaceWith);

                // Continue in each direction
                pending.Push((p.x -1, p.y));
                pending.Push((p.x +1, p.y));
                pending.Push((p.x, p.y -1));
                pending.Push((p.x, p.y +1));

            }

        }

        #endregion
        #region general

        /// <summary>
        /// The one setter for drawingWith. In the map editor the value must index the active
        /// layer's name list, and the readout is updated to match. On other screens it must be
        /// 0..16. A rejected value leaves drawingWith and the readout unchanged.
        /// </summary>
        void UpdateDrawingWith(int newDrawingWith)
        {

            if (state == STATE_MAP_EDITOR) {

                switch (mapEditorMode) {

                    // Unknown modes use the geometry limits, matching the geometry fallback used
                    // when choosing the handler.
                    default:
                    case MAP_EDITOR_MODE_GEOMETRY:

                        if (newDrawingWith >= 0 && newDrawingWith < GEOMETRY_NAMES.Length) {

                            drawingWith = newDrawingWith;
                            readout.text = "Drawing geometry: " + GEOMETRY_NAMES[drawingWith];

                        }

                    break;
                    case MAP_EDITOR_MODE_FLOOR:

                        if (newDrawingWith >= 0 && newDrawingWith < FLOOR_NAMES.Length) {

                            drawingWith = newDrawingWith;
                            readout.text = "Drawing floors: " + FLOOR_NAMES[drawingWith];

                        }

                    break;
                    case MAP_EDITOR_MODE_CEILING:

                        if (newDrawingWith >= 0 && newDrawingWith < CEILING_NAMES.Length) {

                            drawingWith = newDrawingWith;
                            readout.text = "Drawing ceilings: " + CEILING_NAMES[drawingWith];

                        }

                    break;
                    case MAP_EDITOR_MODE_TEXTURE:

                        if (newDrawingWith >= 0 && newDrawingWith < TEXTURE_NAMES.Length) {

                            drawingWith = newDrawingWith;
                            readout.text = "Drawing textures: " + TEXTURE_NAMES[drawingWith];

                        }

                    break;

                }

            } else {

                if (newDrawingWith >= 0 && newDrawingWith <= TRANSPARENT) {

                    drawingWith = newDrawingWith;

                }

            }

        }

        #endregion
        #region public functions

        /// <summary>
        /// Turns note lines into a forum post. Lines starting with the DONE prefix become entries:
        /// their trailing tag sorts them into tweaks, bugs or dev items, and the tag is cut off;
        /// untagged lines count as tweaks. Any other line of three or more characters sets the
        /// version to its text after the first three characters, and the last such line wins, so //
        /// 0.3.1 gives 0.3.1. Shorter lines are ignored, and the result replaces the input field's
        /// text.
        /// </summary>
        public void ChooseCreate()
        {

            string [] lines = creatorField.text.Split('\n');
            List<string> output = new List<string>();

            List<string> tweaks = new List<string>();
            List<string> bugs = new List<string>();
            List<string> commands = new List<string>();

            int prefixLength = "// DONE: ".Length;
            string version = "";

            foreach (String line in lines) {

                string trimmed = line.Trim();

                if (trimmed.StartsWith("// DONE: ")) {

                    if (trimmed.EndsWith(" [Bug]")) {

                        // Cuts from the end of the prefix to the tag, so // DONE: Door sticks
                        // [Bug] gives Door sticks.
                        bugs.Add(trimmed.Substring(prefixLength, trimmed.IndexOf(" [Bug]") - prefixLength));

                    } else if (trimmed.EndsWith(" [New tile]")) {

                        tweaks.Add(trimmed.Substring(prefixLength, trimmed.IndexOf(" [New tile]") - prefixLength));

                    } else if (trimmed.EndsWith(" [New superstructure]")) {

                        tweaks.Add(trimmed.Substring(prefixLength, trimmed.IndexOf(" [New superstructure]") - prefixLength));

                    } else if (trimmed.EndsWith(" [Twiddle]")) {

                        tweaks.Add(trimmed.Substring(prefixLength, trimmed.IndexOf(" [Twiddle]") - prefixLength));

                    } else if (trimmed.EndsWith(" [Command]")) {

                        commands.Add(trimmed.Substring(prefixLength, trimmed.IndexOf(" [Command]") - prefixLength));

                    } else if (trimmed.EndsWith(" [Not perceived by player]")) {

                        commands.Add(trimmed.Substring(prefixLength, trimmed.IndexOf(" [Not perceived by player]") - prefixLength));

                    } else {

                        tweaks.Add(trimmed.Substring(prefixLength));

                    }
                    
                } else if (trimmed.Length >= 3) {

                    version = trimmed.Substring(3);

                }

            }

            // Header line. ChooseSanitise reads the version back from it by this fixed prefix, so
            // the two must change together.
            output.Add("[font=Lucida Console][size=5pt][color=blue][glow=gray,100,100][size=40pt]Update " + version + "[/size][/glow][/color][/size]");

            // Each section is written only if it has entries. Its emote prefix is what
            // ChooseSanitise matches later.
            if (tweaks.Count > 0) {

                output.Add("[hr]");
                output.Add("[font=Consolas]Tweaks & updates:[/font]");

                foreach (String tweak in tweaks) {

                    output.Add(" :handjoystick: " + tweak);

                }

            }

            if (bugs.Count > 0) {

                output.Add("");
                output.Add("[hr]");
                output.Add("[font=Consolas]Bugs fixed in this version:[/font]");

                foreach (String bug in bugs) {

                    output.Add(" :handanykey: " + bug);

                }

            }

            if (commands.Count > 0) {

                output.Add("");
                output.Add("[hr]");
                output.Add("[font=Consolas]Dev stuff:[/font]");

                foreach (String command in commands) {

                    output.Add(" :ninja: " + command);

                }

            }

            output.Add("");
            output.Add("[hr]");
            output.Add("[font=Consolas]Bla[/font] :gomez:");

            output.Add("");
            output.Add("[hr]");

            output.Add("[center][font=Consolas][size=16pt][url=https://downloads.example/download]Download[/url][/size][/font][/center]");

            creatorField.text = string.Join('\n', output);

        }

        /// <summary>
        /// Converts a post made by ChooseCreate into a chat announcement. The first line must be
        /// that header: the version is the five characters after its prefix, so Update 0.3.1 yields
        /// 0.3.1, and a shorter first line throws ArgumentOutOfRangeException. Later lines that
        /// start with the tweak or bug emote are kept with the emote swapped; all other lines,
        /// including the dev section, are dropped.
        /// </summary>
        public void ChooseSanitise()
        {

            string [] lines = sanitiserField.text.Split('\n');
            List<string> output = new List<string>();

            List<string> tweaks = new List<string>();
            List<string> bugs = new List<string>();

            int lineNumber = 0;
            int versionLength = 5; // e.g. 0.3.1
            string version = "";

            foreach (String line in lines) {

                // Only trailing whitespace is cut, keeping the leading space that the emote
                // prefixes need.
                string trimmed = line.TrimEnd();

                if (lineNumber == 0) {

                    version = trimmed.Substring(("[font=Lucida Console][size=5pt][color=blue][glow=gray,100,100][size=40pt]Update ").Length, versionLength);

                } else {

                    if (trimmed.StartsWith(" :handjoystick: ")) {

                        tweaks.Add(trimmed.Replace(":handjoystick:", ":joystick:"));

                    } else if (trimmed.StartsWith(" :handanykey: ")) {

                        bugs.Add(trimmed.Replace(":handanykey:", ":keyboard:"));

                    }

                }

                lineNumber++;

            }

            output.Add("**Startron " + version + " has been released!**");
            output.Add("https://downloads.example/download");
            output.Add("@Startron Updates ");

            if (tweaks.Count > 0) {

                output.Add("");
                output.Add("**Tweaks & updates**");

                foreach (String tweak in tweaks) {

                    output.Add(tweak);

                }

            }

            if (bugs.Count > 0) {

                output.Add("");
                output.Add("**Bugs fixed in this version**");

                foreach (String bug in bugs) {

                    output.Add(bug);

                }

            }

            // Second pass to mark a split every 2000 characters

            string outputString = string.Join('\n', output);
            // Builds a copy with a marker before character 2000, 4000 and so on, then moves each
            // marker to the start of its line. A long message therefore splits at line boundaries,
            // each chunk ending before the next 2000-character mark.
            string splitHereString = "";

            for (int c=0; c<outputString.Length; c++) {

                // The c != 0 test keeps a marker from going before the first character.
                if (c % 2000 == 0 && c != 0) {

                    splitHereString += "<SPLIT HERE>";

                }

                splitHereString += outputString[c].ToString();

            }

            string [] linesAgain = splitHereString.Split('\n');
            List<string> outputAgain = new List<string>();

            foreach( String line in linesAgain) {

                string trimmed = line.TrimEnd();

                if (trimmed.Contains("<SPLIT HERE>")) {

                    trimmed = trimmed.Replace("<SPLIT HERE>", "");
                    // The marker is taken out of the middle of the line and placed on its own,
                    // with blank lines around it, ahead of the whole line.
                    trimmed = "\n\n<SPLIT HERE>\n\n\n" + trimmed;

                }

                outputAgain.Add(trimmed);

            }

            sanitiserField.text = string.Join('\n', outputAgain);


        }

        /// <summary>
        /// Button handlers that only switch screens.
        /// </summary>
        public void ChooseMenu()
        {

            SetState(STATE_MENU);

        }

        public void ChoosePostCreator()
        {

            SetState(STATE_POST_CREATOR);

        }

        public void ChoosePostSanitiser()
        {

            SetState(STATE_POST_SANITISER);

        }

        public void ChooseTextureDrawer()
        {

            SetState(STATE_TEXTURE_DRAWER);

        }

        public void ChooseMapEditor()
        {

            SetState(STATE_MAP_EDITOR);

        }

        /// <summary>
        /// Sets the texture size from the width and height fields and rebuilds the grid. int.Parse
        /// throws FormatException on non-numeric text; if the height parse fails, the width has
        /// already changed and Initialise does not run.
        /// </summary>
        public void ChooseResize()
        {

            textureHandler.width = int.Parse(xField.text);
            textureHandler.height = int.Parse(yField.text);
            textureHandler.Initialise();

        }

        /// <summary>
        /// Calls Initialise without changing width or height.
        /// </summary>
        public void ChooseClear()
        {

            textureHandler.Initialise();

        }

        /// <summary>
        /// Writes the grid as comma text, top row first because y runs down from height-1. Each
        /// value is followed by a comma, and the final newline is trimmed. A 2x2 grid with top row
        /// 1,2 and bottom row 3,4 gives 1,2, then a newline, then 3,4, and ChooseLoadTexture reads
        /// it back in the same order.
        /// </summary>
        public void ChooseSaveBitmapTexture()
        {

            string texture = "";

            for ( int y=textureHandler.height-1; y>=0; y-- ) {

                string line = "";

                for ( int x=0; x<textureHandler.width; x++ ) {

                    line += textureHandler.GetTile(x, y).ToString() + ",";

                }

                texture += line + "\n";

            }

            textureDataField.text = texture.Trim();

        }

        /// <summary>
        /// Writes the grid as width,height:tile,count,... runs, scanning rows from the top, left to
        /// right. A run is written each time the value changes. Because the scan starts from tile 0
        /// with count 0, a grid whose first cell isn't 0 begins with a 0,0 pair, which the loader
        /// passes over since a zero count writes nothing. Example: a 3x1 grid 2,2,5 gives
        /// 3,1:0,0,2,2,5,1,.
        /// </summary>
        public void ChooseSaveRleTexture()
        {

            int width = textureHandler.width;
            int height = textureHandler.height;
            string result = "";

            int lastTile = 0;
            int lastCount = 0;
            int rleCount = 0;

            for ( int y=0; y<height; y++ ) {

                for ( int x=0; x<width; x++ ) {

                    if (textureHandler.GetTile(x, (height-1) - y) == lastTile) {

                        lastCount++;

                    } else {

                        // New tile so write current rle
                        result += lastTile + "," + lastCount + ",";

                        lastTile = textureHandler.GetTile(x, (height-1) - y);
                        rleCount++;
                        lastCount = 1;

                    }

                }

            }

            // Write final rle
            result += lastTile + "," + lastCount + ",";

            textureDataField.text = width + "," + height + ":" + result.Trim();

        }

        /// <summary>
        /// Loads either format. A line containing ':' is read as run-length data: the grid is
        /// resized and reinitialised, the size fields are updated, the runs are written in order,
        /// and the method returns at once, ignoring later lines. Any other line uses the comma
        /// format, one row per line from the top, written into the current grid without resizing.
        /// </summary>
        public void ChooseLoadTexture()
        {

            string [] lines = textureDataField.text.Split('\n');

            int x = 0;
            int y = 0;
            
            foreach ( String line in lines ) {

                string trimmed = line.TrimEnd();

                if (trimmed.Contains(":")) {

                    // Split into width/height and then texture
                    string[] tokens = line.Split(':');

                    // Look at width/height first
                    string[] sizeTokens = tokens[0].Split(',');
                    string textureTokens = tokens[1];

                    int width = int.Parse(sizeTokens[0]);
                    int height = int.Parse(sizeTokens[1]);
                    
                    textureHandler.width = width;
                    textureHandler.height = height;

                    xField.text = width.ToString();
                    yField.text = height.ToString();

                    textureHandler.Initialise();

                    int textureX = 0;
                    
                    string[] textureLineTokens = textureTokens.Split(',');

                    // Steps over tile,count pairs; stopping at Length-1 drops the empty token
                    // after the trailing comma.
                    for ( int i=0; i<textureLineTokens.Length-1; i+=2) {

                        byte tile = byte.Parse(textureLineTokens[i]);
                        int count = int.Parse(textureLineTokens[i+1]);

                        for (int c=0; c<count; c++) {

                            // The run position wraps by width: with width 4, textureX 5 is x 1 on
                            // the second row from the top, y = height-2.
                            textureHandler.UpdateTile(textureX % width, textureHandler.height - 1 - (textureX / width), tile);
                            textureX++;

                        }
                        
                    }

                    return;
                    
                } else {

                    // Old <width -> <0 version
                    string [] tokens = trimmed.Split(",");

                    x = 0;

                    foreach (String token in tokens) {

                        if (!(token is null)) {

                            // A single-space token loads as TRANSPARENT. An empty token, such as
                            // the one after the trailing comma, writes nothing but still advances
                            // x.
                            if (token.Equals(" ")) {

                                textureHandler.UpdateTile(x, textureHandler.height - 1 - y, TRANSPARENT);

                            } else if (token.Length > 0) {

                                // int.Parse throws on any other non-numeric token, and the rows
                                // before it stay loaded.
                                textureHandler.UpdateTile(x, textureHandler.height - 1 - y, int.Parse(token));

                            }

                        }

                        x++;

                    }

                    y++;

                }

            }

        }

        /// <summary>
        /// Switches the edited layer and resets the value to 0; in the map editor this also makes
        /// the readout name the new layer's empty entry.
        /// </summary>
        public void ChooseMapEditorMode(int mode)
        {

            mapEditorMode = mode;
            UpdateDrawingWith(0); // Will also handle handler readout text

        }

        /// <summary>
        /// Saves the active layer in the same top-row-first comma form as the bitmap texture save.
        /// </summary>
        public void ChooseSaveMap()
        {

            // Get map handler
            MapHandler mapHandler = mapEditorMode == MAP_EDITOR_MODE_FLOOR ? floorMapHandler :
                                    mapEditorMode == MAP_EDITOR_MODE_CEILING ? ceilingMapHandler :
                                    mapEditorMode == MAP_EDITOR_MODE_TEXTURE ? textureMapHandler :
                                    geometryMapHandler;

            string map = "";

            for ( int y=mapHandler.height-1; y>=0; y-- ) {

                string line = "";

                for ( int x=0; x<mapHandler.width; x++ ) {

                    line += mapHandler.GetTile(x, y).ToString() + ",";

                }

                map += line + "\n";

            }

            mapDataField.text = map.Trim();

        }

        /// <summary>
        /// Loads the comma form into the active layer, one row per line from the top, without
        /// resizing. UpdateTile ignores cells past the layer's size, and a single-space token
        /// writes 16 as the cell value.
        /// </summary>
        public void ChooseLoadMap()
        {

            // Get map handler
            MapHandler mapHandler = mapEditorMode == MAP_EDITOR_MODE_FLOOR ? floorMapHandler :
                                    mapEditorMode == MAP_EDITOR_MODE_CEILING ? ceilingMapHandler :
                                    mapEditorMode == MAP_EDITOR_MODE_TEXTURE ? textureMapHandler :
                                    geometryMapHandler;

            string[] lines = mapDataField.text.Split('\n');

            int x = 0;
            int y = 0;
            
            foreach ( String line in lines ) {

                string[] tokens = line.TrimEnd().Split(",");

                x = 0;

                foreach (String token in tokens) {

                    if (token != null) {

                        if (token.Equals(" ")) {

                            mapHandler.UpdateTile(x, mapHandler.height - 1 - y, TRANSPARENT);

                        } else if (token.Length > 0) {

                            mapHandler.UpdateTile(x, mapHandler.height - 1 - y, int.Parse(token));

                        }

                    }

                    x++;

                }

                y++;

            }

        }

        #endregion

    }

}
