/*
 * Builds the leg-movement row of the trend display. It shows up to two leg signal charts with
 * period overlays and two colored index labels in the results area. The constructor decides which
 * leg signals exist and adds a child SignalView for each. UpdateResultValues must run before
 * DrawResults, because it fills in the value strings and colors that DrawResults paints. DrawAxis
 * labels each leg chart using the bounds of the child views the constructor kept. When no leg
 * signal of any kind is found, the row hides itself.
 */
#region Using Directives

using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using BraneRix.Statistics;
using NPlot;

#endregion

namespace BraneRix.TrendViews
{
    public class LegMovementResultView : GroupView
    {
        /// <summary>
        /// Both label colors stay light gray and both value strings stay unset until
        /// UpdateResultValues assigns them.
        /// </summary>
        Color _limbMovementIndexColor = Color.LightGray;
        Color _limnMovementIndexInPLMColor = Color.LightGray;
        string _limbMovementIndexValue;
        string _limbMovementIndexInPLMValue;
        /// <summary>
        /// These rectangles are recalculated on every DrawResults call. They are kept only so the
        /// latest layout is stored.
        /// </summary>
        Rectangle _limbMovementIndexInPLMBounds;
        Rectangle _limbMovementIndexBounds;
        /// <summary>
        /// A field is null when the workspace has no signal for that leg, and DrawAxis checks this
        /// before drawing the side label.
        /// </summary>
        SignalView _leftLeftSignalView;
        SignalView _rightLegSignalView;

        public LegMovementResultView(SleepPlotInfo info) : base(info)
        {
            AxisLabel = Resources.Strings.BodyPartLeg;
            AxisImage = Properties.Resources.Foot;
            // Any limb movement, whether a default movement or a twitch, is combined with each
            // signal's type to build the green overlay criteria.
            Expression anyLimbCriteria = FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch;
            ISignal leftLegSignal = SignalUtility.GetLeftLegSignal(Info.Workspace);
            ISignal rightLegSignal = SignalUtility.GetRightLegSignal(Info.Workspace);
            ISignal anyLegSignal = SignalUtility.GetAnyLegSignal(Info.Workspace);
            // Each chart is 40 px tall when both legs are shown. A chart shown alone, on either
            // side, is raised to 55 px.
            int signalHeight = 40;
            Color criteriaColor1 = Color.FromArgb(100, Color.Purple);
            Color criteriaColor2 = Color.FromArgb(100, Color.Green);
            if (leftLegSignal != null)
            {
                if (rightLegSignal == null)
                {
                    signalHeight = 55;
                }
                _leftLeftSignalView = new SignalView(Color.FromArgb(93, 96, 153), leftLegSignal, info, signalHeight);
                _leftLeftSignalView.ValueAxis.SetLowHigh(-0.002, 0.002);
                // The purple overlay (3 px pen, 2 px extra margin) marks periodic limb movements
                // of this signal's type. The green overlay (2 px pen, 3 px margin) marks any limb
                // movement of the same type.
                PeriodView p1 = new PeriodView(info, 3, criteriaColor1, FullTypes.LimbMovements.Periodic & leftLegSignal.Info.Type);
                p1.PenHeight = 3;
                p1.YMargin += 2;
                _leftLeftSignalView.AddChild(p1);
                PeriodView p2 = new PeriodView(info, 3, criteriaColor2, anyLimbCriteria & leftLegSignal.Info.Type);
                p2.PenHeight = 2;
                p2.YMargin += 3;
                _leftLeftSignalView.AddChild(p2);
                AddChild(_leftLeftSignalView);
            }
            if (rightLegSignal != null)
            {
                if (leftLegSignal == null)
                {
                    signalHeight = 55;
                }
                _rightLegSignalView = new SignalView(Color.FromArgb(93, 96, 153), rightLegSignal, info, signalHeight);
                PeriodView p1 = new PeriodView(info, 3, criteriaColor1, FullTypes.LimbMovements.Periodic & rightLegSignal.Info.Type);
                p1.PenHeight = 3;
                p1.YMargin += 2;
                _rightLegSignalView.AddChild(p1);
                PeriodView p2 = new PeriodView(info, 3, criteriaColor2, anyLimbCriteria & rightLegSignal.Info.Type);
                p2.PenHeight = 2;
                p2.YMargin += 3;
                _rightLegSignalView.AddChild(p2);
                // The extra 5 px margin separates the right chart from the left one only when both
                // are present.
                if (leftLegSignal != null)
                {
                    _rightLegSignalView.YMargin += 5;
                }
                _rightLegSignalView.ValueAxis.SetLowHigh(-0.002, 0.002);
                AddChild(_rightLegSignalView);
            }
            // Fallback used only when neither side-specific signal exists. A single 55 px chart of
            // the combined leg signal gets the same overlays. It is not stored in a field, so
            // DrawAxis draws no side label for it.
            if (leftLegSignal == null && rightLegSignal == null && anyLegSignal != null)
            {
                SignalView rightLegSignalView = new SignalView(Color.FromArgb(120, 123, 171), anyLegSignal, info, 55);
                rightLegSignalView.ValueAxis.SetLowHigh(-0.002, 0.002);
                PeriodView p1 = new PeriodView(info, 3, criteriaColor1, FullTypes.LimbMovements.Periodic & anyLegSignal.Info.Type);
                p1.PenHeight = 3;
                p1.YMargin += 2;
                rightLegSignalView.AddChild(p1);
                PeriodView p2 = new PeriodView(info, 3, criteriaColor2, anyLimbCriteria & anyLegSignal.Info.Type);
                p2.PenHeight = 2;
                p2.YMargin += 3;
                rightLegSignalView.AddChild(p2);
                AddChild(rightLegSignalView);
            }
            // No chart was added, so the whole row is hidden rather than shown empty.
            if (Children.Length == 0)
            {
                Visible = false;
            }
        }

        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);
            Rectangle layoutRect = LayoutBounds;
            layoutRect.Width = resultsWidth;
            // Both labels are 71 by 27 and are centered as a pair with a 3 px gap. For example,
            // with a left edge of 0 and a width of 200, the first X is 100 - 145/2 = 28 and the
            // second is 28 + 71 + 3 = 102.
            _limbMovementIndexInPLMBounds = new Rectangle(layoutRect.Left + 2, layoutRect.Top + 1, 71, 27);
            _limbMovementIndexBounds = new Rectangle(layoutRect.Left + 2, layoutRect.Top + 1, 71, 27);
            _limbMovementIndexInPLMBounds.X = layoutRect.X + ((layoutRect.Width / 2) - ((_limbMovementIndexInPLMBounds.Width + _limbMovementIndexBounds.Width + 3) / 2));
            _limbMovementIndexBounds.X = _limbMovementIndexInPLMBounds.Right + 3;
            GelLabelRenderer.Draw(canvas, _limnMovementIndexInPLMColor, _limbMovementIndexInPLMBounds, _limbMovementIndexInPLMValue);
            GelLabelRenderer.Draw(canvas, _limbMovementIndexColor, _limbMovementIndexBounds, _limbMovementIndexValue);
            string lm1Title = BraneRix.TrendViews.Resources.Strings.LegMovementPeriodicLegMovementIndex;
            string lm2Title = BraneRix.TrendViews.Resources.Strings.LMIndex;
            // Any "Indice" or "indice" in the localized titles is replaced with "Index" or "index"
            // before drawing.
            if (lm1Title.Contains("Indice") || lm1Title.Contains("indice"))
            {
                lm1Title = lm1Title.Replace("Indice", "Index");
                lm1Title = lm1Title.Replace("indice", "index");
            }
            if (lm2Title.Contains("Indice") || lm2Title.Contains("indice"))
            {
                lm2Title = lm2Title.Replace("Indice", "Index");
                lm2Title = lm2Title.Replace("indice", "index");
            }
            // Height runs from just below the label to the layout bottom and may come out zero or
            // negative for small layouts.
            Rectangle rect1 = new Rectangle(_limbMovementIndexInPLMBounds.X - 1, _limbMovementIndexInPLMBounds.Bottom + 2,
                _limbMovementIndexInPLMBounds.Width + 2, layoutRect.Bottom - (_limbMovementIndexInPLMBounds.Bottom + 2));
            // Both caption rectangles start 2 px below the first label's bottom. The two labels
            // share the same top, so the captions line up.
            Rectangle rect2 = new Rectangle(_limbMovementIndexBounds.X - 1, _limbMovementIndexInPLMBounds.Bottom + 2,
                _limbMovementIndexBounds.Width + 2, layoutRect.Bottom - (_limbMovementIndexInPLMBounds.Bottom + 2));
            
            // The left caption holds the periodic title under the periodic-based value, and the
            // right caption holds the LM index title under the all-movement value.
            DrawResultsLabel(canvas, lm1Title, rect1, isPrinting);
            DrawResultsLabel(canvas, lm2Title, rect2, isPrinting);
        }

        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            IParameter lmIndexParameter = Info.Workspace.Application.Parameters.GetByName("LMIndex");
            IParameter lmInPLMIndexParameter = Info.Workspace.Application.Parameters.GetByName("LMinPLMIndex");
            IStatistics stats = reportPeriod.InBed;
            // This is the hourly count of all limb movements and twitches in bed, and it goes to
            // the right-hand label. lmIndex counts the same markers only within periodic limb
            // movement periods, and it goes to the left-hand label.
            double lmIndexInPLM = stats.Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.CountPerHour;
            double lmIndex = stats.AsReference()[FullTypes.LimbMovements.Periodic].Markers[FullTypes.LimbMovement.Default | FullTypes.LimbMovement.Twitch].Periods.CountPerHour;
            // A NaN rate, such as from an empty in-bed period, shows a blank gray label instead of
            // a number.
            if (double.IsNaN(lmIndexInPLM))
            {
                _limbMovementIndexValue = "";
                _limbMovementIndexColor = Color.LightGray;
            }
            else
            {
                _limbMovementIndexValue = ReportFormat.Index(lmIndexInPLM, false);
                // The label color is chosen from the rate by GetLMIColor, with full opacity (255).
                _limbMovementIndexColor = BraneRix.ComponentModel.ReportFormat.GetLMIColor(lmIndexInPLM, 255);
            }
            if (double.IsNaN(lmIndex))
            {
                _limbMovementIndexInPLMValue = "";
                _limnMovementIndexInPLMColor = Color.LightGray;
            }
            else
            {
                _limbMovementIndexInPLMValue = ReportFormat.Index(lmIndex, false);
                _limnMovementIndexInPLMColor = BraneRix.ComponentModel.ReportFormat.GetLMIColor(lmIndex, 255);
            }
            // The base update runs after this view's own fields are set.
            base.UpdateResultValues(reportPeriod);
        }

        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            base.DrawAxis(canvas, axisWidth, isPrinting);
            // The 6 pt font is created on each call and disposed at the end.
            Font smallerFont = new Font("Tahoma", 6, FontStyle.Regular);
            if (_leftLeftSignalView != null)
            {
                Rectangle legChart = _leftLeftSignalView.Bounds;
                legChart.Width = axisWidth;
                string sTitle = "Left";
                SizeF titleSize = canvas.MeasureString(sTitle, smallerFont);
                float tw = titleSize.Height / 2;
                // Places the word at the right edge of the axis column, vertically centered on the
                // leg chart by subtracting half the text height from the chart's middle.
                canvas.DrawString(sTitle, smallerFont, Brushes.Gray, new PointF(legChart.Right - 1 - titleSize.Width, legChart.Top - tw + legChart.Height / 2));
            }
            if (_rightLegSignalView != null)
            {
                Rectangle legChart = _rightLegSignalView.Bounds;
                legChart.Width = axisWidth;
                string lTitle = "Right";
                SizeF titleSize = canvas.MeasureString(lTitle, smallerFont);
                float tw = titleSize.Height / 2;
                canvas.DrawString(lTitle, smallerFont, Brushes.Gray, new PointF(legChart.Right - 1 - titleSize.Width, legChart.Top - tw + legChart.Height / 2));
            }
            smallerFont.Dispose();
        }
    }
}
