/*
 * Draws markers on a time graph. Each marker becomes a vertical line at its start time that rises
 * from value zero to its duration in seconds. A legend of the known event types can be drawn along
 * the top right. AddMarkers adds entries to a list that is never cleared here, and can also
 * replace the event types. Those types set both the line colours and the legend, so the colours
 * are fixed only once the types have been supplied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;

namespace BraneRix.UI.Forms.Controls
{
    public class MarkerViewControl : TimeGraphBase
    {
        private readonly List<MarkerEntry> _markerEntries = new List<MarkerEntry>();
        private readonly Period _timeAxisPeriod;
        private IEventType[] _markerTypes = new IEventType[0];
        private bool _showLegend = true;

        public MarkerViewControl()
        {
            // With no period given, the axis spans one day starting 100 years after
            // DateTime.MinValue. The y-axis top defaults to 122.
            var period = new Period(DateTime.MinValue.AddYears(100), DateTime.MinValue.AddYears(100).AddDays(1));
            _timeAxisPeriod = period;
            Initialize(122);
        }

        public MarkerViewControl(Period timeAxisPeriod, double yAxisHigh)
        {
            _timeAxisPeriod = timeAxisPeriod;
            Initialize(yAxisHigh);
        }

        /// <summary>
        /// When set, markers for which this reports MarkerIsWakeCriticalAndStartsInWake are not
        /// drawn at all.
        /// </summary>
        public IMarkers Query { get; set; }

        private void Initialize(double yAxisHigh)
        {
            base.Initialize();

            YAxis.SetLowHigh(0,  yAxisHigh );

            InitializeTimeAxis();
        }

        /// <summary>
        /// Sets the axis limits and then the visible window to the same start and duration, so the
        /// whole period shows at once.
        /// </summary>
        private void InitializeTimeAxis()
        {
            XAxis.SetMinMax(_timeAxisPeriod.From, _timeAxisPeriod.To);
            
            XAxis.Low =  _timeAxisPeriod.From;
            XAxis.WindowSpan =  _timeAxisPeriod.Duration;
        }


        /// <summary>
        /// Replaces the known types, which set the colours and the legend, and appends the entries
        /// to the existing ones.
        /// </summary>
        public void AddMarkers(IEventType[] markerTypes, IEnumerable<MarkerEntry> entries)
        {
            this._markerTypes = markerTypes;

            foreach (var entry in entries)
                _markerEntries.Add(entry);
        }


        /// <summary>
        /// Appends one entry and leaves the known types unchanged.
        /// </summary>
        public void AddMarkers(MarkerEntry entry)
        {
            _markerEntries.Add(entry);
        }


        /// <summary>
        /// Both the colour loop and the legend read the types set by AddMarkers(IEventType[], ...);
        /// until then no types are known, so entries keep their default colour.
        /// </summary>
        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            // Pixel row of value zero, where every marker line starts.
            var trueZero = (int)YAxis.ValueToPixel(0);

            // Shifts drawing so coordinates are relative to the content bounds. The matching
            // reverse shift at the end restores the canvas for the caller.
            canvas.TranslateTransform(bounds.X, bounds.Y);

            foreach (var markerEntry in _markerEntries)
            {
                using (var pen = new Pen(markerEntry.DefaultColor, 0.3f))
                {


                    foreach (var marker in markerEntry.Markers)
                    {
                        var color = markerEntry.DefaultColor;

                        if (Query == null || !Query.MarkerIsWakeCriticalAndStartsInWake(marker))
                        {

                            // Every type is checked, so when more than one matches, the last match
                            // in _markerTypes sets the colour. With no match, the entry's
                            // DefaultColor is used, not ColorFor.
                            foreach (var markerType in _markerTypes)
                            {
                                if (markerType.Type.IsTheSameTypeAs(marker.Key.Type))
                                    color = markerType.Properties.BackgroundColor;
                            }

                            pen.Color = color;

                            var x = (int)XAxis.DateToPixel(marker.Period.From);
                            // Line height is the duration in seconds on the y scale, so a
                            // 30-second marker runs from 0 up to 30.
                            var y = (int)YAxis.ValueToPixel(marker.Period.Duration.TotalSeconds);

                            canvas.DrawLine(pen, x, trueZero, x, y);
                        }
                    }
                }
            }

            if (_showLegend)
            {
                using (var font = new Font("Tahoma", 6, GraphicsUnit.Pixel))
                {
                    // Legend items are placed from the right edge leftward, in type order. For a
                    // label 40 pixels wide, the first swatch sits at Width-46 and the next offset
                    // becomes 54.
                    var offset = 6;

                    foreach (var markerType in _markerTypes)
                    {
                        var size = (int)canvas.MeasureString(markerType.Properties.Label, font).Width;

                        int y = 0;

                        var x = bounds.Width - size - offset;

                        // A 4x4 colour swatch is drawn slightly below the top, and the label text
                        // starts 6 pixels to its right.
                        var point = new Point(x, y + 2);

                        var sz = new Size(4, 4);

                        using (
                            Brush brush = new SolidBrush(markerType.Properties.BackgroundColor))
                        {
                            canvas.FillRectangle(brush, new Rectangle(point, sz));
                        }
                        canvas.DrawString(markerType.Properties.Label, font, Brushes.Gray, x + 6, y);

                        offset = offset + size + 8;
                    }
                }
            }

            canvas.TranslateTransform(-bounds.X, -bounds.Y);
        }

        protected override string ContentLabel
        {
            get { return CreateLabel(YAxisLabel, YAxisUnit, YAxis.Magnitude); }
        }

        public override void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            // Takes the horizontal extent of the content view and the vertical extent of the axis
            // area, so the ticks line up with the plotted lines.
            var area = ViewBounds;

            var r = new Rectangle(area.X, bounds.Y, area.Width, bounds.Height);

            using (var font = new Font("Tahoma", 7, GraphicsUnit.Pixel))
                _xAxis.DrawTicks(canvas, r, font, BackColor, false, true);
        }

        /// <summary>
        /// Draws into a supplied Graphics by running the normal paint path with this control's
        /// Bounds.
        /// </summary>
        public override void RenderTo(Graphics canvas)
        {
            OnPaint(new PaintEventArgs(canvas, Bounds));
        }

        public bool ShowLegend
        {
            get { return _showLegend; }
            set { _showLegend = value; }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // SignalViewControl
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "SignalViewControl";
            this.Size = new System.Drawing.Size(331, 129);
            this.ResumeLayout(false);
        }
    }
}
