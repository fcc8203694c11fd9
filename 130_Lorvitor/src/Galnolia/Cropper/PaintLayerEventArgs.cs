namespace Galnolia.Cropper {
	using System;
	using System.Drawing;
	using System.Drawing.Text;
	using System.Windows.Forms;
	
	/// <summary>
	/// Provides data for painting the layer of a layered form.
	/// </summary>
	public class PaintLayerEventArgs : EventArgs, IDisposable {
        private readonly Graphics graphics;
		private readonly Bitmap surface;
		private readonly Size size;

		/// <summary>
		/// Gets the rectangle in which to paint.
		/// </summary>
		public Rectangle Bounds {
			get {
				return new Rectangle(Point.Empty, this.Size);
			}
		}

		/// <summary>
		/// Gets the size of the layer.
		/// </summary>
		public Size Size {
			get {
				return this.size;
			}
		}

		/// <summary>
		/// Gets the graphics used paint the layer.
		/// </summary>
		public Graphics Graphics {
			get {
				return this.graphics;
			}
		}

		internal Bitmap Image {
			get {
				return this.surface;
			}
		}

		/// <summary>
		/// Initializes a new instance of the PaintLayerEventArgs class.
		/// </summary>
		public PaintLayerEventArgs() { }

		/// <summary>
		/// The args take ownership of the bitmap: Dispose releases both the Graphics made here and
		/// the bitmap itself.
		/// </summary>
		internal PaintLayerEventArgs(Bitmap bitmap) {
			this.surface = bitmap;
            this.graphics = Graphics.FromImage(this.surface);
            // Single-bit grid-fit text is the default; painters wanting smooth text, as
            // NotifyDockForm does, must set their own hint.
            this.graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            this.size = new Size(bitmap.Width, bitmap.Height);
		}

        /// <summary>
        /// The parameterless constructor leaves both fields null, so the null checks let such an
        /// instance be disposed without error.
        /// </summary>
        public void Dispose()
        {
            if(this.graphics!=null)
                this.graphics.Dispose();
            if (this.surface != null)
                this.surface.Dispose();
        }
	}
}
