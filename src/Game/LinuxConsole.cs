/*
 * Drives an ncurses terminal. SetupConsole stores the grid size in ProgramState and initialises
 * ncurses for non-blocking, unechoed input. It then loads the palette RGB into 16 ncurses colours
 * and registers all 256 front/back pairs as pair number front*16+back. RenderScreen converts each
 * cell's colours to that pair number and writes the character, and End prints a farewell line and
 * restores the terminal. SetupConsole must run before the other two, because it sets screenPointer
 * and creates the pairs they use.
 */
using System.Text;

namespace Game
{
    internal class LinuxConsole
    {
        /// <summary>
        /// Millisecond time of the last forced redrawwin. Starting at 0 lets the first eligible
        /// frame redraw.
        /// </summary>
        private static long lastWindowUpdate = 0;
        /// <summary>
        /// Window returned by initscr. nodelay, keypad, intrflush and redrawwin all act on it.
        /// </summary>
        private static nint screenPointer;


        public static void SetupProgram()
        {
            ProgramState.resourcePath = "";
        }

        public static void SetupConsole(short screenWidth, short screenHeight)
        {
            ProgramState.screenWidth = screenWidth;
            ProgramState.screenHeight = screenHeight;
            // Runs before initscr so the wide-character ncurses build picks up the environment's
            // locale and can print UTF-8 text.
            Libc.setlocale(0, "");

            screenPointer = NCurses.initscr(); //init the library
            NCurses.cbreak(); //read ctrl+c as a key press?
            NCurses.nodelay(screenPointer, true); //getChar isnt blocking
            NCurses.keypad(screenPointer, true); //arrow and function keys come as single key codes
            NCurses.set_escdelay(25); //a lone escape key does not hold getChar up
            NCurses.noecho(); //get chars and dont show
            NCurses.nonl(); //Wont translate NEW LINE into RETURN + NEW LINE
            NCurses.intrflush(screenPointer, false);
            NCurses.start_color(); //Start using colors
            NCurses.timeout(0); //getChar now waits for 0ms (cbreak) for a key press
            NCurses.curs_set(0); //invisible works in putty, xterm (not konsole)

            // resizeterm takes lines first, so height goes before width.
            NCurses.resizeterm(ProgramState.screenHeight, ProgramState.screenWidth);

            //Set up the RGB of the 16 colours
            NCurses.init_color(NCurses.COLOR_BLACK, Colour.WINDOWS_BLACK.r, Colour.WINDOWS_BLACK.g, Colour.WINDOWS_BLACK.b);
            NCurses.init_color(NCurses.COLOR_RED, Colour.WINDOWS_RED.r, Colour.WINDOWS_RED.g, Colour.WINDOWS_RED.b);
            NCurses.init_color(NCurses.COLOR_GREEN, Colour.WINDOWS_GREEN.r, Colour.WINDOWS_GREEN.g, Colour.WINDOWS_GREEN.b);
            NCurses.init_color(NCurses.COLOR_GOLD, Colour.WINDOWS_GOLD.r, Colour.WINDOWS_GOLD.g, Colour.WINDOWS_GOLD.b);
            NCurses.init_color(NCurses.COLOR_BLUE, Colour.WINDOWS_BLUE.r, Colour.WINDOWS_BLUE.g, Colour.WINDOWS_BLUE.b);
            NCurses.init_color(NCurses.COLOR_PURPLE, Colour.WINDOWS_PURPLE.r, Colour.WINDOWS_PURPLE.g, Colour.WINDOWS_PURPLE.b);
            NCurses.init_color(NCurses.COLOR_TURQUOISE, Colour.WINDOWS_TURQUOISE.r, Colour.WINDOWS_TURQUOISE.g, Colour.WINDOWS_TURQUOISE.b);
            NCurses.init_color(NCurses.COLOR_LIGHT_GREY, Colour.WINDOWS_LIGHT_GREY.r, Colour.WINDOWS_LIGHT_GREY.g, Colour.WINDOWS_LIGHT_GREY.b);
            NCurses.init_color(NCurses.COLOR_DARK_GREY, Colour.WINDOWS_DARK_GREY.r, Colour.WINDOWS_DARK_GREY.g, Colour.WINDOWS_DARK_GREY.b);
            NCurses.init_color(NCurses.COLOR_PINK, Colour.WINDOWS_PINK.r, Colour.WINDOWS_PINK.g, Colour.WINDOWS_PINK.b);
            NCurses.init_color(NCurses.COLOR_MINT, Colour.WINDOWS_MINT.r, Colour.WINDOWS_MINT.g, Colour.WINDOWS_MINT.b);
            NCurses.init_color(NCurses.COLOR_BEIGE, Colour.WINDOWS_BEIGE.r, Colour.WINDOWS_BEIGE.g, Colour.WINDOWS_BEIGE.b);
            NCurses.init_color(NCurses.COLOR_CYAN, Colour.WINDOWS_CYAN.r, Colour.WINDOWS_CYAN.g, Colour.WINDOWS_CYAN.b);
            NCurses.init_color(NCurses.COLOR_MAGENTA, Colour.WINDOWS_MAGENTA.r, Colour.WINDOWS_MAGENTA.g, Colour.WINDOWS_MAGENTA.b);
            NCurses.init_color(NCurses.COLOR_TEAL, Colour.WINDOWS_TEAL.r, Colour.WINDOWS_TEAL.g, Colour.WINDOWS_TEAL.b);
            NCurses.init_color(NCurses.COLOR_WHITE, Colour.WINDOWS_WHITE.r, Colour.WINDOWS_WHITE.g, Colour.WINDOWS_WHITE.b);

            // Pair number is foreground*16 + background across all 16x16 combinations. For
            // example, foreground 15 on background 0 is pair 240. RenderScreen and End compute the
            // same formula.
            short pairCounter = 0;
            for (short i = 0; i < 16; i++)
            {
                for (short j = 0; j < 16; j++)
                {
                    NCurses.init_pair(pairCounter, i, j);
                    pairCounter++;
                }
            }
        }

        public static void RenderScreen(ColouredChar[,] screen)
        {
            // Walks x in the outer loop and y in the inner loop, while mvaddstr takes row (y)
            // first.
            for (int i = 0; i < ProgramState.screenWidth; i++)
            {
                for (int j = 0; j < ProgramState.screenHeight; j++)
                {
                    short convertedFrontColour = Colour.ConvertWindowsToLinux(screen[i, j].FrontColour);
                    short convertedBackColour = Colour.ConvertWindowsToLinux(screen[i, j].BackColour);
                    // For example, front Colour.RED (4) becomes COLOR_RED 1 and back Colour.BLUE
                    // (1) becomes COLOR_BLUE 4, giving pair 1*16+4 = 20.
                    short pairValue = (short)(convertedFrontColour * 16 + convertedBackColour);

                    // COLOR_PAIR shifts the pair number into the attribute bits (n << 8), so pair
                    // 20 becomes 5120.
                    NCurses.attrset((int)NCurses.COLOR_PAIR(pairValue));
                    // Pair 0 occurs only when both colours map to COLOR_BLACK, which also covers
                    // TRANSPARENT and out-of-range values. The cell's character is then replaced
                    // by a space.
                    if (pairValue == 0) //Black 0 on Black 0 should look transparent
                    {
                        NCurses.mvaddstr(j, i, Encoding.UTF8.GetBytes(" "));
                    }
                    else
                    {
                        // The char is turned into a one-character string and encoded as UTF-8, so
                        // characters beyond ASCII go out as multi-byte sequences.
                        NCurses.mvaddstr(j, i, Encoding.UTF8.GetBytes(screen[i, j].Character+""));
                    }
                }
            }

            // When enabled, this forces a full repaint at most once every 1000 ms, making ncurses
            // redraw every cell instead of only the ones it believes changed.
            if (ProgramState.refreshLinuxTerminalOnDraw)
            {
                long currentMillis = ProgramUtil.GetMillis();
                if (currentMillis >= lastWindowUpdate + 1000)
                {
                    NCurses.redrawwin(screenPointer);
                    lastWindowUpdate = currentMillis;
                }
            }
            
            NCurses.refresh();
        }

        public static void End()
        {
            NCurses.clear();
            // Pair 240 is foreground 15 on background 0 in ncurses numbering, which is white on
            // black.
            NCurses.attrset((int)NCurses.COLOR_PAIR(16 * 15 + 0));
            NCurses.mvaddstr(ProgramState.screenHeight - 1, 0, Encoding.UTF8.GetBytes("Cya soon ;)"));
            NCurses.refresh();
            // Restores the terminal modes that SetupConsole changed, and should be the last
            // ncurses call.
            NCurses.endwin();
        }
    }
}
