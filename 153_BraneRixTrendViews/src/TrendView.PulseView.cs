/*
 * Shows the pulse row of the trend display: a pulse chart scaled from 40 to 100, three result
 * labels, a hover tooltip that plots a pulse histogram, and circle markers at the times of the
 * lowest and highest pulse. UpdateResultValues reads the in-bed statistics and raw samples and
 * stores values, colors and times. DrawResults then lays out the label rectangles that
 * ResultViewMouseDown and GetResultToolTip hit-test later. MouseMove tracks whether the pointer is
 * over a chart marker, and MouseDown and DrawInTopLayer use that state to move the workspace sync
 * time or recolor the markers. A value of -1 and DateTime.MinValue mark a missing extreme.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using NPlot;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.Statistics;
using Lorvitor.ScoringEngine.Core;

#endregion

namespace BraneRix.TrendViews
{
    public class PulseView : GroupView
    {
        ISignal _pulseSignal;
        SignalView _pulseView;
        /// <summary>
        /// All three colors start as light gray and change to dark sea green once
        /// UpdateResultValues finds a valid value.
        /// </summary>
        Color _minColor = Color.LightGray;
        Color _maxColor = Color.LightGray;
        Color _averageColor = Color.LightGray;
        /// <summary>
        /// Each value is -1 when no value is available, and DrawResults then leaves its label
        /// blank.
        /// </summary>
        double _minValue;
        double _maxValue;
        /// <summary>
        /// Each time is DateTime.MinValue when unknown. Click handlers skip jumping and
        /// DrawInTopLayer skips the markers in that case.
        /// </summary>
        DateTime _maxValueTime;
        DateTime _minValueTime;
        string _averageValue;
        /// <summary>
        /// The histogram is rebuilt on each UpdateResultValues call and stays null until the first
        /// call with pulse data, so the tooltip draws nothing earlier.
        /// </summary>
        Histogram _pulseHistogram;
        /// <summary>
        /// The label rectangles are set by DrawResults, so hit tests before the first draw see
        /// empty rectangles.
        /// </summary>
        Rectangle _minBounds;
        Rectangle _maxBounds;
        Rectangle _averageBounds;
        /// <summary>
        /// Hover flags are kept by MouseMove and cleared when the statistics come back empty.
        /// </summary>
        bool _mouseInMin;
        bool _mouseInMax;

        public PulseView(SleepPlotInfo info)
            : base(info)
        {
            _pulseSignal = SignalUtility.GetPulseSignal(Info.Workspace);
            // Without a pulse signal the row is hidden and no chart or axis label is set up.
            if (_pulseSignal != null)
            {
                _pulseView = new SignalView(Color.FromArgb(120, 123, 171), _pulseSignal, Info, 40);
                _pulseView.ValueAxis.SetLowHigh(40, 100);
                _pulseView.YMargin += 5;
                AddChild(_pulseView);
                AxisLabel = Resources.Strings.Pulse;
                AxisImage = Properties.Resources.pulseIcon;
                TextMargin = 2;
            }
            else
            {
                Visible = false;
            }
        }

        /// <summary>
        /// A click on a result label moves the workspace sync time to when that extreme occurred
        /// and asks for a full redraw. If the point is in neither label, nothing happens.
        /// </summary>
        public override void ResultViewMouseDown(Point location)
        {
            if (_minBounds.Contains(location) && _minValueTime != DateTime.MinValue)
            {
                Info.Workspace.SetSyncTime(null, _minValueTime);
                Info.RaiseViewNeedsRedraw(null);
            }
            if (_maxBounds.Contains(location) && _maxValueTime != DateTime.MinValue)
            {
                Info.Workspace.SetSyncTime(null, _maxValueTime);
                Info.RaiseViewNeedsRedraw(null);
            }
        }

        /// <summary>
        /// Uses the hover state from MouseMove instead of testing pt again. It returns true to
        /// report the click as handled, and it checks the minimum marker first.
        /// </summary>
        public override bool MouseDown(Point pt, MouseButtons whichButton)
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
        /// A redraw is requested only when a hover flag actually changes, not on every mouse move
        /// over the chart.
        /// </summary>
        public override void MouseMove(Point pt)
        {
            Rectangle rect = MinValueBounds;
            if (rect.Contains(pt))
            {
                if (!_mouseInMin)
                {
                    _mouseInMin = true;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            else
            {
                if (_mouseInMin)
                {
                    _mouseInMin = false;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            rect = MaxValueBounds;
            if (rect.Contains(pt))
            {
                if (!_mouseInMax)
                {
                    _mouseInMax = true;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
            else
            {
                if (_mouseInMax)
                {
                    _mouseInMax = false;
                    Info.RaiseViewNeedsRedraw(this);
                }
            }
        }

        /// <summary>
        /// A 6 by 6 hit box is centered on the minimum's time and value in chart pixels. If its top
        /// would fall below chartRect.Bottom - 5, it is clamped. For example, with a bottom of 100
        /// and a computed top of 98, Y becomes 95, which keeps values below the axis range on
        /// screen.
        /// </summary>
        Rectangle MinValueBounds
        {
            get
            {
                Rectangle chartRect = _pulseView.LayoutBounds;
                int x = (int)Info.TimeAxis.DateToPixel(_minValueTime);
                int y = (int)_pulseView.ValueAxis.ValueToPixel(_minValue);
                Rectangle rect = new Rectangle(x - 3, chartRect.Y - 3 + y, 6, 6);
                if (rect.Top > chartRect.Bottom - 5)
                {
                    rect.Y = chartRect.Bottom - 5;
                }
                return rect;
            }
        }

        /// <summary>
        /// This is the same 6 by 6 box and bottom clamp as MinValueBounds, but placed at the
        /// maximum's time and value.
        /// </summary>
        Rectangle MaxValueBounds
        {
            get
            {
                Rectangle chartRect = _pulseView.LayoutBounds;
                int x = (int)Info.TimeAxis.DateToPixel(_maxValueTime);
                int y = (int)_pulseView.ValueAxis.ValueToPixel(_maxValue);
                Rectangle rect = new Rectangle(x - 3, chartRect.Y - 3 + y, 6, 6);
                if (rect.Top > chartRect.Bottom - 5)
                {
                    rect.Y = chartRect.Bottom - 5;
                }
                return rect;
            }
        }

        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);
            Rectangle layoutRect = LayoutBounds;
            layoutRect.Width = resultsWidth;
            int itemWidth = 49;
            // Three 49 px labels with 2 px gaps are centered on the width alone. For a width of
            // 200, x = 100 - 151/2 = 25, so average spans 25 to 74, the next label starts at 76,
            // and the last starts at 127.
            int x = (layoutRect.Width / 2) - ((itemWidth * 3 + 4) / 2);
            _averageBounds = new Rectangle(x, layoutRect.Y + 4, itemWidth, 27);
            _maxBounds = _averageBounds;
            _minBounds = _averageBounds;
            _maxBounds.X = _averageBounds.Right + 2;
            _minBounds.X = _maxBounds.Right + 2;

            // Each caption rectangle is the label widened by 1 px on every side and starts just
            // below the labels, reaching to the layout bottom. With the -2 and +1 shifts below,
            // each caption ends up 1 px higher than that start.
            Rectangle rectAverage = _averageBounds;
            rectAverage.Inflate(1, 1);
            rectAverage.Y = _maxBounds.Bottom + 1;
            rectAverage.Height = layoutRect.Bottom - rectAverage.Top;
            Rectangle rectMax = _maxBounds;
            rectMax.Inflate(1, 1);
            rectMax.Y = _maxBounds.Bottom + 1;
            rectMax.Height = layoutRect.Bottom - rectMax.Top;
            Rectangle rectMin = _minBounds;
            rectMin.Inflate(1, 1);
            rectMin.Y = _minBounds.Bottom + 1;
            rectMin.Height = layoutRect.Bottom - rectMin.Top;

            string minLabel = Resources.Strings.MinValue;
            string maxLabel = Resources.Strings.MaxValue;
            string averageLabel = Resources.Strings.AverageValue;

            rectAverage.Y -= 2;
            rectMax.Y -= 2;
            rectMin.Y -= 2;

            string maxValue = "";
            // -1 is the marker for a missing value, so it shows as an empty label. Any other value
            // is printed as a whole number.
            if (_maxValue != -1)
            {
                maxValue = _maxValue.ToString("F0");
            }
            string minValue = "";
            if (_minValue != -1)
            {
                minValue = _minValue.ToString("F0");
            }
            // The middle rectangle gets the maximum text with _minColor, and the rightmost
            // rectangle gets the minimum text with _maxColor. The captions follow the same order:
            // average, max, min.
            GelLabelRenderer.Draw(canvas, _minColor, _maxBounds, maxValue);
            GelLabelRenderer.Draw(canvas, _averageColor, _averageBounds, _averageValue);
            GelLabelRenderer.Draw(canvas, _maxColor, _minBounds, minValue);
            rectAverage.Y += 1;
            rectMax.Y += 1;
            rectMin.Y += 1;
            DrawResultsLabel(canvas, averageLabel, rectAverage, isPrinting);
            DrawResultsLabel(canvas, maxLabel, rectMax, isPrinting);
            DrawResultsLabel(canvas, minLabel, rectMin, isPrinting);
        }

        public override bool SupportsResultsToolTip
        {
            get { return true; }
        }

        /// <summary>
        /// Hit-tests the label rectangles from the last DrawResults: minimum first, then maximum,
        /// then average. Points outside all three fall back to the base tooltip.
        /// </summary>
        public override BraneRix.ComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            if (_minBounds.Contains(location))
            {
                return new BraneRix.ComponentModel.Pair<string, Rectangle>(Resources.Strings.MinPulseValueTooltip, _minBounds);
            }
            if (_maxBounds.Contains(location))
            {
                return new BraneRix.ComponentModel.Pair<string, Rectangle>(Resources.Strings.MaxPulseValueTooltip, _maxBounds);
            }
            if (_averageBounds.Contains(location))
            {
                return new BraneRix.ComponentModel.Pair<string, Rectangle>(Resources.Strings.AveragePuseValueTooltip, _averageBounds);
            }
            return base.GetResultToolTip(location);
        }

        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            base.DrawAxis(canvas, axisWidth, isPrinting);
            // The low and high axis values are drawn at the bottom and top of the chart,
            // right-aligned in the axis column, with a 2 px tick at each end.
            Rectangle chartArea = _pulseView.Bounds;
            chartArea.Width = axisWidth;
            string sLow = _pulseView.ValueAxis.Low.ToString();
            string sHigh = _pulseView.ValueAxis.High.ToString();
            Font smallerFont = new Font("Tahoma", 6, FontStyle.Regular);
            SizeF lowSize = canvas.MeasureString(sLow, smallerFont);
            SizeF highSize = canvas.MeasureString(sHigh, smallerFont);
            float offsetHigh = highSize.Height / 2;
            canvas.DrawString(sHigh, smallerFont, Brushes.Gray, new PointF(chartArea.Right - 1 - highSize.Width, chartArea.Top - offsetHigh));
            canvas.DrawString(sLow, smallerFont, Brushes.Gray, new PointF(chartArea.Right - 1 - lowSize.Width, chartArea.Bottom - lowSize.Height + 1));
            canvas.DrawLine(Pens.Gray, new PointF(chartArea.Right, chartArea.Top), new PointF(chartArea.Right - 2, chartArea.Top));
            canvas.DrawLine(Pens.Gray, new PointF(chartArea.Right, chartArea.Bottom - 1), new PointF(chartArea.Right - 2, chartArea.Bottom - 1));
            smallerFont.Dispose();
        }

        public override void OnResultTooltipDraw(DrawToolTipEventArgs e)
        {
            // A white, light-gray-bordered background is painted before the null check, so an
            // empty box still appears before any data has loaded.
            e.DrawBackground();
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
            Rectangle plotArea = e.Bounds;
            plotArea.Inflate(-10, -10);
            if (_pulseHistogram == null)
            {
                return;
            }

            // Histogram
            NPlot.Windows.PlotSurface2D plotSurface = new NPlot.Windows.PlotSurface2D();
            plotSurface.Size = e.Bounds.Size;
            NPlot.LinePlot lp = new LinePlot();
            List<double> data = new List<double>();
            List<double> ordinate = new List<double>();
            double maxperc = double.MinValue;
            // Each bin adds one point: x is the bin's lower bound and y is its share in percent.
            // The largest share is tracked for the y-axis scale.
            foreach (HistogramBin bin in _pulseHistogram.Bins)
            {
                float percentage = (float)(100.0 * bin.Percentage);
                data.Add(percentage);
                ordinate.Add(bin.Range.Low);
                if (percentage > maxperc)
                {
                    maxperc = percentage;
                }
            }

            lp.DataSource = data;
            lp.AbscissaData = ordinate;
            lp.Pen = new Pen(Color.Blue, 2f);
            plotSurface.Add(lp);
            plotSurface.XAxis1.Label = BraneRix.CommonStrings.Strings.PulseAndUnit;
            plotSurface.XAxis1.WorldMin = _pulseHistogram.Range.Low;
            plotSurface.XAxis1.WorldMax = _pulseHistogram.Range.High;
            plotSurface.YAxis1.WorldMin = 0;
            // Rounds the top of the y-axis up to a multiple of 5. For example, a 12.3 % peak gives
            // a maximum of 15 and an exact 10 % stays at 10.
            plotSurface.YAxis1.WorldMax = 5.0 * (Math.Ceiling(maxperc / 5.0));
            plotSurface.YAxis1.Label = BraneRix.CommonStrings.Strings.Unit_Percent;
            lp.Label = BraneRix.CommonStrings.Strings.Pulse + " " + Resources.Strings.Histogram;
            plotSurface.Draw(e.Graphics, plotArea);
        }

        public override void DrawInTopLayer(Graphics canvas)
        {
            base.DrawInTopLayer(canvas);
            try
            {
                canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // The markers are drawn only when both extreme times are known, in
                // semi-transparent orange-red. They turn green while the pointer is over either
                // marker.
                if (_minValueTime != DateTime.MinValue && _maxValueTime != DateTime.MinValue)
                {
                    Color color = Color.OrangeRed;
                    if (_mouseInMin || _mouseInMax)
                    {
                        color = Color.Green;
                    }
                    using (Pen pen = new Pen(Color.FromArgb(140, color), 2))
                    {
                        Rectangle bounds = LayoutBounds;
                        bounds = _pulseView.LayoutBounds;
                        // A marker is drawn only if it overlaps the chart area extended 3 px above
                        // and below, so markers far outside the chart are not drawn.
                        bounds.Inflate(0, 3);
                        Rectangle r = MinValueBounds;
                        if (bounds.IntersectsWith(r))
                        {
                            canvas.DrawEllipse(pen, r);
                        }
                        r = MaxValueBounds;
                        if (bounds.IntersectsWith(r))
                        {
                            canvas.DrawEllipse(pen, r);
                        }
                    }
                    canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }
            }
            catch 
            { 
                
            }

        }


        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            // With no pulse signal or no recorded sessions, all previous results are kept and the
            // base update is not called.
            if (_pulseSignal == null || _pulseSignal.Sessions.Count == 0)
            {
                return;
            }
            IStatistics stats = reportPeriod.InBed;
            // The histogram covers 40 to 120 with a step of 1. The reader's data handler must be
            // attached before Read so that every block read from the in-bed period is added.
            _pulseHistogram = new Histogram(40.0, 120, 1);
            SignalReader reader = new SignalReader(_pulseSignal, 1000, new Period(stats.Periods.From, stats.Periods.To));
            reader.ReceiveData += delegate(object sender,SignalReader.SignalReaderEventArgs args)
            {
                _pulseHistogram.Add(args.Data);
            };
            reader.Read();

            // Only samples above 20 and up to 200 count toward the minimum, maximum and average.
            ISignalStatistics pulseStatistics = stats.Signal(_pulseSignal)[x => x > 20 && x <= 200];
            // Without a minimum the values, colors and times are cleared, so DrawResults shows
            // blank labels.
            if (pulseStatistics == null || pulseStatistics.Min == null)
            {
                _minValue = -1;
                _maxValue = -1;
                _averageValue = "";
                _minColor = Color.LightGray;
                _maxColor = Color.LightGray;
                _averageColor = Color.LightGray;
                _minValueTime = DateTime.MinValue;
                _maxValueTime = DateTime.MinValue;
                _mouseInMin = false;
                _mouseInMax = false;
                return;
            }

            // The value and its time are read separately, so each marker and click target points
            // to the moment the extreme occurred.
            double minValue = pulseStatistics.Min.Value;
            _minValueTime = pulseStatistics.Min.Time;
            double maxValue = pulseStatistics.Max.Value;
            _maxValueTime = pulseStatistics.Max.Time;
            double averageValue = pulseStatistics.Average;
            // Each NaN statistic is turned into the -1 marker or an empty string and light gray,
            // so its label shows blank instead of "NaN".
            if (double.IsNaN(minValue))
            {
                _minValue = -1;
                _minColor = Color.LightGray;
            }
            else
            {
                _minValue = minValue;
                _minColor = Color.DarkSeaGreen;
            }
            if (double.IsNaN(maxValue))
            {
                _maxValue = -1;
                _maxColor = Color.LightGray;
            }
            else
            {
                _maxValue = maxValue;
                _maxColor = Color.DarkSeaGreen;
            }
            if (double.IsNaN(averageValue))
            {
                _averageValue = "";
                _averageColor = Color.LightGray;
            }
            else
            {
                _averageValue = averageValue.ToString("F0");
                _averageColor = Color.DarkSeaGreen;
            }
            base.UpdateResultValues(reportPeriod);
        }
    }
}
