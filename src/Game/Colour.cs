/*
 * Holds a 16-colour palette as indices 0 to 15, plus TRANSPARENT as 16, with an RGB triple for
 * each index and lookup tables that map an index to its ncurses number, its inverse, a lighter
 * shade and a darker shade. The Windows renderer packs these indices straight into console
 * attributes. The Linux renderer converts them with ConvertWindowsToLinux and loads the RGB
 * triples into ncurses with init_color. Invert, Brighten and Darken all keep TRANSPARENT as
 * TRANSPARENT and return WHITE for any other value outside 0 to 16.
 */
namespace Game
{
    internal static class Colour
    {
        /*
            Based on default CMD colours. Found under properties of CMD.

            The type is short cus the WriteConsoleOutput
            function for the buffered chars calls its
            second element a short. Dont think it matters
            what type it'd call it since it cant actually
            have more than 16 bits.
        */

        public struct WindowsColour
        {
            /// <summary>
            /// Components are on the 0 to 1000 scale that NCurses.init_color takes, and
            /// LinuxConsole passes them to it unchanged.
            /// </summary>
            public short r;
            public short g;
            public short b;

            public WindowsColour(short r, short g, short b)
            {
                this.r = r;
                this.g = g;
                this.b = b;
            }
        }

        //!!! CHANGING ANY OF THESE COLOURS MUST BE UPDATED IN CONVERSION METHODS BELOW !!!
        public const short BLACK = 0;
        /// <summary>
        /// Indices 0 to 15 fit in four bits, which WindowsConsole relies on when it puts the front
        /// colour in the low nibble and the back colour in the next nibble. TRANSPARENT (16) is
        /// outside that range.
        /// </summary>
        public const short BLUE = 1;
        public const short GREEN = 2;
        public const short TURQUOISE = 3;
        public const short RED = 4;
        public const short PURPLE = 5;
        public const short GOLD = 6;
        public const short LIGHT_GREY = 7;
        public const short DARK_GREY = 8;
        public const short CYAN = 9;
        public const short MINT = 10;
        public const short TEAL = 11;
        public const short PINK = 12;
        public const short MAGENTA = 13;
        public const short BEIGE = 14;
        public const short WHITE = 15;
        public const short TRANSPARENT = 16;

        /// <summary>
        /// Only LinuxConsole.SetupConsole reads these, loading each triple into the ncurses slot of
        /// the same name. The values run from 0 up to 1000.
        /// </summary>
        public static readonly WindowsColour WINDOWS_BLACK = new(0, 0, 0);
        public static readonly WindowsColour WINDOWS_RED = new(773, 059, 122);
        public static readonly WindowsColour WINDOWS_GREEN = new(75, 631, 055);
        public static readonly WindowsColour WINDOWS_GOLD = new(757, 612, 000);
        public static readonly WindowsColour WINDOWS_BLUE = new(000, 216, 855);
        public static readonly WindowsColour WINDOWS_PURPLE = new(533, 090, 596);
        public static readonly WindowsColour WINDOWS_TURQUOISE = new(227, 588, 867);
        public static readonly WindowsColour WINDOWS_LIGHT_GREY = new(800, 800, 800);
        public static readonly WindowsColour WINDOWS_DARK_GREY = new(463, 463, 463);
        public static readonly WindowsColour WINDOWS_PINK = new(906, 282, 337);
        public static readonly WindowsColour WINDOWS_MINT = new(086, 776, 047);
        public static readonly WindowsColour WINDOWS_BEIGE = new(976, 945, 647);
        public static readonly WindowsColour WINDOWS_CYAN = new(231, 471, 1000);
        public static readonly WindowsColour WINDOWS_MAGENTA = new(706, 000, 620);
        public static readonly WindowsColour WINDOWS_TEAL = new(380, 839, 839);
        public static readonly WindowsColour WINDOWS_WHITE = new(949, 949, 949);

        /// <summary>
        /// The two numberings differ at several slots, so a direct cast would give the wrong
        /// colour. For example, RED is 4 here but NCurses.COLOR_RED is 1, and BLUE is 1 here but
        /// COLOR_BLUE is 4.
        /// </summary>
        public static short ConvertWindowsToLinux(short colour)
        {
            switch (colour)
            {
                case BLACK:     return NCurses.COLOR_BLACK;
                case RED:       return NCurses.COLOR_RED;
                case GREEN:     return NCurses.COLOR_GREEN;
                case GOLD:      return NCurses.COLOR_GOLD;
                case BLUE:      return NCurses.COLOR_BLUE;
                case PURPLE:    return NCurses.COLOR_PURPLE;
                case TURQUOISE: return NCurses.COLOR_TURQUOISE;
                case LIGHT_GREY: return NCurses.COLOR_LIGHT_GREY;
                case DARK_GREY:  return NCurses.COLOR_DARK_GREY;
                case CYAN:       return NCurses.COLOR_CYAN;
                case MINT:       return NCurses.COLOR_MINT;
                case TEAL:       return NCurses.COLOR_TEAL;
                case PINK:      return NCurses.COLOR_PINK;
                case MAGENTA:    return NCurses.COLOR_MAGENTA;
                case BEIGE:      return NCurses.COLOR_BEIGE;
                case WHITE:     return NCurses.COLOR_WHITE;
                // TRANSPARENT and out-of-range values land here as black. When both front and back
                // map to black, LinuxConsole.RenderScreen ends up with pair 0 and draws a blank.
                default: return NCurses.COLOR_BLACK;
            }
        }

        /// <summary>
        /// The mapping is symmetric (BLACK and WHITE swap, BLUE and BEIGE swap, GREEN and MAGENTA
        /// swap, and so on), so Invert(Invert(c)) returns c for every value from 0 to 16.
        /// </summary>
        public static short Invert(short colour)
        {
            switch (colour)
            {
                case BLACK:      return WHITE;
                case BLUE:       return BEIGE;
                case GREEN:      return MAGENTA;
                case TURQUOISE:  return PINK;
                case RED:        return TEAL;
                case PURPLE:     return MINT;
                case GOLD:       return CYAN;
                case LIGHT_GREY: return DARK_GREY;
                case DARK_GREY:  return LIGHT_GREY;
                case CYAN:       return GOLD;
                case MINT:       return PURPLE;
                case TEAL:       return RED;
                case PINK:       return TURQUOISE;
                case MAGENTA:    return GREEN;
                case BEIGE:      return BLUE;
                case WHITE:      return BLACK;
                case TRANSPARENT:return TRANSPARENT;
                // Any other value becomes WHITE, so the round trip only holds for 0 to 16.
                default:         return WHITE;
            }
        }

        /// <summary>
        /// Each base colour from 1 to 6 moves up by 8 to its bright partner (BLUE 1 becomes CYAN
        /// 9). Bright colours saturate to WHITE, and the greys step BLACK, DARK_GREY, LIGHT_GREY,
        /// WHITE. Repeated calls therefore reach WHITE within three steps from any palette index.
        /// </summary>
        public static short Brighten(short colour)
        {
            switch (colour)
            {
                case BLACK:      return DARK_GREY;
                case BLUE:       return CYAN;
                case GREEN:      return MINT;
                case TURQUOISE:  return TEAL;
                case RED:        return PINK;
                case PURPLE:     return MAGENTA;
                case GOLD:       return BEIGE;
                case LIGHT_GREY: return WHITE;
                case DARK_GREY:  return LIGHT_GREY;
                case CYAN:       return WHITE;
                case MINT:       return WHITE;
                case TEAL:       return WHITE;
                case PINK:       return WHITE;
                case MAGENTA:    return WHITE;
                case BEIGE:      return WHITE;
                case WHITE:      return WHITE;
                case TRANSPARENT:return TRANSPARENT;
                default:         return WHITE;
            }
        }

        /// <summary>
        /// Darken is not the reverse of Brighten. Bright colours 9 to 14 drop by 8 (CYAN 9 becomes
        /// BLUE 1), but base colours 1 to 7 all collapse to DARK_GREY. So Darken(Brighten(BLUE))
        /// returns BLUE, while Darken(BLUE) returns DARK_GREY.
        /// </summary>
        public static short Darken(short colour)
        {
            switch (colour)
            {
                case BLACK:      return BLACK;
                case BLUE:       return DARK_GREY;
                case GREEN:      return DARK_GREY;
                case TURQUOISE:  return DARK_GREY;
                case RED:        return DARK_GREY;
                case PURPLE:     return DARK_GREY;
                case GOLD:       return DARK_GREY;
                case LIGHT_GREY: return DARK_GREY;
                case DARK_GREY:  return BLACK;
                case CYAN:       return BLUE;
                case MINT:       return GREEN;
                case TEAL:       return TURQUOISE;
                case PINK:       return RED;
                case MAGENTA:    return PURPLE;
                case BEIGE:      return GOLD;
                case WHITE:      return LIGHT_GREY;
                case TRANSPARENT:return TRANSPARENT;
                default:         return WHITE;
            }
        }
    }
}
