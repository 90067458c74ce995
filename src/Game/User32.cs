/*
 * Declares the user32 window functions WindowsConsole uses to position the console window and
 * remove entries from its system menu.
 */
using System;
using System.Runtime.InteropServices;

namespace Game
{
    //Windows specific - Console functions to be imported
    internal class User32
    {
        [DllImport("user32")]
        internal static extern int DeleteMenu(
            IntPtr consoleHandle, int position, int flags);

        /// <summary>
        /// Passing false returns a handle to the window's current system menu rather than resetting
        /// it, so DeleteMenu edits the live menu.
        /// </summary>
        [DllImport("user32")]
        internal static extern IntPtr GetSystemMenu(
            IntPtr consoleHandle, bool error);

        [DllImport("user32")]
        internal static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter,
                                               int x, int y, int cx, int cy, int flags);
    }
}
