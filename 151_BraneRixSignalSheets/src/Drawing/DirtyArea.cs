// Written from its callers, from Display's calls: the region of the canvas control waiting to be redrawn.
using System.Drawing;

namespace BraneRix.SignalSheets.Drawing
{
	/// <summary>
	/// Collects invalidated rectangles (control coordinates) until the display repaints them.
	/// </summary>
	public class DirtyArea
	{
		private Region _region;
		private Rectangle _bounds;

		public bool IsDirty => _region != null;

		/// <summary>The union of all invalidated rectangles.</summary>
		public Region ClippingRegion { get { lock (this) return _region != null ? _region.Clone() : new Region(Rectangle.Empty); } }

		/// <summary>The smallest rectangle holding every invalidated rectangle.</summary>
		public Rectangle EnclosingBounds => _bounds;

		public void InvalidateArea(Rectangle area)
		{
			if (area.Width <= 0 || area.Height <= 0)
				return;
			lock (this)
			if (_region == null) {
				_region = new Region(area);
				_bounds = area;
			} else {
				_region.Union(area);
				_bounds = Rectangle.Union(_bounds, area);
			}
		}

		public void ResetArea()
		{
			lock (this) {
				_region?.Dispose();
				_region = null;
				_bounds = Rectangle.Empty;
			}
		}
	}
}
