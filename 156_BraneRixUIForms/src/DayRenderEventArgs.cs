// Written from its callers (from DayRenderEventHandler, the delegate for handlers that draw or adjust one day cell):
// the day being drawn, where, and on what. The class is in no part.
using System;
using System.Drawing;

namespace BraneRix.UI.Forms
{
    public class DayRenderEventArgs : EventArgs
    {
        public DayRenderEventArgs(Graphics graphics, Rectangle rectangle, DateTime date)
        {
            Graphics = graphics;
            Rectangle = rectangle;
            Date = date;
        }

        public Graphics Graphics { get; }

        public Rectangle Rectangle { get; }

        public DateTime Date { get; }
    }
}
