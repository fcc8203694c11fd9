/*
 * Holder for the user32 ShowWindow import; the private constructor prevents creating instances.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Pelnelix.Utility.NativeMethods
{
	public class Window
  {
    #region Imported functions
		
    [DllImport("User32.dll")]
    public static extern bool ShowWindow(IntPtr hwnd, int cmdShow);

    #endregion

    private Window()
    {
    }
  }
}
