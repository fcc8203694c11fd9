// Written from its callers, from the calls of CanvasControl, TimeAxisView, BackgroundLayer and
// PositionSignalView: the GDI/user32 functions and the RECT they name through WindowsAPI, Win32.RECT and RECT.
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace BraneRix.SignalSheets
{
	/// <summary>
	/// Sequential layout keeps the four ints in the order left, top, right, bottom, the layout the
	/// user32 and gdi32 imports below expect when they marshal a RECT by ref.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct RECT
	{
		public int left, top, right, bottom;

		/// <summary>
		/// Right and Bottom of a Rectangle are X + Width and Y + Height, so Width and Height give
		/// back its size; e.g. (10, 20, 30, 40) gives right 40, bottom 60, Width 30.
		/// </summary>
		public RECT(Rectangle r)
		{
			left = r.Left; top = r.Top; right = r.Right; bottom = r.Bottom;
		}

		public int Width => right - left;
		public int Height => bottom - top;
	}

	internal static class Win32
	{
		/// <summary>
		/// Same four-int layout with no constructor or size helpers; the second ExtTextOut overload
		/// takes it by ref instead of the outer RECT.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal struct RECT
		{
			public int left, top, right, bottom;
		}
	}

	internal static class WindowsAPI
	{
		/// <summary>
		/// All three RECT parameters are ref, so a caller must pass struct variables, not values.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int ScrollWindowEx(IntPtr hWnd, int dx, int dy, ref RECT prcScroll, ref RECT prcClip, IntPtr hrgnUpdate, ref RECT prcUpdate, uint flags);

		[DllImport("gdi32.dll")]
		public static extern int ExcludeClipRect(IntPtr hdc, int left, int top, int right, int bottom);

		[DllImport("gdi32.dll")]
		public static extern int SetBkMode(IntPtr hdc, int mode);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

		[DllImport("gdi32.dll")]
		public static extern uint SetTextColor(IntPtr hdc, uint color);

		/// <summary>
		/// CharSet.Unicode marshals text as UTF-16, so count is a count of UTF-16 chars, which is
		/// what string.Length gives.
		/// </summary>
		[DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
		public static extern bool ExtTextOut(IntPtr hdc, int x, int y, uint options, ref RECT rect, string text, uint count, int[] dx);

		[DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
		public static extern bool ExtTextOut(IntPtr hdc, int x, int y, uint options, ref Win32.RECT rect, string text, uint count, int[] dx);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr obj);
	}
}
