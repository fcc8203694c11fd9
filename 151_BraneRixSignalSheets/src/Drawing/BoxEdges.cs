/*
 * Holds left, top, right and bottom margins, compares them by value across all four edges, and
 * shrinks a RectangleF inward by them through DeflateArea.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace BraneRix.SignalSheets.Drawing
{
    public struct BoxEdges
    {
        /// <summary>
        /// Default gives 2 on every edge; Empty gives 0 and is what IsEmpty compares against.
        /// </summary>
        public static BoxEdges Default = new BoxEdges(2);
        public static BoxEdges Empty = new BoxEdges(0);

        public BoxEdges(int margin)
        {
            _top = margin;
            _bottom = margin;
            _left = margin;
            _right = margin;
        }

        public BoxEdges(int left, int top, int right, int bottom)
        {
            // Each edge is checked separately, in left, top, right, bottom order, so the exception
            // names the first negative argument found.
            if (left < 0) throw new ArgumentOutOfRangeException("left");
            if (top < 0) throw new ArgumentOutOfRangeException("top");
            if (right < 0) throw new ArgumentOutOfRangeException("right");
            if (bottom < 0) throw new ArgumentOutOfRangeException("bottom");

            _left = left;
            _top = top;
            _right = right;
            _bottom = bottom;
        }

        public override bool Equals(object rhs)
        {
            if (rhs == null || !(rhs is BoxEdges))
            {
                return false;
            }

            return (this == (BoxEdges)rhs);
        }

        public override int GetHashCode()
        {
            // XOR of the four edges, so the same values in a different arrangement, such as
            // 1,2,3,4 and 4,3,2,1, share a hash, while equal edges always give equal hashes.
            return unchecked(_top ^ _left ^ _bottom ^ _right);
        }

        public static bool operator ==(BoxEdges b1, BoxEdges b2)
        {
            return b1._top == b2._top && b1._left == b2._left && b1._bottom == b2._bottom && b1._right == b2._right;
        }

        public static bool operator !=(BoxEdges b1, BoxEdges b2)
        {
            return b1._top != b2._top || b1._left != b2._left || b1._bottom != b2._bottom || b1._right != b2._right;
        }

        public int Bottom
        {
            get { return _bottom; }
            set { _bottom = value; }
        }

        public int Left
        {
            get { return _left; }
            set { _left = value; }
        }

        public int Right
        {
            get { return _right; }
            set { _right = value; }
        }

        public int Top
        {
            get { return _top; }
            set { _top = value; }
        }

        [Browsable(false)]
        public bool IsEmpty
        {
            get { return this == Empty; }
        }

        public override string ToString()
        {
            // Output order is left, right, top, bottom, which is not the left, top, right, bottom
            // order of the four-argument constructor.
            return string.Format("{0},{1},{2},{3}", _left, _right, _top, _bottom);
        }

        /// <summary>
        /// Moves the origin in by Left and Top and takes both opposite margins off the size; for
        /// example (0,0,100,50) with margin 2 becomes (2,2,96,46).
        /// </summary>
        public RectangleF DeflateArea(RectangleF area)
        {
            area.X += _left;
            area.Width -= _left;
            area.Width -= _right;

            area.Y += _top;
            area.Height -= _top;
            area.Height -= _bottom;

            return area;
        }
        /// <summary>
        /// Adds the same amount to every edge through the setters, so Default + 3 gives 5 on each
        /// side.
        /// </summary>
        public static BoxEdges operator +(BoxEdges left, int rightValue)
        {
            BoxEdges result = left;
            result.Left += rightValue;
            result.Top += rightValue;
            result.Bottom += rightValue;
            result.Right += rightValue;
            return result;
        }

        private int _bottom;
        private int _left;
        private int _right;
        private int _top;
    }
}
