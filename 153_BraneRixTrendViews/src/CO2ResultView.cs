/*
 * Shows end-tidal CO2 for a sleep report as a trace on a fixed 30 to 80 axis, two colored boxes
 * for the average and maximum values, a circle at the time of the maximum, and a histogram
 * tooltip. The constructor looks up the CO2 signal in the workspace and hides the whole group when
 * there is none. UpdateResultValues must run before the results are drawn or the tooltip opens. It
 * fills the histogram over the in-bed period and stores the average, the maximum and its time, and
 * the box colors. DrawResults, DrawInTopLayer and OnResultTooltipDraw then read these values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.Statistics;
using System.Windows.Forms;

namespace BraneRix.TrendViews
{
    public class CO2ResultView : GroupView
    {
        /// <summary>
        /// Null when the workspace has no CO2 signal; in that case the view stays hidden and
        /// _co2view is never created.
        /// </summary>
        private ISignal _co2signal;

        /// <summary>
        /// NaN means there is no value for the period, and DrawResults then shows an empty box.
        /// Both summary values go back to NaN whenever the histogram comes out empty.
        /// </summary>
        private double _etCO2AverageAll = double.NaN;
        private double _etCO2MaximumAll = double.NaN;
        private Rectangle _etCO2AverageBounds;
        private Rectangle _etcO2MaximumBounds;

        /// <summary>
        /// Built anew on each UpdateResultValues call, and null until the first call.
        /// </summary>
        private Histogram _etCO2Histogram = null;
        /// <summary>
        /// DateTime.MinValue means no maximum is known; DrawInTopLayer draws the circle only when
        /// the time differs from it.
        /// </summary>
        private DateTime _etCO2MaxTime = DateTime.MinValue;
        /// <summary>
        /// Gray is used until values exist; after that, the color comes from
        /// ReportFormat.GetETCO2Color for each value.
        /// </summary>
        private Color _etCO2AverageColor = Color.LightGray;
        private Color _etCO2MaximumColor = Color.LightGray;
        private SignalView _co2view;

        public CO2ResultView(SleepPlotInfo info)
            : base(info)
        {
            _co2signal = SignalUtility.GetCO2Signal(Info.Workspace);

            if(_co2signal != null)
            {
                _co2view = new SignalView(Color.FromArgb(120, 123, 171), _co2signal, Info, 42);
                // This 30 to 80 range is the same range used by the histogram and by the value
                // filter in UpdateResultValues.
                _co2view.ValueAxis.SetLowHigh(30, 80);

                _co2view.YMargin += 5;

                AddChild(_co2view);
                _co2view.AxisImage = global::BraneRix.TrendViews.Properties.Resources.co2;

                // The early return keeps the view visible, so the line after the block runs only
                // when no CO2 signal was found.
                Visible = true;

                return;
            }

            Visible = false;

        }



        /// <summary>
        /// Places two 71 by 27 pixel boxes side by side, 3 pixels apart, centered in the results
        /// column, and draws the formatted average and maximum in them with captions below.
        /// Example: with resultsWidth 200 the combined width is 71 + 71 + 3 = 145, so the average
        /// box starts at Left + 100 - 72 = Left + 28 and the maximum box at Left + 28 + 71 + 3 =
        /// Left + 102.
        /// </summary>
        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);

            Rectangle layoutbounds = LayoutBounds;

            Rectangle bounds = layoutbounds;
            // Only the width is replaced; the left, top and height still come from the layout
            // bounds.
            bounds.Width = resultsWidth;

            _etCO2AverageBounds = new Rectangle(bounds.Left + 2, bounds.Top + 5, 71, 27);
            _etcO2MaximumBounds = new Rectangle(bounds.Left + 2, bounds.Top + 5, 71, 27);
            _etCO2AverageBounds.X = bounds.X + (bounds.Width / 2 - (_etCO2AverageBounds.Width + _etcO2MaximumBounds.Width + 3) / 2);
            _etcO2MaximumBounds.X = _etCO2AverageBounds.Right + 3;

            string avgValue = string.Empty;
            string maxValue = string.Empty;

            // A NaN value leaves its text empty, so the box is drawn without a number.
            if (!double.IsNaN(_etCO2AverageAll))
            {
                avgValue = ReportFormat.Value(_etCO2AverageAll);
            }

            if (!double.IsNaN(_etCO2MaximumAll))
            {
                maxValue = ReportFormat.Value(_etCO2MaximumAll);
            }

            GelLabelRenderer.Draw(canvas, _etCO2AverageColor, _etCO2AverageBounds, avgValue);
            GelLabelRenderer.Draw(canvas, _etCO2MaximumColor, _etcO2MaximumBounds, maxValue);

            string avgLabel = BraneRix.TrendViews.Resources.Strings.CO2Average;
            string maxLabel = BraneRix.TrendViews.Resources.Strings.CO2Maximum;

            // Both caption rectangles start at the bottom of the average box and extend one pixel
            // past their box on each side. Their height is what remains of the layout height minus
            // 2 pixels.
            Rectangle labelBoundsAvg = new Rectangle(_etCO2AverageBounds.X - 1, _etCO2AverageBounds.Bottom, _etCO2AverageBounds.Width + 2, layoutbounds.Height - _etCO2AverageBounds.Bottom - 2);
            Rectangle labelBoundsMax = new Rectangle(_etcO2MaximumBounds.X - 1, _etCO2AverageBounds.Bottom, _etcO2MaximumBounds.Width + 2, layoutbounds.Height - _etCO2AverageBounds.Bottom - 2);

            // For these two localized average captions, the text is replaced by a shorter word
            // without the CO2 prefix.
            if (avgLabel == "CO2 Durchschnitt")
            {
                avgLabel = "Durchschnitt";
            }

            if (avgLabel == "Promedio de CO2")
            {
                avgLabel = "Promedio";
            }

            DrawResultsLabel(canvas, avgLabel, labelBoundsAvg, isPrinting);
            DrawResultsLabel(canvas, maxLabel, labelBoundsMax, isPrinting);
        }

        /// <summary>
        /// Writes the axis high value at the top edge of the trace and the low value at the bottom
        /// edge, right-aligned one pixel inside the axis column, and adds a 2-pixel tick at each
        /// end. The font is created on each call and disposed at the end.
        /// </summary>
        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            base.DrawAxis(canvas, axisWidth, isPrinting);

            Rectangle bounds = _co2view.Bounds;
            bounds.Width = axisWidth;

            double lowValue = _co2view.ValueAxis.Low;
            string lowText = lowValue.ToString();
            string highText = _co2view.ValueAxis.High.ToString();
            Font font = new Font("Tahoma", 6.0f, FontStyle.Regular);
            SizeF lowSize = canvas.MeasureString(lowText, font);
            SizeF highSize = canvas.MeasureString(highText, font);
            // The high label is centered vertically on the top edge; the low label sits just above
            // the bottom edge.
            float halfHighHeight = highSize.Height / 2;

            canvas.DrawString(highText, font, Brushes.Gray, new PointF(bounds.Right - 1 - highSize.Width, bounds.Top - halfHighHeight));
            canvas.DrawString(lowText, font, Brushes.Gray, new PointF(bounds.Right - 1 - lowSize.Width, bounds.Bottom - lowSize.Height + 1));

            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Top), new PointF(bounds.Right - 2, bounds.Top));
            canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Bottom - 1), new PointF(bounds.Right - 2, bounds.Bottom - 1));

            font.Dispose();
        }

        /// <summary>
        /// Builds an NPlot line chart from the histogram, with each bin's lower bound on x and its
        /// share in percent on y. It depends on UpdateResultValues having filled _etCO2Histogram.
        /// </summary>
        public override void OnResultTooltipDraw(DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.Graphics.FillRectangle(Brushes.White, e.Bounds);
            e.Graphics.DrawRectangle(Pens.LightGray, 0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);


            Rectangle bounds = e.Bounds;
            // The plot is inset 10 pixels on every side inside the tooltip frame, which fills the
            // full bounds.
            bounds.Inflate(-10, -10);

            NPlot.Windows.PlotSurface2D surface = new NPlot.Windows.PlotSurface2D();
            surface.Size = e.Bounds.Size;

            NPlot.LinePlot lineplot1 = new NPlot.LinePlot();
            List<double> aset = new List<double>();
            List<double> bset = new List<double>();
            double max = double.MinValue;
            foreach (HistogramBin bin in _etCO2Histogram.Bins)
            {
                // Percentage is scaled by 100, so a bin that holds a quarter of the samples is
                // plotted at 25.
                float binPercent = (float)(100.0 * bin.Percentage);
                aset.Add(binPercent);
                bset.Add(bin.Range.Low);

                if (binPercent > max)
                {
                    max = binPercent;
                }
            }

            lineplot1.DataSource = aset;
            lineplot1.AbscissaData = bset;
            lineplot1.Pen = new Pen(Color.Blue, 2f);
            surface.Add(lineplot1);

            surface.XAxis1.Label = CommonStrings.Strings.EtCO2_EtCO2Unit;
            surface.XAxis1.WorldMin = _etCO2Histogram.Range.Low;
            surface.XAxis1.WorldMax = _etCO2Histogram.Range.High;
            surface.YAxis1.WorldMin = 0;
            // The y-axis top is the largest bin share rounded up to a multiple of 5: a maximum of
            // 12.3 gives 15, and a maximum of 20 stays 20.
            surface.YAxis1.WorldMax = 5.0 * Math.Ceiling(max / 5.0);
            surface.YAxis1.Label = CommonStrings.Strings.Unit_Percent;
            lineplot1.Label = CommonStrings.Strings.EtCO2 + " " + BraneRix.TrendViews.Resources.Strings.Histogram;
            surface.Draw(e.Graphics, bounds);
        }

        /// <summary>
        /// Circles the maximum etCO2 on the trace. The x position comes from the time axis at
        /// _etCO2MaxTime, and the y position from the trace's value axis, offset by the trace's
        /// top. The 6 by 6 circle is drawn only when it lies entirely inside the trace's layout
        /// bounds, so a maximum outside the visible range draws nothing. Exceptions thrown in this
        /// block are caught and discarded.
        /// </summary>
        public override void DrawInTopLayer(Graphics canvas)
        {
            base.DrawInTopLayer(canvas);

            try
            {
                canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                if (_etCO2MaxTime != DateTime.MinValue)
                {
                    using (Pen circlePen = new Pen(Color.FromArgb(140, Color.OrangeRed), 2))
                    {
                        Rectangle maxBounds = LayoutBounds;

                        maxBounds = _co2view.LayoutBounds;

                        int x = (int)Info.TimeAxis.DateToPixel(_etCO2MaxTime);
                        int y = (int)_co2view.ValueAxis.ValueToPixel(_etCO2MaximumAll);

                        Rectangle bounds = new Rectangle(x - 3, maxBounds.Y - 3 + y, 6, 6);
                        if (maxBounds.Contains(bounds))
                        {
                            canvas.DrawEllipse(circlePen, bounds);
                        }
                    }

                    canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }
            }
            catch
            { }
        }

        public override bool SupportsResultsToolTip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Feeds the CO2 signal over the in-bed period into a histogram spanning 30 to 80 with bins
        /// 1 wide. It then takes the average and maximum from the period statistics, keeping only
        /// samples above 30 and up to 80. Nothing happens when there is no CO2 signal, but the base
        /// update always runs at the end.
        /// </summary>
        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            if (_co2signal != null)
            {
                IStatistics stats = reportPeriod.InBed;

                _etCO2Histogram = new Histogram(30, 80, 1.0);
                SignalReader reader = new SignalReader(_co2signal, 1000, new Period(stats.Periods.From, stats.Periods.To));
                // The handler adds each data block the reader delivers to the histogram, so it has
                // to be attached before Read is called.
                reader.ReceiveData += delegate(object sender, SignalReader.SignalReaderEventArgs args)
                {
                    _etCO2Histogram.Add(args.Data);
                };
                reader.Read();

                // This filter limits the statistics to the same 30 to 80 band as the histogram and
                // the axis.
                ISignalStatistics stat = stats.Signal(_co2signal)[x => x > 30.0 && x <= 80.0];
                // Whether the histogram is empty, not whether the filtered statistics are, decides
                // if values are shown or reset.
                if (!_etCO2Histogram.IsEmpty)
                {
                    _etCO2AverageAll = stat.Average;
                    _etCO2MaxTime = stat.Max.Time;
                    _etCO2MaximumAll = stat.Max.Value;
                    _etCO2AverageColor = BraneRix.ComponentModel.ReportFormat.GetETCO2Color(_etCO2AverageAll, 255);
                    _etCO2MaximumColor = BraneRix.ComponentModel.ReportFormat.GetETCO2Color(_etCO2MaximumAll, 255);
                }
                else
                {
                    _etCO2AverageAll = double.NaN;
                    _etCO2MaximumAll = double.NaN;
                    _etCO2AverageColor = Color.LightGray;
                    _etCO2MaximumColor = Color.LightGray;
                }
            }

            base.UpdateResultValues(reportPeriod);
        }
    }
}
