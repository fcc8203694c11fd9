using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Pelnelix.Utility.NativeMethods
{
	/// <summary>
	/// Static holder for a user32 import; the private constructor blocks instances.
	/// </summary>
	public class Window
  {
    #region Imported functions
		
    [DllImport("User32.dll", EntryPoint = "ShowWindow")]
    private static extern bool ShowWindowNative(IntPtr hwnd, int cmdShow);

    public static bool ShowWindow(IntPtr hwnd, long cmdShow)
    {
      return ShowWindowNative(hwnd, (int)cmdShow);
    }

    #endregion

    private Window()
    {
    }
  }
}
