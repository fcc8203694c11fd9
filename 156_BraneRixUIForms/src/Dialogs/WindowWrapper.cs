/*
 * Wraps a raw window handle as an IWin32Window, for use as a dialog owner.
 */
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
	public class WindowWrapper : System.Windows.Forms.IWin32Window
	{
		private IntPtr _hwnd;

		public WindowWrapper(IntPtr handle)
		{
			_hwnd = handle;
		}

		public IntPtr Handle
		{
			get { return _hwnd; }
		}
	}
}
