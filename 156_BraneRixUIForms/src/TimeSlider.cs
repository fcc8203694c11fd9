/*
 * A Windows Forms control that draws a time axis as a horizontal track with a draggable window
 * marker, and with recording sessions, invalid periods, period markers, media parts, day/night
 * icons and tick labels behind it. The ITimeAxis is the shared state: Min, Max and Span give the
 * full range, and Low and WindowSpan give the visible window. Value and PageRange express these as
 * fractions of the span, which ValueToScreen, MouseToValue, ValueToTime and TimeToValue convert to
 * pixels and times. Static content is rendered into a cached background bitmap that is dropped
 * whenever sessions, periods, hover state or size change, and is rebuilt on the next paint; the
 * window marker is a separate cached bitmap drawn on top. Mouse handlers either drag the window by
 * writing TimeAxis.Low, or drag a period marker whose new position is written back to the
 * PeriodsManager on release.
 */
namespace BraneRix.UI.Forms
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using log4net;
    using Lorvitor.ApplicationModel;
    using Lorvitor.CommonImages;
    using Lorvitor.ComponentModel;
    using Lorvitor.SystemUtilities;
    using BraneRix.Statistics.Periods;
    using BraneRix.UI.Core;
    using BraneRix.UI.Forms.Win32;
    public partial class TimeSlider : Control
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(TimeSlider));
        /// <summary>
        /// Fixed at 6 in OnSizeChanged; this is the height reserved below the track for tick labels
        /// when the layout is computed.
        /// </summary>
        private int _majorTextHeight;
        private bool _isTrackingMouse;
        private bool _isOnlineRecording;
        private Rectangle _sliderBounds;
        /// <summary>
        /// Fraction of the axis span under the cursor, updated while hovering; CurrentHoverTime
        /// converts it to a time.
        /// </summary>
        private double _hoverValue;
        /// <summary>
        /// Screen x of a period marker being dragged, or null when no marker drag is in progress;
        /// LimitDraggingToRecordingTime clamps it.
        /// </summary>
        private int? _dragMarkerValue;
        /// <summary>
        /// Vertical padding derived in OnSizeChanged; the track's Y position and the HitTest
        /// rectangle are both based on it.
        /// </summary>
        private int _space;
        /// <summary>
        /// Pixel offset subtracted from the mouse x during a window drag, so the grabbed point of
        /// the marker stays under the cursor.
        /// </summary>
        private int _trackingOffset;
        /// <summary>
        /// Text drawn inside the window marker; it is reset from WindowSpan whenever the axis is
        /// assigned or its span changes.
        /// </summary>
        private string _markerLabel;
        private bool _hovering;
        private ITimeAxis _timeAxis;
        private ISessions _sessions;
        /// <summary>
        /// Intervals marked with a video icon at both ends; filled through AddMediaPart and read
        /// only while the background is rebuilt.
        /// </summary>
        private readonly Periods _mediaParts;
        private PeriodsManager _periodManager;
        private readonly Image _smallMoon = Images.Moon;
        private readonly Image _smallSun = Images.Sun;
        /// <summary>
        /// Cached rendering of everything except the window marker; null means DrawSliderElements
        /// rebuilds it on the next paint.
        /// </summary>
        private Image _backgroundImage;
        /// <summary>
        /// Cached window marker bitmap; it is rebuilt when null or when _markerBoundsChanged is
        /// set.
        /// </summary>
        private Image _sliderImage;
        /// <summary>
        /// Marker rectangle recorded by the previous TimeChanged call, so that only the old and new
        /// marker areas are invalidated.
        /// </summary>
        private Rectangle _lastMarkerBounds = Rectangle.Empty;
        private bool _markerBoundsChanged;
        /// <summary>
        /// A single region handle shared by all instances; each WM_PAINT has GetUpdateRgn copy the
        /// current update region into it, replacing the initial 1x1 rectangle.
        /// </summary>
        private static readonly IntPtr HRgn = CreateRectRgn(0, 0, 1, 1);
        /// <summary>
        /// The period marker under the cursor, or during a marker drag the marker being dragged;
        /// its Time keeps the marker's original position.
        /// </summary>
        private HoverPeriod _hoverPeriodMarker = null;
        /// <summary>
        /// True from a mouse down on a hovered period marker until the left button is released.
        /// </summary>
        private bool _periodMarkerTracking = false;
        /// <summary>
        /// Update rectangles captured at the last WM_PAINT; OnPaint unions them into its clip.
        /// </summary>
        private Rectangle[] _areas;
        private readonly ToolTip _periodToolTip;
        private const double TimeEqualityBufferSeconds = 1.01;
        /// <summary>
        /// Width of the black location mark image; it is the minimum pixel gap kept between a
        /// dragged analysis start and its stop.
        /// </summary>
        private readonly int MarkerWidthPixels;
        [DllImport("Gdi32.dll", SetLastError = true)]
        unsafe internal static extern uint GetRegionData(IntPtr hRgn, uint dwCount, RGNDATA* lpRgnData);

        [DllImport("user32.dll")]
        internal static extern int GetUpdateRgn(IntPtr hWnd, IntPtr hRgn, [MarshalAs(UnmanagedType.Bool)] bool bErase);

        [DllImport("Gdi32.dll", SetLastError = true)]
        internal static extern IntPtr CreateRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);
        /// <summary>
        /// The header is followed directly in memory by nCount RECT entries, so GetRectsPointer
        /// skips exactly sizeof(RGNDATAHEADER) bytes to reach the first rectangle.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RGNDATA
        {
            internal RGNDATAHEADER rdh;

            internal static unsafe RECT* GetRectsPointer(RGNDATA* me)
            {
                return (RECT*)((byte*)me + sizeof(RGNDATAHEADER));
            }
        }

        /// <summary>
        /// Mirrors the Win32 RGNDATAHEADER: the structure size, the region type, the number of
        /// rectangles that follow, the size of the rectangle buffer, and the bounding rectangle.
        /// </summary>
        internal struct RGNDATAHEADER
        {
            internal uint dwSize;
            internal uint iType;
            internal uint nCount;
            internal uint nRgnSize;
            internal RECT rcBound;
        }

        /// <summary>
        /// TimeChangeBegan is raised on key down and when a mouse drag starts; TimeChangeEnded on
        /// key up and when the drag ends; TimeChangeDraggedMax when a drag ends with the window at
        /// the right edge.
        /// </summary>
        public event EventHandler TimeChangeBegan;
        public event EventHandler TimeChangeEnded;
        public event EventHandler TimeChangeDraggedMax;
        public event EventHandler HoverValueChanged;
        public event EventHandler HoveringStopped;
        /// <summary>
        /// The control paints everything itself, in WM_PAINT only and double buffered. ResizeRedraw
        /// is off because OnSizeChanged invalidates on its own. The marker label is a placeholder
        /// until a TimeAxis is assigned.
        /// </summary>
        public TimeSlider()
        {
            _hoverPeriodMarker = null;
            _sessions = null;
            _mediaParts = new Periods();
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, false);
            SetStyle(ControlStyles.Selectable, false);
            _markerLabel = "10m";
            Font = new Font("Arial", 7.0f);
            _timeAxis = null;
            _dragMarkerValue = null;
            _periodToolTip = new ToolTip();
            MarkerWidthPixels = Images.LocationMark_Black.Width;
        }
        /// <summary>
        /// WM_SETFOCUS is swallowed, so the base control never processes focus messages. On
        /// WM_PAINT the update region is read before base processing, because painting validates
        /// the window and a later GetUpdateRgn would return an empty region. The region is split
        /// into rectangles in _areas for OnPaint. GC.KeepAlive keeps the control reachable until
        /// after the native call that uses Handle.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            const int WM_SETFOCUS = 0x0007;
            const int WM_PAINT = 0x0F;
            if (m.Msg == WM_SETFOCUS)
            {
                return;
            }

            if (m.Msg == WM_PAINT)
            {
                GetUpdateRgn(Handle, HRgn, false);
                GetRegionScans(HRgn, out _areas, out _);
                GC.KeepAlive(this);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Detaches from the period manager so its events no longer reach a disposed control.
        /// AvailablePeriodsChanged is removed from the same handler the Periods setter attached it
        /// to.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (_periodManager == null)
            {
                return;
            }

            _periodManager.AnalysisPeriodsChanged -= OnAnalysisPeriodsChanged;
            _periodManager.ActivePeriodChanged -= OnActivePeriodChanged;
            _periodManager.AvailablePeriodsChanged -= OnAnalysisPeriodsChanged;
        }

        /// <summary>
        /// Lays out the track from the control size. Example with Height 40: track height = 20 - 5
        /// = 15; remaining = 40 - 1 - 15 - 6 = 18; _space = 18 / 4 + 4 = 8; track Y = 12. X is 10
        /// and width is Width - 11, so the right edge sits at Width - 1. If the remaining space is
        /// under 4, the previous layout is kept, but the background cache is still dropped.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _backgroundImage?.Dispose();
            _backgroundImage = null;
            _sliderBounds.Height = (int)(Height * 0.5f) - 5;
            _majorTextHeight = 6;
            int remainingSpace = Height - 1 - _sliderBounds.Height - _majorTextHeight;
            if (remainingSpace < 4)
            {
                return;
            }

            _space = (remainingSpace / 4) + 4;
            _sliderBounds.X = 10;
            _sliderBounds.Y = _space + 4;
            _sliderBounds.Width = -10 + Width - 1;
            Invalidate();
        }

        /// <summary>
        /// Follows the parent's background colour so the cleared areas blend in.
        /// </summary>
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            BackColor = Parent.BackColor;
        }


        public ISessions Sessions
        {
            get { return _sessions; }
            // A new session set changes the bands in the background, so the cache is disposed
            // before invalidating.
            set
            {
                _sessions = value;
                if (_backgroundImage != null)
                {
                    _backgroundImage.Dispose();
                    _backgroundImage = null;
                }



                Invalidate();
            }
        }


        /// <summary>
        /// Visible window as a fraction of the full span, for example a 1 h window on a 24 h axis
        /// gives 0.0417. Reading it requires TimeAxis to be set.
        /// </summary>
        public double PageRange
        {
            get { return _timeAxis.WindowSpan.TotalSeconds / _timeAxis.Span.TotalSeconds; }
        }

        /// <summary>
        /// Analysis start/stop markers use the black image, nap start/stop markers use purple, and
        /// every other type uses pink.
        /// </summary>
        private Image MapMarkerTypeToImage(MarkerType type)
        {
            if (type.CompareTo(FullTypes.Period.AnalysisStart) == 0 ||
                type.CompareTo(FullTypes.Period.AnalysisStop) == 0)
            {
                return Images.LocationMark_Black;
            }

            if (type.CompareTo(FullTypes.Period.NapStart) == 0 ||
                type.CompareTo(FullTypes.Period.NapStop) == 0)
            {
                return Images.LocationMark_Purple;
            }

            return Images.LocationMark_Pink;
        }

        /// <summary>
        /// Builds the background bitmap only when it is null. The drawing order is: back colour,
        /// track fill, session bands, invalid-period hatching, track outline, period markers, drag
        /// ghost, media parts, day/night icons, minute/hour ticks, then day ticks. The cached
        /// bitmap is then blitted, and the window marker is drawn over it each time. Any exception
        /// is logged rather than thrown out of painting.
        /// </summary>
        private void DrawSliderElements(Graphics canvas)
        {
            try
            {
                if (_timeAxis == null)
                {
                    return;
                }

                Rectangle clientRectangle = _sliderBounds;
                canvas.SmoothingMode = SmoothingMode.AntiAlias;
                if (_backgroundImage == null)
                {
                    // Premultiplied ARGB matches the format GDI+ blits fastest with
                    // DrawImageUnscaled.
                    _backgroundImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);
                    Graphics g = Graphics.FromImage(_backgroundImage);
                    g.Clear(BackColor);
                    // This path is rounded only on its right corners; the left side stays square.
                    GraphicsPath shape = GetContentPath(new Rectangle(_sliderBounds.X, _sliderBounds.Y, _sliderBounds.Width, _sliderBounds.Height));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(233, 238, 244)))
                    {
                        g.FillPath(brush, shape);
                    }

                    // Collects the session intervals so the invalid-period computation below is
                    // limited to recorded time.
                    Periods rec = new Periods();
                    // Bands are drawn only for 1 to 99 sessions; otherwise rec stays empty.
                    if (_sessions != null && _sessions.Count > 0 && _sessions.Count < 100)
                    {
                        using (LinearGradientBrush linearBrush = new LinearGradientBrush(clientRectangle, Color.White,
                            Color.FromArgb(242, 242, 242), 90))
                        {
                            linearBrush.SetSigmaBellShape(0.5f, 0.8f);


                            StringFormat textFormat = new StringFormat();
                            textFormat.Alignment = StringAlignment.Center;
                            textFormat.LineAlignment = StringAlignment.Center;
                            foreach (ISession session in _sessions.Items)
                            {
                                rec.Add(new Period(session.StartTime, session.StopTime));
                                // Band width is forced to at least one pixel so very short
                                // sessions stay visible.
                                int xleft = ValueToScreen(TimeToValue(session.StartTime));
                                int xright = ValueToScreen(TimeToValue(session.StopTime));
                                Rectangle marker = new Rectangle(xleft, _sliderBounds.Top + 1, xright - xleft,
                                    _sliderBounds.Height - 2);
                                marker.Width = Math.Max(1, marker.Width);
                                g.FillRectangle(linearBrush, marker);
                                string text = TimeSpanUtils.TimeSpanToText(session.StopTime - session.StartTime);
                                SizeF textWidth = g.MeasureString(text, Font);
                                // The duration label is drawn only when it fits within 90% of the
                                // band width.
                                if (textWidth.Width < 0.9 * marker.Width)
                                {
                                    g.DrawString(text, Font, Brushes.Gray, marker, textFormat);
                                }
                            }

                            textFormat.Dispose();
                        }
                    }

                    Periods allAnalysisPeriods = new Periods();
                    if (_periodManager != null)
                    {
                        foreach (Period p in _periodManager.Analysis)
                        {
                            allAnalysisPeriods.Add(p);
                        }
                    }
                    // Starts from the parts of the axis range that Inverted leaves outside the
                    // analysis periods, combined with the session intervals through the &
                    // operator.
                    Periods allInvalidPeriods = allAnalysisPeriods.Inverted(new Period(_timeAxis.Min, _timeAxis.Max)) & rec;

                    Periods invalidPeriods = _periodManager?.InvalidPeriods;
                    // Adds the manager's own invalid periods. Zero-length entries are skipped
                    // because they would only add an outline.
                    if (invalidPeriods != null && invalidPeriods.Any())
                    {
                        foreach (Period p in invalidPeriods)
                        {
                            if (p.Duration == TimeSpan.Zero)
                            {
                                continue;
                            }

                            allInvalidPeriods.Add(p);
                        }
                    }

                    foreach (Period invalidPeriod in allInvalidPeriods.ToArray())
                    {
                        var x1 = ValueToScreen(TimeToValue(invalidPeriod.From));
                        var x2 = ValueToScreen(TimeToValue(invalidPeriod.To));
                        Rectangle marker = new Rectangle(x1, _sliderBounds.Top + 1, x2 - x1, _sliderBounds.Height - 2);
                        // During online recording invalid periods are outlined without the hatch
                        // fill.
                        if (!_isOnlineRecording)
                        {
                            using (HatchBrush brush = new HatchBrush(HatchStyle.LightDownwardDiagonal, Color.FromArgb(60, Color.WhiteSmoke), Color.FromArgb(20, Color.OrangeRed)))
                            {
                                g.FillRectangle(brush, marker);
                                marker.Inflate(1, 1);
                                g.DrawRectangle(Pens.LightGray, marker);
                            }
                        }
                        else
                        {
                            marker.Inflate(1, 1);
                            g.DrawRectangle(Pens.LightGray, marker);
                        }
                    }
                    g.DrawPath(Pens.LightGray, shape);
                    shape.Dispose();
                    if (_periodManager != null)
                    {
                        // While a marker is being dragged, it is not drawn at its original
                        // position; the ghost below is drawn at the drag position instead.
                        foreach (PeriodMarker periodMarker in _periodManager.PeriodMarkersIn(_periodManager.Active, _isOnlineRecording))
                        {
                            if (_periodMarkerTracking)
                            {
                                if (_hoverPeriodMarker?.Time == periodMarker.Time)
                                {
                                    continue;
                                }
                            }

                            // The x position is clamped at 0. The icon is centred on the line and
                            // sits directly above the top of the track.
                            int markerPosition = Math.Max(0, ValueToScreen(TimeToValue(periodMarker.Time)));
                            bool isHovering = _hoverPeriodMarker != null && _hoverPeriodMarker.Time == periodMarker.Time;
                            Image icon = Images.LocationMark_Hover;
                            if (!isHovering)
                            {
                                icon = MapMarkerTypeToImage(periodMarker.MarkerType);
                            }
                            Point top = new Point(markerPosition - icon.Width / 2, _sliderBounds.Top - icon.Height);

                            using (Pen dashPen = new Pen(Color.FromArgb(50, Color.CornflowerBlue), 2))
                            {
                                g.DrawLine(dashPen, markerPosition, _sliderBounds.Top, markerPosition, _sliderBounds.Bottom);
                            }
                            g.DrawImageUnscaled(icon, top.X, top.Y);
                        }

                        // The drag ghost is drawn at the raw pixel in _dragMarkerValue, with an
                        // orange line so it stands out from the stored markers.
                        if (_periodMarkerTracking && _dragMarkerValue.HasValue)
                        {
                            Bitmap icon = Images.LocationMark_Hover;
                            Point centeredAtEvent = new Point(_dragMarkerValue.Value - icon.Width / 2, _sliderBounds.Top - icon.Height);
                            g.DrawImageUnscaled(icon, centeredAtEvent);
                            using (Pen dashPen = new Pen(Color.FromArgb(70, Color.OrangeRed), 2))
                            {
                                g.DrawLine(dashPen, _dragMarkerValue.Value, _sliderBounds.Top, _dragMarkerValue.Value, _sliderBounds.Bottom);
                            }
                        }
                    }

                    // Each media part gets a dashed line and a video icon at both its start and
                    // its end.
                    if (_mediaParts.Count > 0)
                    {
                        foreach (Period mediaPart in _mediaParts)
                        {
                            int xMediaStart = ValueToScreen(TimeToValue(mediaPart.From));
                            int xMediaEnd = ValueToScreen(TimeToValue(mediaPart.To));
                            Bitmap icon = Images.VideoAction;
                            Point top = new Point(xMediaStart - icon.Width / 2, _sliderBounds.Top - icon.Height);
                            using (Pen dashPen = new Pen(Color.FromArgb(50, Color.CornflowerBlue), 2))
                            {
                                g.DrawLine(dashPen, xMediaStart, _sliderBounds.Top, xMediaStart, _sliderBounds.Bottom);
                            }
                            g.DrawImageUnscaled(icon, top.X, top.Y);

                            top = new Point(xMediaEnd - icon.Width / 2, _sliderBounds.Top - icon.Height);
                            using (Pen dashPen = new Pen(Color.FromArgb(50, Color.CornflowerBlue), 2))
                            {
                                g.DrawLine(dashPen, xMediaEnd, _sliderBounds.Top, xMediaEnd, _sliderBounds.Bottom);
                            }
                            g.DrawImageUnscaled(icon, top.X, top.Y);
                        }
                    }

                    DrawNightDay(g);
                    g.SmoothingMode = SmoothingMode.None;
                    // Minor ticks start at the top of the hour of Min. Above a 3 h span the step
                    // is computed in hours and converted to minutes, for example a step of 2 gives
                    // 120 min; otherwise the step is computed directly in minutes.
                    DateTime tmp = TimeAxis.Min;
                    tmp = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, 0, 0);
                    double mMarkLine;
                    if (TimeAxis.Span.TotalHours > 3)
                    {
                        mMarkLine = BraneRix.UI.Core.TimeAxis.CalcStepSize(TimeAxis.Span.TotalHours, 10) * 60;
                    }
                    else
                    {
                        mMarkLine = BraneRix.UI.Core.TimeAxis.CalcStepSize(TimeAxis.Span.TotalMinutes, 10);
                    }


                    Pen linePen = (Pen)Pens.Gray.Clone();
                    linePen.DashStyle = DashStyle.Dot;


                    Font majorFont = new Font("tahoma", 7, FontStyle.Regular);
                    int calcPos;
                    while (tmp < TimeAxis.Max)
                    {
                        // Includes the last tick before Min (its next tick reaches Min). Its label
                        // is then pushed right to x 0 by Math.Max, and labels lying entirely off
                        // the left edge are skipped.
                        if (tmp + TimeSpan.FromMinutes(mMarkLine) >= TimeAxis.Min)
                        {
                            calcPos = ValueToScreen(TimeToValue(tmp));

                            string text = DateTimeUtils.FormatTickLabel(tmp, mMarkLine);
                            SizeF textSize = g.MeasureString(text, majorFont);
                            if (calcPos + textSize.Width > 0)
                            {
                                g.DrawLine(linePen, calcPos, _sliderBounds.Top - 1, calcPos,
                                    _sliderBounds.Bottom + 2);
                                g.DrawString(text,
                                    majorFont,
                                    Brushes.Gray,
                                    Math.Max(0, calcPos - textSize.Width / 2f),
                                    Height - textSize.Height + 3,
                                    StringFormat.GenericTypographic);
                            }
                        }

                        tmp += TimeSpan.FromMinutes(mMarkLine);
                        // A zero step would never advance tmp, so the loop stops after the first
                        // pass.
                        if (mMarkLine == 0)
                        {
                            break;
                        }
                    }

                    // Day ticks fall on midnights from Min's date, at a step of at least one day.
                    // They are drawn only when the span exceeds a day, with the short date drawn
                    // at the top of the control.
                    tmp = new DateTime(TimeAxis.Min.Year, TimeAxis.Min.Month, TimeAxis.Min.Day);
                    double mBigMarkLine = BraneRix.UI.Core.TimeAxis.CalcStepSize(TimeAxis.Span.TotalDays, 12);
                    mBigMarkLine = Math.Max(1, mBigMarkLine);
                    if (TimeAxis.Span.TotalDays > 1)
                    {
                        while (tmp < TimeAxis.Max)
                        {
                            int y1 = _sliderBounds.Top;
                            calcPos = ValueToScreen(TimeToValue(tmp));
                            g.DrawLine(Pens.CornflowerBlue, calcPos, y1 - 1, calcPos, y1 + 4);
                            string text = (tmp).ToString("d");
                            SizeF textSize = g.MeasureString(text, majorFont);
                            g.DrawString(
                                text,
                                majorFont,
                                Brushes.Gray,
                                new PointF(Math.Max(0, calcPos - (float)textSize.Width / 2), 0));
                            tmp += TimeSpan.FromDays(mBigMarkLine);
                        }
                    }

                    majorFont.Dispose();
                    linePen.Dispose();


                    g.Dispose();
                }

                // The cached background is blitted first, so the window marker always ends up on
                // top of it.
                if (_backgroundImage != null)
                {
                    canvas.DrawImageUnscaled(_backgroundImage, Point.Empty);
                }
                DrawSliderMarker(canvas);
            }
            catch (Exception exc)
            {
                _logger.Error("Exception caught while drawing time slider elements", exc);
            }
        }

        /// <summary>
        /// Time covered by MarkerWidthPixels pixels, measured from x 1 using the current layout and
        /// axis.
        /// </summary>
        private TimeSpan MarkerWidthTimeSpan
        {
            get
            {
                DateTime start = ValueToTime(MouseToValue(1));
                DateTime end = ValueToTime(MouseToValue(1 + MarkerWidthPixels));
                return end - start;
            }
        }

        /// <summary>
        /// Hover hit box for a period marker: a 10x10 square starting 4 px left of the marker line
        /// and ending at the track top. OnMouseMove tests the cursor against it.
        /// </summary>
        private Rectangle GetPeriodMarkerBounds(DateTime time)
        {
            return new Rectangle(
                ValueToScreen(TimeToValue(time)) - 4,
                _sliderBounds.Top - 10, 10, 10);
        }

        /// <summary>
        /// Nothing is drawn while Low is DateTime.MinValue or the width is negative. The bitmap is
        /// 6 px larger than the marker and drawn with a 2 px translation so the 2 px pen is not cut
        /// off. It is then placed at (-2, -1) relative to MarkerBounds. The label appears only when
        /// the marker is wider than 20 px, and exceptions are swallowed.
        /// </summary>
        private void DrawSliderMarker(Graphics canvas)
        {
            try
            {
                if (_timeAxis.Low == DateTime.MinValue)
                {
                    return;
                }

                Rectangle sliderRect = MarkerBounds;
                if (sliderRect.Width < 0)
                {
                    return;
                }

                if (_sliderImage == null || _markerBoundsChanged)
                {
                    _markerBoundsChanged = false;
                    if (_sliderImage != null)
                    {
                        _sliderImage.Dispose();
                        _sliderImage = null;
                    }

                    GraphicsPath path = GetRoundRect(new Rectangle(Point.Empty, sliderRect.Size));
                    _sliderImage = new Bitmap(sliderRect.Width + 6, sliderRect.Height + 6, PixelFormat.Format32bppPArgb);
                    Graphics g = Graphics.FromImage(_sliderImage);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    Pen p = new Pen(Color.CornflowerBlue, 2.0f);
                    SolidBrush brush = new SolidBrush(Color.FromArgb(125, Color.Blue));
                    g.TranslateTransform(2, 2);
                    g.FillPath(brush, path);
                    g.DrawPath(p, path);
                    g.TranslateTransform(-2, -2);
                    p.Dispose();
                    brush.Dispose();
                    path.Dispose();
                    g.Dispose();
                }

                if (_sliderImage != null)
                {
                    canvas.CompositingQuality = CompositingQuality.HighQuality;
                    sliderRect.X -= 2;
                    sliderRect.Y -= 1;
                    canvas.DrawImageUnscaled(_sliderImage, new Point(sliderRect.Location.X, sliderRect.Y));
                    sliderRect.Y += 2;

                    if (sliderRect.Width > 20)
                    {
                        StringFormat textFormat = new StringFormat();
                        textFormat.Alignment = StringAlignment.Center;
                        textFormat.LineAlignment = StringAlignment.Center;
                        textFormat.FormatFlags = StringFormatFlags.NoWrap;
                        textFormat.Trimming = StringTrimming.Character;
                        canvas.DrawString(
                            _markerLabel, Font, SystemBrushes.Info, sliderRect, textFormat);

                        textFormat.Dispose();
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps Value and PageRange onto the track. Example: track X 10, width 500, Value 0.25,
        /// PageRange 0.1 gives x = 10 + 125 = 135 and width 50. Top and height extend the track by
        /// 2 px upward.
        /// </summary>
        private Rectangle MarkerBounds
        {
            get
            {
                int x = ValueToScreen(0) + (int)((_sliderBounds.Width) * (Value));
                int width = (int)(_sliderBounds.Width * (PageRange));
                return new Rectangle(x, _sliderBounds.Y - 2, width, _sliderBounds.Height + 2);
            }
        }


        /// <summary>
        /// The clickable area is inset by _space on the left and _space/2 at the top. With _space 8
        /// it is (8, 4, Width - 8, Height - 12). Null arguments count as a miss.
        /// </summary>
        private bool HitTest(MouseEventArgs mev)
        {
            if (mev == null)
            {
                return false;
            }

            int w = Width - _space;
            int h = Height - 3 * _space / 2;
            Rectangle controlRect = new Rectangle(_space, _space / 2, w, h);
            return controlRect.Contains(mev.X, mev.Y);
        }

        /// <summary>
        /// Arrow and paging keys are reported as input keys, so they reach OnKeyDown instead of
        /// being used for focus navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        private double MouseToValue(int x)
        {
            return (x - _sliderBounds.X) / (double)_sliderBounds.Width;
        }

        private int ValueToScreen(double value)
        {
            return (int)(_sliderBounds.Width * value) + _sliderBounds.X;
        }

        /// <summary>
        /// Only signals the start of a time change; the key itself does not move the window here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            TimeChangeBegan?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            TimeChangeEnded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A left click in the hit area starts a window drag, and also a period-marker drag if a
        /// marker is hovered; that marker's containing analysis period is stored as SourcePeriod.
        /// The -10 cancels the track X of 10. A click at 150 inside a marker at 135 gives offset
        /// 150 - 135 + 10 - 10 = 15, so MouseToValue(135) leaves Value unchanged. A click outside
        /// places the marker's centre on the cursor.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mev)
        {
            base.OnMouseDown(mev);
            bool hoveringPeriodMarker = _hoverPeriodMarker != null;
            if (mev.Button == MouseButtons.Left)
            {
                if (HitTest(mev))
                {
                    Rectangle periodBounds = MarkerBounds;
                    Point clicked = new Point(mev.X, mev.Y);
                    if (hoveringPeriodMarker)
                    {
                        _periodMarkerTracking = true;
                        _hoverPeriodMarker.SourcePeriod = AnalysisPeriodAt(_hoverPeriodMarker.Time);
                    }

                    if (periodBounds.Contains(clicked))
                    {
                        _trackingOffset = clicked.X - periodBounds.X + _sliderBounds.X;
                    }
                    else
                    {
                        _trackingOffset = periodBounds.Width / 2 + _sliderBounds.X;
                    }

                    _trackingOffset -= 10;

                    SetValue(MouseToValue(mev.X - _trackingOffset));
                    SetMouseTracking(true);
                }
            }

            Focus();
        }
        /// <summary>
        /// Enables hover tracking in OnMouseMove.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            _hovering = true;
        }

        /// <summary>
        /// Leaving resets the drag offset, ends any window drag (raising TimeChangeEnded), clears
        /// the hovered marker and its tooltip, and raises HoveringStopped. The marker-drag flag is
        /// not reset here.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            _trackingOffset = 0;
            _hovering = false;
            Cursor = Cursors.Default;
            SetMouseTracking(false);
            HoverPeriodMarker = null;
            HoveringStopped?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Steps run in order: move the window while tracking; during a marker drag, update the
        /// ghost x, clamp it and rebuild the background; update the hover value, raising
        /// HoverValueChanged only on change; then, unless a marker is being dragged, find the
        /// hovered marker. During a marker drag HoverValueChanged is raised before the clamp is
        /// applied.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs mev)
        {
            if (_timeAxis == null)
            {
                return;
            }

            base.OnMouseMove(mev);
            Cursor = Cursors.Hand;
            if (_isTrackingMouse)
            {
                SetValue(MouseToValue(mev.X - _trackingOffset));
            }

            if (_periodMarkerTracking)
            {
                _dragMarkerValue = mev.X;
                HoverValueChanged?.Invoke(this, System.EventArgs.Empty);
                LimitDraggingToRecordingTime();
                Redraw();
            }

            if (_hovering)
            {
                double newValue = MouseToValue(mev.X);
                if (_hoverValue != newValue)
                {
                    _hoverValue = newValue;
                    HoverValueChanged?.Invoke(this, System.EventArgs.Empty);
                }
            }

            if (_periodManager == null)
            {
                return;
            }

            if (_periodMarkerTracking)
            {
                return;
            }

            bool hoveringPeriodMarker = false;
            Point cursorPoint = new Point(mev.X, mev.Y);
            // The first marker whose box contains the cursor wins. If it matches the current hover
            // box, the existing object is kept so the tooltip is not reset; otherwise a new
            // HoverPeriod replaces it. No match clears the hover.
            foreach (PeriodMarker periodMarker in _periodManager.PeriodMarkersIn(_periodManager.Active,
                         _isOnlineRecording))
            {
                Rectangle markerBounds = GetPeriodMarkerBounds(periodMarker.Time);
                if (markerBounds.Contains(cursorPoint))
                {
                    hoveringPeriodMarker = true;
                    if (_hoverPeriodMarker != null)
                    {
                        if (GetPeriodMarkerBounds(_hoverPeriodMarker.Time).Equals(markerBounds))
                        {
                            break;
                        }
                    }

                    HoverPeriodMarker = new HoverPeriod
                    {
                        Time = periodMarker.Time,
                        Type = periodMarker.MarkerType,
                        Label = periodMarker.Label
                    };
                    break;
                }
            }

            if (hoveringPeriodMarker)
            {
                return;
            }

            HoverPeriodMarker = null;
        }

        /// <summary>
        /// Returns the first analysis period containing the time, or null when none does.
        /// </summary>
        private Lorvitor.ComponentModel.Period AnalysisPeriodAt(DateTime time)
        {
            return _periodManager.Analysis.FirstOrDefault(p => p.Contains(time));
        }

        /// <summary>
        /// A dragged analysis start is stopped MarkerWidthPixels before its period's stop, and a
        /// dragged stop that far after the start. Example: stop at x 400 with a 12 px mark keeps
        /// the start at or below 388. The position is then held within the recording extent of the
        /// day holding the marker's original time.
        /// </summary>
        private void LimitDraggingToRecordingTime()
        {
            if (!_dragMarkerValue.HasValue)
            {
                return;
            }

            if (_hoverPeriodMarker == null)
            {
                return;
            }

            if (Equals(_hoverPeriodMarker.Type, FullTypes.Period.AnalysisStart))
            {
                var x2 = ValueToScreen(TimeToValue(_hoverPeriodMarker.SourcePeriod.To)) - MarkerWidthPixels;
                if (_dragMarkerValue.Value > x2)
                {
                    _dragMarkerValue = x2;
                }
            }
            else if (Equals(_hoverPeriodMarker.Type, FullTypes.Period.AnalysisStop))
            {
                var x1 = ValueToScreen(TimeToValue(_hoverPeriodMarker.SourcePeriod.From)) + MarkerWidthPixels;
                if (_dragMarkerValue.Value < x1)
                {
                    _dragMarkerValue = x1;
                }
            }


            // HoverPeriodMarker.Time is still the marker's original time, so the day used is the
            // one where the drag began, not where the cursor is now.
            RecordingPeriod recordingPeriod = _periodManager.DaysPeriods
                .Where(p => p.Contains(HoverPeriodMarker.Time)).FirstOrDefault();
            if (recordingPeriod == null)
            {
                return;
            }

            // Clamps to the Enclosing span of the day's recording periods; a position below From
            // cannot also be above To, so only one side is checked.
            Period normalized = (recordingPeriod & _periodManager.RecordingPeriods).Enclosing;
            var x = ValueToScreen(TimeToValue(normalized.From));
            if (_dragMarkerValue.Value < x)
            {
                _dragMarkerValue = x;
            }
            else
            {
                int xMax = ValueToScreen(TimeToValue(normalized.To));
                if (_dragMarkerValue.Value > xMax)
                {
                    _dragMarkerValue = xMax;
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole background on the next paint, which is needed because markers are
        /// baked into it.
        /// </summary>
        private void Redraw()
        {
            _backgroundImage?.Dispose();
            _backgroundImage = null;
            Invalidate();
        }

        private HoverPeriod HoverPeriodMarker
        {
            get => _hoverPeriodMarker;
            // Reference equality makes reassigning the same object a no-op. Any change clears the
            // tooltip and drops the background, and a non-null marker gets a tooltip of its label
            // and time.
            set
            {
                if (_hoverPeriodMarker == value)
                {
                    return;
                }

                _periodToolTip.RemoveAll();
                _hoverPeriodMarker = value;
                _backgroundImage = null;
                Invalidate();
                if (_hoverPeriodMarker == null)
                {
                    return;
                }

                _periodToolTip.SetToolTip(this, _hoverPeriodMarker.Label + " - " + _hoverPeriodMarker.Time.ToString());
                _periodToolTip.ShowAlways = true;
            }
        }

        /// <summary>
        /// Non-left buttons return before base handling. A marker drag is committed: analysis
        /// start/stop markers reshape their analysis period, and other markers are moved from their
        /// original time to the time under the ghost. Drag state is then cleared, the background
        /// rebuilt and window tracking ended.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mev)
        {
            if (mev.Button != MouseButtons.Left)
            {
                return;
            }

            if (_periodMarkerTracking && _hoverPeriodMarker != null)
            {
                if (_hoverPeriodMarker.Type == FullTypes.Period.AnalysisStart ||
                    _hoverPeriodMarker.Type == FullTypes.Period.AnalysisStop)
                {
                    ChangeAnalysisPeriodAfterDragging();
                }
                else if (_dragMarkerValue.HasValue)
                {
                    _periodManager.MovePeriodMarker(_hoverPeriodMarker.Type, _hoverPeriodMarker.Time, ValueToTime(MouseToValue(_dragMarkerValue.Value)));
                }

                _periodMarkerTracking = false;
                _dragMarkerValue = null;
            }

            _hovering = true;
            Redraw();
            base.OnMouseUp(mev);
            SetMouseTracking(false);
        }

        /// <summary>
        /// Looks up the analysis period containing the marker's original time and replaces one
        /// endpoint of SourcePeriod. Example: source 02:00–06:00 with the start dragged to a pixel
        /// that maps to 03:00 gives 03:00–06:00. Nothing changes when either period or the drag
        /// position is missing.
        /// </summary>
        private void ChangeAnalysisPeriodAfterDragging()
        {
            Period analysisPeriod = AnalysisPeriodAt(_hoverPeriodMarker.Time);
            if (analysisPeriod == null || _hoverPeriodMarker?.SourcePeriod == null ||
                !_dragMarkerValue.HasValue)
            {
                return;
            }

            DateTime newMarkerTime = ValueToTime(MouseToValue(_dragMarkerValue.Value));

            Period newAnalysisPeriod;
            if (Equals(_hoverPeriodMarker.Type, FullTypes.Period.AnalysisStart))
            {
                newAnalysisPeriod = new Period(newMarkerTime, _hoverPeriodMarker.SourcePeriod.To);
            }
            else
            {
                newAnalysisPeriod = new Period(_hoverPeriodMarker.SourcePeriod.From, newMarkerTime);
            }

            _periodManager.SetAnalysisPeriodAs(analysisPeriod, newAnalysisPeriod);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Do nothing here to prevent the background being erased when
            // OnPaint is called. This stops flickering. 
        }

        /// <summary>
        /// Adds each update rectangle from WndProc to the clip by union, then clears and redraws.
        /// Exceptions are swallowed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                foreach (Rectangle rect in _areas)
                {
                    e.Graphics.SetClip(rect, CombineMode.Union);
                }

                e.Graphics.Clear(BackColor);
                DrawSliderElements(e.Graphics);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Starts at midnight of Min's date and alternates a moon at midnight and a sun at noon
        /// every 12 h, centred vertically in the client area. The icons are skipped when the screen
        /// x of Min + 12 h is under twice the moon width, that is when half a day is too narrow to
        /// show them apart.
        /// </summary>
        private void DrawNightDay(Graphics canvas)
        {
            if (_timeAxis == null)
            {
                return;
            }

            DateTime midday = new DateTime(_timeAxis.Min.Year, _timeAxis.Min.Month, _timeAxis.Min.Day);
            if (ValueToScreen(TimeToValue(_timeAxis.Min + TimeSpan.FromHours(12))) < _smallMoon.Width * 2)
            {
                return;
            }

            Rectangle z = ClientRectangle;
            bool night = true;
            while (midday < _timeAxis.Max)
            {
                Rectangle zCopy = z;
                zCopy.X = ValueToScreen(TimeToValue(midday));
                if (night)
                {
                    zCopy.Width = _smallMoon.Width;
                    zCopy.Height = _smallMoon.Height;
                    zCopy.X -= zCopy.Width / 2;
                    zCopy.Y += z.Height / 2 - zCopy.Height / 2;
                    canvas.DrawImage(_smallMoon, zCopy);
                }
                else
                {
                    zCopy.Width = _smallSun.Width;
                    zCopy.Height = _smallSun.Height;
                    zCopy.X -= zCopy.Width / 2;
                    zCopy.Y += z.Height / 2 - zCopy.Height / 2;
                    canvas.DrawImage(_smallSun, zCopy);
                }

                night = !night;
                midday += TimeSpan.FromHours(12);
            }
        }

        /// <summary>
        /// Events fire only on a change of state. When tracking ends at the right edge,
        /// TimeChangeDraggedMax follows, for example 0.8996 + 0.1004 rounds to 1.000.
        /// </summary>
        private void SetMouseTracking(bool value)
        {
            if (_isTrackingMouse == value)
            {
                return;
            }

            _isTrackingMouse = value;
            if (_isTrackingMouse)
            {
                TimeChangeBegan?.Invoke(this, EventArgs.Empty);
                HoveringStopped?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                TimeChangeEnded?.Invoke(this, EventArgs.Empty);
                if (Math.Round(Value + PageRange, 3) >= 1)
                {
                    TimeChangeDraggedMax?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Fraction of the full range before the window start. Example: Min 00:00, Max 24:00, Low
        /// 06:00 gives 0.25. It ranges from 0 to 1 - PageRange.
        /// </summary>
        public double Value
        {
            get
            {
                return ((_timeAxis.Low - _timeAxis.Min)).TotalSeconds /
                       (_timeAxis.Max - _timeAxis.Min).TotalSeconds;
            }
        }

        /// <summary>
        /// Clamps to [0, 1 - PageRange]. The right clamp runs first, so when PageRange exceeds 1
        /// the value ends at 0. The early return compares the unclamped value, and Low is written
        /// only if the resulting time differs.
        /// </summary>
        private void SetValue(double value)
        {
            if (value == Value)
            {
                return;
            }

            if (value + PageRange > 1)
            {
                value = 1 - PageRange;
            }

            if (value < 0)
            {
                value = 0;
            }

            DateTime new_start = ValueToTime(value);
            if (_timeAxis.Low != new_start)
            {
                _timeAxis.Low = new_start;
            }
        }

        /// <summary>
        /// Moves the AxisSpanChanged subscription to the new axis, refreshes the label, and drops
        /// both cached bitmaps so they are rebuilt for the new range.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITimeAxis TimeAxis
        {
            get { return _timeAxis; }
            set
            {
                if (_timeAxis == value)
                {
                    return;
                }

                if (_timeAxis != null)
                {
                    _timeAxis.AxisSpanChanged -= _timeAxis_AxisSpanChanged;
                }


                _timeAxis = value;
                _timeAxis.AxisSpanChanged += _timeAxis_AxisSpanChanged;
                _markerLabel = TimeSpanUtils.TimeSpanToText(_timeAxis.WindowSpan);
                _backgroundImage = null;
                _sliderImage = null;
                Invalidate();
            }
        }

        /// <summary>
        /// Lets callers force a full rebuild when Min or Max change, since only span changes are
        /// subscribed to.
        /// </summary>
        public void AxisMinMaxChanged()
        {
            _backgroundImage = null;
            _sliderImage = null;
            Invalidate();
        }

        /// <summary>
        /// A new window span changes both the label and the marker width, so the marker bitmap is
        /// flagged for rebuild.
        /// </summary>
        private void _timeAxis_AxisSpanChanged(object sender, AxisSpanArgs e)
        {
            _markerLabel = TimeSpanUtils.TimeSpanToText(_timeAxis.WindowSpan);
            _markerBoundsChanged = true;
            Invalidate();
        }

        /// <summary>
        /// Repaints only the area the marker left and entered. Example: old (135,10,50,17) and new
        /// (140,10,50,17) give the union (135,10,55,17), inflated to (133,7,59,23) to cover the
        /// bitmap's offsets. The first call, when the stored width is 0, invalidates everything.
        /// Update paints synchronously.
        /// </summary>
        public void TimeChanged()
        {
            Rectangle newMarker = MarkerBounds;
            if (newMarker == _lastMarkerBounds)
            {
                return;
            }

            if (_lastMarkerBounds.Width == 0)
            {
                Invalidate();
                Update();
            }
            else
            {
                Rectangle union = Rectangle.Union(_lastMarkerBounds, newMarker);
                union.Inflate(2, 3);
                Invalidate(union);
                Update();
            }

            _lastMarkerBounds = newMarker;
        }

        public DateTime CurrentHoverTime
        {
            get { return ValueToTime(_hoverValue); }
        }

        /// <summary>
        /// Inverse of TimeToValue; for example Min 00:00 and Span 24 h with value 0.5 gives 12:00.
        /// </summary>
        private DateTime ValueToTime(double value)
        {
            return _timeAxis.Min + TimeSpan.FromSeconds(_timeAxis.Span.TotalSeconds * value);
        }

        /// <summary>
        /// Fraction of Span from Min; times outside the axis give values below 0 or above 1.
        /// </summary>
        private double TimeToValue(DateTime time)
        {
            return (time - _timeAxis.Min).TotalSeconds / _timeAxis.Span.TotalSeconds;
        }

        /// <summary>
        /// Only the right corners are rounded; the radius is min(10, width/2) but at least 1, and
        /// it is used as the arc's bounding size.
        /// </summary>
        protected GraphicsPath GetContentPath(Rectangle bounds)
        {
            float radius = Math.Max(Math.Min(10, bounds.Width / 2), 1);
            float x = bounds.X;
            float y = bounds.Y;
            float width = bounds.Width;
            float height = bounds.Height;
            GraphicsPath path = new GraphicsPath();
            path.AddLine(x + radius, y, x + width - radius, y);
            path.AddArc(x + width - radius, y, radius, radius, 270, 90);
            path.AddLine(x + width, y + radius, x + width, y + height - radius);
            path.AddArc(x + width - radius, y + height - radius, radius, radius, 0, 90);
            path.AddLine(x + width - radius, y + height, x + radius, y + height);
            path.AddLine(x, y + height, x, y);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Same as GetContentPath but with all four corners rounded; used for the window marker.
        /// </summary>
        protected GraphicsPath GetRoundRect(Rectangle bounds)
        {
            float radius = Math.Max(Math.Min(10, bounds.Width / 2), 1);
            float x = bounds.X;
            float y = bounds.Y;
            float width = bounds.Width;
            float height = bounds.Height;
            GraphicsPath path = new GraphicsPath();
            path.AddLine(x + radius, y, x + width - radius, y);
            path.AddArc(x + width - radius, y, radius, radius, 270, 90);
            path.AddLine(x + width, y + radius, x + width, y + height - radius);
            path.AddArc(x + width - radius, y + height - radius, radius, radius, 0, 90);
            path.AddLine(x + width - radius, y + height, x + radius, y + height);
            path.AddArc(x, y + height - radius, radius, radius, 90, 90);
            path.AddLine(x, y + height - radius, x, y + radius);
            path.AddArc(x, y, radius, radius, 180, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Neither media method drops the background cache, so changes appear on the next rebuild.
        /// </summary>
        internal void ClearMediaParts()
        {
            _mediaParts.Clear();
        }

        internal void AddMediaPart(DateTime startTime, DateTime stopTime)
        {
            _mediaParts.Add(new Period(startTime, stopTime));
        }

        public PeriodsManager Periods
        {
            get { return _periodManager; }
            // Subscribes to the new manager and rebuilds at once.
            set
            {
                _periodManager = value;
                _periodManager.AnalysisPeriodsChanged += OnAnalysisPeriodsChanged;
                _periodManager.ActivePeriodChanged += OnActivePeriodChanged;
                _periodManager.AvailablePeriodsChanged += OnAnalysisPeriodsChanged;
                AnalysisPeriodsChanged();
            }
        }

        private void AnalysisPeriodsChanged(object sender, EventArgs e)
        {
            AnalysisPeriodsChanged();
        }

        private void OnActivePeriodChanged(object sender, EventArgs e)
        {
            AnalysisPeriodsChanged();
        }

        private void OnAnalysisPeriodsChanged(object sender, EventArgs e)
        {
            AnalysisPeriodsChanged();
        }

        /// <summary>
        /// Disposes and drops the background so the next paint rebuilds it from the current
        /// periods.
        /// </summary>
        private void AnalysisPeriodsChanged()
        {
            if (_backgroundImage != null)
            {
                _backgroundImage.Dispose();
                _backgroundImage = null;
            }

            Invalidate();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IScorings Scorings { get; set; }

        public bool IsOnlineRecording
        {
            get { return _isOnlineRecording; }
            // Online mode outlines invalid periods without hatching and is passed to
            // PeriodMarkersIn. Returning to offline refreshes the manager, and both caches are
            // dropped.
            set
            {
                if (_isOnlineRecording == value)
                {
                    return;
                }

                _isOnlineRecording = value;

                if (_periodManager != null)
                {
                    if (!_isOnlineRecording)
                    {
                        _periodManager.Refresh();
                    }
                }

                _backgroundImage = null;
                _sliderImage = null;
                Invalidate();
            }
        }

        /// <summary>
        /// Time holds the marker's original time throughout a drag; SourcePeriod is set on mouse
        /// down and read on release.
        /// </summary>
        private class HoverPeriod
        {
            public DateTime Time;
            public MarkerType Type;
            public string Label;
            public Period SourcePeriod;
        }
    }
}
