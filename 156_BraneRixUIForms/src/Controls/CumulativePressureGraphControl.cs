/*
 * Builds a step graph of cumulative pressure statistics for one period. The constructor gathers
 * PAP summaries from the workspace's valid-signal periods, turns them into pressure levels with
 * CPAP/EPAP and IPAP cumulative time fractions, and fixes the axis ranges. Painting goes through
 * OnDrawContent, which draws one or two series via DrawData as bars, top lines and dots,
 * optionally with a dashed threshold line. OnDrawLegend lists each series with its threshold
 * cutoff pressure. The statistics and the bar width in _xInterval are computed once in the
 * constructor and shared by all draw calls; if the calculation fails they stay null and both
 * drawing entry points return without drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using BraneRix.Statistics;
using BraneRix.Statistics.PAP;
using log4net;

namespace BraneRix.UI.Forms.Controls
{
    public class CumulativePressureGraphControl : GraphBase
    {
        private static ILog _logger = LogManager.GetLogger(typeof(CumulativePressureGraphControl));
        /// <summary>
        /// Dot radius in pixels; PointToRectangle turns it into a 4 by 4 pixel square around the
        /// point.
        /// </summary>
        private const int CircleRadius = 2;
        private readonly IWorkspace _workspace;
        /// <summary>
        /// Stays null when the statistics calculation throws; OnDrawContent and OnDrawLegend test
        /// for that before using it.
        /// </summary>
        private readonly CumulativePressureStatistics _cumulativePressureStatistics;
        /// <summary>
        /// True when there are CPAP summaries and no BPAP summaries; then only the blue series is
        /// drawn and its legend row reads CPAP instead of EPAP.
        /// </summary>
        private readonly bool _onlyDisplayCPapData;
        /// <summary>
        /// Width of every bar in pressure units, taken from the gap between the first two pressure
        /// levels; it stays 0 when there are no levels.
        /// </summary>
        private readonly double _xInterval;
        private System.ComponentModel.IContainer components;

        public CumulativePressureGraphControl(IWorkspace workspace, Period period)
        {
            InitializeComponent();
            _workspace = workspace;
            XAxisLabel = Strings.Label_Pressure;
            XAxisUnit = Strings.Unit_cmH2O;
            YAxisLabel = Strings.Time;
            YAxisUnit = "%";
            // Only periods of the requested span whose signals are valid feed the PAP statistics.
            var validPeriods = _workspace.Statistics.In(period).InAnalysis.WhereSignalsAreValid().Periods.Content;
            // The lambda resolves a signal group name through the application's signal type
            // groups.
            var papStatistics = new PapStatistics(_workspace.Recording, name => _workspace.Application.SignalTypes.Groups.Find(name), validPeriods);
            _onlyDisplayCPapData = papStatistics.CPapSummary.Length != 0 && papStatistics.BPapSummary.Length == 0;
            double xLow = 0;
            double xHigh = 1.0;

            try
            {
                // A failure here is logged and leaves the control empty; the axis ranges below are
                // then never set.
                _cumulativePressureStatistics = CumulativePressureStatisticsUtilities.PapPeriodsToCumulativePressureStatistics(papStatistics.CPapSummary, papStatistics.BPapSummary);
            }
            catch (Exception e)
            {
                _logger.Error("Could not calculate PAP statistics", e);
                _cumulativePressureStatistics = null;
                return;
            }

            // With no pressure array the axes keep their defaults and the drawing methods return
            // early.
            if (_cumulativePressureStatistics.Pressure == null)
            {
                return;
            }

            // An empty pressure array keeps the default 0 to 1 range and a bar width of 0.
            if (_cumulativePressureStatistics.Pressure.Length > 0)
            {
                // Assumes evenly spaced levels; a single level gets a width of 1.
                _xInterval = _cumulativePressureStatistics.Pressure.Length == 1 ? 1 : _cumulativePressureStatistics.Pressure[1] - _cumulativePressureStatistics.Pressure[0];
                // Example: levels 4, 5 and 6 give an interval of 1, a low of 3.5 and a high of
                // 7.5. This leaves half a unit of margin on each side plus room for the last bar,
                // and the low end never goes below zero.
                xLow = Math.Max(0, _cumulativePressureStatistics.Pressure.Min() - 0.5);
                xHigh = _cumulativePressureStatistics.Pressure.Max() + _xInterval + 0.5;
            }

            XAxis.SetLowHigh(xLow, xHigh);
            // The time axis is in percent; 105 leaves headroom above a bar that reaches 100
            // percent.
            YAxis.SetLowHigh(0, 105);
        }

        public bool ShowThreshold { get; set; }

        public int ThresholdValue { get; set; }

        public bool ShowLegend { get; set; }

        /// <summary>
        /// The legend takes 0.35 of the graph when shown; null means no legend area.
        /// </summary>
        protected override double? LegendRatio => ShowLegend ? 0.35 : (double?)null;

        public override void InvalidateContent()
        {
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            if (_cumulativePressureStatistics?.Pressure == null)
            {
                return;
            }

            // Always plot the larger one first
            var cpapGreater = _onlyDisplayCPapData || _cumulativePressureStatistics.CpapEpapCumulativeTime.Sum() > _cumulativePressureStatistics.IpapCumulativeTime.Sum();

            // Whichever series is drawn later paints over the earlier one, so the smaller series
            // stays visible on top. With CPAP-only data the CPAP series is drawn first and IPAP is
            // skipped.
            if (cpapGreater)
            {
                DrawCpapEpapData(canvas, bounds);
            }

            if (!_onlyDisplayCPapData)
            {
                DrawIpapData(canvas, bounds);
            }

            if (!cpapGreater)
            {
                DrawCpapEpapData(canvas, bounds);
            }
        }

        /// <summary>
        /// ThresholdValue is a percent and is turned into a fraction for the cutoff lookup, so 90
        /// becomes 0.9; blue colors mark this series.
        /// </summary>
        private void DrawCpapEpapData(Graphics canvas, Rectangle bounds)
        {
            DrawData(canvas,
                (_cumulativePressureStatistics.Pressure, _cumulativePressureStatistics.CpapEpapCumulativeTime),
                _cumulativePressureStatistics.GetCpapEpapThresholdCutoffValue(ThresholdValue / 100.0),
                Colors.LorvitorBlue.Primary,
                Colors.LorvitorBlue.SixtyPercent,
                Colors.LorvitorBlue.FortyPercent,
                bounds);
        }

        /// <summary>
        /// Works like the CPAP/EPAP series but uses IPAP times and red colors; both series share
        /// the same pressure levels.
        /// </summary>
        private void DrawIpapData(Graphics canvas, Rectangle bounds)
        {
            DrawData(canvas,
                (_cumulativePressureStatistics.Pressure, _cumulativePressureStatistics.IpapCumulativeTime),
                _cumulativePressureStatistics.GetIpapThresholdCutoffValue(ThresholdValue / 100.0),
                Colors.Red.Primary,
                Colors.Red.SixtyPercent,
                Colors.Red.FortyPercent,
                bounds);
        }

        /// <summary>
        /// Draws one series as a step graph. Each pressure level gets a filled bar from that level
        /// to level plus _xInterval, topped by a line with a colored dot at its left end and a
        /// white dot at its right end, with vertical dividers between bars. primaryColor is used
        /// for lines and dots, softColor for dividers and rectangleColor for fills.
        /// </summary>
        private void DrawData(Graphics canvas, (double[] Pressure, double[] CumulativeTime) data, double cutoffPressureValue, Color primaryColor, Color softColor, Color rectangleColor, Rectangle bounds)
        {
            var (pressure, cumulativeTime) = data;

            // Nothing is drawn for missing or empty arrays, or when pressures and times do not
            // pair up one to one.
            if (pressure == null || cumulativeTime == null || pressure.Length != cumulativeTime.Length || pressure.Length < 1)
            {
                return;
            }

            // Threshold line begins at zero pressure
            if (ShowThreshold)
            {
                // The dashed line runs at the threshold height from pressure 0 to this series'
                // cutoff pressure.
                var thresholdXStarting = ValueToPixelOnGraph(0, XAxis) + bounds.X;
                var thresholdXEnding = ValueToPixelOnGraph(cutoffPressureValue, XAxis) + bounds.X;
                // ThresholdValue is used unscaled here because the Y axis is in percent.
                var thresholdLineY = ValueToPixelOnGraph(ThresholdValue, YAxis) + bounds.Y;
                using var thresholdPen = new Pen(Color.Black, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Custom, DashPattern = new[] { 3F, 4F } };
                canvas.DrawLine(thresholdPen, thresholdXStarting, thresholdLineY, thresholdXEnding, thresholdLineY);
            }

            using var lineBrush = new SolidBrush(primaryColor);
            using var rectangleBrush = new SolidBrush(rectangleColor);
            using var dotBrush = new SolidBrush(Color.White);
            using var linePen = new Pen(lineBrush);
            using var rectanglePen = new Pen(softColor);

            // Step graph drawing
            var dataPoint = new List<(int, int, int, int)>();
            // Pixel corners are computed once and reused by the fill pass and the line pass.
            for (int i = 0; i < pressure.Length; i++)
            {
                var x1 = ValueToPixelOnGraph(pressure[i], XAxis) + bounds.X;
                // Time fractions are scaled to percent, so 0.25 sits at 25 on the Y axis; the
                // opposite corner lies at 0 on the Y axis.
                var y1 = ValueToPixelOnGraph(cumulativeTime[i] * 100.0, YAxis) + bounds.Y;
                var x2 = ValueToPixelOnGraph(pressure[i] + _xInterval, XAxis) + bounds.X;
                var y2 = ValueToPixelOnGraph(0, YAxis) + bounds.Y;
                dataPoint.Add((x1, y1, x2, y2));
            }

            // All fills are drawn before any line, so a neighbouring bar's fill never covers a
            // line already drawn.
            for (int i = 0; i < pressure.Length; i++)
            {
                var (x1, y1, x2, y2) = dataPoint[i];
                var rectangle = new Rectangle(x1, y1, x2 - x1, y2 - y1);
                canvas.FillRectangle(rectangleBrush, rectangle);
            }

            for (int i = 0; i < pressure.Length; i++)
            {
                var (x1, y1, x2, y2) = dataPoint[i];
                // Top edge of the bar at its time value.
                canvas.DrawLine(linePen, x1, y1, x2, y1);
                // Prevent last data point from having a line at its right bound
                if (i < pressure.Length - 1)
                {
                    // Divider from the bar's bottom right corner up to its top, on the boundary
                    // with the next bar.
                    canvas.DrawLine(rectanglePen, x2, y2, x2, y1);
                }
                var colorCircle = PointToRectangle(x1, y1, CircleRadius);
                canvas.FillEllipse(lineBrush, colorCircle);
                // The white dot marks the right end of the step and the colored dot its left end.
                var whiteCircle = PointToRectangle(x2, y1, CircleRadius);
                canvas.FillEllipse(dotBrush, whiteCircle);
                //Add a circle with border in order to separate white dot on edge and background color
                canvas.DrawEllipse(linePen, whiteCircle);
            }
        }

        protected override void OnDrawLegend(Graphics graphics, Rectangle legendBounds)
        {
            if (_cumulativePressureStatistics?.Pressure == null)
            {
                return;
            }

            // The first row always holds the blue series; it is labelled EPAP only when IPAP data
            // is also shown.
            DrawLegend(graphics, legendBounds, Colors.LorvitorBlue.Primary, _onlyDisplayCPapData ? Strings.CPAP : Strings.EPAP, _cumulativePressureStatistics.GetCpapEpapThresholdCutoffValue(ThresholdValue / 100.0), 0);
            if (!_onlyDisplayCPapData)
            {
                // The IPAP row sits 16 pixels below the first.
                DrawLegend(graphics, legendBounds, Colors.Red.Primary, Strings.IPAP, _cumulativePressureStatistics.GetIpapThresholdCutoffValue(ThresholdValue / 100.0), 16);
            }
        }

        /// <summary>
        /// Draws one legend row: a colored dot, the title beside it and, 32 pixels right of where
        /// the title starts, the threshold percent and the cutoff pressure with one decimal and the
        /// X axis unit. For example, threshold 90 and cutoff 12.34 give 90% - 12.3 followed by the
        /// unit.
        /// </summary>
        private void DrawLegend(Graphics graphics, Rectangle legendBounds, Color color, string legendTitle, double pressureValue, int distanceFromTop)
        {
            var fontout = Fonts.Tahoma.Regular.Px10;
            using var black = new SolidBrush(Color.Black);
            using var brush = new SolidBrush(color);
            // Draw color dot
            int x = legendBounds.X + 4, y = legendBounds.Y + 12 + distanceFromTop;
            graphics.FillEllipse(brush, PointToRectangle(x, y, CircleRadius)); 

            // Draw Title
            var size = graphics.MeasureString(legendTitle, fontout);
            x += 12;
            // Centres the text vertically on the dot; only the measured height is used, and the
            // offset to the values is fixed.
            var posY = y - size.Height / 2;
            graphics.DrawString(legendTitle, fontout, black, x, posY);

            // Draw threshold and pressure
            graphics.DrawString($"{ThresholdValue}{YAxisUnit} - {pressureValue:N1} {XAxisUnit}", fontout, black, x + 32, posY);
        }

        /// <summary>
        /// Returns the bounding square of a circle; point (10, 20) with radius 2 gives a 4 by 4
        /// rectangle at (8, 18).
        /// </summary>
        private Rectangle PointToRectangle(int x, int y, int radius)
        {
            return new Rectangle(x - radius, y - radius, 2 * radius, 2 * radius);
        }

        /// <summary>
        /// Truncates the axis pixel position to whole pixels for GDI+ drawing.
        /// </summary>
        private int ValueToPixelOnGraph(double value, IValueAxis axis)
        {
            return (int)axis.ValueToPixel(value);
        }

        /// <summary>
        /// Paints the control onto a supplied Graphics, such as an off-screen image, using the
        /// control's Bounds as the paint area.
        /// </summary>
        public void RenderTo(Graphics graphics)
        {
            var e = new PaintEventArgs(graphics, Bounds);
            OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
