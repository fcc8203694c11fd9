/*
 * Draws a rectangle on a Visual's canvas from a stored Rectangle, filling it with Fill and
 * outlining it with Stroke. Whenever Bounds is set to a different value, it raises BoundsChanged
 * with the pixel bounds from before and after the change.
 */
using System.Drawing;
using System.Diagnostics.CodeAnalysis;

namespace BraneRix.SignalSheets.Drawing
{
    public class Box : Visual
    {
        private Rectangle _bounds = Rectangle.Empty;

        public Box()
        {
        }

        public Box(Rectangle bounds)
        {
            _bounds = bounds;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:RemoveCallsToDisposeForTransientObjects",
            Justification = "The instance is rendered to screen before being discarded when the for loop goes to the next one.")]
        public override void Draw(DrawEventArgs args)
        {
            var bounds = Bounds;
            // Fill is painted before the edge, so the outline lands on top of it. The brush and
            // pen are disposed after each call.
            if (RenderFill)
            {
                using (var brush = Fill.ToBrush(bounds, Opacity))
                    args.Canvas.FillRectangle(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
            if (RenderEdge)
            {
                using (var pen = (Stroke ?? new Stroke()).ToPen(bounds, Opacity))
                    args.Canvas.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
            }
        }

        public override Rectangle Bounds
        {
            get { return _bounds; }
            set
            {
                if (_bounds != value)
                {
                    // Pixel bounds are captured before SetBounds so the handler receives both the
                    // old and the new values.
                    var oldBounds = PixelBounds;
                    SetBounds(value);
                    BoundsChanged(this, PixelBounds, oldBounds);
                }
            }
        }

        public virtual void SetBounds(Rectangle bounds)
        {
            _bounds = bounds;
        }
    }
}
