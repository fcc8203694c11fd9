// Written from its callers, from CanvasControl's calls, like TimeSlider.RECT.cs: the window messages it
// handles and GetRegionScans (the update region's rectangles, read over the GetRegionData/RGNDATA it declares).
using System;
using System.Drawing;

namespace BraneRix.SignalSheets.Controls
{
	public abstract partial class CanvasControl
	{
		internal enum WindowMessages
		{
			WM_SETFOCUS = 0x0007,
			WM_PAINT = 0x000F,
			WM_MOUSEWHEEL = 0x020A,
			WM_MOUSEHWHEEL = 0x020E,
		}

		private static unsafe void GetRegionScans(IntPtr hRgn, out Rectangle[] scans, out int count)
		{
			uint size = GetRegionData(hRgn, 0, null);
			byte[] buffer = new byte[size];
			fixed (byte* p = buffer) {
				RGNDATA* data = (RGNDATA*)p;
				GetRegionData(hRgn, size, data);
				count = (int)data->rdh.nCount;
				RECT* rects = RGNDATA.GetRectsPointer(data);
				scans = new Rectangle[count];
				for (int i = 0; i < count; i++)
					scans[i] = Rectangle.FromLTRB(rects[i].left, rects[i].top, rects[i].right, rects[i].bottom);
			}
		}
	}
}
