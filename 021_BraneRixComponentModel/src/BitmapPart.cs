using System.Drawing;
using System;
namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Container for a bitmap view of a part of the signal. Implements an automatic disposal of the image,
    /// and presence in the list of bitmaps.
    /// </summary>
    public class BitmapPart : IDisposable
    {

        private Bitmap _bitmap;
        private DateTime _from;
        private DateTime _to;
        private bool _invalid;

        private BitmapPart()
        {
            _bitmap = null;
        }

        public BitmapPart(DateTime from, DateTime to)
        {
            _from = from;
            _to = to;
            _bitmap = null;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public BitmapPart(Bitmap bitmap, DateTime from, DateTime to)
        {
            _from = from;
            _to = to;
            _bitmap = bitmap;
        }

        public void CopyFrom(BitmapPart other)
        {
            // The bitmap is shared, not copied; disposing either part disposes the image for both.
            // The invalid flag is not copied.
            _bitmap = other._bitmap;
            _from = other._from;
            _to = other._to;
        }

        /// <summary>
        /// Gets the validity state of the object. This can be changed without affecting any iterator lists.
        /// If true, you can remove the item in a foreach loop, use a recursive loop or remove the item in the
        /// object holding it.
        /// </summary>
        public bool Invalid
        {
            get
            {
                return this._invalid;
            }
        }

        /// <summary>
        /// Dispose of the bitmap, and set the validity state to true.
        /// </summary>
        public void Dispose()
        {
            if (_bitmap != null)
            {
                // The reference is kept after disposal, so Bitmap returns a disposed image and
                // callers should check Invalid first.
                _bitmap.Dispose();
            }
            // Disposing again is harmless: the bitmap is disposed again and the flag stays true.
            _invalid = true;
        }

        /// <summary>
        /// Get the bitmap.
        /// </summary>
        public Bitmap Bitmap
        {
            get
            {
                return _bitmap;
            }
        }

        /// <summary>
        /// Gets the start DateTime of the bitmap representation.
        /// </summary>
        public DateTime From
        {
            get
            {
                return _from;
            }
        }

        /// <summary>
        /// Gets the to DateTime of the range for the bitmap representation.
        /// </summary>
        public DateTime To
        {
            get
            {
                return _to;
            }
        }

        /// <summary>
        /// Returns true if the bitmap is ready to be drawn.
        /// </summary>
        public bool IsReady
        {
            get
            {
                // Width is read from the bitmap itself, so a disposed part reports not ready
                // before the bitmap is touched.
                return !this._invalid && this._bitmap != null && _bitmap.Width > 0;
            }
        }
    }
}
