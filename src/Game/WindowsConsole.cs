/*
 * Windows console backend. SetupConsole makes the window and buffer match the grid, allocates two
 * flat cell arrays, opens CONOUT$ for direct writes, moves the window, turns off quick edit and
 * removes the size and close menu entries. RenderScreen flattens the [x, y] grid row by row into
 * bufferedChars, with the front colour in the low nibble and the back colour shifted up four bits.
 * It compares the result with the previous frame and calls WriteConsoleOutputW only when a cell
 * differs. SetupConsole must run before RenderScreen.
 */
using System;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace Game
{
    internal class WindowsConsole
    {
        //DisplayScreenbuffers
        private static Kernel32.BufferedChar[] bufferedChars;

        /// <summary>
        /// Copy of the previous frame. It starts zeroed, so the first frame is written as soon as
        /// any cell is non-zero.
        /// </summary>
        private static Kernel32.BufferedChar[] lastBufferedChars;

        private static SafeFileHandle displayFileBuffer;

        private static Kernel32.WriteRegion writeRegion;
        private static Kernel32.Coord screenMax;
        private static Kernel32.Coord screenMin;


        public static void SetupProgram()
        {
            ProgramState.resourcePath = "";
        }

        public static void SetupConsole(string title, short screenWidth, short screenHeight, int screenX, int screenY)
        {
            //Init
            ProgramState.screenWidth = screenWidth;
            ProgramState.screenHeight = screenHeight;
            Console.SetWindowSize(ProgramState.screenWidth, ProgramState.screenHeight);
            Console.SetBufferSize(ProgramState.screenWidth, ProgramState.screenHeight);
            //Output Buffers
            bufferedChars = new Kernel32.BufferedChar[ProgramState.screenWidth * ProgramState.screenHeight];
            lastBufferedChars = new Kernel32.BufferedChar[ProgramState.screenWidth * ProgramState.screenHeight];
            displayFileBuffer = Kernel32.CreateFile("CONOUT$", Kernel32.FILE_ACCESS, 2, IntPtr.Zero, global::System.IO.FileMode.Open, 0, IntPtr.Zero);
            // Right and Bottom are set to the full width and height. The struct is passed by ref
            // on each write.
            writeRegion = new Kernel32.WriteRegion () { Left = 0, Top = 0, Right = ProgramState.screenWidth, Bottom = ProgramState.screenHeight };
            screenMax = new Kernel32.Coord () { X = ProgramState.screenWidth, Y = ProgramState.screenHeight };
            screenMin = new Kernel32.Coord () { X = 0, Y = 0 };

            //No Resizing, No QuickEdit
            IntPtr consoleHandle = Kernel32.GetStdHandle(Kernel32.STD_INPUT_HANDLE);
            IntPtr window = Kernel32.GetConsoleWindow();
            // Moves the window to screenX, screenY at 500x500 pixels without changing its z-order
            // or activating it.
            User32.SetWindowPos(window, IntPtr.Zero, screenX, screenY, 500, 500, Kernel32.SWP_NOZORDER | Kernel32.SWP_NOACTIVATE);
            //retrieve Close window setting
            IntPtr close = User32.GetSystemMenu(window, false);
            uint consoleMode;
            if (Kernel32.GetConsoleMode(consoleHandle, out consoleMode))
            {
                // If GetConsoleMode fails, the mode is left untouched.
                consoleMode &= ~Kernel32.FLAG_QUICK_EDIT;
                consoleMode |= Kernel32.FLAG_EXTENDED;
                Kernel32.SetConsoleMode(consoleHandle, consoleMode);
            }
            //close button is disabled
            if (window != IntPtr.Zero)
            {
                User32.DeleteMenu(close, Kernel32.FLAG_MAXIMIZE, Kernel32.FLAG_COMMAND);
                User32.DeleteMenu(close, Kernel32.FLAG_SIZE, Kernel32.FLAG_COMMAND);
                User32.DeleteMenu(close, Kernel32.FLAG_RESTORE, Kernel32.FLAG_COMMAND);
                User32.DeleteMenu(close, Kernel32.SC_CLOSE, Kernel32.FLAG_COMMAND);

            }

            Console.Title = title;
            // Ctrl+C arrives as an ordinary key press instead of ending the process.
            Console.TreatControlCAsInput = true;
            Console.CursorVisible = false;
            //NO SCROLLBAR
            Console.SetWindowSize(ProgramState.screenWidth, ProgramState.screenHeight);
            Console.SetBufferSize(ProgramState.screenWidth, ProgramState.screenHeight);
        }

        public static void RenderScreen(ColouredChar[,] screen)
        {
            bool buffered = false;
            // Index i maps row by row to x = i % width and y = i / width. For example, with width
            // 80, i = 165 gives x 5 and y 2.
            for (int i = 0; i < bufferedChars.Length; i++)
            {
                short x = (short)(i % ProgramState.screenWidth);
                short y = (short)(i / ProgramState.screenWidth);
                short front = screen[x, y].FrontColour;
                // For example, front WHITE (15) on back BLUE (1) gives 15 | (1 << 4) = 31.
                short back = (short)(screen[x, y].BackColour << 4);
                bufferedChars[i].Attributes = (short)(front | back);
                bufferedChars[i].Char.UnicodeChar = screen[x, y].Character;

                // The loop does not stop at the first difference, because lastBufferedChars must
                // be brought fully up to date for the next comparison.
                if (bufferedChars[i].Attributes != lastBufferedChars[i].Attributes ||
                    bufferedChars[i].Char.UnicodeChar != lastBufferedChars[i].Char.UnicodeChar)
                {
                    buffered = true;
                }

                lastBufferedChars[i].Attributes = bufferedChars[i].Attributes;
                lastBufferedChars[i].Char.UnicodeChar = bufferedChars[i].Char.UnicodeChar;
            }

            // When anything changed, the whole buffer is written rather than only the changed
            // cells.
            if (buffered)
            {
                // screenMax gives the size of bufferedChars, and screenMin makes the copy start at
                // its first cell.
                Kernel32.WriteConsoleOutputW(
                    displayFileBuffer, bufferedChars,
                    screenMax, screenMin, ref writeRegion
                );
            }
        }
    }
}
