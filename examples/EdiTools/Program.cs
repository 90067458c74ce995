/*
 * Drives the EdiTools scene with no running engine. It builds the named scene objects and their
 * inspector values, then calls Start by reflection. Each simulated frame sets the host raycast
 * hit, the mouse button, a key and the scroll axis, then calls Update on the handler and the
 * texture handler. The drawing is saved as bitmap and as RLE text into a temporary res folder
 * whose parent becomes Game.ProgramState.resourcePath, so Game.ReadUtil.LoadImage can read both
 * files back for comparison. The post creator's output is then fed into the post sanitiser.
 */
using System;
using System.IO;
using System.Reflection;
using EdiTools;
using UnityEngine;
using UnityEngine.UI;

namespace Examples
{
    // Unity's part of the EdiTools scene, on the UnityEngine stand-in: the objects that EdiToolsHandler finds by
    // name, with the values of the inspector; then the texture drawer paints with the mouse (the host's raycast
    // hit), saves the texture as .img text that the game's ReadUtil.LoadImage reads, and the post creator and
    // post sanitiser make a post.
    internal static class EdiToolsExample
    {
        /// <summary>
        /// Shared by the helpers: Frame updates both, and Drawing and Frame read textureHandler for
        /// its tiles and collider.
        /// </summary>
        private static EdiToolsHandler ediTools;
        private static TextureHandler textureHandler;

        private static void Main()
        {
            // Camera.main is assigned directly, so any code that reads it finds this camera.
            Camera.main = new GameObject("Main Camera").AddComponent<Camera>();
            // These three objects exist only under their names; no reference to them is kept here.
            new GameObject("TextureDrawerProps");
            new GameObject("MapEditorProps");
            new GameObject("ObjectMarker");

            // The palette texture: 16 colours a row, transparent on the row above
            GameObject texture = new GameObject("TextureHandler");
            texture.AddComponent<MeshFilter>();
            // Frame passes this collider as the raycast hit's collider, so it has to be on the
            // texture handler's own object.
            texture.AddComponent<Collider>();
            textureHandler = texture.AddComponent<TextureHandler>();
            textureHandler.width = 32;
            textureHandler.height = 32;
            textureHandler.tilesAcrossTexture = 16;
            textureHandler.tilesUpTexture = 2;
            GameObject shower = new GameObject("TextureShower");
            shower.AddComponent<MeshFilter>();
            TextureShower textureShower = shower.AddComponent<TextureShower>();
            textureShower.tilesAcrossTexture = 16;
            textureShower.tilesUpTexture = 2;
            // Each map handler gets its size and its Start call right after it is created, before
            // any other object is started.
            foreach (string name in new string[] { "GeometryMapHandler", "FloorMapHandler", "CeilingMapHandler", "TextureMapHandler" })
            {
                MapHandler mapHandler = new GameObject(name).AddComponent<MapHandler>();
                mapHandler.width = 32;
                mapHandler.height = 32;
                Call(mapHandler, "Start");
            }

            ediTools = new GameObject("EdiTools").AddComponent<EdiToolsHandler>();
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

            // The Start calls come after every inspector field is set, in the order texture
            // handler, shower, then EdiTools.
            Call(textureHandler, "Start");
            Call(textureShower, "Start");
            Call(ediTools, "Start");

            // Texture drawer: a 16 x 8 texture filled blue (1), a 3 x 3 brush of yellow (14), two transparent (16) cells
            ediTools.ChooseTextureDrawer();
            // ChooseResize takes the new size from the text of xField and yField.
            ediTools.xField.text = "16";
            ediTools.yField.text = "8";
            ediTools.ChooseResize();
            // Wheel(1, false) is one frame with the scroll axis at -0.1 and control released, over
            // tile (0, 0) with no button.
            Wheel(1, false);
            // F is held for this single frame; Frame releases it after the updates.
            Frame(0, 0, false, KeyCode.F);
            Wheel(13, false);
            Wheel(1, true);
            // One frame with the left button down over tile (4, 4).
            Frame(4, 4, true, KeyCode.None);
            Wheel(1, false);
            Wheel(2, false);
            Frame(12, 2, false, KeyCode.None);
            // Scrolls up for one frame with control held, then clicks two neighbouring tiles on
            // row 2 in separate frames.
            Wheel(-1, true);
            Frame(12, 2, true, KeyCode.None);
            Frame(13, 2, true, KeyCode.None);

            // Directory.CreateDirectory makes the parent folder too and does nothing if the
            // folders already exist.
            string directory = Path.Combine(Path.GetTempPath(), "startron-editools");
            Directory.CreateDirectory(Path.Combine(directory, "res"));
            // The files are written under res/ with the .img extension, while LoadImage is given
            // only the bare names "drawing" and "drawingRle".
            Game.ProgramState.resourcePath = directory + "/";

            ediTools.ChooseSaveBitmapTexture();
            File.WriteAllText(Path.Combine(directory, "res", "drawing.img"), ediTools.textureDataField.text);
            Console.WriteLine("--- res/drawing.img (texture drawer, bitmap):");
            Console.WriteLine(ediTools.textureDataField.text);
            // This read-back image is the reference for both later comparisons.
            short[,] bitmapImage = Game.ReadUtil.LoadImage("drawing");
            Console.WriteLine("--- read back by ReadUtil.LoadImage (hex colour, . transparent):");
            PrintImage(bitmapImage);

            ediTools.ChooseSaveRleTexture();
            File.WriteAllText(Path.Combine(directory, "res", "drawingRle.img"), ediTools.textureDataField.text);
            Console.WriteLine("--- res/drawingRle.img (texture drawer, RLE):");
            Console.WriteLine(ediTools.textureDataField.text);
            Console.WriteLine("read back the same as the bitmap: " + SameImage(bitmapImage, Game.ReadUtil.LoadImage("drawingRle")));

            // The comparison below reads the texture handler's tiles through Drawing, not a file.
            ediTools.ChooseClear();
            ediTools.ChooseLoadTexture();
            Console.WriteLine("loaded into the texture drawer again, the same: " + SameImage(bitmapImage, Drawing()));

            // Post creator, then post sanitiser
            ediTools.ChoosePostCreator();
            // Three DONE lines follow a header line, joined by '\n' with no trailing newline.
            ediTools.creatorField.text = "// 0.136\n" +
                "// DONE: Shops restock every day [Twiddle]\n" +
                "// DONE: The scrapyard no longer hangs the tutorial [Bug]\n" +
                "// DONE: Added the give command [Command]";
            ediTools.ChooseCreate();
            Console.WriteLine("--- post:");
            Console.WriteLine(ediTools.creatorField.text);

            ediTools.ChoosePostSanitiser();
            // The sanitiser starts from exactly the creator's output text.
            ediTools.sanitiserField.text = ediTools.creatorField.text;
            ediTools.ChooseSanitise();
            Console.WriteLine("--- announcement:");
            Console.WriteLine(ediTools.sanitiserField.text);
        }

        // One frame with the mouse over tile (x, z); with the left button down, or a key pressed
        private static void Frame(int x, int z, bool leftButton, KeyCode key)
        {
            // The hit point is the centre of the tile on the y = 0 plane; for example, tile (12,
            // 2) gives (12.5, 0, 2.5).
            Physics.hostHit = new RaycastHit(new Vector3(x + 0.5f, 0, z + 0.5f), textureHandler.GetComponent<Collider>());
            Input.SetMouseButton(0, leftButton);
            Input.SetKey(key, true);
            Call(ediTools, "Update");
            Call(textureHandler, "Update");
            // The key and the button are released only after NextFrame, so the next frame starts
            // with neither held.
            Input.NextFrame();
            Input.SetKey(key, false);
            Input.SetMouseButton(0, false);
        }

        // The wheel turned down (towards the user) for so many frames, up for a negative number;
        // with control held it sizes the brush, otherwise it picks the colour
        private static void Wheel(int frames, bool control)
        {
            Input.SetKey(KeyCode.LeftControl, control);
            // A positive count sets the axis to -0.1 and a negative one to +0.1; for example,
            // Wheel(13, false) gives 13 frames at -0.1. With zero frames, control is still set and
            // then cleared.
            Input.SetAxis("Mouse ScrollWheel", frames > 0 ? -0.1f : 0.1f);
            for (int i = 0; i < Math.Abs(frames); i++)
            {
                Frame(0, 0, false, KeyCode.None);
            }
            Input.SetAxis("Mouse ScrollWheel", 0);
            Input.SetKey(KeyCode.LeftControl, false);
        }

        // The texture drawer's texture as LoadImage gives an image: [x, y], y down from the top
        private static short[,] Drawing()
        {
            short[,] image = new short[textureHandler.width, textureHandler.height];
            for (int x = 0; x < textureHandler.width; x++)
            {
                for (int y = 0; y < textureHandler.height; y++)
                {
                    // Flips rows: with a height of 8, image row 0 reads tile row 7, and row 7
                    // reads tile row 0.
                    image[x, y] = (short)textureHandler.GetTile(x, textureHandler.height - 1 - y);
                }
            }
            return image;
        }

        private static bool SameImage(short[,] a, short[,] b)
        {
            // Two nulls also give false, as do images with different widths or heights.
            if (a == null || b == null || a.GetLength(0) != b.GetLength(0) || a.GetLength(1) != b.GetLength(1))
            {
                return false;
            }
            for (int x = 0; x < a.GetLength(0); x++)
            {
                for (int y = 0; y < a.GetLength(1); y++)
                {
                    if (a[x, y] != b[x, y])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private static void PrintImage(short[,] image)
        {
            for (int y = 0; y < image.GetLength(1); y++)
            {
                string line = "";
                for (int x = 0; x < image.GetLength(0); x++)
                {
                    // Each console line is one image row; colours print as lower-case hex, for
                    // example 14 as "e", and TRANSPARENT as ".".
                    line += image[x, y] == EdiToolsHandler.TRANSPARENT ? "." : image[x, y].ToString("x");
                }
                Console.WriteLine(line);
            }
        }

        private static void Call(object target, string message)
        {
            // Finds a public or non-public instance method by name and invokes it with no
            // arguments, as Unity would. A missing name makes GetMethod return null, so the call
            // throws.
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
        }
    }
}
