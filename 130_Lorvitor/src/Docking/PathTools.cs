/*
 * Builds closed GraphicsPath outlines for a rectangle with rounded corners: all four corners, the
 * top two only, or the bottom two only. Each rounded corner is a quarter-circle arc inside a
 * square of side 2·radius, joined by straight edges and traced clockwise from the top-left. The
 * caller owns the returned path.
 */
using System.Drawing.Drawing2D;
using System.Drawing;

namespace Docking
{
	static class PathTools
	{
		public static GraphicsPath CreateRoundRectangle(Rectangle rectangle, int radius)
		{
			GraphicsPath gp = new GraphicsPath();

			int l = rectangle.Left;
			int t = rectangle.Top;
			int w = rectangle.Width;
			int h = rectangle.Height;

			// With radius 4 on (0,0,100,20), d is 8. The top-left arc fits in (0,0,8,8), starting
			// at 180° and sweeping 90°, the top edge runs from x=4 to x=96, and the top-right arc
			// box sits at (92,0).
			int d = radius << 1;

			gp.AddArc(l, t, d, d, 180, 90);
			gp.AddLine(l + radius, t, l + w - radius, t);

			gp.AddArc(l + w - d, t, d, d, 270, 90);
			gp.AddLine(l + w, t + radius, l + w, t + h - radius);

			gp.AddArc(l + w - d, t + h - d, d, d, 0, 90);
			gp.AddLine(l + w - radius, t + h, l + radius, t + h);

			gp.AddArc(l, t + h - d, d, d, 90, 90);
			gp.AddLine(l, t + h - radius, l, t + radius);

			gp.CloseFigure();

			return gp;
		}

		public static GraphicsPath CreateTopRoundRectangle(Rectangle rectangle, int radius)
		{
			GraphicsPath gp = new GraphicsPath();

			int l = rectangle.Left;
			int t = rectangle.Top;
			int w = rectangle.Width;
			int h = rectangle.Height;

			int d = radius << 1;

			gp.AddArc(l, t, d, d, 180, 90);
			gp.AddLine(l + radius, t, l + w - radius, t);

			gp.AddArc(l + w - d, t, d, d, 270, 90);
			// From here the right side runs straight to the bottom, and the bottom and left
			// corners stay square.
			gp.AddLine(l + w, t + radius, l + w, t + h);
			gp.AddLine(l + w, t + h, l, t + h);
			gp.AddLine(l, t + h, l, t + radius);

			gp.CloseFigure();

			return gp;
		}

		public static GraphicsPath CreateBottomRoundRectangle(Rectangle rectangle, int radius)
		{
			GraphicsPath gp = new GraphicsPath();

			int l = rectangle.Left;
			int t = rectangle.Top;
			int w = rectangle.Width;
			int h = rectangle.Height;

			int d = radius << 1;

			// No arcs are added at the top. Consecutive segments in one figure are joined by
			// straight lines, so each top corner becomes a diagonal cut of size radius, and
			// CloseFigure joins (l, t+radius) back to (l+radius, t).
			gp.AddLine(l + radius, t, l + w - radius, t);
			gp.AddLine(l + w, t + radius, l + w, t + h - radius);
			gp.AddArc(l + w - d, t + h - d, d, d, 0, 90);
			gp.AddLine(l + w - radius, t + h, l + radius, t + h);
			gp.AddArc(l, t + h - d, d, d, 90, 90);
			gp.AddLine(l, t + h - radius, l, t + radius);

			gp.CloseFigure();

			return gp;
		}
	}
}
