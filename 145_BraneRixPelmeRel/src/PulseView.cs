/*
 * Shows the pulse channel of a sleep plot: a signal trace on a 40–100 axis, three result badges
 * (average, maximum, minimum), a histogram tooltip and rings marking where the minimum and maximum
 * occur. UpdateResultValues fills the shared min, max, average and histogram fields; the draw,
 * hit-test and tooltip methods only read them, so results stay blank and gray until it has run.
 * DrawResults records the badge rectangles that the click and tooltip handlers test, while
 * MouseMove keeps hover flags that MouseDown and DrawInTopLayer read. Clicking a badge or a ring
 * moves the workspace sync time to that extreme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Statistics;
using BraneRix.ComponentModel.ParameterLibrary;

namespace BraneRix.PelmeRel
{
    internal class PulseView : GroupView
    {
        private SignalView _pulseView;
        /// <summary>
        /// Holds -1 when there is no value; a real reading can never be -1 because only samples
        /// above 20 are counted.
        /// </summary>
        private double _minValue;
        private double _maxValue;
        /// <summary>
        /// Stays DateTime.MinValue until UpdateResultValues runs, and DrawInTopLayer draws no rings
        /// while either time is still MinValue.
        /// </summary>
        private DateTime _maxValueTime;
        private DateTime _minValueTime;
        /// <summary>
        /// Already formatted with no decimals; empty when no average could be computed.
        /// </summary>
        private string _averageValue;
        /// <summary>
        /// Null until the first UpdateResultValues; the tooltip then shows only its empty frame.
        /// </summary>
        private Histogram _pulseHistogram;

        /// <summary>
        /// Badge fills: light gray for a missing value, dark sea green once a value exists.
        /// </summary>
        private Color _minColor = Color.LightGray;
        private Color _maxColor = Color.LightGray;
        private Color _averageColor = Color.LightGray;

        public PulseView(SleepPlotInfo info)
            : base(info)
        {
            // The trace gets its signal through the GetSignal callback handed to Initialize, after
            // the axis and margin are set.
            _pulseView = new SignalView(Color.FromArgb(120, 123, 171), Info, 40);
            // These axis bounds are also what DrawAxis prints as the top and bottom labels.
            _pulseView.ValueAxis.SetLowHigh(40, 100);
            _pulseView.YMargin += 5;
            AddChild(_pulseView);
            
            AxisLabel = Resources.Strings.Pulse;
            AxisImage = Properties.Resources.pulseIcon;
            TextMargin = 2;

            Visible = false;
            _pulseView.Initialize(GetSignal);
        }

        private ISignal GetSignal()
        {
            // Looked up from the workspace on every call, so it follows whatever signal the
            // workspace currently has.
            ISignal signal = SignalUtility.GetPulseSignal(Info.Workspace);
            return signal;
        }

        #region Mouse Interaction (for Tooltips and synch)
        /// <summary>
        /// Filled by DrawResults; while still empty no point is inside them, so clicks and tooltips
        /// fall through.
        /// </summary>
        private Rectangle _minBounds = Rectangle.Empty;
        private Rectangle _maxBounds = Rectangle.Empty;
        private Rectangle _averageBounds = Rectangle.Empty;
        /// <summary>
        /// Hover state for the rings on the trace, maintained by MouseMove.
        /// </summary>
        private bool _mouseInMin;
        private bool _mouseInMax;

        /// <summary>
        /// A click on the min or max badge moves the sync time to the timestamp of that extreme and
        /// then asks for a redraw.
        /// </summary>
        public override void ResultViewMouseDown(Point location)
        {
            if (_minBounds.Contains(location))
            {
                Info.Workspace.SetSyncTime(null, _minValueTime);
                Info.RaiseViewNeedsRedraw(null);
            }
            if (_maxBounds.Contains(location))
            {
                Info.Workspace.SetSyncTime(null, _maxValueTime);
                Info.RaiseViewNeedsRedraw(null);
            }
        }

        /// <summary>
        /// Relies on the hover flags from the last MouseMove rather than a fresh hit test; the
        /// minimum wins when both rings overlap, and true marks the click as handled.
        /// </summary>
        public override bool MouseDown(Point pt, System.Windows.Forms.MouseButtons whichButton)
        {
            if (_mouseInMin)
            {
                Info.Workspace.SetSyncTime(null, _minValueTime);
                return true;
            }
            if (_mouseInMax)
            {
                Info.Workspace.SetSyncTime(null, _maxValueTime);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each flag flips, and a redraw is raised, only when the pointer enters or leaves a ring,
        /// not on every move.
        /// </summary>
        public override void MouseMove(Point pt)
        {
            if (MinValueBounds.Contains(pt))
            {
                if(!_mouseInMin)
                {
                    _mouseInMin = true;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            else if(_mouseInMin)
            {
                _mouseInMin = false;
                Info.RaiseViewNeedsRedraw(this);
            }
            if (MaxValueBounds.Contains(pt))
            {
                if (!_mouseInMax)
                {
                    _mouseInMax = true;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            else if (_mouseInMax)
            {
                _mouseInMax = false;
                Info.RaiseViewNeedsRedraw(this);
            }
        }
        #endregion

        /// <summary>
        /// A 6x6 square centered on the minimum's time and value; e.g. x=200, trace top 50, y=30
        /// gives (197, 77, 6, 6). If its top would lie more than 5 px below... rather, lower than
        /// Bottom - 5, it is pinned at Bottom - 5 so the ring stays at the trace's lower edge.
        /// </summary>
        private Rectangle MinValueBounds
        {
            get
            {
                var pulseViewBounds = _pulseView.LayoutBounds;
                var x = ((int)Info.TimeAxis.DateToPixel(_minValueTime));
                var y = (int)_pulseView.ValueAxis.ValueToPixel(_minValue);
                var rect = new Rectangle(x - 3, pulseViewBounds.Y - 3 + y, 6, 6);
                if (rect.Top > (pulseViewBounds.Bottom - 5))
                    rect.Y = pulseViewBounds.Bottom - 5;

                return rect;
            }
        }

        /// <summary>
        /// Same construction and bottom clamp as MinValueBounds, using the maximum's time and
        /// value.
        /// </summary>
        private Rectangle MaxValueBounds
        {
            get
            {
                var pulseViewBounds = _pulseView.LayoutBounds;
                var x = ((int)Info.TimeAxis.DateToPixel(_maxValueTime));
                var y = (int)_pulseView.ValueAxis.ValueToPixel(_maxValue);
                var rect = new Rectangle(x - 3, pulseViewBounds.Y - 3 + y, 6, 6);
                if (rect.Top > (pulseViewBounds.Bottom - 5))
                    rect.Y = pulseViewBounds.Bottom - 5;

                return rect;
            }
        }

        /// <summary>
        /// Lays out three 49x27 boxes centered in the results column, 2 px apart: average, max, min
        /// from left to right. With width 300 the span is 151, the offset 150 - 75 = 75, and the
        /// boxes start at X = 75, 126 and 177.
        /// </summary>
        public override void DrawResults(System.Drawing.Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);

            Rectangle bounds = LayoutBounds;
            bounds.Width = resultsWidth;

            int iBoxWidth = 49;
            int iOffset = (bounds.Width / 2) - (((iBoxWidth * 3) + 4) / 2);
            _averageBounds = new Rectangle(iOffset, bounds.Y + 4, iBoxWidth, 27);
            _maxBounds = _averageBounds;
            _minBounds = _averageBounds;

            _maxBounds.X = _averageBounds.Right + 2;
            _minBounds.X = _maxBounds.Right + 2;

            // Caption areas sit just under the boxes, one pixel wider on each side, and reach to
            // the bottom of the view.
            Rectangle outerBounds = _averageBounds;
            outerBounds.Inflate(1, 1);
            outerBounds.Y = _maxBounds.Bottom + 1;
            outerBounds.Height = bounds.Bottom - outerBounds.Top;
            Rectangle outerBounds_max = _maxBounds;
            outerBounds_max.Inflate(1, 1);
            outerBounds_max.Y = _maxBounds.Bottom + 1;
            outerBounds_max.Height = bounds.Bottom - outerBounds_max.Top;
            Rectangle outerBounds_min = _minBounds;
            outerBounds_min.Inflate(1, 1);
            outerBounds_min.Y = _minBounds.Bottom + 1;
            outerBounds_min.Height = bounds.Bottom - outerBounds_min.Top;

            string min = Resources.Strings.MinValue;
            string max = Resources.Strings.MaxValue;
            string ave = Resources.Strings.AverageValue;
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.NoClipping | TextFormatFlags.WordBreak;
            Font font = new Font("Tahoma", 7, FontStyle.Regular);

            //min, max, ave 
            outerBounds.Y -= 2;
            outerBounds_max.Y -= 2;
            outerBounds_min.Y -= 2;
            string max_text = "";
            // The -1 sentinel becomes empty badge text instead of "-1".
            if (_maxValue != -1)
            {
                max_text = _maxValue.ToString(("F0"));
            }

            string min_text = "";
            if (_minValue != -1)
            {
                min_text = _minValue.ToString(("F0"));
            }
            GelLabelRenderer.Draw(canvas, _minColor, _maxBounds, max_text); // max value && min backgorund
            GelLabelRenderer.Draw(canvas, _averageColor, _averageBounds, _averageValue); // ave value && ave background
            GelLabelRenderer.Draw(canvas, _maxColor, _minBounds, min_text); // min value && max background


            // With the earlier -2 this puts every caption top exactly at the boxes' bottom edge
            // (Bottom + 1 - 2 + 1).
            outerBounds.Y += 1;
            outerBounds_max.Y += 1;
            outerBounds_min.Y += 1;
            //ave
            TextRenderer.DrawText(canvas, ave, font, outerBounds, Color.Black, Color.Transparent, flags); // average name
            // max
            TextRenderer.DrawText(canvas, max, font, outerBounds_max, Color.Black, Color.Transparent, flags); // max name
            // min
            TextRenderer.DrawText(canvas, min, font, outerBounds_min, Color.Black, Color.Transparent, flags); // min name
            font.Dispose();
        }

        /// <summary>
        /// Checked in the order min, max, average; a point outside all three goes to the base
        /// class.
        /// </summary>
        public override Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            if(_minBounds.Contains(location))
            {
                return new Pair<string, Rectangle>(Resources.Strings.MinPulseValueTooltip, _minBounds);
            }
            else if(_maxBounds.Contains(location))
            {
                return new Pair<string, Rectangle>(Resources.Strings.MaxPulseValueTooltip, _maxBounds);
            }
            else if(_averageBounds.Contains(location))
            {
                string averageValueTooltip = Resources.Strings.AveragePuseValueTooltip;
                // One particular localized wording of the average tooltip is swapped for a shorter
                // phrase; any other text passes through as it is.
                if (averageValueTooltip == "Affiche la valeur de pulsation moyenne")
                    averageValueTooltip = "Valeur de la pulsation moyenne";

                return new Pair<string, Rectangle>(averageValueTooltip, _averageBounds);
            }

            return base.GetResultToolTip(location);
        }

        /// <summary>
        /// High is printed at the top, vertically centered on the top edge, and Low just above the
        /// bottom edge, both right-aligned 1 px inside the axis area, each with a 2-px tick.
        /// </summary>
        public override void DrawAxis(System.Drawing.Graphics canvas, int axisWidth, bool isPrinting)
        {
            base.DrawAxis(canvas, axisWidth, isPrinting);

            Rectangle bounds = _pulseView.Bounds;
            bounds.Width = axisWidth;

            string min = _pulseView.ValueAxis.Low.ToString();
            string max = _pulseView.ValueAxis.High.ToString();
            Font font = new Font("Tahoma", 6, FontStyle.Regular);
            SizeF min_ = canvas.MeasureString(min, font);
            SizeF max_ = canvas.MeasureString(max, font);
            float offsetMax = (float)(max_.Height / 2);

            canvas.DrawString(max, font, Brushes.Gray, new PointF(bounds.Right - 1 - max_.Width, bounds.Top - offsetMax));
            canvas.DrawString(min, font, Brushes.Gray, new PointF(bounds.Right - 1 - min_.Width, bounds.Bottom - min_.Height + 1));

            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right - 2, bounds.Top));
            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Bottom - 1), new PointF(bounds.Right - 2, bounds.Bottom - 1));

            font.Dispose();
        }

        /// <summary>
        /// The white background and border are drawn before the null check, so with no histogram
        /// the tooltip is an empty white box.
        /// </summary>
        public override void OnResultTooltipDraw(System.Windows.Forms.DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
            Rectangle bounds = e.Bounds;
            bounds.Inflate(-10, -10);

            NPlot.Windows.PlotSurface2D plotSurface = new NPlot.Windows.PlotSurface2D();
            plotSurface.Size = e.Bounds.Size;
            NPlot.LinePlot histogramPlot = new NPlot.LinePlot();
            var yvalues = new List<double>();
            var xvalues = new List<double>();
            double maxyvalue = double.MinValue;

            if (_pulseHistogram == null)
                return;

            foreach(var bin in _pulseHistogram.Bins)
            {
                // Each bin's share becomes a percent, e.g. 0.123 gives 12.3.
                var val = (float)(100 * bin.Percentage);
                yvalues.Add(val);
                xvalues.Add(bin.Range.Center);
                if (val > maxyvalue)
                    maxyvalue = val;
            }

            histogramPlot.DataSource = yvalues;
            histogramPlot.AbscissaData = xvalues;
            histogramPlot.Pen = new Pen(Color.Blue, 2f);
            plotSurface.Add(histogramPlot);
            plotSurface.XAxis1.Label = CommonStrings.Strings.PulseAndUnit;
            // The x range runs from the first bin's low edge to the last bin's high edge, so at
            // least one bin is needed here.
            plotSurface.XAxis1.WorldMin = _pulseHistogram.Bins[0].Range.Low;
            plotSurface.XAxis1.WorldMax = _pulseHistogram.Bins[_pulseHistogram.Bins.Length - 1].Range.High;
            plotSurface.YAxis1.WorldMin = 0;
            // The y top is rounded up to a multiple of 5: 12.3 gives 15, and 15 stays 15.
            plotSurface.YAxis1.WorldMax = 5d * Math.Ceiling(maxyvalue / 5d);
            plotSurface.YAxis1.Label = CommonStrings.Strings.Unit_Percent;
            histogramPlot.Label = CommonStrings.Strings.Pulse + " " + Resources.Strings.Histogram;

            // Drawn into the tooltip bounds shrunk by 10 px on each side, leaving a white margin.
            plotSurface.Draw(e.Graphics, bounds);
        }

        /// <summary>
        /// Draws translucent rings over the trace at the minimum and maximum: orange-red normally,
        /// green while either ring is hovered.
        /// </summary>
        public override void DrawInTopLayer(System.Drawing.Graphics canvas)
        {
            base.DrawInTopLayer(canvas);

            try
            {
                canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

                // Both times are MinValue until results are computed, and then no rings are drawn.
                if (_minValueTime != DateTime.MinValue && _maxValueTime != DateTime.MinValue)
                {
                    Color col = Color.OrangeRed;
                    if (_mouseInMin || _mouseInMax)
                        col = Color.Green;
                    using (Pen p = new Pen(Color.FromArgb(140, col), 2f))
                    {
                        Rectangle bounds = LayoutBounds;
            
                        bounds = _pulseView.LayoutBounds;
                        // A ring is drawn only if it touches the trace area extended 3 px above
                        // and below.
                        bounds.Inflate(0, 3);

                        Rectangle rect = MinValueBounds;
                        if (bounds.IntersectsWith(rect))
                        {
                            canvas.DrawEllipse(p, rect);
                        }

                        rect = MaxValueBounds;
                        if (bounds.IntersectsWith(rect))
                        {
                            canvas.DrawEllipse(p, rect);
                        }
                    }

                    canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }
            }
            catch { }
        }

        public override bool SupportsResultsToolTip { get { return true; } }

        /// <summary>
        /// Leaves all earlier results untouched when the trace has no signal.
        /// </summary>
        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, StatsInPeriod reportStats)
        {
            if (_pulseView.Signal == null)
                return;

            // A new histogram on every update, so bins never carry counts from an earlier period.
            _pulseHistogram = new Histogram(40, 120, 1);
            // The reader walks the signal over the report period and raises ReceiveData for each
            // block it reads; the handler is attached before Read so every block reaches the
            // histogram.
            var reader = new SignalReader(_pulseView.Signal, 1000, new Period(reportStats.Period));
            reader.ReceiveData += (sender2, args) =>
            {
                _pulseHistogram.Add(args.Data);
            };
            reader.Read();

            // Statistics use only in-bed time and samples in (20, 200], so 15 or 210 are ignored;
            // the histogram above sees every sample of the report period.
            var stats = reportStats.InBed.Signal(_pulseView.Signal)[x => x > 20 && x <= 200];
            var mins = stats.Min;
            var maxs = stats.Max;
            var aves = stats.Average;

            _minValueTime = mins.Time;
            _maxValueTime = maxs.Time;

            // NaN means no sample passed the filter; the badge then shows empty text on a gray
            // fill.
            if (double.IsNaN(mins.Value))
            {
                _minValue = -1;
                _minColor = Color.LightGray;
            }
            else
            {
                _minValue = mins.Value;
                _minColor = Color.DarkSeaGreen;
            }

            if (double.IsNaN(maxs.Value))
            {
                _maxValue = -1;
                _maxColor = Color.LightGray;
            }
            else
            {
                _maxValue = maxs.Value;
                _maxColor = Color.DarkSeaGreen;
            }

            if (double.IsNaN(aves))
            {
                _averageValue = "";
                _averageColor = Color.LightGray;
            }
            else
            {
                _averageValue = aves.ToString("F0");
                _averageColor = Color.DarkSeaGreen;
            }
            
            base.UpdateResultValues(interpreter, parameters, reportStats);
        }
    }
}
