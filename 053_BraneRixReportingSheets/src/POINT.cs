using System.Runtime.InteropServices;

namespace BraneRix.ReportingSheets
{
    /// <summary>Windows' POINT: the point gdi32's viewport calls of the signal overview hand back.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct POINT
    {
        public int x;
        public int y;
    }
}
