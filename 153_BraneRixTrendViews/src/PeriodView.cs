/*
 * Draws a strip of scoring markers for one expression as outlined, lightly filled rectangles along
 * the time axis. Markers that nearly touch are merged into one rectangle. On screen, the strip is
 * painted once into a cached bitmap 5 pixels tall, which is rebuilt on resize and on result
 * updates and copied onto the canvas on each Draw; printing draws the markers directly.
 * Optionally, the longest marker found during the last paint gets a duration callout. Mouse moves
 * collect markers near the pointer into a tooltip. ArtifactsPeriodView adds a green band under red
 * artifact markers.
 */
using System;
using System.Text;
using System.Drawing;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms;
using System.Windows.Forms;
using Lorvitor.ScoringEngine.Core;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.TrendViews
{
    public class PeriodView : ResultView
    {
        /// <summary>
        /// The same expression selects the markers in the statistics for drawing and in the active
        /// scoring for the tooltip search.
        /// </summary>
        private Expression _expression;
        private Color _color;
        /// <summary>
        /// Cached screen rendering; it stays null until a size notification arrives with nonzero
        /// bounds.
        /// </summary>
        private Bitmap _offscreen;
        /// <summary>
        /// Marker rectangle height, 4 unless PenHeight changes it. An outline 4 pixels high covers
        /// 5 pixel rows, which is the height of the cached bitmap.
        /// </summary>
        private int _penHeight;

        public PeriodView(SleepPlotInfo info, int height, Color color, Expression expression)
            : base(info, height)
        {
            _expression = expression;
            _color = color;
            _penHeight = 4;
        }


        /// <summary>
        /// Printing draws markers at the top of the bounds. On screen, the cached strip is drawn 2
        /// pixels above the vertical middle, or at the top when the view has a parent.
        /// </summary>
        protected override void Draw(Graphics canvas, bool isPrinting)
        {

            if (isPrinting)
            {
                DrawPeriods(canvas, Bounds.Y, _penHeight, isPrinting);
            }
            else
            {
                Rectangle bounds = Bounds;
                // Example: a top of 100 and a height of 20 give y = 100 + 10 - 2 = 108.
                int y = bounds.Top + bounds.Height / 2 - 2;

                if (Parent != null)
                {
                    y = bounds.Top;
                }

                if (_offscreen != null)
                {
                    canvas.DrawImage(_offscreen, new Point(bounds.Left, y));
                }

                // Draw the longest marker's duration
                if (_calloutLongest && _longestMarker != null)
                {
                    // _longestMarker was set by the last DrawPeriods pass. The text is centered on
                    // the marker's midpoint, 12 pixels below y, or 15 above it when CallOutOnTop
                    // is set.
                    int startX = (int)Info.TimeAxis.DateToPixel(_longestMarker.Period.From);
                    int endX = (int)Info.TimeAxis.DateToPixel(_longestMarker.Period.To);

                    using (Font font = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Pixel))
                    {
                        string str = ReportFormat.DurationSeconds(_longestMarker.Period.Duration, true) + "s";
                        Size textSize = TextRenderer.MeasureText(str, font);
                        int centerX = startX + ((endX - startX) / 2);
                        Point textLocation = new Point(-textSize.Width / 2 + bounds.Left + centerX, y + 12);
                        TextFormatFlags flags = TextFormatFlags.Default;

                        if (_calloutOnTop)
                        {
                            textLocation.Y = y - 15;
                        }

                        TextRenderer.DrawText(canvas, str, font, textLocation, Color.Black, Color.Transparent, flags);

                        if (_calloutOnTop)
                        {
                            // A short orange tick joins the text to the strip: from y - 4 to y - 2
                            // above it, or from y + 7 to y + 10 below it.
                            canvas.DrawLine(Pens.Orange, centerX, y - 4, centerX, y - 2);
                        }
                        else
                        {
                            canvas.DrawLine(Pens.Orange, centerX, y + 7, centerX, y + 10);
                        }
                    }
                }
            }
        }

        public override void Clear()
        {
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Every size change throws away the cached strip and paints a new one at the new width.
        /// </summary>
        protected override void NotifySizeChanged()
        {
            base.NotifySizeChanged();

            if (_offscreen != null)
            {
                _offscreen.Dispose();
                _offscreen = null;
            }

            CreateAndDrawToOffscreen();
        }

        /// <summary>
        /// Repaints the cached strip with fresh data, but only when a strip already exists; before
        /// the first size notification there is nothing to refresh.
        /// </summary>
        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            if (_offscreen != null)
            {
                _offscreen.Dispose();
                _offscreen = null;

                CreateAndDrawToOffscreen();
            }

            base.UpdateResultValues(reportPeriod);
        }

        /// <summary>
        /// The bitmap spans the view width, is 5 pixels tall, and has markers painted at y 0. A
        /// zero width or height leaves _offscreen null, so Draw shows no strip.
        /// </summary>
        private void CreateAndDrawToOffscreen()
        {
            Rectangle bounds = Bounds;

            if (bounds.Width != 0 && bounds.Height != 0)
            {
                _offscreen = new Bitmap(bounds.Width, 5, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                using (Graphics g = System.Drawing.Graphics.FromImage(_offscreen))
                {
                    DrawPeriods(g, 0, _penHeight, false);
                }
            }
        }

        public int PenHeight
        {
            set { _penHeight = value; }
            get { return _penHeight; }
        }

        /// <summary>
        /// Walks the markers overlapping the reference for the current enclosure, in the order the
        /// statistics return them, and turns each into a pixel rectangle. A rectangle that touches
        /// the pending region is merged into it; otherwise the pending region is drawn and a new
        /// one begins. The last region is drawn after the loop. Nothing is drawn when there is no
        /// report period or workspace.
        /// </summary>
        protected virtual void DrawPeriods(Graphics graphics, int yLocation, int height, bool isPrinting)
        {
            if (Info.ReportPeriod != null && Info.Workspace != null)
            {
                IMarkerStatistics markerStats = Info.Workspace.Statistics.RecordingStats[Info.Enclosure].Markers[_expression].OverlappingReference;

                Rectangle lastBounds = Rectangle.Empty;
                Marker longestMarker = null;

                foreach (Marker marker in markerStats.Items.ToMarkers())
                {
                    if (!marker.Period.IsEmpty)
                    {
                        int left = (int)Info.TimeAxis.DateToPixel(marker.Period.From);
                        int right = (int)Info.TimeAxis.DateToPixel(marker.Period.To);
                        int width = right - left;

                        // A marker shorter than one pixel still gets a width of 1 so it stays
                        // visible.
                        if (width == 0)
                        {
                            width = 1;
                        }

                        Rectangle markerBounds = new Rectangle(left, yLocation, width, height);
                        Rectangle hoverBounds = markerBounds;

                        // Markers lying within a few pixels of the previous region are merged into it.
                        
                        hoverBounds.Inflate(2, 0);
                        
                        // Example: with a pending region at x 10 and width 10, a marker at 21
                        // widens to start at 19 and merges. A marker at 22 widens to start at 20
                        // and does not merge, because IntersectsWith needs a real overlap.
                        if (lastBounds.IntersectsWith(hoverBounds))
                        {
                            lastBounds = Rectangle.Union(lastBounds, markerBounds);
                        }
                        else
                        {
                            // Rectangle.Empty means no region is pending yet.
                            if (lastBounds != Rectangle.Empty)
                            {
                                DrawPeriod(graphics, _color, lastBounds, isPrinting);
                            }

                            lastBounds = markerBounds;

                            // Only a marker that starts a new region is compared for the longest;
                            // markers merged into an existing region are not compared.
                            if (_calloutLongest)
                            {
                                if (longestMarker == null || (marker.Period.Duration > longestMarker.Period.Duration))
                                {
                                    longestMarker = marker;
                                }
                            }
                        }
                    }
                }

                if (lastBounds != Rectangle.Empty)
                {
                    DrawPeriod(graphics, _color, lastBounds, isPrinting);
                }

                // Stored for Draw to read on later screen paints.
                _longestMarker = longestMarker;
            }
        }

        /// <summary>
        /// On screen the region is filled at alpha 50 beneath a solid outline; printing draws only
        /// the outline.
        /// </summary>
        private void DrawPeriod(Graphics graphics, Color color, Rectangle r, bool isPrinting)
        {
            if (!isPrinting)
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(50, color)))
                {
                    graphics.FillRectangle(brush, r);
                }
            }

            using (Pen pen = new Pen(color))
            {
                graphics.DrawRectangle(pen, r);
            }
        }

        bool _calloutLongest;
        bool _calloutOnTop;
        Marker _longestMarker;

        #region Callout longest

        public bool CallOutLongest
        {
            get { return _calloutLongest; }
            set { _calloutLongest = value; }
        }

        public bool CallOutOnTop
        {
            get { return _calloutOnTop; }
            set { _calloutOnTop = value; }
        }

        #endregion

        #region ResultsToolTip

        /// <summary>
        /// Looks up active-scoring markers of the expression within one pixel on either side of the
        /// pointer. If none are found, the tooltip is cleared. Markers whose type the application
        /// does not know are skipped.
        /// </summary>
        public override void MouseMove(Point pt)
        {
            DateTime start = Info.TimeAxis.PixelToDate(pt.X - 1);
            DateTime end = Info.TimeAxis.PixelToDate(pt.X + 1);

            IFindResult findResult = Info.Workspace.Recording.Scorings.Active.Find(new Period(start, end), _expression);

            if (findResult.Count == 0)
            {
                Info.ToolTip = string.Empty;
            }
            else
            {
                Marker lastMarker = null;
                StringBuilder builder = new StringBuilder();

                foreach (Marker m in findResult.ToMarkers())
                {
                    IEventType typeInfo = Info.Workspace.Application.Events.Types[m.Key.Type];

                    if (typeInfo != null)
                    {
                        CreateBasicInformationString(m, lastMarker, ref builder, typeInfo);

                        lastMarker = m;
                    }
                }

                // Trim removes the line break that comes before the first type header.
                Info.ToolTip = builder.ToString().Trim();
            }

            base.MouseMove(pt);
        }

        /// <summary>
        /// Adds a "Type" header only when the type differs from the previous marker's, so
        /// consecutive markers of one type share a header. Each marker then gets a new line with
        /// its start and duration. When the type has no label, the marker's classification is used
        /// instead.
        /// </summary>
        private void CreateBasicInformationString(Marker marker, Marker lastMarker, ref StringBuilder builder, IEventType typeInfo)
        {
            bool showIntensity = typeInfo.Properties.ShowPeakToPeak;

            TimeSpan duration = marker.Period.Duration;

            if (lastMarker == null || lastMarker.Key.Type != marker.Key.Type)
            {
                builder.AppendLine();
                builder.Append(string.Format("{0}: ", BraneRix.CommonStrings.Strings.Type));

                string label = typeInfo.Properties.Label;
                if (string.IsNullOrEmpty(label))
                {
                    label = (string)(StringExpression)marker.Key.Type.Classification;
                }

                builder.Append(label);
            }

            builder.AppendLine();
            builder.Append(string.Format("{0}: ", BraneRix.CommonStrings.Strings.Start));
            builder.Append(marker.Period.From.ToLongTimeString());
            builder.Append(" , ");
            builder.Append(string.Format("{0}: ", BraneRix.CommonStrings.Strings.Duration));
            builder.Append(BraneRix.ComponentModel.Utilities.TimespanToFormatText(duration, true));

            // A peak-to-peak value is added only for types with ShowPeakToPeak set, when the
            // marker's location signal exists and the value is not NaN.
            if (showIntensity)
            {
                ISignal signal = Info.Workspace.Recording.Signals[marker.Key.Location];

                if (signal != null)
                {
                    double peakToPeak = signal.GetPeakToPeakValue(marker, 1000);
                    if (!double.IsNaN(peakToPeak))
                    {
                        builder.Append(", ");
                        builder.Append(string.Format(BraneRix.CommonStrings.Strings.ValueB + " {0:G}{1}", peakToPeak, signal.Info.Unit));
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Artifact markers drawn in red on top of a green band that spans the whole view width.
    /// </summary>
    public class ArtifactsPeriodView : PeriodView
    {
        public ArtifactsPeriodView(SleepPlotInfo info, int height) :
            base(info, height, Color.Red, FullTypes.Signal.Artifact)
        {
        }

        protected override void DrawPeriods(Graphics graphics, int yLocation, int height, bool isPrinting)
        {


            Rectangle bounds = Bounds;

            // The band is one pixel taller than the markers, matching the extra row that a
            // rectangle outline covers.
            Rectangle artifactsH = new Rectangle(bounds.Left, yLocation, Bounds.Width, height + 1);

            // Printing uses an opaque pale green; the screen uses a translucent light green at
            // alpha 50.
            if (isPrinting)
            {
                using (Brush artifactsH2 = new SolidBrush(Color.FromArgb(222, 243, 231)))
                {
                    graphics.FillRectangle(artifactsH2, artifactsH);
                }
            }
            else
            {
                using (Brush brush = new SolidBrush(Color.FromArgb(50, Color.LightGreen)))
                {
                    graphics.FillRectangle(brush, artifactsH);

                }
            }
            // The band is painted first so the marker rectangles are drawn over it.
            base.DrawPeriods(graphics, yLocation, height, isPrinting);
        }
    }
}
