// Written from its callers: the Win32 RECT that TimeSlider's RGNDATA/RGNDATAHEADER declarations name is in
// no part that TimeSlider sees (layout of the GDI RECT, four 32-bit edges); GetRegionScans, which TimeSlider
// calls to read the update region's rectangles, is in no part either: written from its caller, over the
// GetRegionData/RGNDATA declarations TimeSlider holds (gdi32: under Mono it fails visibly).
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace BraneRix.UI.Forms
{
    public partial class TimeSlider
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT
        {
            internal int left;
            internal int top;
            internal int right;
            internal int bottom;
        }

        private static unsafe void GetRegionScans(IntPtr hRgn, out Rectangle[] scans, out int count)
        {
            uint size = GetRegionData(hRgn, 0, null);
            byte[] buffer = new byte[size];
            fixed (byte* p = buffer)
            {
                RGNDATA* data = (RGNDATA*)p;
                GetRegionData(hRgn, size, data);
                count = (int)data->rdh.nCount;
                RECT* rects = RGNDATA.GetRectsPointer(data);
                scans = new Rectangle[count];
                for (int i = 0; i < count; i++)
                {
                    scans[i] = Rectangle.FromLTRB(rects[i].left, rects[i].top, rects[i].right, rects[i].bottom);
                }
            }
        }
    }
}
