using System.Drawing;

namespace Galnolia.Cropper
{
    using System;

    /// <summary>Defines the event arguments used to trap when the image requires redrawing.</summary>
    public class PaintLayerEventArgs : EventArgs, IDisposable
    {
        private readonly Graphics graphics;
        private readonly Bitmap surface;
        private readonly Size size;

        /// <summary>Gets the bounds of the canvas.</summary>
        public Rectangle Bounds
        {
            get { return new Rectangle(Point.Empty, Size); }
        }

        /// <summary>Gets the size of the canvas being painted on.</summary>
        public Size Size
        {
            get { return this.size; }
        }

        /// <summary>Gets thr Graphics interface to draw on.</summary>
        /// <remarks>
        /// Respect the <see cref="Galnolia.Cropper.PaintLayerEventArgs.Bounds"/> property when
        /// drawing to the image.
        /// </remarks>
        public Graphics Graphics
        {
            get { return graphics; }
        }

        /// <summary>The image the control is displaying</summary>
        internal Bitmap Image
        {
            get { return this.surface; }
        }

        /// <summary>Do not use directly.</summary>
        public PaintLayerEventArgs()
        {
        }

        /// <summary>
        /// Takes ownership of the bitmap. Dispose also disposes it, so the bitmap must not be used
        /// after the args are disposed.
        /// </summary>
        internal PaintLayerEventArgs(Bitmap bitmap)
        {
            surface = bitmap;
            graphics = Graphics.FromImage(surface);
            // Text is drawn aliased, with no anti-aliasing, and fitted to the pixel grid.
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
            
            // The size is captured once and is not updated if the bitmap changes later.
            size = new Size(bitmap.Width, bitmap.Height);
        }

        #region IDisposable Members
        /// <summary>Disposes the graphics surface</summary>
        public void Dispose()
        {
            // The null checks let an instance from the parameterless constructor be disposed.
            if (graphics != null)
            {
                graphics.Dispose();
            }

            if (surface != null)
            {
                surface.Dispose();
            }
        }
        #endregion
    }
}
