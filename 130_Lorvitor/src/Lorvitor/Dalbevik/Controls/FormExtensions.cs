/*
 * Restores a minimized form and raises it to the foreground, swallowing any error, with Win32 as
 * fallback.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Controls
{
	public static class FormExtensions
	{
		[DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		public static void BringFormToFront(this Form form)
		{
			if (form == null || form.IsDisposed)
				return;
			try
			{
				if (form.WindowState == FormWindowState.Minimized)
				{
					form.WindowState = FormWindowState.Normal;
				}
				// Toggling TopMost on and off lifts the form above other windows without leaving
				// it pinned there.
				form.TopMost = true;
				form.Activate();
				form.TopMost = false;
				form.Focus();
				// If normal focus did not take, the native call forces the window forward by
				// handle.
				if (!form.Focused)
				{
					SetForegroundWindow(form.Handle);
				}
			}
			catch
			{
			}
		}
	}
}
