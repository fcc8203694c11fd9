using System.Windows.Forms;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Pointers shown over an axis: a hand while hovering an end that can be stretched, a grab
    /// pointer while stretching it (N/S on a value axis, E/W on a time or x axis). No cursor
    /// files came with the parts, so the standard Windows cursors of the same meaning are used.
    /// </summary>
    public static class AxisCursors
    {
        public static Cursor AxisHandN => Cursors.PanNorth;
        public static Cursor AxisHandS => Cursors.PanSouth;
        public static Cursor AxisHandE => Cursors.PanEast;
        public static Cursor AxisHandW => Cursors.PanWest;
        public static Cursor AxisGrabN => Cursors.SizeNS;
        public static Cursor AxisGrabS => Cursors.SizeNS;
        public static Cursor AxisGrabE => Cursors.SizeWE;
        public static Cursor AxisGrabW => Cursors.SizeWE;
    }
}
