/*
 * Exposes the Win32 ShowWindow call from User32; the private constructor prevents instantiation.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnelix.Utility.NativeMethods
{
    public class Window
    {
        private Window() { }
        [DllImport("User32.dll")]
        public static extern bool ShowWindow(IntPtr hwnd, int cmdShow);
    }
}
