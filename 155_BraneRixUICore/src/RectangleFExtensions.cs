using System;
using System.Drawing;

namespace BraneRix.UI.Core
{
    /// <summary>
    /// Written from its caller (HypnodensityHelper draws the key's outline with it).
    /// </summary>
    public static class RectangleFExtensions
    {
        /// <summary>The smallest whole-pixel rectangle that holds the given one.</summary>
        public static Rectangle Int32Bound(this RectangleF r)
        {
            return Rectangle.FromLTRB((int)Math.Floor(r.Left), (int)Math.Floor(r.Top), (int)Math.Ceiling(r.Right), (int)Math.Ceiling(r.Bottom));
        }
    }
}
