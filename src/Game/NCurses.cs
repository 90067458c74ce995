using System;
using System.Runtime.InteropServices;

namespace Game
{
    /// <summary>
    /// Every import binds to the wide-character ncurses library with soname version 5, which must
    /// exist on the machine at run time.
    /// </summary>
    public static class NCurses
    {
        /// <summary>
        /// Value getch returns when no key is waiting, since nodelay makes it return at once.
        /// </summary>
        public const int ERROR_KEY = -1;
        public const int INVISIBLE_CURSOR = 0;
        /// <summary>
        /// Colour pair numbers are stored above the low 8 bits of an attribute value.
        /// </summary>
        internal const short NCURSES_ATTR_SHIFT = 8;

        //Start of rendering process (Inits)
        [DllImport("libncursesw.so.5")]
        internal static extern IntPtr initscr();

        //Based on above, below methods are gonna use this pointer, since it handles the cursor position and colour
        [DllImport("libncursesw.so.5")]
        internal static extern int keypad(IntPtr window, bool bf);

        [DllImport("libncursesw.so.5")]
        internal static extern int nodelay(IntPtr window, bool bf);

        [DllImport("libncursesw.so.5")]
        internal static extern IntPtr newwin(int nlines, int ncols, int begin_y, int begin_x);

        [DllImport("libncursesw.so.5")]
        internal static extern void redrawwin(IntPtr window);

        [DllImport("libncursesw.so.5")]
        internal static extern int resizeterm(int lines, int columns);

        [DllImport("libncursesw.so.5")]
        internal static extern int cbreak();

        [DllImport("libncursesw.so.5")]
        internal static extern void timeout(int delay);

        [DllImport("libncursesw.so.5")]
        internal static extern int noecho();

        [DllImport("libncursesw.so.5")]
        internal static extern int nonl();

        [DllImport("libncursesw.so.5")]
        internal static extern int intrflush(IntPtr window, bool bf);

        //Render all the stuff from the last call to refresh or doupdate
        [DllImport("libncursesw.so.5")]
        internal static extern void refresh();

        [DllImport("libncursesw.so.5")]
        internal static extern void wrefresh(IntPtr win);

        [DllImport("libncursesw.so.5")]
        internal static extern void clear();

        //Gets the current state of the keyboard
        [DllImport("libncursesw.so.5")]
        internal static extern int getch();

        //Name of a key code that getch returned (ctrl + arrows have no fixed code, e.g. "kUP5")
        [DllImport("libncursesw.so.5")]
        internal static extern IntPtr keyname(int c);

        //How long getch waits after an escape for the rest of a key sequence
        [DllImport("libncursesw.so.5")]
        internal static extern int set_escdelay(int milliseconds);

        //Sets terminal cursor visibility (needs differences in some terminals)
        [DllImport("libncursesw.so.5")]
        internal static extern int curs_set(int cursorVisibility);

        [DllImport("libncursesw.so.5")]
        internal static extern void endwin();

        [DllImport("libncursesw.so.5")]
        internal static extern int start_color();

        /// <summary>
        /// r, g and b run from 0 to 1000. This only has an effect on terminals that allow colours
        /// to be redefined.
        /// </summary>
        [DllImport("libncursesw.so.5")]
        internal static extern int init_color(short color, short r, short g, short b);

        [DllImport("libncursesw.so.5")]
        internal static extern int init_pair(short i, short foregroundColor, short backgroundColor);

        [DllImport("libncursesw.so.5")]
        internal static extern int addstr(string str);

        [DllImport("libncursesw.so.5")]
        internal static extern int waddch(IntPtr window, char ch);

        [DllImport("libncursesw.so.5")]
        internal static extern int mvaddstr(int y, int x, byte[] str);

        /// <summary>
        /// Replaces every attribute of the standard screen, so each cell sets its own pair before
        /// it is drawn.
        /// </summary>
        [DllImport("libncursesw.so.5")]
        internal static extern int attrset(int attrs);

        /// <summary>
        /// Shift binds more loosely than +, so this is mask &lt;&lt; (shift + 8), e.g. pair 52 with
        /// shift 0 gives 52 &lt;&lt; 8 = 13312.
        /// </summary>
        internal static ulong NCURSES_BITS(ulong mask, short shift)
        {
            return mask << shift + NCURSES_ATTR_SHIFT;
        }

        //csref A_COLOR
        internal static ulong COLOR_PAIR(short n)
        {
            // The result is cast to int for attrset. Pairs up to 255 give at most 65280.
            return NCURSES_BITS((ulong)n, 0);
        }

        /// <summary>
        /// LinuxConsole redefines these with init_color, so the names only have to match
        /// Colour.ConvertWindowsToLinux. Indices 8 to 15 need a terminal with at least 16 colours.
        /// </summary>
        internal const short COLOR_BLACK = 0x0000;
        internal const short COLOR_RED = 0x0001;
        internal const short COLOR_GREEN = 0x0002;
        internal const short COLOR_GOLD = 0x0003;
        internal const short COLOR_BLUE = 0x0004;
        internal const short COLOR_PURPLE = 0x0005;
        internal const short COLOR_TURQUOISE = 0x0006;
        internal const short COLOR_LIGHT_GREY = 0x0007;
        internal const short COLOR_DARK_GREY = 0x0008;
        internal const short COLOR_PINK = 0x0009;
        internal const short COLOR_MINT = 0x000A;
        internal const short COLOR_BEIGE = 0x000B;
        internal const short COLOR_CYAN = 0x000C;
        internal const short COLOR_MAGENTA = 0x000D;
        internal const short COLOR_TEAL = 0x000E;
        internal const short COLOR_WHITE = 0x000F;
    }
}
