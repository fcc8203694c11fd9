// Written from its callers: the rounded rectangle shape the forms and views draw with, in the namespace they import;
// only the members they call: the bounds, and the outline as a path.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.UI.Core
{
    public class RoundedRectangle
    {
        /// <param name="rectangle">Bounds of the shape.</param>
        /// <param name="roundness">Corner radius as a fraction of the shorter side (0.1 of 40 px is 4 px).</param>
        public RoundedRectangle(Rectangle rectangle, double roundness)
        {
            Rectangle = rectangle;
            Roundness = roundness;
        }

        public Rectangle Rectangle { get; }

        public double Roundness { get; }

        /// <summary>The outline, corners as quarter arcs; a radius under 1 px gives a plain rectangle.</summary>
        public GraphicsPath ToGraphicsPath()
        {
            var path = new GraphicsPath();
            float diameter = (float)(2 * Roundness * Math.Min(Rectangle.Width, Rectangle.Height));
            if (diameter < 2)
            {
                path.AddRectangle(Rectangle);
                return path;
            }
            RectangleF r = Rectangle;
            path.AddArc(r.Left, r.Top, diameter, diameter, 180, 90);
            path.AddArc(r.Right - diameter, r.Top, diameter, diameter, 270, 90);
            path.AddArc(r.Right - diameter, r.Bottom - diameter, diameter, diameter, 0, 90);
            path.AddArc(r.Left, r.Bottom - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
