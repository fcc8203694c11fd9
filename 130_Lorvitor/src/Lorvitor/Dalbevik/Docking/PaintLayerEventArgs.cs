using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Lorvitor.Dalbevik.Docking
{
    /// <summary>
    /// Provides data for the <see cref="LayeredForm.OnPaintLayer"/> event.
    /// </summary>
    public class PaintLayerEventArgs : System.EventArgs, System.IDisposable
    {
        /// <summary>
        /// Gets the bounds of the drawing surface.
        /// </summary>
        public Rectangle Bounds { get { return new Rectangle(Point.Empty, this.Size); } }
        /// <summary>
        /// Gets the size of the drawing surface.
        /// </summary>
        public Size Size { get { return size; } }
        /// <summary>
        /// Gets the <see cref="Graphics"/> object with which to draw.
        /// </summary>
        public Graphics Graphics { get { return graphics; } }
        
        /// <summary>
        /// The bitmap that Graphics draws on.
        /// </summary>
        internal Bitmap Image { get { return surface; } }

        #region Fields and constructors

        private readonly Graphics graphics;
        private readonly Bitmap surface;
        private readonly Size size;

        /// <summary>
        /// Initializes a new instance of the <see cref="PaintLayerEventArgs"/> class.
        /// </summary>
        public PaintLayerEventArgs()
        {
        }

        /// <summary>
        /// Takes ownership of the bitmap: Dispose frees it, so the caller must not use it
        /// afterwards.
        /// </summary>
        internal PaintLayerEventArgs(Bitmap bitmap)
        {
            this.surface = bitmap;
            this.graphics = Graphics.FromImage(surface);

            // The default is non-antialiased text. Painters can override it, as NotifyDockForm
            // does.
            this.graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            
            this.size = new Size(bitmap.Width, bitmap.Height);
        }

        /// <summary>
        /// Fields are null for the parameterless constructor, hence the checks. The Graphics is
        /// released before the bitmap it draws on.
        /// </summary>
        public void Dispose()
        {
            if (graphics != null)
                graphics.Dispose();
            if (surface != null)
                surface.Dispose();
        }

        #endregion
    }
}
