/*
 * DrawEventArgs carries one drawing pass: the target Graphics, the vertical scroll offset, the
 * clip region with its bounds, and printing and border flags. IsInDirtyArea lets drawing code skip
 * anything whose canvas bounds, shifted by ScrollOffsetY, miss the dirty bounds or the clip
 * region. With a null Clipping everything counts as dirty.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Lorvitor.ComponentModel;

namespace BraneRix.SignalSheets.Drawing
{
	public class DrawEventArgs
	{
		public DrawEventArgs (Graphics canvas, int yScrollOffset, Region clipping, Rectangle dirtyBounds, bool printing, bool isBordered)
		{
			this.Printing = printing;
			this.DrawOnlySignals = false;
			this.Canvas = canvas;
			this.ScrollOffsetY = yScrollOffset;
			this.Clipping = clipping;
			this.DirtyBounds = dirtyBounds;
			this.IsBordered = isBordered;
		}


		/// <summary>
		/// PixelBounds are in canvas coordinates. With an offset of 400, Y=450 is tested at Y=50.
		/// </summary>
		public bool IsInDirtyArea (View view)
		{
			if (this.Clipping == null)
				return true;
			Rectangle bounds = view.PixelBounds;
			bounds.Y -= this.ScrollOffsetY;
			return this.DirtyBounds.IntersectsWith(bounds) && this.Clipping.IsVisible (bounds);
		} 

		/// <summary>
		/// The rectangle is a value copy, so shifting it does not alter the caller's rectangle.
		/// </summary>
		public bool IsInDirtyArea (Rectangle bounds)
		{
			if (this.Clipping == null)
				return true;
			bounds.Y -= this.ScrollOffsetY;
			return this.DirtyBounds.IntersectsWith (bounds) && this.Clipping.IsVisible (bounds);
		} 

		public Region Clipping { get; }


		public bool IsBordered { get; set; }


		public bool Printing { get; }

		public bool DrawOnlySignals { get; set; }


		public Graphics Canvas { get; }


		public Rectangle DirtyBounds { get; }


		public int ScrollOffsetY { get; }


		/// <summary>
		/// A GDI region handle set by Display for the pass; Display deletes it after rendering.
		/// </summary>
		public IntPtr GdiClipping { get; set; }


		public Range? LastDrawnPolygonRange { get; set; }


		private bool IsInAreas (Rectangle bounds)
		{
			return Clipping.IsVisible (bounds);
		}
	}
}
