/*
 * Connects a text-mode game program to Unity. At start it builds a character grid, splits it into
 * front and back chunk objects, registers itself with the console and starts the program. Each
 * frame it turns keyboard state into key codes fed to the program, runs one processing step, then
 * plays any pending beep, picks and plays music, and applies full-screen changes. The program
 * draws by passing a whole screen buffer to Render, which copies only changed cells into the grid
 * and marks the chunk holding each one in dirtyFrontChunks or dirtyBackChunks.
 */
using UnityEngine;

public class TerminalHandler : MonoBehaviour
{
    [HideInInspector]
    public bool[,] dirtyFrontChunks;
    [HideInInspector]
    public bool[,] dirtyBackChunks;

    public int width;
    public int height;
    public int horizontalChunks;
    public int verticalChunks;
    public float frontZ;
    public float backZ;
    public float keyRepeat;
    public float keyRepeatWait;
    public GameObject frontChunk;
    public GameObject backChunk;
    public AudioSource musicPlayer;
    public AudioClip acknowledgeBeep;
    public AudioClip messageBeep;
    public AudioClip errorBeep;
    public AudioClip[] musics;

    /// <summary>
    /// Last volume setting applied to the beeper; the AudioSource volume is only reassigned when
    /// the program's setting differs from this value.
    /// </summary>
    private byte lastBeeperVolume = byte.MaxValue;
    private byte lastMusicVolume = byte.MaxValue;

    /// <summary>
    /// True once the key has fired during the current press; while false, the next frame with the
    /// key held fires at once, without waiting for the repeat delay.
    /// </summary>
    bool leftKeyLock = false;
    bool rightKeyLock = false;
    bool upKeyLock = false;
    bool downKeyLock = false;

    bool lastFullScreen = false;

    /// <summary>
    /// Cells per chunk on each axis, from integer division in Start: width 80 with 4 horizontal
    /// chunks gives 20 columns per chunk.
    /// </summary>
    int horizontalChunkSize;
    int verticalChunkSize;
    /// <summary>
    /// Per-arrow timers: the Timer fields count time since the last repeat, the HeldTimer fields
    /// count time since the first fire of the press; both reset to zero on release.
    /// </summary>
    float leftKeyTimer = 0;
    float leftKeyHeldTimer = 0;
    float rightKeyTimer = 0;
    float rightKeyHeldTimer = 0;
    float upKeyTimer = 0;
    float upKeyHeldTimer = 0;
    float downKeyTimer = 0;
    float downKeyHeldTimer = 0;
    AudioSource beeper;
    /// <summary>
    /// Indexed [x, y] with y counting from the bottom row, the reverse of the buffers given to
    /// Render.
    /// </summary>
    Game.ColouredChar[,] screen;
    FrontChunkHandler[,] frontChunks;
    BackChunkHandler[,] backChunks;

    void Start()
    {
        Application.targetFrameRate = 60;
        beeper = GetComponent<AudioSource>();

        // Every cell starts as a space with colour 0, so the first Render only marks cells that
        // differ from this blank state.
        screen = new Game.ColouredChar[width, height];
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                screen[x, y].Character = ' ';
                screen[x, y].FrontColour = 0;
                screen[x, y].BackColour = 0;
            }
        }

        horizontalChunkSize = width / horizontalChunks;
        verticalChunkSize = height / verticalChunks;
        frontChunks = new FrontChunkHandler[horizontalChunks, verticalChunks];
        backChunks = new BackChunkHandler[horizontalChunks, verticalChunks];

        // Chunks start dirty so each one is flagged as needing a refresh before any cell has
        // changed.
        dirtyFrontChunks = new bool[horizontalChunks, verticalChunks];
        dirtyBackChunks = new bool[horizontalChunks, verticalChunks];
        for (int x = 0; x < horizontalChunks; x++)
        {
            for (int y = 0; y < verticalChunks; y++)
            {
                dirtyFrontChunks[x, y] = true;
                dirtyBackChunks[x, y] = true;
            }
        }

        for (int x = 0; x < horizontalChunks; x++)
        {
            for (int y = 0; y < verticalChunks; y++)
            {
                // Each chunk is a child of this object at local x and y of zero; only z differs,
                // frontZ for front chunks and backZ for back chunks, and the chunk's grid
                // coordinates are passed to Initialise.
                GameObject newFrontChunk = Instantiate(frontChunk, transform);
                newFrontChunk.transform.localPosition =
                    new Vector3(0, 0, frontZ);
                FrontChunkHandler frontChunkHandler = newFrontChunk
                    .GetComponent<FrontChunkHandler>();
                // The back-reference is assigned before Initialise is called.
                frontChunkHandler.terminalHandler = this;
                frontChunkHandler.Initialise(
                    horizontalChunkSize,
                    verticalChunkSize,
                    x,
                    y
                );
                frontChunks[x, y] = frontChunkHandler;

                GameObject newBackChunk = Instantiate(backChunk, transform);
                newBackChunk.transform.localPosition =
                    new Vector3(0, 0, backZ);
                BackChunkHandler backChunkHandler = newBackChunk
                    .GetComponent<BackChunkHandler>();
                backChunkHandler.terminalHandler = this;
                backChunkHandler.Initialise(
                    horizontalChunkSize,
                    verticalChunkSize,
                    x,
                    y
                );
                backChunks[x, y] = backChunkHandler;
            }
        }

        // The console is given this component before the program starts, so anything the program
        // writes at start-up has a terminal to reach.
        Game.UnityConsole.terminalHandler = this;
        Game.Program.StartFromUnity();
    }

    void Update()
    {
        // Order matters: keys are fed before processing so they are handled in the same frame, and
        // beeps come after processing so a beep raised during it plays that frame.
        HandleInputMapping();
        HandleProcessing();
        HandleBeeps();
        HandleMusic();
        HandleWindow();
    }

    void HandleInputMapping()
    {
        // Ctrl is sent as a held state each frame rather than as a key event.
        Game.Program.input.ctrl =
            Input.GetKey(KeyCode.LeftControl) ||
            Input.GetKey(KeyCode.RightControl);

        // When forceQwerty is set, InputWrapper is polled with the same repeat settings and its
        // buffer replaces Unity's inputString as the text source.
        if (Game.ProgramState.forceQwerty)
        {
            InputWrapper.Poll(keyRepeat, keyRepeatWait);
        }
        string input = Game.ProgramState.forceQwerty ?
            InputWrapper.InputBuffer : Input.inputString;
        for (int i = 0; i < input.Length; i++)
        {
            char c = input[i];
            int code = c;
            // Lowercase ASCII letters become uppercase codes, e.g. 'a' (97) becomes 65; the
            // original character c is still passed unchanged.
            if (code >= 97 && code <= 122)
            {
                code -= 32;
            }
            // A newline character (code 10) is sent as RETURN_UNITY rather than as its raw code.
            if (code == 10)
            {
                Game.Program.input.Feed((int)Game.Key.RETURN_UNITY, 'j');
            }
            else if (c == '(')
            {
                Game.Program.input.Feed((int)Game.Key.KEY_9_UNITY, c);
            }
            else
            {
                Game.Program.input.Feed(code, c);
            }
        }

        // Function keys use GetKeyDown, so each press feeds exactly one event with no auto-repeat;
        // the smiley character is the placeholder character used for every non-text key here.
        if (Input.GetKeyDown(KeyCode.F1))
        {
            Game.Program.input.Feed((int)Game.Key.F1, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            Game.Program.input.Feed((int)Game.Key.F2, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F3))
        {
            Game.Program.input.Feed((int)Game.Key.F3, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F4))
        {
            Game.Program.input.Feed((int)Game.Key.F4, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F5))
        {
            Game.Program.input.Feed((int)Game.Key.F5, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F6))
        {
            Game.Program.input.Feed((int)Game.Key.F6, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F7))
        {
            Game.Program.input.Feed((int)Game.Key.F7, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F8))
        {
            Game.Program.input.Feed((int)Game.Key.F8, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F9))
        {
            Game.Program.input.Feed((int)Game.Key.F9, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F10))
        {
            Game.Program.input.Feed((int)Game.Key.F10, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F11))
        {
            Game.Program.input.Feed((int)Game.Key.F11, '☺');
        }
        if (Input.GetKeyDown(KeyCode.F12))
        {
            Game.Program.input.Feed((int)Game.Key.F12, '☺');
        }

        // Arrow keys auto-repeat. With keyRepeatWait 0.5, keyRepeat 0.1 and about 0.0167 s per
        // frame: the first held frame fires at once; both timers then grow until held time passes
        // 0.5 s and the repeat timer passes 0.1 s, then it fires again and only the repeat timer
        // resets, so it keeps firing about every seventh frame. Frames that fire add no deltaTime.
        // Keypad 4 acts the same as the left arrow.
        if (Input.GetKey(KeyCode.LeftArrow) ||
            Input.GetKey(KeyCode.Keypad4))
        {
            if ((
                leftKeyHeldTimer > keyRepeatWait &&
                leftKeyTimer > keyRepeat
            ) || !leftKeyLock)
            {
                Game.Program.input.Feed((int)Game.Key.LEFT_ARROW, '☺');
                leftKeyTimer = 0;
                leftKeyLock = true;
            }
            else
            {
                leftKeyTimer += Time.deltaTime;
                leftKeyHeldTimer += Time.deltaTime;
            }
        }
        else
        {
            leftKeyTimer = leftKeyHeldTimer = 0;
            leftKeyLock = false;
        }

        // Same repeat scheme as the left arrow, for right arrow and keypad 6.
        if (Input.GetKey(KeyCode.RightArrow) ||
            Input.GetKey(KeyCode.Keypad6))
        {
            if ((
                rightKeyHeldTimer > keyRepeatWait &&
                rightKeyTimer > keyRepeat
            ) || !rightKeyLock)
            {
                Game.Program.input.Feed((int)Game.Key.RIGHT_ARROW, '☺');
                rightKeyTimer = 0;
                rightKeyLock = true;
            }
            else
            {
                rightKeyTimer += Time.deltaTime;
                rightKeyHeldTimer += Time.deltaTime;
            }
        }
        else
        {
            rightKeyTimer = rightKeyHeldTimer = 0;
            rightKeyLock = false;
        }

        // Same repeat scheme, for up arrow and keypad 8.
        if (Input.GetKey(KeyCode.UpArrow) ||
            Input.GetKey(KeyCode.Keypad8))
        {
            if ((
                upKeyHeldTimer > keyRepeatWait &&
                upKeyTimer > keyRepeat
            ) || !upKeyLock)
            {
                Game.Program.input.Feed((int)Game.Key.UP_ARROW, '☺');
                upKeyTimer = 0;
                upKeyLock = true;
            }
            else
            {
                upKeyTimer += Time.deltaTime;
                upKeyHeldTimer += Time.deltaTime;
            }
        }
        else
        {
            upKeyTimer = upKeyHeldTimer = 0;
            upKeyLock = false;
        }

        // Same repeat scheme, for down arrow and keypad 2.
        if (Input.GetKey(KeyCode.DownArrow) ||
            Input.GetKey(KeyCode.Keypad2))
        {
            if ((
                downKeyHeldTimer > keyRepeatWait &&
                downKeyTimer > keyRepeat
            ) || !downKeyLock)
            {
                Game.Program.input.Feed((int)Game.Key.DOWN_ARROW, '☺');
                downKeyTimer = 0;
                downKeyLock = true;
            }
            else
            {
                downKeyTimer += Time.deltaTime;
                downKeyHeldTimer += Time.deltaTime;
            }
        }
        else
        {
            downKeyTimer = downKeyHeldTimer = 0;
            downKeyLock = false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Game.Program.input.Feed((int)Game.Key.ESCAPE, '☺');
        }
        // Keypad plus and minus are fed as raw numeric codes, not Game.Key members.
        if (Input.GetKeyDown(KeyCode.KeypadPlus))
        {
            Game.Program.input.Feed(187, '☺');
        }
        if (Input.GetKeyDown(KeyCode.KeypadMinus))
        {
            Game.Program.input.Feed(189, '☺');
        }
        // Backtick, keypad 0 and the quote key all produce the same BACKTICK_UNITY event.
        if (Input.GetKeyDown(KeyCode.BackQuote) || Input.GetKeyDown(KeyCode.Keypad0) || Input.GetKeyDown(KeyCode.Quote))
        {
            Game.Program.input.Feed((int)Game.Key.BACKTICK_UNITY, '☺');
        }
    }

    void HandleProcessing()
    {
        // The program advances one processing step per Unity frame from here.
        Game.ProgramState.processingHandler.ProcessFromUnity();

        // In mode 4, D on menu 0 and S on menu 3 open a link whose text comes from the language
        // table. The acknowledge sound plays only if a beep is already pending, and that flag is
        // not cleared here, so HandleBeeps also plays the pending tone later in the frame.
        if (Game.ProgramState.mode == 4)
        {
            if (Game.ProgramState.menuMode == 0 && Input.GetKeyDown(KeyCode.D))
            {
                if (Game.Program.beeper.beep)
                {
                    beeper.PlayOneShot(acknowledgeBeep);
                }
                Application.OpenURL(Game.ProgramState.language.GetText("discordLink"));
            }

            if (Game.ProgramState.menuMode == 3 && Input.GetKeyDown(KeyCode.S))
            {
                if (Game.Program.beeper.beep)
                {
                    beeper.PlayOneShot(acknowledgeBeep);
                }
                Application.OpenURL(Game.ProgramState.language.GetText("websiteLink"));
            }
        }
    }

    void HandleMusic()
    {
        // Settings other than NORMAL and LOUD, including QUIET, give 0.1. The volume is applied in
        // every mode, even mode 2, where track handling is skipped.
        if (Game.ProgramState.musicVolume != lastMusicVolume)
        {
            switch (Game.ProgramState.musicVolume)
            {
                case (byte)Game.Volume.QUIET:
                default: {
                    musicPlayer.volume = 0.1f;
                    break;
                }
                case (byte)Game.Volume.NORMAL: {
                    musicPlayer.volume = 0.5f;
                    break;
                }
                case (byte)Game.Volume.LOUD: {
                    musicPlayer.volume = 1f;
                    break;
                }
            }

            lastMusicVolume = Game.ProgramState.musicVolume;
        }

        if (Game.ProgramState.mode != 2)
        {
            // A track starts when the chosen track changes, or when the player has stopped while
            // in the system whose name is compared here or in room 11 or 7, so in those places a
            // finished track is played again.
            if (
            Game.ProgramState.musicTrack != Game.ProgramState.lastMusicTrack ||
            (
            !musicPlayer.isPlaying &&
            (
            (
            Game.GameState.inSystem > -1 &&
            Game.GameState.systems[Game.GameState.inSystem].name.Equals("Grogoth")
            ) ||
            Game.GameState.room == 11 ||
            Game.GameState.room == 7
            )))
            {
                // Any exception here, such as a track index past the end of musics, is swallowed,
                // and lastMusicTrack is still updated, so the same index is not tried again until
                // the track changes.
                try
                {
                    // With music silent or no track chosen (-1), nothing plays, but the track is
                    // still recorded as handled.
                    if (
                    Game.ProgramState.musicMode != (byte)Game.Music.SILENT &&
                    Game.ProgramState.musicTrack > -1)
                    {
                        // Stopping first keeps two one-shot tracks from overlapping.
                        musicPlayer.Stop();
                        musicPlayer.PlayOneShot(musics[
                        Game.ProgramState.musicTrack]);
                    }
                }
                catch (System.Exception)
                {}
                Game.ProgramState.lastMusicTrack = Game.ProgramState.musicTrack;
            }

            switch (Game.ProgramState.musicMode)
            {
                // Silent and unknown modes stop the player and clear the track, but only on the
                // frame the mode changes.
                case (byte)Game.Music.SILENT:
                default: {
                    if (Game.ProgramState.musicMode !=
                    Game.ProgramState.lastMusicMode)
                    {
                        Game.ProgramState.musicTrack = -1;
                        musicPlayer.Stop();
                    }
                    break;
                }
                // Mode 1 cycles through all seven tracks in order. On leaving silent mode the
                // track is set to 1 and then increased in the same frame, so play starts at 2;
                // after that each finished track advances by one, and 6 wraps to 0.
                case 1: {
                    if (Game.ProgramState.lastMusicMode ==
                    (byte)Game.Music.SILENT)
                    {
                        Game.ProgramState.musicTrack = 1;
                    }
                    try
                    {
                        if (!musicPlayer.isPlaying ||
                        Game.ProgramState.lastMusicMode ==
                        (byte)Game.Music.SILENT)
                        {
                            Game.ProgramState.musicTrack++;
                            if (Game.ProgramState.musicTrack >= 7)
                            {
                                Game.ProgramState.musicTrack = 0;
                            }
                        }
                    }
                    catch (System.Exception)
                    {}
                    break;
                }
                // Mode 2 chooses by context. In the first block later checks override earlier
                // ones, so room 11 or 7 (track 6) wins over cutscene 1 (track 5), which wins over
                // the compared system (track 3). Leaving those rooms while on 6 returns to 1.
                case 2: {
                    if (Game.ProgramState.lastMusicMode ==
                    (byte)Game.Music.SILENT)
                    {
                        Game.ProgramState.musicTrack = 1;
                    }
                    try
                    {
                        if (
                        Game.GameState.inSystem > -1 &&
                        Game.GameState.systems[Game.GameState.inSystem]
                        .name.Equals("Grogoth"))
                        {
                            Game.ProgramState.musicTrack = 3;
                        }

                        if (
                        Game.GameState.cutsceneIndex == 1)
                        {
                            Game.ProgramState.musicTrack = 5;
                        }

                        if (
                        Game.GameState.room == 11 ||
                        Game.GameState.room == 7)
                        {
                            Game.ProgramState.musicTrack = 6;
                        }
                        else if (Game.ProgramState.musicTrack == 6)
                        {
                            Game.ProgramState.musicTrack = 1;
                        }

                        // When a track ends, the order of checks is reversed: the system comes
                        // first, then the cutscene, then the rooms. Otherwise the track advances
                        // past 3, 5 and 6 and wraps 7 to 1, so tracks 2 → 4 → 1 → 2 repeat and
                        // track 0 is never chosen here.
                        if (!musicPlayer.isPlaying)
                        {
                            if (
                            Game.GameState.inSystem > -1 &&
                            Game.GameState.systems[Game.GameState.inSystem]
                            .name.Equals("Grogoth"))
                            {
                                Game.ProgramState.musicTrack = 3;
                            }
                            else if (
                            Game.GameState.cutsceneIndex == 1)
                            {
                                Game.ProgramState.musicTrack = 5;
                            }
                            else if (
                            Game.GameState.room == 11 ||
                            Game.GameState.room == 7)
                            {
                                Game.ProgramState.musicTrack = 6;
                            }
                            else
                            {
                                Game.ProgramState.musicTrack++;
                                if (Game.ProgramState.musicTrack == 3)
                                {
                                    Game.ProgramState.musicTrack++;
                                }
                                if (Game.ProgramState.musicTrack == 5)
                                {
                                    Game.ProgramState.musicTrack++;
                                }
                                if (Game.ProgramState.musicTrack == 6)
                                {
                                    Game.ProgramState.musicTrack++;
                                }

                                if (Game.ProgramState.musicTrack >= 7)
                                {
                                    Game.ProgramState.musicTrack = 1;
                                }
                            }
                        }
                    }
                    catch (System.Exception)
                    {}
                    break;
                }
            }

            // Recorded after the switch so the checks against lastMusicMode see a mode change on
            // exactly one frame.
            Game.ProgramState.lastMusicMode = Game.ProgramState.musicMode;
        }
    }

    void HandleWindow()
    {
        if (Game.ProgramState.fullScreen != lastFullScreen)
        {
            // Resolution is fixed at 960 by 960 and only reapplied when the full-screen flag
            // changes; lastFullScreen starts false, so a true setting is applied on the first
            // frame.
            Screen.SetResolution(960, 960, Game.ProgramState.fullScreen);
            lastFullScreen = Game.ProgramState.fullScreen;
        }
    }

    void HandleBeeps()
    {
        // Pending beeps are a single flag, so several requests before this runs produce one sound.
        // The beeper volume is only refreshed when a beep is pending.
        if (Game.Program.beeper.beep)
        {
            if (Game.ProgramState.beeperVolume != lastBeeperVolume)
            {
                switch (Game.ProgramState.beeperVolume)
                {
                    case (byte)Game.Volume.QUIET:
                    default: {
                        beeper.volume = 0.1f;
                        break;
                    }
                    case (byte)Game.Volume.NORMAL: {
                        beeper.volume = 0.5f;
                        break;
                    }
                    case (byte)Game.Volume.LOUD: {
                        beeper.volume = 1f;
                        break;
                    }
                }

                lastBeeperVolume = Game.ProgramState.beeperVolume;
            }

            // MIDDLE_C plays the error clip, G the acknowledge clip, and F or any other tone the
            // message clip.
            switch (Game.Program.beeper.tone)
            {
                case (int)Game.Tone.MIDDLE_C: {
                    beeper.PlayOneShot(errorBeep);
                    break;
                }
                case (int)Game.Tone.F:
                default: {
                    beeper.PlayOneShot(messageBeep);
                    break;
                }
                case (int)Game.Tone.G: {
                    beeper.PlayOneShot(acknowledgeBeep);
                    break;
                }
            }

            // Clearing the flag makes each request play once.
            Game.Program.beeper.beep = false;
        }
    }

    public Game.ColouredChar[,] GetScreen()
    {
        // Returns the grid array itself, so writes through it skip the dirty marking done by the
        // Update methods.
        return screen;
    }

    /// <summary>
    /// Writes and marks dirty only when the value differs. z is the row, counted from the bottom.
    /// With 20 cells per chunk, x = 45 and z = 7 mark front chunk [2, 0].
    /// </summary>
    public void UpdateCharacter(int x, int z, char character)
    {
        if (screen[x, z].Character != character)
        {
            screen[x, z].Character = character;
            dirtyFrontChunks[
            x / horizontalChunkSize,
            z / verticalChunkSize] = true;
        }
    }

    /// <summary>
    /// Front colour shares dirtyFrontChunks with characters; only back colour uses the back flags.
    /// </summary>
    public void UpdateFrontColour(int x, int z, short colour)
    {
        if (screen[x, z].FrontColour != colour)
        {
            screen[x, z].FrontColour = colour;
            dirtyFrontChunks[
            x / horizontalChunkSize,
            z / verticalChunkSize] = true;
        }
    }

    public void UpdateBackColour(int x, int z, short colour)
    {
        if (screen[x, z].BackColour != colour)
        {
            screen[x, z].BackColour = colour;
            dirtyBackChunks[
            x / horizontalChunkSize,
            z / verticalChunkSize] = true;
        }
    }

    /// <summary>
    /// newScreen counts rows from the top, so grid row y is read from row height - y - 1: with
    /// height 25, row 0 reads row 24. newScreen must be at least width by height.
    /// </summary>
    public void Render(Game.ColouredChar[,] newScreen)
    {
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Unity measures vertical from the bottom but the
                // engine does it from the top, so reverse to keep things
                // consistent.
                if (screen[x, y].Character != newScreen[
                    x, height - y - 1].Character)
                {
                    UpdateCharacter(x, y, newScreen[
                        x, height - y - 1].Character);
                }
                if (screen[x, y].FrontColour != newScreen[
                    x, height - y - 1].FrontColour)
                {
                    UpdateFrontColour(x, y, newScreen[
                        x, height - y - 1].FrontColour);
                }
                if (screen[x, y].BackColour != newScreen[
                    x, height - y - 1].BackColour)
                {
                    UpdateBackColour(x, y, newScreen[
                        x, height - y - 1].BackColour);
                }
            }
        }
    }

    public void OnDestroy()
    {
        // Stops the program when this component is destroyed.
        Game.Program.Stop();
    }

    public void Quit()
    {
        // The program is stopped before the application is asked to quit.
        Game.Program.Stop();
        Application.Quit();
    }
}
