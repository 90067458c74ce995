using System;
using System.Runtime.InteropServices;

namespace Game
{
    internal static class Libc
    {
        // category 0 is LC_CTYPE on glibc; "" takes the locale from the environment (needed for UTF-8 output)
        [DllImport("libc")]
        internal static extern IntPtr setlocale(int category, string locale);
    }
}
