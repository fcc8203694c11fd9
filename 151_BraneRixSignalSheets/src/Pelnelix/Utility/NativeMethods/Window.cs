using System;
using System.Runtime.InteropServices;

namespace Pelnelix.Utility.NativeMethods
{
    /// <summary>
    /// The private constructor leaves only the static call.
    /// </summary>
    public class Window
    {
        private Window() { }
        [DllImport("User32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindowNative(IntPtr hwnd, int cmdShow);

        /// <summary>
        /// cmdShow takes a Win32 SW_ show-command value.
        /// </summary>
        public static bool ShowWindow(IntPtr hwnd, Int64 cmdShow)
        {
            return ShowWindowNative(hwnd, (int)cmdShow);
        }
    }
}
