using System;
using System.Runtime.InteropServices;

namespace ScriptPortal.Vegas.GPCLibrary
{
    /// <summary>
    /// The user32 calls that place the GPC windows over the host's windows.
    /// </summary>
    internal static class MS
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int x;
            public int y;
        }

        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, out RECT lpRect);

        // The point is passed zeroed, so it comes back as the client origin in screen coordinates.
        [DllImport("user32.dll")]
        public static extern bool ClientToScreen(IntPtr hWnd, out POINT lpPoint);
    }
}
