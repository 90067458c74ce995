/*
 * Declares the Win32 console functions, structs and flags that WindowsConsole uses. SetupConsole
 * opens CONOUT$ with CreateFile, turns off quick edit through GetConsoleMode and SetConsoleMode,
 * and moves the window. RenderScreen fills a flat array of BufferedChar cells and hands it to
 * WriteConsoleOutputW in a single call. Struct layouts are pinned with StructLayout so they match
 * what the native functions expect.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Game
{
    //Windows specific - Console functions to be imported
    internal class Kernel32
    {
        [DllImport("kernel32", ExactSpelling = true)] //From console functions
        internal static extern IntPtr GetConsoleWindow();

        [StructLayout(LayoutKind.Sequential)]
        public struct Coord
        {
            public short X;
            public short Y;

            public Coord (short X, short Y)
            {
                this.X = X;
                this.Y = Y;
            }
        }

        /// <summary>
        /// Both fields share offset 0, so this acts as a union. Writing UnicodeChar also overwrites
        /// the low byte that AsciiChar reads.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        public struct UniversalChar
        {
            [FieldOffset(0)]
            public char UnicodeChar;
            [FieldOffset(0)]
            public byte AsciiChar;
        }

        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        public struct BufferedChar
        {
            [FieldOffset(0)]
            public UniversalChar Char;
            /// <summary>
            /// Attributes sits at offset 2 because the character union is two bytes wide, giving
            /// four bytes per cell in the array passed to WriteConsoleOutputW.
            /// </summary>
            [FieldOffset(2)]
            public short Attributes;
        }

        /// <summary>
        /// Passed by ref to WriteConsoleOutputW, which can write back the rectangle it actually
        /// used.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WriteRegion
        {
            public short Left;
            public short Top;
            public short Right;
            public short Bottom;
        }

        //Flags, constants (from win32 documentation)
        public const int FLAG_COMMAND = 0;
        public const int FLAG_MAXIMIZE = 0xF030;
        public const int FLAG_SIZE = 0xF000;
        public const int FLAG_RESTORE = 0xF120;
        /// <summary>
        /// SetConsoleMode only applies a quick-edit change when this extended flag is also set,
        /// which is why WindowsConsole sets it while clearing FLAG_QUICK_EDIT.
        /// </summary>
        public const uint FLAG_EXTENDED = 0x80;
        public const uint FLAG_QUICK_EDIT = 0x40;
        /// <summary>
        /// Used as the access mask when WindowsConsole opens CONOUT$.
        /// </summary>
        public const uint FILE_ACCESS = 0x40000000;
        public const int STD_INPUT_HANDLE = -10;
        public const int SWP_NOZORDER = 0x4;
        public const int SWP_NOACTIVATE = 0x10;
        public const int SC_CLOSE = 0xF060;

        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool SetConsoleMode(IntPtr consoleHandle, uint mode);

        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool GetConsoleMode(IntPtr consoleHandle, out uint mode);

        [DllImport("kernel32", SetLastError = true)]
        internal static extern IntPtr GetStdHandle(int standardHandle);

        /// <summary>
        /// The handle comes back wrapped in a SafeFileHandle, so it is released when that wrapper
        /// is disposed or finalized.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "CreateFile", CharSet = CharSet.Unicode, SetLastError = true)]

        internal static extern SafeFileHandle CreateFile (
            string fileName, [MarshalAs(UnmanagedType.U4)] uint fileAccess, [MarshalAs(UnmanagedType.U4)] uint fileShare,
            IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, [MarshalAs(UnmanagedType.U4)] int flags, IntPtr template);


        /// <summary>
        /// bufferSize gives the width and height of lpBuffer, and bufferCoords is the cell in
        /// lpBuffer where reading starts.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool WriteConsoleOutputW(SafeFileHandle consoleBuffer, BufferedChar[] lpBuffer, Coord bufferSize, Coord bufferCoords, ref WriteRegion writeRegion);

        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool SetConsoleOutputCP(uint wCodePageID);

        [DllImport("kernel32", SetLastError = true)]
        internal static extern bool SetConsoleCP(uint wCodePageID);
    }
}
