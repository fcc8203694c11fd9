/*
 * Draws the marker periods of one expression as a horizontal strip of colored rectangles along a
 * time axis, and shows a tooltip for the markers under the mouse. On screen, a cached offscreen
 * bitmap is painted. That bitmap is rebuilt under a lock when the size changes or when result
 * values are updated. Printing skips the cache and draws straight onto the print canvas. Both
 * paths share DrawPeriods, which maps each marker's period to pixels and picks either the fixed
 * color or a cached per-type caption color. MouseMove queries the active scoring around the
 * pointer and builds the tooltip text with CreateBasicInformationString.
 */
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.ParameterLibrary;
using Lorvitor.ScoringEngine.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using BraneRix.Statistics;
using static System.FormattableString;
using Lorvitor.SystemUtilities;

namespace BraneRix.PelmeRel
{
    /// <summary>This class is used for displaying period visual</summary>
    class PeriodView : ResultView
    {
        #region Members
        /// <summary>
        /// Selects which markers are drawn and which markers the tooltip lookup matches.
        /// </summary>
        private Expression _expression;
        /// <summary>
        /// Maps a marker type's string form to its caption color. It is filled lazily in
        /// DrawPeriods, and the shown code never removes entries.
        /// </summary>
        private Dictionary<string, Color> _typeToColor = new Dictionary<string, Color>();
        /// <summary>
        /// Color used when marker colors are turned off.
        /// </summary>
        private Color _color;
        /// <summary>
        /// Cached rendering of the strip, Bounds.Width wide and _penHeight tall. It is null until a
        /// rebuild runs with a non-zero size.
        /// </summary>
        private Bitmap _offscreen;
        /// <summary>
        /// Height of each drawn rectangle and of the offscreen bitmap. It starts as the height
        /// passed to the base view.
        /// </summary>
        private int _penHeight;
        private bool _useMarkerColors;

        /// <summary>
        /// Guards _offscreen between Draw and the rebuild paths, so a bitmap is never drawn while
        /// it is being disposed or replaced.
        /// </summary>
        private readonly object _offScreenLock = new object();

        #endregion //Members

        #region Constructors
        /// <summary>Constructor</summary>
        public PeriodView(SleepPlotInfo info, int height, Color color, Expression expression, bool useMarkerColors)
            : base(info, height)
        {
            _expression = expression;
            _color = color;
            _penHeight = height;
            _useMarkerColors = useMarkerColors;
        }
        #endregion Constructors

        #region Methods
        /// <summary>Draws view</summary>
        /// <param name="canvas">The canvas</param>
        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // Printing draws shapes directly at the view's top with no cached bitmap, so the
            // output does not depend on the bitmap's screen-sized pixels.
            if (isPrinting)
            {
                DrawPeriods(canvas, Bounds.Y, _penHeight, isPrinting);
                return;
            }

            var boundsBox = Bounds;
            // Without a parent, the bitmap is placed 2 pixels above the vertical middle of the
            // bounds. For example, Top 100 and Height 20 give 108.
            var heightOffset = boundsBox.Top + boundsBox.Height / 2 - 2;

            // With a parent, the strip is aligned to the top of the bounds instead.
            if(Parent != null)
            {
                heightOffset = boundsBox.Top;
            }

            lock (_offScreenLock)
            {
                // Nothing is painted until a rebuild has produced a bitmap.
                if (_offscreen != null)
                {
                    canvas.DrawImage(_offscreen, new Point(boundsBox.Left, heightOffset));
                }
            }
        }

        /// <summary>Clears this view for new drawing</summary>
        public override void Clear()
        {
        }

        /// <summary>Dispose this object</summary>
        public override void Dispose()
        {
        }

        /// <summary>Called when the bounds of this view have changed</summary>
        public override void OnSizeChanged()
        {
            base.OnSizeChanged();

            lock (_offScreenLock)
            {
                if (_offscreen != null)
                {
                    // Disposing the old bitmap before replacing it releases its GDI resources.
                    _offscreen.Dispose();
                    _offscreen = null;
                }

                // The rebuild happens inside the same lock, so Draw never sees the gap where
                // _offscreen is null.
                CreateAndDrawToOffscreen();
            }
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, IStatsInPeriod stats)
        {
            lock (_offScreenLock)
            {
                if (_offscreen != null)
                {
                    _offscreen.Dispose();
                    _offscreen = null;
                }
                // The bitmap is rebuilt before the base update runs.
                CreateAndDrawToOffscreen();
            }
            base.UpdateResultValues(interpreter, parameters, stats);
        }
        private void CreateAndDrawToOffscreen()
        {
            // The Bitmap constructor throws on a zero dimension, so in that case the cache stays
            // null.
            if (Bounds.Width != 0 && Bounds.Height != 0)
            {
                // Monitor locks are re-entrant, so this does not block when called from inside a
                // caller's lock.
                lock (_offScreenLock)
                {
                    _offscreen = new Bitmap(Bounds.Width, _penHeight, PixelFormat.Format32bppArgb);
                    var graphics = Graphics.FromImage(_offscreen);
                    // Drawn at y 0 because the bitmap holds only the strip. Draw positions it
                    // within the view.
                    DrawPeriods(graphics, 0, _penHeight, false);
                    graphics.Dispose();
                }
            }
        }

        /// <summary>
        /// A new value only takes effect at the next rebuild or print. The existing bitmap is not
        /// resized here.
        /// </summary>
        public int PenHeight
        {
            get { return this._penHeight; }
            set
            {
                this._penHeight = value;
            }
        }

        protected virtual void DrawPeriods(Graphics graphics, int yLocation, int height, bool isPrinting)
        {
            if (Info.ReportPeriod != null && Info.Workspace != null)
            {
                // Markers of _expression for the current enclosure, taken from the recording
                // statistics rather than the scoring.
                var markers = Info.Workspace.Statistics.RecordingStats[Info.Enclosure].Markers[_expression].OverlappingReference;

                // This is null when there is no recording, no scoring set or no active scoring,
                // and in that case every marker is skipped below.
                var scoring = Info.Workspace.Recording?.Scorings?.Active;

                foreach (Marker marker in markers.Items.ToMarkers())
                {
                    // Sometime marker is empty
                    if (marker.Period.IsEmpty)
                        continue;

                    // For marker type(s) in _expression, we don't want to draw periods overlapping Wake Critical markers.
                    if (scoring == null || scoring.MarkerIsWakeCriticalAndStartsInWake(marker))
                        continue;

                    // Start and end are converted separately and truncated. For example, From at
                    // 10.7 and To at 11.2 give start 10 and width 1.
                    int startPixel = (int)Info.TimeAxis.DateToPixel(marker.Period.From);
                    int width = (int)Info.TimeAxis.DateToPixel(marker.Period.To) - startPixel;
                    // Periods shorter than a pixel still get one pixel so they stay visible.
                    if (width == 0)
                    {
                        width = 1;
                    }

                    var r = new Rectangle(startPixel, yLocation, width, height);

                    // On a cache hit, TryGetValue supplies the color. On a miss, the type's
                    // caption color is fetched and cached under the type's string form.
                    var color = _color;
                    if (_useMarkerColors && !_typeToColor.TryGetValue(marker.Key.Type.ToString(), out color)) //Vi ser på alle markoerer, og tar med en ny color til dictionary hvis lik det son finnes ikke
                    {
                        var typeInfo = Info.Workspace.Application.Events.Types[marker.Key.Type];
                        if (typeInfo != null)
                        {
                            color = typeInfo.Properties.CaptionColor;
                            _typeToColor.Add(marker.Key.Type.ToString(), color);
                        }
                    }

                    DrawPeriod(graphics, color, r, isPrinting);
                }
            }
        }

        /// <summary>
        /// A one-pixel rectangle becomes a vertical line. Wider ones are filled and then outlined
        /// in the same color, and GDI+ draws that outline one pixel past the right and bottom
        /// edges.
        /// </summary>
        private void DrawPeriod(Graphics graphics, Color color, Rectangle r, bool isPrinting)
        {
            if (r.Width == 1)
            {
                using (Pen linePen = new Pen(color)) { 
                graphics.DrawLine(linePen, r.X, r.Bottom, r.X, r.Top);
                }
                return;
            }

            using (Brush fillBrush = new SolidBrush(color)) { 
            graphics.FillRectangle(fillBrush, r);
            }

            using (Pen drawPen = new Pen(color)) { 
            graphics.DrawRectangle(drawPen, r);
            }
        }
        #endregion //Methods

        #region Events
        /// <summary>Call when mouse moves</summary>
        /// <param name="pt">The position</param>
        public override void MouseMove(Point pt)
        {
            // Converts a window from one pixel left to one pixel right of the pointer into a time
            // period, so narrow markers can still be hit.
            var start = Info.TimeAxis.PixelToDate(pt.X - 1);
            var end = Info.TimeAxis.PixelToDate(pt.X + 1);

            // Queries the active scoring directly rather than the statistics used for drawing.
            var result = Info.Workspace.Recording.Scorings.Active.Find(new Period(start, end), _expression);
            var builder = new StringBuilder();
            if (result.Count == 0)
            {
                Info.ToolTip = string.Empty;
            }
            else
            {
                // Tracks the previous marker so consecutive markers of the same type share one
                // type header.
                Marker lastMarker = null;
                foreach (Marker marker in result.ToMarkers())
                {
                    var typeInfo = Info.Workspace.Application.Events.Types[marker.Key.Type];
                    if (typeInfo != null)
                    {
                        CreateBasicInformationString(marker, lastMarker, ref builder, typeInfo);
                        lastMarker = marker;
                    }
                }
                // Trim removes the line break that starts the first header.
                Info.ToolTip = builder.ToString().Trim();
            }

            base.MouseMove(pt);
        }
        #endregion //Events

        #region Helper methods

        /// <summary>
        /// Appends one marker's entry: a type header when the type differs from the previous
        /// marker, then a line with start time and duration, an optional location and an optional
        /// peak-to-peak value.
        /// </summary>
        private void CreateBasicInformationString(Marker marker, Marker lastMarker, ref StringBuilder builder, IEventType typeInfo)
        {
            var showPeakToPeak = typeInfo.Properties.ShowPeakToPeak;
            var duration = marker.Period.Duration;

            if (lastMarker == null || lastMarker.Key.Type != marker.Key.Type)
            {
                builder.AppendLine();
                builder.Append(Invariant($"{Strings.Type}: "));
                string label = typeInfo.Properties.Label;
                if (string.IsNullOrEmpty(label))
                {
                    // An empty label falls back to the type's classification, converted through
                    // StringExpression.
                    label = (string)(StringExpression)marker.Key.Type.Classification;
                }
                builder.Append(label);
            }

            builder.AppendLine();
            builder.Append(Invariant($"{string.Format(Strings.AtTimeForDuration, marker.Period.From.ToLongTimeString(), duration.TimespanToFormatText(true))}"));
            if (marker.Key.Location != null)
            {
                var signal = Info.Workspace.Recording.Signals[marker.Key.Location];
                // Uses the signal's label when the location resolves to a signal, otherwise the
                // location's own text.
                string locationStr = signal != null ? signal.Info.Label : marker.Key.Location.ToString();
                builder.Append(Invariant($", {Strings.Location}: {locationStr}"));
            }

            if (showPeakToPeak)
            {
                // The peak-to-peak value is added only when the signal resolves and the value is
                // not NaN.
                var signal = Info.Workspace.Recording.Signals[marker.Key.Location];
                if (signal != null)
                {
                    var p2pValue = signal.GetPeakToPeakValue(marker, 1000);
                    if (!double.IsNaN(p2pValue))
                    {
                        builder.Append(", ");
                        // Formatted with G and the signal's unit. string.Format here uses the
                        // current culture, unlike the Invariant strings above.
                        builder.Append(string.Format(Strings.ValueB + " {0:G}{1}", p2pValue, signal.Info.Unit));
                    }
                }
            }
        }
        #endregion
    }
}
