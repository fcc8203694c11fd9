namespace BraneRix.PelmeRel
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;

	/// <summary>
	/// Provide double buffering.
	/// </summary>
	public class Offscreen : IDisposable
	{
		#region Members

		private Bitmap _offscreenBitmap;
		private Graphics _bufferCanvas;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public Offscreen()
		{
		}

		#endregion

		public Graphics Canvas
		{
			get { return _bufferCanvas; }
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose this resource.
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

		#endregion

		/// <summary>
		/// Gets the buffered image
		/// </summary>
		public Bitmap Buffer
		{
			get { return _offscreenBitmap; }
		}

		/// <summary>
		/// Resize the offscreen buffer. This clears the offscreen buffer content.
		/// </summary>
		/// <param name="size">New size.</param>
		public void Resize(Size size)
		{
			// The buffer only grows, so shrinking the view keeps the larger bitmap and avoids
			// reallocating.
			if (_offscreenBitmap == null || (size.Width > _offscreenBitmap.Width || size.Height > _offscreenBitmap.Height))
			{
				if (_offscreenBitmap != null)
				{
					// Each dimension keeps the larger of the old and new size; for example 800x600
					// followed by 640x900 gives 800x900.
					size.Width = Math.Max(size.Width, _offscreenBitmap.Width);
					size.Height = Math.Max(size.Height, _offscreenBitmap.Height);

					_offscreenBitmap.Dispose();
					_offscreenBitmap = null;
					// The canvas belongs to the old bitmap, so it is replaced along with it.
					_bufferCanvas.Dispose();
					_bufferCanvas = null;
				}

				// Premultiplied ARGB format for the buffer bitmap.
				_offscreenBitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppPArgb);
				
				_bufferCanvas = Graphics.FromImage(_offscreenBitmap);
			}
		}
	}
}
