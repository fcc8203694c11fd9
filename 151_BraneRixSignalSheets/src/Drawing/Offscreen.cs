using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace BraneRix.SignalSheets.Drawing
{
    /// <summary>
    ///     Draw with Canvas, Buffer is the image, dispose when done.
    /// </summary>
    /// <remarks>
    ///     Companion to TemporaryGraphics. TemporaryGraphics is a DC clone, while Offscreen is a bitmap.
    ///     DC clones are obtained from Windows without containing all of your DC settings, such as
    ///     set coordinates, while the bitmap contains no state but the graphics state of the canavs
    ///     is still accessible with Controller.CreateGraphics.
    /// </remarks>
    public class Offscreen : IDisposable
    {
        #region Fields

        /// <summary>
        /// The Graphics is created from this bitmap and the two are always replaced together.
        /// </summary>
        private Bitmap _offscreenBitmap;
        private Graphics _bufferCanvas;

        #endregion

        #region Construction

        /// <summary>
        ///     Initializes a new Offscreen instance.
        /// </summary>
        public Offscreen()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Gets the Graphics object of this offscreen buffer.
        /// </summary>
        public Graphics Canvas
        {
            get { return _bufferCanvas; }
        }

        /// <summary>
        ///     Releases all resources used by this object;
        /// </summary>
        public void Dispose()
        {
            if (_bufferCanvas != null)
            {
                _bufferCanvas.Dispose();
            }
            if (_offscreenBitmap != null)
            {
                _offscreenBitmap.Dispose();
            }
            _offscreenBitmap = null;
            _bufferCanvas = null;
        }

        /// <summary>
        ///     Gets the bitmap, that is, the buffer.
        /// </summary>
        public Bitmap Buffer
        {
            get { return (_offscreenBitmap); }
        }

        /// <summary>
        ///     Resizes the buffer to the specified size, but keeps old size if it is larger.
        /// </summary>
        public void Resize(Size size)
        {
            // The buffer only grows and never shrinks. Growing in one dimension keeps the larger
            // value of the other, for example 800x600 resized to 700x900 becomes 800x900.
            if (_offscreenBitmap == null || size.Width > _offscreenBitmap.Width || size.Height > _offscreenBitmap.Height)
            {
                if (_offscreenBitmap != null)
                {
                    size.Width = Math.Max(size.Width, _offscreenBitmap.Width);
                    size.Height = Math.Max(size.Height, _offscreenBitmap.Height);
                    // The old contents are discarded and the new bitmap starts empty. The old
                    // Graphics is disposed, so any reference to the previous Canvas becomes
                    // unusable.
                    _offscreenBitmap.Dispose();
                    _offscreenBitmap = null;
                    _bufferCanvas.Dispose();
                    _bufferCanvas = null;
                }
                // Premultiplied ARGB.
                _offscreenBitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppPArgb);
                _bufferCanvas = Graphics.FromImage(_offscreenBitmap);
            }
        }

        #endregion
    }
}
