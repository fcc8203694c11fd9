/*
 * Builds a movement panel from a time-in-bed strip and a group holding an activity signal trace,
 * with a movement period strip and a position strip attached to that trace. UpdateResultValues
 * derives sleep efficiency and a sleep duration from the in-bed statistics. It uses scored sleep
 * statistics when the workspace has sleep scoring, and otherwise estimates both from in-bed time
 * minus movement time. DrawResults then paints the two values as centered gel labels, with
 * captions that switch between estimated and scored wording. GetResultToolTip hit-tests against
 * the label rectangles stored by the last DrawResults. The tooltip pie shows body-position shares
 * between sleep onset and wake, and GelLabelRenderer is the static routine that paints the rounded
 * value labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Periods;
using BraneRix.ReportEngine;
using BraneRix.SignalProcessing;
using BraneRix.Statistics;
using BraneRix.TrendViews.Properties;
using BraneRix.TrendViews.Resources;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Drawing.Enums;
using Font = System.Drawing.Font;
using Strings = BraneRix.CommonStrings.Strings;

namespace BraneRix.TrendViews
{
    public class MovementResultView : GroupView
    {
        /// <summary>
        /// Value and color are written by UpdateResultValues and read by DrawResults, and the
        /// bounds are written by DrawResults; before the first draw the bounds are empty, so no
        /// tooltip text is returned.
        /// </summary>
        private string _sleepEfficencyValue;
        private Color _sleepEfficencyColor = Color.LightGray;
        private Rectangle _sleepEffBounds = Rectangle.Empty;

        private string _timeInBedValue;
        private Color _timeInBedColor = Color.LightGray;
        private Rectangle _timeInBedBounds = Rectangle.Empty;

        public MovementResultView(SleepPlotInfo info)
            : base(info)
        {
            // The trace's signal is resolved from the signal type name "Activity".
            ISignal signal = CreateSignal(SignalType.Parse("Activity"));

            SleepPeriodView sleepPeriodView = new SleepPeriodView(info, 30);
            sleepPeriodView.AxisImage = Properties.Resources.Bed;
            sleepPeriodView.AxisLabel = Strings.TimeInBed;
            AddChild(sleepPeriodView);

            GroupView movement = new GroupView(Info);
            SignalView signalView = new SignalView(Color.FromArgb(120, 123, 171), signal, info, 40);
            // The trace's value axis is fixed to the range 0 to 2.
            signalView.ValueAxis.SetLowHigh(0, 2);
            signalView.AxisImage = Properties.Resources.movingSmall;
            signalView.AxisLabel = Resources.Strings.Movement;
            signalView.YMargin += 2;
            movement.AddChild(signalView);

            PeriodView movementPeriodView = new PeriodView(info, 4, Color.FromArgb(180, Color.Brown), FullTypes.Activity.Movement);
            // The movement and position strips are children of the signal view itself, not of the
            // enclosing group.
            signalView.AddChild(movementPeriodView);

            PositionView positionView = new PositionView(info, 22);
            positionView.AxisLabel = Resources.Strings.Position;
            // Assigns the margin outright instead of adding to the default, as the other strips
            // do.
            positionView.YMargin = 40;
            signalView.AddChild(positionView);

            AddChild(movement);
        }

        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);
            Rectangle bounds = LayoutBounds;
            bounds.Width = resultsWidth;

            // Uses a fixed 26 pixel top offset; the horizontal centering that follows works the
            // same way as in the hypnogram results.
            _sleepEffBounds = new Rectangle(bounds.Left + 2, bounds.Y + 26, 76, 27);
            _timeInBedBounds = new Rectangle(bounds.Left + 2, 26 + bounds.Y, 76, 27);

            _sleepEffBounds.X = bounds.X + (bounds.Width / 2 - (_sleepEffBounds.Width + _timeInBedBounds.Width + 3) / 2);
            _timeInBedBounds.X = _sleepEffBounds.Right + 1;

            GelLabelRenderer.Draw(canvas, _sleepEfficencyColor, _sleepEffBounds, _sleepEfficencyValue);
            GelLabelRenderer.Draw(canvas, _timeInBedColor, _timeInBedBounds, _timeInBedValue);

            string sleepEfficencyLabel = Strings.Parameter_EstimatedSleepEfficiency;
            string totalTimeInBed = Strings.Parameter_EstimatedTotalSleepTime;

            // With scoring the captions name the measured parameters; without it they keep the
            // estimated wording.
            if (Info.Workspace.IsSleepScoringAvailable)
            {
                totalTimeInBed = Strings.Parameter_TotalSleepTime;
                sleepEfficencyLabel = Strings.Parameter_SleepEfficiency;
            }

            Rectangle boundsLabel = new Rectangle(_sleepEffBounds.X - 1, _sleepEffBounds.Bottom + 2, _sleepEffBounds.Width + 2, bounds.Bottom - (_sleepEffBounds.Bottom + 2));
           // Both captions take their top from the sleep-efficiency box, which is valid because
           // the two boxes share the same Y.
           Rectangle boundsLabelTib = new Rectangle(_timeInBedBounds.X - 1, _sleepEffBounds.Bottom + 2, _timeInBedBounds.Width + 2, bounds.Bottom - (_sleepEffBounds.Bottom + 2));

           DrawResultsLabel(canvas, sleepEfficencyLabel, boundsLabel, isPrinting);
           DrawResultsLabel(canvas, totalTimeInBed, boundsLabelTib, isPrinting);

        }

        /// <summary>
        /// Returns the hovered label's help text together with its rectangle, or an empty string
        /// and an empty rectangle when neither label is under the point.
        /// </summary>
        public override BraneRix.ComponentModel.Pair<String, Rectangle> GetResultToolTip(Point location)
        {
            if (_sleepEffBounds.Contains(location))
            {
                return new BraneRix.ComponentModel.Pair<string, Rectangle>(Resources.Strings.DurationOfUninterruptedSleep, _sleepEffBounds);
            }
            if (_timeInBedBounds.Contains(location))
            {
                return new BraneRix.ComponentModel.Pair<string, Rectangle>(Resources.Strings.EstimatedSleepDuration, _timeInBedBounds);
            }
            return new BraneRix.ComponentModel.Pair<string, Rectangle>(String.Empty, Rectangle.Empty);
        }

        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            IStatistics stats = reportPeriod.InBed;

            bool isSleepScoringAvailable = Info.Workspace.IsSleepScoringAvailable;
            // In-bed time not covered by movement periods. For example, 480 minutes in bed with 60
            // minutes of movement gives 420 minutes, so the estimated efficiency is 420/480 =
            // 0.875.
            var sleepOnsetMovement = stats.Periods.TotalDuration - stats[FullTypes.Activity.Movement].Periods.TotalDuration;

            double sleepEfficiency = 0;

            // The scored path takes efficiency from the sleep statistics; the estimate divides the
            // non-movement time by the total in-bed time.
            if (isSleepScoringAvailable)
            {
                SleepStatistics sleepStats = new SleepStatistics(stats);
                sleepEfficiency = sleepStats.SleepEfficiency;
            }
            else
            {
                //Estimate sleep efficiency
                sleepEfficiency = (sleepOnsetMovement.TotalSeconds / stats.Periods.TotalDuration.TotalSeconds);
            }

            // A NaN efficiency, such as 0/0 when the in-bed periods have no duration, shows a
            // blank, gray label.
            if (Double.IsNaN(sleepEfficiency))
            {
                _sleepEfficencyValue = "";
                _sleepEfficencyColor = Color.LightGray;
            }
            else
            {

                _sleepEfficencyValue = ReportFormat.Percentage(sleepEfficiency, false);
                // The label color is chosen from the efficiency value, at full alpha.
                _sleepEfficencyColor = BraneRix.ComponentModel.ReportFormat.GetSleepEffeciencyColor(sleepEfficiency, 255);

            }

            double totalMinutes = 0.0;

            if (isSleepScoringAvailable)
            {
                SleepStatistics sleepStats = new SleepStatistics(stats);
                TimeSpan sleepSpan = sleepStats.SleepDuration;
                totalMinutes = sleepSpan.TotalMinutes;

       }
            else
            {
                totalMinutes = sleepOnsetMovement.TotalMinutes;
            }

            // Zero minutes is turned into NaN so that it renders as a blank gray label rather than
            // a zero duration.
            if (totalMinutes == 0)
            {
                totalMinutes = double.NaN;
            }
                   
            if (Double.IsNaN(totalMinutes))
            {
                _timeInBedValue = "";
                _timeInBedColor = Color.LightGray;
            }
            else
            {
                _timeInBedValue = BraneRix.ComponentModel.ReportFormat.Duration(TimeSpan.FromMinutes(totalMinutes), false);
                _timeInBedColor = BraneRix.ComponentModel.ReportFormat.GetSleepTimeInBedColor(totalMinutes, 255);
                // Any "Std." in the formatted duration is replaced with "h".
                if (_timeInBedValue.Contains("Std."))
                {
                    _timeInBedValue = _timeInBedValue.Replace("Std.", "h");
                }
                
            }

            base.UpdateResultValues(reportPeriod);
        }

        public override bool SupportsResultsToolTip
        {
            get
            {
                return true;
            }
        }

        public override void OnResultTooltipDraw(DrawToolTipEventArgs e)
        {
            List<double> percentSleepOnset = new List<double>();
            List<string> sleepTextList = new List<string>();
            List<Color> colorList = new List<Color>();
            double otherPercent = 0;
            MarkerType[] mtArray = new MarkerType[] { FullTypes.Position.Supine, FullTypes.Position.Prone, FullTypes.Position.Left, FullTypes.Position.Right, FullTypes.Position.Upright };
            foreach (MarkerType mt in mtArray)
            {
                // The share of each position within the SleepOnsetToWake named period of the
                // analysis statistics, scaled to percent.
                double percent = 100 * Info.ReportPeriod.InAnalysis[NamedPeriods.SleepOnsetToWake].AsReference()[mt].Periods.DurationPercentage;
                // Positions at 1 percent or below get no slice and are summed into otherPercent;
                // those between 1 and 3 percent get a slice with an empty caption so the lists
                // stay aligned.
                if (percent > 1.0)
                {
                    IEventType eventType = Info.Workspace.Application.Events.Types[mt];
                    percentSleepOnset.Add(percent);
                    if (percent > 3.0)
                        sleepTextList.Add((eventType != null ? eventType.Properties.Label : mt.Classification.ToString()) + " " + percent.ToString("F0") + "%");
                    else
                        sleepTextList.Add(string.Empty);
                    colorList.Add(eventType != null ? Color.FromArgb(180, eventType.Properties.CaptionColor) : Color.FromArgb(180, Color.Black));
                }
                else
                    otherPercent += percent;
            }
            // The extra slice is 100 minus the sum of the kept slices truncated to whole numbers.
            // For example, slices of 52.7, 40.9 and 5.8 truncate to 97, so the remainder slice is
            // 3 even if the dropped positions add up to less.
            if (otherPercent > 0)
            {
                int remainingPercentage = 0;
                foreach (double d in percentSleepOnset)
                    remainingPercentage += (int)d;
                remainingPercentage = 100 - remainingPercentage;
                percentSleepOnset.Add(remainingPercentage);
                sleepTextList.Add(remainingPercentage.ToString("F0") + Strings.Unit_Percent);
                colorList.Add(Color.FromArgb(180, Color.CornflowerBlue));
            }
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font textFont = new System.Drawing.Font("Tahoma", 8.0f, FontStyle.Regular);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);
            Rectangle r = e.Bounds;
            
            r.Width -= 1;
            r.Height -= 1;
            e.Graphics.DrawRectangle(Pens.CornflowerBlue, r);
            r.Width += 1;
            r.Height += 1;
            // If no position passed the 1 percent threshold and nothing was left over, only the
            // background and border are drawn.
            if (sleepTextList.Count <= 0)
                return;

            r.Inflate(-25, -25);

            PieChart3D plotter = new BraneRix.TrendViews.PieChart3D(r, percentSleepOnset.ToArray(), 0.15F);
            plotter.ShadowStyle = ShadowStyle.UniformShadow;
            plotter.Texts = sleepTextList.ToArray();
            plotter.Colors = colorList.ToArray();
            plotter.InitialAngle = 45.0F;
            plotter.EdgeColorType = EdgeColorType.LighterThanSurface;
            plotter.EdgeLineWidth = 1.0F;
            plotter.SliceRelativeDisplacement = 0.06F;
            plotter.FitToBoundingRectangle = true;
            plotter.Font = textFont;
            plotter.Draw(e.Graphics);
            plotter.PlaceTexts(e.Graphics);

            textFont.Dispose();
        }
    }

    /// <summary>
    /// Paints one rounded, colored value box: a stretched shadow image under it, white centered
    /// bold text, a gloss gradient over its upper part and a border.
    /// </summary>
    public class GelLabelRenderer
    {
        /// <summary>
        /// Loaded once for the type; when this resource is null, Draw paints nothing at all.
        /// </summary>
        private static Image _gelLabelShadow = Properties.Resources.gelLabel_Shadow;
        
        public static void Draw(Graphics canvas, Color backColor, Rectangle bounds, string label)
        {
            if (_gelLabelShadow == null)
                return;
            
            Font font = new System.Drawing.Font("Tahoma", 12.0f, FontStyle.Bold);

            // The box is inset 2 pixels, and the shadow is stretched 5 pixels wider and placed
            // from 3 pixels above the inset bottom.
            bounds.Inflate(-2, -2);
            Size shadowSize = _gelLabelShadow.Size;
            canvas.DrawImage(_gelLabelShadow, new Rectangle(new Point(bounds.X - 2, bounds.Bottom - 3), new Size(bounds.Width + 5, shadowSize.Height)));
            RoundedRectangle rr = new RoundedRectangle(bounds, 0.15);
            System.Drawing.Drawing2D.GraphicsPath path = rr.ToGraphicsPath();

            using (Brush brush = new SolidBrush(backColor))
            {
                canvas.FillPath(brush, path);
            }
         
            bounds.Y =  bounds.Y;
            StringFormat stringFormat = new StringFormat(StringFormat.GenericTypographic);
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;
            // Centered, with no wrapping or clipping, so text longer than the box can spill past
            // its edges.
            stringFormat.FormatFlags |= StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            
            canvas.DrawString(label, font, Brushes.White, bounds, stringFormat);
            // The rendering hint is reset after the text so later drawing on the shared canvas is
            // not left antialiased.
            canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
            stringFormat.Dispose();

            // The gloss covers the top 44 percent of the path bounds, widened by 2 pixels, fading
            // from translucent white smoke to transparent at 60 degrees with a bell-shaped blend.
            Rectangle gradientRectangle = Rectangle.Truncate(path.GetBounds());
            gradientRectangle.Width += 2;

            using (System.Drawing.Drawing2D.LinearGradientBrush gradient = new System.Drawing.Drawing2D.LinearGradientBrush(gradientRectangle, Color.FromArgb(55, Color.WhiteSmoke), Color.Transparent, 60))
            {

                gradient.SetSigmaBellShape(0.4f, 0.15f);
                RectangleF gradRect = gradientRectangle;
                gradRect.Height *= 0.44f;
                canvas.FillRectangle(gradient, gradRect);
            }

            Color lineColor = backColor;
            // The border color is derived from the fill color by ModifySaturation with a factor of
            // 0.8.
            lineColor = ColorHelper.ModifySaturation(lineColor, 0.8);

            // Antialiasing is switched on only for the border path and then set to None.
            canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Pen darkBorder = new System.Drawing.Pen(lineColor, 2.0f))
            {
                canvas.DrawPath(darkBorder, path);
            }
            canvas.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            
            // The font is created on every call and disposed here at the end of it.
            font.Dispose();
        }
    }


}
