using System;
using System.Runtime.InteropServices;

namespace Lorvitor.Dalbevik.Docking.Utility
{
    /// <summary>
    /// Holds only static native calls and cannot be created.
    /// </summary>
    public class Window
    {
        [DllImport("User32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindowNative(nint hwnd, int cmdShow);

        public static bool ShowWindow(nint hwnd, long cmdShow)
        {
            return ShowWindowNative(hwnd, (int)cmdShow);
        }

        private Window()
        {
        }
    }
}
