/*
 * Draws a two-point measurement over the focused signal view. Start and Stop hold two times. Each
 * is moved onto a sample index of the session that contains it, then Start is kept from preceding
 * the sheet's time axis Min and Stop from passing its Max. Draw reads the sample at each time and
 * draws a right triangle between the two points, with dashed lines to a reference level. It then
 * adds a label with the value difference, unit and percent change, and a label with the time
 * difference and its frequency. The label rectangles from the last Draw widen PixelBounds, and
 * Bounds maps the two times to a full-height pixel column.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities;
using BraneRix.SignalSheets.Drawing;

namespace BraneRix.SignalSheets.Core
{
    public class MeasureXYView : TimeView
    {
        /// <summary>
        /// Both times stay default(DateTime) until set, and Bounds and ValidateStartStopTime treat
        /// that default as unset.
        /// </summary>
        private DateTime _startTime;
        private DateTime _stopTime;
        /// <summary>
        /// These are the label boxes from the last Draw, in canvas pixels. They are Rectangle.Empty
        /// until a label has been drawn, and PixelBounds unions them in so repaints cover the text.
        /// </summary>
        private Rectangle _timeTextBounds;
        private Rectangle _valueTextBounds;

        #region Constructors
        public MeasureXYView(ITimeAxis timeAxis) : base(timeAxis)
        {
            // This is a 1-pixel solid stroke at alpha 100 of 255. Draw builds a pen from it for
            // the triangle edges, and DrawReferenceLines later switches that pen to dashed.
            Stroke = new Stroke(Color.FromArgb(100, Color.CornflowerBlue));
            Stroke.DashStyle = DashStyle.Solid;
            Stroke.Width = 1;
        }
        #endregion
        #region Public Methods
        public override void Draw(DrawEventArgs args)
        {
            DateTime startTime = _startTime;
            DateTime stopTime = _stopTime;

            Rectangle bounds = Bounds;

            // Nothing is drawn unless the focus view is a SignalView and some session contains the
            // start time.
            SignalView view = ( ( (SignalCanvas)Canvas ).FocusView as SignalView );
            
            double firstSignalValue = 0.0;
            double secondSignalValue = 0.0;

            if ( view != null )
            {
                // The session is found from the start time only, so the stop index is also
                // computed in that session.
                var session = view.Signal.Sessions.FromTime( startTime );

                if ( session != null )
                {

                    // The fractional index is rounded to the nearest sample before one sample is
                    // read; for example, index 41.6 reads sample 42.
                    double index = session.DateToPreciseIndex( startTime );

                    var samples = session.ReadSamples( (long)Math.Round( index ), 1 );

                    if ( samples.Length > 0 && !double.IsNaN( samples[0] ) )
                    {
                        firstSignalValue = samples[0];
                    }
                    else
                    {
                        // A missing or NaN sample at either end ends Draw with nothing painted,
                        // labels included.
                        return;
                    }

                    index = session.DateToPreciseIndex( stopTime );
                    samples = session.ReadSamples( (long)Math.Round( index ), 1 );

                    if ( samples.Length > 0 && !double.IsNaN( samples[0] ) )
                    {
                        secondSignalValue = samples[0];
                    }
                    else
                    {
                        return;
                    }

                    // Value pixels are relative to the view's top, so view.Bounds.Y is added
                    // further down. X pixels subtract Canvas.XLocation, as Bounds does, so both
                    // share one horizontal origin.
                    int yStart = ( int ) view.ValueAxis.ValueToPixel( firstSignalValue );
                    int yEnd = ( int ) view.ValueAxis.ValueToPixel( secondSignalValue );

                    int xStart = ( int ) ( TimeAxis.DateToPixel( startTime ) - Canvas.XLocation );
                    int xEnd = ( int ) ( TimeAxis.DateToPixel( stopTime ) - Canvas.XLocation );

                    // The pen is disposed when this block ends. DrawReferenceLines changes its
                    // dash style, so the triangle must be drawn before it.
                    using ( var borderPen = Stroke.ToPen((RectangleF)bounds, Opacity) )
                    {
                        args.Canvas.CompositingQuality = CompositingQuality.HighQuality;
                        args.Canvas.InterpolationMode = InterpolationMode.High;

                        yStart += view.Bounds.Y;
                        yEnd += view.Bounds.Y;

                        DrawFilledTriangle( args.Canvas, borderPen, xStart, xEnd, yStart, yEnd );
                        double referenceValue = DrawReferenceLines( args.Canvas, borderPen, view, xStart, yStart, xEnd, yEnd );

                        // Draw ending ellipses
                        Rectangle startEllipseRect = new Rectangle( xStart, yStart, 4, 4 );
                        // This centres a 4x4 marker on the point by shifting it back half its
                        // width, and Inflate(1,1) then grows it to 6x6 around the same centre. For
                        // example, point (100,50) gives a rectangle at (97,47), 6 wide.
                        startEllipseRect.X -= startEllipseRect.Width / 2;
                        startEllipseRect.Y -= startEllipseRect.Width / 2;

                        Rectangle endEllipseRect = new Rectangle( xEnd, yEnd, 4, 4 );
                        endEllipseRect.X -= endEllipseRect.Width / 2;
                        endEllipseRect.Y -= endEllipseRect.Width / 2;

                        startEllipseRect.Inflate( 1, 1 );
                        endEllipseRect.Inflate( 1, 1 );

                        // Anti-aliasing is on only for the markers and is switched off before the
                        // text boxes.
                        args.Canvas.SmoothingMode = SmoothingMode.AntiAlias;
                        using ( var ellipseBrush = new SolidBrush( Color.FromArgb( 100, Color.LightGray ) ) )
                        {
                            args.Canvas.FillEllipse( ellipseBrush, startEllipseRect );
                            args.Canvas.FillEllipse( ellipseBrush, endEllipseRect );
                        }

                        using ( var ellipsePen = new Pen( Color.Red, 2 ) )
                        {
                            args.Canvas.DrawEllipse( ellipsePen, startEllipseRect.X, startEllipseRect.Y, startEllipseRect.Width, startEllipseRect.Height );
                            args.Canvas.DrawEllipse( ellipsePen, endEllipseRect.X, endEllipseRect.Y, endEllipseRect.Width, endEllipseRect.Height );

                        }
                        args.Canvas.SmoothingMode = SmoothingMode.None;

                        using ( var verticalValueFont = new Font( "Tahoma", 8.0f, FontStyle.Regular ) )
                        {
                            int textMargin = 4;

                            StringFormat stringFormat = new StringFormat();
                            stringFormat.Alignment = StringAlignment.Center;
                            stringFormat.LineAlignment = StringAlignment.Center;

                            // The value label holds the absolute difference as the value axis
                            // formats it, the signal unit and the signed percent change. For
                            // example, going from 80 to 60 with reference 0 gives a difference of
                            // 20 and the suffix " (-25%)".
                            double delta = Math.Abs( secondSignalValue - firstSignalValue );
                            string txtString = view.ValueAxis.GetValueAsString( delta, true );
                            txtString += view.Signal.Info.Unit;
                            txtString += PercentageDropText( firstSignalValue, secondSignalValue, referenceValue );

                            string strTimeSpan = string.Empty;
                            // The span is taken as an absolute value, so a leftward drag gives the
                            // same text as a rightward one. Its frequency is the reciprocal in two
                            // significant digits; for example, 0.25 s adds " (4 Hz)". A zero span
                            // adds no frequency, which avoids dividing by zero.
                            TimeSpan sampleTimeSpan = TimeSpan.FromSeconds( Math.Abs( ( stopTime - startTime ).TotalSeconds ) );
                            strTimeSpan = sampleTimeSpan.TimeSpanToText( );

                            if ( sampleTimeSpan.TotalSeconds > 0 )
                            {
                                double freq = 1.0 / sampleTimeSpan.TotalSeconds;
                                strTimeSpan += string.Format( " ({0:G2} Hz)", freq );
                            }

                            SizeF textSize = args.Canvas.MeasureString( txtString, verticalValueFont );

                            // The value box sits beside the end point, on the left when the drag
                            // went leftward and on the right otherwise. Vertically it is placed
                            // around the midpoint of the two y values.
                            if ( xStart > xEnd )
                            {
                                RectangleF backgroundRect = new RectangleF( xEnd - textMargin - textSize.Width, ( yStart + ( ( yEnd - yStart ) / 2 ) ) - textSize.Height + textMargin, textSize.Width + textMargin, textSize.Height + textMargin );
                                _valueTextBounds = Rectangle.Truncate( backgroundRect );
                            }
                            else
                            {
                                RectangleF backgroundRect = new RectangleF( xEnd + textMargin + textMargin, ( yStart + ( ( yEnd - yStart ) / 2 ) ) - textSize.Height + textMargin, textSize.Width + textMargin, textSize.Height + textMargin );
                                _valueTextBounds = Rectangle.Truncate( backgroundRect );
                            }

                            args.Canvas.FillRectangle( SystemBrushes.Info, _valueTextBounds );
                            args.Canvas.DrawRectangle( Pens.CornflowerBlue, _valueTextBounds.X, _valueTextBounds.Y, _valueTextBounds.Width, _valueTextBounds.Height );
                            args.Canvas.DrawString( txtString, verticalValueFont, Brushes.Black, _valueTextBounds, stringFormat );

                            textSize = args.Canvas.MeasureString( strTimeSpan, verticalValueFont );

                            // The time box is centred between the two x values. It goes below
                            // yStart when the start lies lower on screen than the end, and above
                            // it otherwise, which keeps it on the side of the horizontal edge away
                            // from the triangle.
                            if ( yStart > yEnd )
                            {
                                RectangleF backgroundRect = new RectangleF( xStart + ( ( xEnd - xStart ) / 2 ) - ( textSize.Width / 2 ), yStart + textMargin, textSize.Width + textMargin, textSize.Height + textMargin );
                                _timeTextBounds = Rectangle.Truncate( backgroundRect );
                            }
                            else
                            {
                                RectangleF backgroundRect = new RectangleF( xStart + ( ( xEnd - xStart ) / 2 ) - ( textSize.Width / 2 ), yStart - textMargin - textMargin - textSize.Height, textSize.Width + textMargin, textSize.Height + textMargin );
                                _timeTextBounds = Rectangle.Truncate( backgroundRect );
                            }
                            args.Canvas.FillRectangle( SystemBrushes.Info, _timeTextBounds );
                            args.Canvas.DrawRectangle( Pens.CornflowerBlue, _timeTextBounds.X, _timeTextBounds.Y, _timeTextBounds.Width, _timeTextBounds.Height );
                            args.Canvas.DrawString( strTimeSpan, verticalValueFont, Brushes.Black, _timeTextBounds, stringFormat );

                            stringFormat.Dispose( );
                        }

                        // Compositing and interpolation are reset so later drawing on the same
                        // Graphics uses defaults again.
                        args.Canvas.CompositingQuality = CompositingQuality.Default;
                        args.Canvas.InterpolationMode = InterpolationMode.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Draws dashed verticals from both points to the reference level's pixel row and returns
        /// that level, which Draw uses as the base of the percent change. The horizontal reference
        /// line is drawn only when the level is 0, which happens when the view has other than
        /// exactly one axis line or its single line is at 0.
        /// </summary>
        private double DrawReferenceLines( Graphics canvas, Pen borderPen, SignalView view, int startX, int startY, int endX, int endY )
        {
            double value = FetchReferenceValue( view );
            float referenceYPosition = view.ValueAxis.ValueToPixel( value ) + view.Bounds.Y;

            // This changes the caller's pen, so anything drawn with it afterwards is dashed.
            borderPen.DashStyle = DashStyle.Dash;

            canvas.DrawLine( borderPen, startX, startY, startX, referenceYPosition );
            canvas.DrawLine( borderPen, endX, endY, endX, referenceYPosition );

            if ( value == 0 )
            {
                canvas.DrawLine( borderPen, startX, referenceYPosition, endX, referenceYPosition );
            }

            return value;
        }

        /// <summary>
        /// Fills and outlines a right triangle with corners at the start point, at (end x, start y)
        /// and at the end point. The horizontal edge lies on the start's row and the vertical edge
        /// on the end's column, and the fill is CornflowerBlue at alpha 30.
        /// </summary>
        private static void DrawFilledTriangle( Graphics canvas, Pen borderPen, float startX, float endX, float startY, float endY )
        {
            using ( var traingleBrush = new SolidBrush( Color.FromArgb( 30, Color.CornflowerBlue ) ) )
            {
                canvas.FillPolygon( traingleBrush , new PointF[] { new PointF( startX, startY ), 
                                                                   new PointF( endX, startY ), 
                                                                   new PointF( endX, endY ), 
                                                                   new PointF( startX, startY ),
                } );
            }

            canvas.DrawLine( borderPen, startX, startY, endX, startY );
            canvas.DrawLine( borderPen, endX, endY, endX, startY );
            canvas.DrawLine( borderPen, endX, endY, startX, startY );
        }

        private double FetchReferenceValue( SignalView view )
        {
            // A view's single axis line serves as the reference; with no lines or several, the
            // reference is 0.
            if ( view.AxisLines.Length == 1 )
            {
                return view.AxisLines[0];
            }
            return 0;
        }

        /// <summary>
        /// Gives the change from valueFrom to valueTo as a percent of valueFrom's distance from the
        /// reference, rounded to one decimal and signed by direction. For example, 50 to 60 with
        /// reference 10 gives " (+25%)". NaN input or a valueFrom of 0 gives an empty string, and
        /// an unchanged value shows " (-0%)" because only a rise gets "+".
        /// </summary>
        private static string PercentageDropText( double valueFrom, double valueTo, double zeroReference )
        {
            string percentDropText = string.Empty;

            if ( !double.IsNaN( valueFrom ) && !double.IsNaN( valueTo ) && valueFrom != 0 )
            {
                double percentageDrop = ( valueTo - valueFrom );
                double normalizedDrop = Math.Round( Math.Abs( 100 * percentageDrop / ( valueFrom - zeroReference ) ), 1 );

                string sign = percentageDrop > 0 ? "+" : "-";

                percentDropText = string.Format( " ({0}{1}%)", sign, normalizedDrop );
            }
            return percentDropText;
        }

        /// <summary>
        /// A press on the measurement starts a MoveViewOrSelectionMouseTask for the document's
        /// active signal when that signal is an ISignalView; otherwise no task is started.
        /// </summary>
        public override MouseTask CreateMouseTask( System.Drawing.Point location, MouseButtons whichButton )
        {
            SignalCanvas drawingSurface = ( SignalCanvas ) Canvas;
            var owner = drawingSurface.Document;

            if ( owner.ActiveSignal is ISignalView )
            {
                return new MoveViewOrSelectionMouseTask( Canvas, owner.ActiveSignal as TimeView );
            }

            return null;
        }

        public override void MouseMove( Point location, MouseButtons whichButton )
        {
            Canvas.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// Grows the base pixel bounds by 12 on every side; for example, 100 wide becomes 124. It
        /// then unions in each drawn label box, grown by 2, so the invalidated area covers
        /// everything Draw may have painted.
        /// </summary>
        public override Rectangle PixelBounds
        {
            get
            {
                var bounds = base.PixelBounds;
                bounds.Inflate( 12, 12 );

                if ( _valueTextBounds != Rectangle.Empty )
                {
                    var lowestBounds = Rectangle.Truncate( _valueTextBounds );
                    lowestBounds.Inflate( 2, 2 );
                    bounds = Rectangle.Union( lowestBounds, bounds );
                }

                if ( _timeTextBounds != Rectangle.Empty )
                {
                    var horizontalBounds = Rectangle.Truncate( _timeTextBounds );
                    horizontalBounds.Inflate( 2, 2 );
                    bounds = Rectangle.Union( horizontalBounds, bounds );
                }

                return bounds;
            }
        }

        #endregion
        #region Public Properties
        public DateTime Start
        {
            get { return _startTime; }
            set 
            {
                if ( Bounds != Rectangle.Empty )
                {
                    Redraw();
                }

                // Redrawing before the time changes repaints the old measurement's area; the
                // Redraw after the change paints the new one.
                Redraw();

                _startTime = value;

                // validate against signal sessions
                var view = ( ( (SignalCanvas)Canvas ).FocusView as SignalView );
                if ( view != null)
                {
                    // The session is looked up with the unsnapped time, and when no session
                    // contains it the time is kept as given.
                    var session = view.Signal.Sessions.FromTime( _startTime );

                    if ( session != null )
                    {
                        // The time goes to a sample index, with negatives raised to 0, and back to
                        // a date, which moves it onto an index position.
                        long index = Math.Max( 0, session.DateToIndex( _startTime ) );
                        index = Math.Max( 0, index );

                        _startTime = session.IndexToDate( index );
                    }
                }

                // Clamping comes after snapping, so a snapped time outside the axis range is still
                // pulled back to Min.
                ValidateStartStopTime();

                Redraw();

                if ( OnBoundsChanged != null )
                {
                    // Listeners hear about it after every set, even when snapping and clamping
                    // left the value unchanged.
                    OnBoundsChanged( this, EventArgs.Empty );
                }
            }
        }

        /// <summary>
        /// Follows the same steps as Start but for the stop time, except that the clamp runs after
        /// the last Redraw.
        /// </summary>
        public DateTime Stop
        {
            get { return _stopTime; }
            set 
            {
                if ( Bounds != Rectangle.Empty )
                {
                    Redraw();
                }

                Redraw();

                _stopTime = value;

                var view = ( ( (SignalCanvas)Canvas ).FocusView as SignalView );
                if ( view != null )
                {
                    var session = view.Signal.Sessions.FromTime( _stopTime );

                    if ( session != null )
                    {
                        long index = Math.Max( 0, session.DateToIndex( _stopTime ) );
                        index = Math.Max( 0, index );

                        _stopTime = session.IndexToDate( index );
                    }
                }

                Redraw();
                
                ValidateStartStopTime();

                if ( OnBoundsChanged != null )
                {
                    OnBoundsChanged( this, EventArgs.Empty );
                }
            }
        }

        /// <summary>
        /// Each end is clamped in one direction only: Start is raised to the time axis Min and Stop
        /// is lowered to its Max. A default(DateTime) value is left alone, so it still counts as
        /// unset in Bounds.
        /// </summary>
        private void ValidateStartStopTime()
        {
            ISignalSheet owner = ( ( (SignalCanvas)Canvas ).Document as ISignalSheet );
            if ( _startTime != default(DateTime) && _startTime < owner.TimeAxis.Min)
            {
                _startTime = owner.TimeAxis.Min;
            }

            if ( _stopTime != default(DateTime) && _stopTime > owner.TimeAxis.Max )
            {
                _stopTime = owner.TimeAxis.Max;
            }
        }

        /// <summary>
        /// The rectangle is Empty until both times are set. Otherwise it is a full-height column
        /// from the earlier time's pixel to the later one's; for example, pixels 300 and 120 with
        /// XLocation 100 give X 20 and Width 180.
        /// </summary>
        public override Rectangle Bounds
        {
            get
            {
                Rectangle bounds = Rectangle.Empty;
                if ( _startTime != default(DateTime) && _stopTime != default(DateTime) )
                {
                    // Equal times also swap, which changes nothing because both ends map to the
                    // same pixel.
                    Func<DateTime, DateTime, bool> swap = (x, y) => !((x < y));

                    DateTime startTime = _startTime;
                    DateTime stopTime = _stopTime;

                    if (swap(startTime, stopTime))
                    {
                        var tmp = startTime;
                        startTime = stopTime;
                        stopTime = tmp;
                    }

                    bounds.X = ( int ) ( TimeAxis.DateToPixel( startTime ) - Canvas.XLocation );
                    // Width is the distance from X to the right edge's pixel position.
                    bounds.Width = ( int ) ( TimeAxis.DateToPixel( stopTime ) - Canvas.XLocation ) - bounds.X;

                    bounds.Y = Canvas.YLocation;
                    bounds.Height = Canvas.Bounds.Height;

                }
                return bounds;
            }
            // Only the start time follows value.X, shifted by the distance from axis Min to Low.
            // The stop time and the rest of the rectangle are ignored, and no snapping or clamping
            // runs.
            set
            {
                base.Redraw();
                _startTime = TimeAxis.PixelToDate( value.X ) + ( TimeAxis.Low - TimeAxis.Min );
                base.Redraw();

                if ( OnBoundsChanged != null )
                {
                    OnBoundsChanged( this, EventArgs.Empty );
                }
            }
        }

        public override bool IsGroupable
        {
            get { return false; }
        }

        /// <summary>
        /// These drawing flags always read false and their setters discard the value, so the view
        /// draws no axis, grid or border of its own.
        /// </summary>
        public override bool DrawTimeAxis
        {
            get { return false; }
            set { }
        }

        public override bool DrawAxisGrid
        {
            get { return false; }
            set { }
        }

        public override bool DrawAxisGridBordered
        {
            get { return false; }
            set { }
        }

        public override bool DrawBorder
        {
            get { return false; }
            set { }
        }

        #endregion
    }
}
