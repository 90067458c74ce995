/*
 * Runs TerminalHandler through a fixed script of frames. It points streamingAssetsPath at the
 * working directory and builds the chunk prefabs and the terminal with inspector values and audio
 * clips. It then calls Start on the terminal and afterwards on each chunk the terminal created,
 * and steps up to FRAMES frames of 1/60 s game time. Scripted keys go in as Input.inputString at
 * chosen frames, and the screen is printed on the frame just before each of the first three
 * inputs. The loop ends early once Application.quitRequested is set; the link and quit flag are
 * then reported and OnDestroy is called.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Examples
{
    // Unity's part, on the UnityEngine stand-in: the scene's terminal with the values of the inspector, then
    // Start and an Update a frame (as Unity calls them, by reflection) for the terminal and its chunks, until the game
    // asks to quit.
    // Run from the repository root: the root stands for StreamingAssets (res/, lng/, sav/, startron.cfg).
    internal static class UnityGame
    {
        /// <summary>
        /// An upper bound on the frames; with the 16 ms sleep, the full run takes at least about
        /// 4.8 s of real time.
        /// </summary>
        private const int FRAMES = 300;

        private static void Main()
        {
            // Resource, language and save paths are resolved from the current directory.
            Application.streamingAssetsPath = Environment.CurrentDirectory;

            // The chunk prefabs: 128 glyphs a row, two rows a colour; 16 background colours
            GameObject frontChunk = new GameObject("FrontChunk");
            frontChunk.AddComponent<MeshFilter>();
            FrontChunkHandler frontChunkHandler = frontChunk.AddComponent<FrontChunkHandler>();
            frontChunkHandler.tilesAcrossTexture = 128;
            frontChunkHandler.tilesUpTexture = 32;
            GameObject backChunk = new GameObject("BackChunk");
            backChunk.AddComponent<MeshFilter>();
            backChunk.AddComponent<BackChunkHandler>().tilesAcrossTexture = 16;

            GameObject terminal = new GameObject("Terminal");
            terminal.AddComponent<AudioSource>();
            TerminalHandler terminalHandler = terminal.AddComponent<TerminalHandler>();
            terminalHandler.width = 128;
            terminalHandler.height = 64;
            // Both sizes divide evenly by the chunk counts: 128 / 8 = 16 and 64 / 4 = 16.
            terminalHandler.horizontalChunks = 8;
            terminalHandler.verticalChunks = 4;
            terminalHandler.frontZ = 0;
            terminalHandler.backZ = 0.1f;
            terminalHandler.keyRepeat = 0.05f;
            terminalHandler.keyRepeatWait = 0.4f;
            terminalHandler.frontChunk = frontChunk;
            terminalHandler.backChunk = backChunk;
            terminalHandler.musicPlayer = new GameObject("MusicPlayer").AddComponent<AudioSource>();
            terminalHandler.acknowledgeBeep = new AudioClip { name = "acknowledge" };
            terminalHandler.messageBeep = new AudioClip { name = "message" };
            terminalHandler.errorBeep = new AudioClip { name = "error" };
            // Seven clips, named music0 to music6, each with a length of 120.
            terminalHandler.musics = new AudioClip[7];
            for (int i = 0; i < terminalHandler.musics.Length; i++)
            {
                terminalHandler.musics[i] = new AudioClip { name = "music" + i, length = 120 };
            }

            Call(terminalHandler, "Start");
            // The chunk arrays are read from TerminalHandler's private fields after its Start has
            // run, and only then does each chunk get its own Start.
            MonoBehaviour[] chunks = Chunks(terminalHandler);
            foreach (MonoBehaviour chunk in chunks)
            {
                Call(chunk, "Start");
            }

            // quitRequested is checked before each frame, so the frame that asks to quit is the
            // last one run.
            for (int frame = 0; frame < FRAMES && !Application.quitRequested; frame++)
            {
                // a key skips the splash screen, another the intro; in the menu, D opens the Discord link, Q quits
                if (frame == 60 || frame == 120)
                {
                    Input.inputString = " ";
                }
                if (frame == 200)
                {
                    Input.inputString = "d";
                }
                if (frame == 220)
                {
                    Input.inputString = "q";
                }
                // D is held only on frame 200 and released on every other frame, alongside the "d"
                // in inputString.
                Input.SetKey(KeyCode.D, frame == 200);
                Time.deltaTime = 1f / 60;
                // Game time advances a fixed step each frame; after 60 frames Time.time is about
                // 1.0.
                Time.time += Time.deltaTime;

                // The terminal updates before the chunks within a frame, and NextFrame follows
                // both.
                Call(terminalHandler, "Update");
                foreach (MonoBehaviour chunk in chunks)
                {
                    Call(chunk, "Update");
                }
                Input.NextFrame();

                // Frame indices 59, 119 and 199 are printed as frames 60, 120 and 200, just before
                // the inputs given on frames 60, 120 and 200.
                if (frame == 59 || frame == 119 || frame == 199)
                {
                    Print(terminalHandler, frame);
                }
                Thread.Sleep(16);
            }

            Console.WriteLine("--- link opened: " + Application.lastOpenedURL);
            Console.WriteLine("--- quit asked for: " + Application.quitRequested);
            // OnDestroy is called directly, as there is no engine to call it.
            terminalHandler.OnDestroy();
        }

        // The screen as TerminalHandler holds it (row 0 at the bottom), top row first; blank rows left out
        private static void Print(TerminalHandler terminalHandler, int frame)
        {
            // The screen is indexed [x, y], so the row loop runs from height - 1 down to 0 to
            // print the top row first.
            Game.ColouredChar[,] screen = terminalHandler.GetScreen();
            AudioSource beeper = terminalHandler.GetComponent<AudioSource>();
            // A clip that was never played prints as empty through the null-conditional.
            Console.WriteLine("--- frame " + (frame + 1) + ", music: " + terminalHandler.musicPlayer.lastClip?.name + ", last beep: " + beeper.lastClip?.name);
            for (int y = terminalHandler.height - 1; y >= 0; y--)
            {
                StringBuilder line = new StringBuilder();
                for (int x = 0; x < terminalHandler.width; x++)
                {
                    line.Append(screen[x, y].Character);
                }
                // Rows of only whitespace are skipped, and the others lose their trailing spaces.
                if (line.ToString().Trim().Length > 0)
                {
                    Console.WriteLine(line.ToString().TrimEnd());
                }
            }
        }

        private static MonoBehaviour[] Chunks(TerminalHandler terminalHandler)
        {
            // Both fields have to exist on TerminalHandler; otherwise GetField returns null and
            // the read throws.
            FrontChunkHandler[,] frontChunks = (FrontChunkHandler[,])Field(terminalHandler, "frontChunks");
            BackChunkHandler[,] backChunks = (BackChunkHandler[,])Field(terminalHandler, "backChunks");
            List<MonoBehaviour> chunks = new List<MonoBehaviour>();
            // Front chunks come first, then back chunks; foreach walks each 2D array in row-major
            // order.
            foreach (FrontChunkHandler chunk in frontChunks)
            {
                chunks.Add(chunk);
            }
            foreach (BackChunkHandler chunk in backChunks)
            {
                chunks.Add(chunk);
            }
            return chunks.ToArray();
        }

        private static object Field(object target, string name)
        {
            // Only non-public instance fields are searched.
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static void Call(object target, string message)
        {
            // Same lookup as in the EdiTools example: any instance method by name, invoked with no
            // arguments.
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, null);
        }
    }
}
