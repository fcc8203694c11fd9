/*
 * Builds a closed rounded-rectangle path from four quarter-circle arcs, each with a diameter of
 * twice the radius. Straight edges join the arcs, and the path runs clockwise from the top-left
 * corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Lorvitor.Dalbevik.Docking
{
    /// <summary>
    /// Provides more <see cref="System.Drawing.Drawing2D.GraphicsPath"/> construction methods.
    /// </summary>
    internal static class PathTools
    {
        public static GraphicsPath CreateRoundRectangle(Rectangle rectangle, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int l = rectangle.Left;
            int t = rectangle.Top;
            int w = rectangle.Width;
            int h = rectangle.Height;
            // This is the diameter of each corner arc; for a 100-by-40 rectangle at the origin
            // with radius 5, d is 10 and the top-right arc's box starts at x = 90.
            int d = radius << 1;

            path.AddArc(l, t, d, d, 180, 90);
            path.AddLine(l + radius, t, l + w - radius, t);
            path.AddArc(l + w - d, t, d, d, 270, 90);
            // The right and bottom edges lie exactly at Left + Width and Top + Height rather than
            // one pixel inside, so a stroked path covers Width + 1 pixels across.
            path.AddLine(l + w, t + radius, l + w, t + h - radius);
            path.AddArc(l + w - d, t + h - d, d, d, 0, 90);
            path.AddLine(l + w - radius, t + h, l + radius, t + h);
            path.AddArc(l, t + h - d, d, d, 90, 90);
            path.AddLine(l, t + h - radius, l, t + radius);
            path.CloseFigure();

            return path;
        }
    }
}
