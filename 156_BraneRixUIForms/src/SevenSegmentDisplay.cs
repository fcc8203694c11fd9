/*
 * Draws digit strings in a seven-segment style onto a caller-supplied Graphics, using filled GDI+
 * polygons. Each glyph is defined in a design grid about 42 units wide and 71 tall. Every
 * coordinate is scaled by dpi × points / 72 / 72, so at 96 dpi and 36 points a digit is
 * 42·96·36/5184 = 28 px wide. DrawString walks the text and hands each character to Number, Colon
 * or Period, each of which draws at x and returns the x for the next glyph. With caching on,
 * Number renders each distinct digit, size and brush once into a bitmap and then only blits it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;

namespace BraneRix.UI.Forms
{
    class SevenSegmentDisplay
    {
        /// <summary>
        /// The row index is the digit 0–9 and the column index is a segment number into apt; a 1
        /// means that segment's polygon is filled. Number indexes this directly with the digit, so
        /// callers must pass 0–9.
        /// </summary>
        static byte[ , ] bySegment = new byte[, ]
        {
            { 1, 1, 1, 0, 1, 1, 1 }, // 0
            { 0, 0, 1, 0, 0, 1, 0 }, // 1
            { 1, 0, 1, 1, 1, 0, 1 }, // 2
            { 1, 0, 1, 1, 0, 1, 1 }, // 3
            { 0, 1, 1, 1, 0, 1, 0 }, // 4
            { 1, 1, 0, 1, 0, 1, 1 }, // 5
            { 1, 1, 0, 1, 1, 1, 1 }, // 6
            { 1, 0, 1, 0, 0, 1, 0 }, // 7
            { 1, 1, 1, 1, 1, 1, 1 }, // 8
            { 1, 1, 1, 1, 0, 1, 1 }  // 9
        };

	    readonly Point[][] apt = new Point[7][];
        /// <summary>
        /// Filled only by Number under the key it builds; entries are added and not removed, so the
        /// cache grows with each new digit, size and brush combination.
        /// </summary>
        Dictionary<string, Image> _imageCache = new Dictionary<string, Image>();
        Graphics _canvas;
	    float _dpix, _dpiy;
        bool _useCache = false;

	    public SevenSegmentDisplay(Graphics grfx, bool useCache)
        {
            _useCache = useCache;
		    _canvas = grfx;
		    // DPI is read only here and the Canvas setter does not refresh it, so a canvas set
		    // later is still scaled with the first one's DPI.
		    _dpix = grfx.DpiX;
		    _dpiy = grfx.DpiY;

		    //
		    // segment 0:
		    //
		    apt[0] = new Point[] 
                    { new Point( 3,  2), new Point(39,  2), 
                      new Point(31, 10), new Point(11, 10) };

		    //
		    // segment 1:
		    //
		    apt[1] = new Point[] 
                    { new Point( 2,  3), new Point(10, 11), 
                      new Point(10, 31), new Point( 2, 35) };

		    //
		    // segment 2:
		    //
		    apt[2] = new Point[] 
                    { new Point(40,  3), new Point(40, 35),
                      new Point(32, 31), new Point(32, 11) };

		    //
		    // segment 3:
		    //
		    apt[3] = new Point[] 
                    { new Point( 3, 36), new Point(11, 32),
                      new Point(31, 32), new Point(39, 36),
                      new Point(31, 40), new Point(11, 40) };

		    //
		    // segment 4:
		    //
		    apt[4] = new Point[] 
                    { new Point( 2, 37), new Point(10, 41),
                      new Point(10, 61), new Point( 2, 69) };

		    //
		    // segment 5:
		    //
		    apt[5] = new Point[] 
                    { new Point(40, 37), new Point(40, 69),
                      new Point(32, 61), new Point(32, 41) };

		    //
		    // segment 6:
		    //
		    apt[6] = new Point[] 
                    { new Point(11, 62), new Point(31, 62), 
                      new Point(39, 70), new Point( 3, 70) };
	    }

        public Graphics Canvas
        {
            set
            {
                _canvas = value;
            }
        }

	    public void DrawString( string str, int sizeInPoints, 
                                Brush brush, int x, int y, bool isBackground )
	    {
            // Becomes true after the first '.', and is then passed as the faded flag for each
            // later digit. The flag only changes the cache key; the colour change itself comes
            // from swapping brush.
            bool backgroundRender = false;

            _canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
		    // At most ten characters are read. Characters other than digits, '-', '.' and ':' are
		    // skipped without moving x.
		    for ( int i = 0; i < Math.Min( 10, str.Length ); i++ )
		    {
                if ( Char.IsDigit( str[i] ) )
			    {
				    x = Number( str[i] - '0', sizeInPoints, brush, x, y, backgroundRender) + 2;
			    }
                else if (str[i] == '-')
                {
                    // A minus sign is drawn as the colon glyph in a fixed orange, ignoring the
                    // passed brush, and gets no 2-pixel gap after it.
                    x = Colon(sizeInPoints, Brushes.Orange, x, y);
                }
			    else if ( str[i] == '.' )
			    {
				    x = Period( sizeInPoints, brush, x, y ) + 2;
                    // Unless the whole string is a background layer, digits after the decimal
                    // point switch to LightSteelBlue; for "12.34", 1 and 2 use brush while 3 and 4
                    // use LightSteelBlue.
                    if (!isBackground)
                    {
                        backgroundRender = true;
                        brush = Brushes.LightSteelBlue;
                    }
			    }
			    else if ( str[i] == ':' )
			    {
				    x = Colon( sizeInPoints, brush, x, y );
			    }
		    }
	    }

	    int Number( int digit, int sizeInPoints, Brush brush, 
			    int x, int y, bool faded )
	    {
            if (_useCache)
            {
                Image img;
                // The cache key is the digit, the faded flag, the point size and the brush.
                string key = digit.ToString() + faded.ToString() + "_" + sizeInPoints.ToString() + "_" +
                    (brush is SolidBrush ? ((SolidBrush)brush).Color.ToArgb() : brush.GetHashCode()).ToString();
                if (!_imageCache.TryGetValue(key, out img))
                {
                    // The bitmap is the scaled 42×71 design box rounded up, but at least 20 px
                    // each way. Segments are filled at offset 0,0, and the position is applied
                    // when the bitmap is drawn.
                    img = new Bitmap(Math.Max(20, (int)Math.Ceiling(42 * _dpix * sizeInPoints / 72 / 72)),
                                     Math.Max(20, (int)Math.Ceiling(71 * _dpiy * sizeInPoints / 72 / 72)),
                                     PixelFormat.Format32bppPArgb);
                    Graphics gfx = System.Drawing.Graphics.FromImage(img);
                    gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                    for (int i = 0; i < apt.Length; i++)
                    {
                        if (bySegment[digit, i] == 1)
                            Fill(gfx, apt[i], sizeInPoints, brush, 0, 0);
                    }

                    gfx.Dispose();
                    _imageCache[key] = img;
                }

                _canvas.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                _canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                _canvas.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;
                _canvas.DrawImageUnscaled(img, x, y);
            }
            else
            {
	            for ( int i = 0; i < apt.Length; i++ )
	            {
		            if ( bySegment[digit, i] == 1 )
		            Fill( _canvas, apt[i], sizeInPoints, brush, x, y );
	            }
            }
            // Both paths advance by the scaled digit width whether or not the cache was used; the
            // caller adds the 2-pixel gap.
            return (int)( x + 42 * _dpix * sizeInPoints / 72 / 72 );
	    }

	    int Colon( int sizeInPoints, Brush brush, int x, int y)
	    {
		    // This local array shadows the apt field and holds two diamonds 8 units wide, an upper
		    // and a lower one; the glyph advances 12 units.
		    Point[][] apt = new Point[2][];

		    apt[0] = new Point[] { new Point( 2, 21), new Point( 6, 17), 
						             new Point(10, 21), new Point( 6, 25) };
		    apt[1] = new Point[] { new Point( 2, 51), new Point( 6, 47), 
						             new Point(10, 51), new Point( 6, 55) }; 

		    for ( int i = 0; i < apt.Length; i++ )
		    {
                Fill(_canvas, apt[i], sizeInPoints, brush, x, y);
		    }
		    return (int)( x + 12 * _dpix * sizeInPoints / 72 / 72 );
	    }

	    int Period( int sizeInPoints, Brush brush, int x, int y)
	    {
		    Point[][] apt = new Point[1][];

		    apt[0] = new Point[] { new Point( 2, 66), new Point( 8, 66), 
						             new Point(10, 66), new Point( 8, 70) };

		    for ( int i = 0; i < apt.Length; i++ )
		    {
			    Fill( _canvas, apt[i], sizeInPoints, brush, x, y);
		    }
		    return (int)( x + 12 * _dpix * sizeInPoints / 72 / 72 );
	    }

	    void Fill( Graphics canvas, Point[] apt, int sizeInPoints, 
						    Brush brush, int x, int y )
	    {
            // Scaled points are kept as floats so anti-aliasing can place edges between pixels;
            // design x 40 at 96 dpi, 36 pt and origin 10 gives 10 + 26.67 = 36.67.
            PointF[] aptF = new PointF[apt.Length];
		    for ( int i = 0; i < apt.Length; i++ )
		    {
                aptF[i].X = (x + apt[i].X * _dpix * sizeInPoints / 72 / 72);
                aptF[i].Y = (y + apt[i].Y * _dpiy * sizeInPoints / 72 / 72);
		    }
		    canvas.FillPolygon( brush, aptF );
	    }
    }
}
