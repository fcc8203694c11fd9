/*
 * Exposes the user32 ShowWindow call statically; the private constructor prevents instances.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvitor.Dalbevik.Docking.Utility
{
    public class Window
    {
        [DllImport("User32.dll")]
        public static extern bool ShowWindow(nint hwnd, int cmdShow);

        private Window()
        {
        }
    }
}
