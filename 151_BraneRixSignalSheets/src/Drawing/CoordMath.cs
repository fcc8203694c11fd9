/*
 * Converts between floating-point device coordinates and integer pixel coordinates. It also builds
 * and normalises rectangles and moves single edges of a pixel rectangle. Every method is static
 * and returns a new value. System.Drawing rectangles are structs, so each Grow method changes only
 * its own copy and leaves the caller's rectangle as it was. The corner Grow methods apply one
 * vertical and one horizontal edge move; these touch different axes, so their order does not
 * change the result.
 */
using System;
using System.Drawing;

namespace BraneRix.SignalSheets.Drawing
{
    // CoordMath is a mathematical rounding class. Pixel coordinates are rounded to
    // the nearest integer pixel. Device units are floating point values. This class
    // converts device rectangles to pixel rectangles, etc.
    //
    public class CoordMath
    {
        /// <summary>
        /// Rounds half away from zero, because the int cast truncates toward zero: 2.5 gives 3 and
        /// -2.5 gives -3.
        /// </summary>
        public static int Round(float n)
        {
            if (n < 0)
                return (int)(n - 0.5f);
            else
                return (int)(n + 0.5f);
        }

        public static int Round(double n)
        {
            if (n < 0)
                return (int)(n - 0.5);
            else
                return (int)(n + 0.5);
        }

        /// <summary>
        /// Rounds the left and right edges on their own and takes the difference, so adjoining
        /// rectangles share an edge. With X=1.4 and Width=1.2, X rounds to 1 and the right edge 2.6
        /// rounds to 3, giving Width 2 where rounding 1.2 alone would give 1.
        /// </summary>
        public static Rectangle RectangleDeviceToPixel(RectangleF rectangle)
        {
            int X = Round(rectangle.X);
            int Y = Round(rectangle.Y);
            int Width  = Round(rectangle.X + rectangle.Width) - X;
            int Height = Round(rectangle.Y + rectangle.Height) - Y;
            return new Rectangle(X, Y, Width, Height);
        }

        public static Rectangle RectangleToClipBounds(RectangleF floatBounds)
        {
            Rectangle rectangle = RectangleDeviceToPixel(floatBounds);

		    // This ensures that all the pixels within the device rectangle
		    // will be updated. Otherwise, in certain round-off cases, the right
		    // & bottom edges can have on-going problems.
            rectangle.Width += 1;
            rectangle.Height += 1;

            return rectangle;
        }

        /// <summary>
        /// Accepts the two corners in either order and flips the negative extent. With p1=(5,5) and
        /// p2=(2,8), Width starts at -3, so X becomes 2 and Width becomes 3.
        /// </summary>
        public static RectangleF CreateRectangle(PointF p1, PointF p2)
        {
            RectangleF rectangle = new RectangleF(p1, new SizeF(p2.X - p1.X, p2.Y - p1.Y));
            if (rectangle.Right < rectangle.Left)
            {
                rectangle.X = rectangle.Right;
                rectangle.Width = -rectangle.Width;
            }
            if (rectangle.Bottom < rectangle.Top)
            {
                rectangle.Y = rectangle.Bottom;
                rectangle.Height = -rectangle.Height;
            }
            return rectangle;
        }

        public static RectangleF Normalize(RectangleF bounds)
        {
            // Width is made positive before X moves back by it. X=10 with Width=-4 gives X=6 and
            // Width=4.
            if (bounds.Width < 0f)
            {
                bounds.Width = Math.Abs(bounds.Width);
                bounds.X -= bounds.Width;
            }
            if (bounds.Height < 0f) 
            {
                bounds.Height = Math.Abs(bounds.Height);
                bounds.Y -= bounds.Height;
            }
            return bounds;
        }

        /// <summary>
        /// A positive y moves the top edge down and a negative y moves it up, while the bottom edge
        /// stays put. Y=10 with Height=20 and y=-5 gives Y=5 and Height=25.
        /// </summary>
        public static Rectangle GrowNorth(Rectangle bounds, int y)
        {
            bounds.Y += y;
            bounds.Height -= y;
            return bounds;
        }

        public static Rectangle GrowSouth(Rectangle bounds, int y)
        {
            bounds.Height += y;
            return bounds;
        }

        public static Rectangle GrowWest(Rectangle bounds, int x)
        {
            bounds.X += x;
            bounds.Width -= x;
            return bounds;
        }

        public static Rectangle GrowEast(Rectangle bounds, int x)
        {
            bounds.Width += x;
            return bounds;
        }

        public static Rectangle GrowNorthWest(Rectangle bounds, int x, int y)
        {
            bounds = GrowNorth(bounds, y);
            bounds = GrowWest(bounds, x);
            return bounds;
        }

        public static Rectangle GrowNorthEast(Rectangle bounds, int x, int y)
        {
            bounds = GrowNorth(bounds, y);
            bounds = GrowEast(bounds, x);
            return bounds;
        }

        public static Rectangle GrowSouthWest(Rectangle bounds, int x, int y)
        {
            bounds = GrowSouth(bounds, y);
            bounds = GrowWest(bounds, x);
            return bounds;
        }

        public static Rectangle GrowSouthEast(Rectangle bounds, int x, int y)
        {
            bounds = GrowSouth(bounds, y);
            bounds = GrowEast(bounds, x);
            return bounds;
        }
    }
}
