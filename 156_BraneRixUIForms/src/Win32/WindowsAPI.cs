using System;
using System.Runtime.InteropServices;

namespace BraneRix.UI.Forms.Win32
{
    /// <summary>
    /// GDI calls of the forms kit. GdiHandle frees the GDI object it owns with DeleteObject.
    /// </summary>
    public static class WindowsAPI
    {
        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern int SelectClipRgn(IntPtr hdc, IntPtr hrgn);
    }
}
