using System;
using System.Drawing;
using System.Linq;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// A rendered bitmap covering one time range of a scene; it owns the bitmap and releases it on
    /// Dispose.
    /// </summary>
    public class BitmapPart : IDisposable
    {
        #region Public Properties

        /// <summary>
        /// Gets whether part is disposed
        /// </summary>
        public bool Invalid { get { return _invalid; } }

        #endregion Public Properties

        #region C'tor/D'tor

        /// <summary>
        /// Leaves both times at DateTime.MinValue.
        /// </summary>
        private BitmapPart()
        {
            _bitmap = null;
        }

        /// <summary>
        /// Constructor invoked when no bitmap exists yet
        /// </summary>
        /// <param name="from">Result of dataset's GetTime() invoked at local beginning of scene</param>
        /// <param name="to">Result of dataset's GetTime() invoked at local end of scene</param>
        public BitmapPart(DateTime from, DateTime to)
        {
            _from = from;
            _to = to;
            _bitmap = null;
        }

        /// <summary>
        /// Constructor invoked with an existing bitmap
        /// </summary>
        /// <param name="from">Result of dataset's GetTime() invoked at local beginning of scene</param>
        /// <param name="to">Result of dataset's GetTime() invoked at local end of scene</param>
        public BitmapPart(Bitmap bitmap, DateTime from, DateTime to)
        {
            _from = from;
            _to = to;
            _bitmap = bitmap;
        }

        public void CopyFrom(BitmapPart other)
        {
            // Shares the other part's bitmap instead of copying it, so disposing either part also
            // disposes the bitmap the other one still holds.
            _bitmap = other._bitmap;
            _from = other._from;
            _to = other._to;
        }

        public void Dispose()
        {
            if (_bitmap != null)
            {
                _bitmap.Dispose();
            }
            // Marked invalid even when there was no bitmap; the reference is kept, so callers
            // should check Invalid before using Bitmap.
            _invalid = true;
        }

        #endregion // C'tor/D'tor

        #region Public Attributes

        /// <summary>
        /// Gets the bitmap
        /// </summary>
        public Bitmap Bitmap { get { return _bitmap; } }

        /// <summary>
        /// Gets the from time
        /// </summary>
        public DateTime From { get { return _from; } }

        /// <summary>
        /// Gets the to time
        /// </summary>
        public DateTime To { get { return _to; } }

        /// <summary>
        /// Returns true if scene is ready, false otherwise
        /// </summary>
        public bool IsReady { get { return !_invalid && _bitmap != null && _bitmap.Width > 0; } }

        #endregion // Public Attributes

        #region Protected & Private members

        private Bitmap _bitmap;
        private DateTime _from;
        private DateTime _to;
        private bool _invalid;

        #endregion // Protected & Private members
    }
}
