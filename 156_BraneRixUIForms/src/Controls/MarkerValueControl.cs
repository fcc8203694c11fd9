/*
 * Draws a time graph of vertical value markers with an optional colour legend. The constructors
 * set the y-axis range and fit the x-axis to a period, and callers queue marker entries with
 * AddMarker or AddMarkers. During drawing, each marker's low and high values are requested through
 * the GetMarkerValues event, so nothing is plotted unless a handler is attached. RenderTo sends
 * drawing to an external Graphics through the same paint path as on-screen drawing.
 */
using Lorvitor.ComponentModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Marker view.
    /// </summary>
    public class MarkerValueControl : TimeGraphBase
    {
        /// <summary>
        /// Time range shown on the x-axis; InitializeTimeAxis reads it to set the axis limits and
        /// window.
        /// </summary>
        private Period _period;
        /// <summary>
        /// Entries drawn in the order they were added; the legend lists them in the same order, one
        /// row each.
        /// </summary>
        private List<MarkerEntry> _markerEntries = new List<MarkerEntry>();
        private bool _showLegend = true;
        private List<IEventType> _types = new List<IEventType>();

        /// <summary>
        /// Event called when event values are requested for given marker.
        /// </summary>
        public event EventHandler<MarkerValueEventArgs> GetMarkerValues;

        /// <summary>
        /// Default initializer.
        /// </summary>
        public MarkerValueControl()
        {
            // Without a period the graph spans one day starting 100 years after DateTime.MinValue.
            _period = new Period(DateTime.MinValue.AddYears(100), DateTime.MinValue.AddYears(100).AddDays(1));
            Initialize(100.0, 0.0);
        }

        /// <summary>
        /// Initializer.
        /// </summary>
        /// <param name="period"></param>
        /// <param name="yAxisHigh"></param>
        /// <param name="yAxisLow"></param>
        public MarkerValueControl(Period period, double yAxisHigh, double yAxisLow)
        {
            _period = period;
            Initialize(yAxisHigh, yAxisLow);
        }


        /// <summary>
        /// Set up value and time axes.
        /// </summary>
        /// <param name="yAxisHigh"></param>
        /// <param name="yAxisLow"></param>
        private void Initialize(double yAxisHigh, double yAxisLow)
        {
            // The base setup runs first so that YAxis and XAxis exist before their ranges are set.
            base.Initialize();

            YAxis.SetLowHigh(yAxisLow, yAxisHigh);

            InitializeTimeAxis();
        }

        /// <summary>
        /// Figure out time axis.
        /// </summary>
        private void InitializeTimeAxis()
        {
            // Min, max, low edge and window span all come from the period, so the whole period
            // fits in one window with no scrolling.
            XAxis.SetMinMax(_period.From, _period.To);
            XAxis.Low = _period.From;
            XAxis.WindowSpan = _period.Duration;
        }

        /// <summary>
        /// Add markers.
        /// </summary>
        /// <param name="types"></param>
        /// <param name="entries"></param>
        public void AddMarkers(IEnumerable<IEventType> types, IEnumerable<MarkerEntry> entries)
        {
            // Types and entries are appended to separate lists, so the two lists only line up by
            // index when both sequences have the same length.
            _types.AddRange(types);
            foreach(var m in entries)
                _markerEntries.Add(m);
        }

        public void AddMarker(IEventType type, MarkerEntry entry)
        {
            _types.Add(type);
            _markerEntries.Add(entry);
        }

        /// <summary>
        /// Overridden. Draw markers.
        /// </summary>
        /// <param name="canvas"></param>
        /// <param name="bounds"></param>
        protected override void OnDrawContent(System.Drawing.Graphics canvas, Rectangle bounds)
        {
            // Shifting the origin to the content rectangle lets axis pixel values be used directly
            // as coordinates; the matching reverse shift comes at the end of the method.
            float zeroLevel = (float)YAxis.ValueToPixel(0.0);
            canvas.TranslateTransform(bounds.X, bounds.Y);
            foreach (MarkerEntry entry in _markerEntries)
            {
                // One pen serves all markers of an entry; only its colour changes per marker, and
                // it is disposed when the entry is done.
                Pen pen = new Pen(Color.Black, 1);
                try
                {
                    foreach(Marker marker in entry.Markers)
                    {
                        pen.Color = entry.ColorFor(marker);
                        MarkerValueEventArgs args = new MarkerValueEventArgs(marker);
                        if (GetMarkerValues != null)
                        {
                            // A handler fills LowValue and HighValue for this marker; if either is
                            // left NaN, the marker is skipped.
                            GetMarkerValues(this, args);
                            if (!(double.IsNaN(args.LowValue) || (double.IsNaN(args.HighValue))))
                            {
                                // Each marker is a vertical line at the pixel of its period's
                                // start, running from the low value's pixel to the high value's
                                // pixel.
                                int markerPosition = (int)XAxis.DateToPixel(marker.Period.From);
                                int markerY = (int)YAxis.ValueToPixel(args.HighValue);
                                int markerH = (int)YAxis.ValueToPixel(args.LowValue);
                                canvas.DrawLine(pen, markerPosition, markerH, markerPosition, markerY);                         
                            }
                        }
                    }
                }
                finally
                {
                    pen.Dispose();
                }
            }
            // Draw legend, if any.
            if (_showLegend)
            {
                var count = 0;
                Font font = new Font("Tahoma", 6);
                try
                {
                    foreach (var e in _markerEntries)
                    {
                        // The widest label sets the legend column width, so the legend hugs the
                        // right edge whatever the label lengths.
                        var width = (int)canvas.MeasureString(e.Label, font).Width;
                        if (width > count)
                            count = width;
                    }

                    int y = 0;
                    // The legend block sits 10 pixels in from the right edge; for example, Width
                    // 331 and a widest label of 40 give x = 281, a swatch at 281 and text at 291.
                    int x = bounds.Width - count - 10;
                    Size size = new Size(6, 6);
                    foreach (var e in _markerEntries)
                    {
                        // Swatches are 6 by 6 pixels, 2 pixels below each text row, and rows step
                        // down by 8 pixels.
                        var rect = new Rectangle(new Point(x, y + 2), size);
                        var brush = new SolidBrush(e.DefaultColor);
                        try
                        {
                            canvas.FillRectangle(brush, rect);
                        }
                        finally
                        {
                            brush.Dispose();
                        }
                        canvas.DrawString(e.Label, font, Brushes.Gray, x + 10, y);
                        y += 8;
                    }
                }
                finally
                {
                    font.Dispose();
                }
            }       
            canvas.TranslateTransform(-bounds.X, -bounds.Y);
        }

        /// <summary>
        /// Overridden. Rendering to canvas.
        /// </summary>
        /// <param name="canvas"></param>
        public override void RenderTo(Graphics canvas)
        {
            // The control's Bounds serve as the clip rectangle, so the export covers the same area
            // as the on-screen control.
            var pea = new PaintEventArgs(canvas, Bounds);

            OnPaint(pea);
        }

        /// <summary>
        /// Show or hide legend.
        /// </summary>
        public bool ShowLegend
        {
            get { return _showLegend; }
            set { _showLegend = value; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SignalViewControl
            // 
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Name = "SignalViewControl";
            this.Size = new System.Drawing.Size(331, 129);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
