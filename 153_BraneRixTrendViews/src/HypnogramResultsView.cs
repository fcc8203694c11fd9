/*
 * Builds a sleep results panel from two stacked strips, an arousal period strip above a hypnogram,
 * and hides the whole group when the hypnogram reports that no scoring is available.
 * UpdateResultValues must run before DrawResults, because it fills the sleep-onset and REM-onset
 * latency strings that DrawResults paints as two centered gel labels with captions below them. The
 * results tooltip draws a 3D pie of the REM, N1, N2 and N3 shares from sleep onset, taken from the
 * in-bed statistics. The view passed in as the view above controls vertical spacing: whenever it
 * is hidden, both construction and drawing add an extra 10 pixels at the top.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.ReportEngine;
using BraneRix.Statistics;
using BraneRix.SignalProcessing;
using BraneRix.TrendViews.Properties;
using BraneRix.UI.Core.Drawing.Enums;
using Font = System.Drawing.Font;

namespace BraneRix.TrendViews
{
    public class HypnogramResultsView : GroupView
    {
        private string _sleepOnsetValue;
        private Color _sleepOnsetColor = Color.LightGray;
        private Rectangle _sleepOnsetBounds = Rectangle.Empty;

        private string _remOnsetValue;
        private Color _remOnsetColor = Color.LightGray;
        private Rectangle _remOnsetBounds = Rectangle.Empty;
        /// <summary>
        /// Read in the constructor and again on every DrawResults, so a change in its visibility
        /// after construction moves the labels but not the hypnogram margin.
        /// </summary>
        private ResultView _viewAbove;

        public HypnogramResultsView(SleepPlotInfo info, ResultView viewAbove)
            : base(info)
        {
            _viewAbove = viewAbove;

            PeriodView arousalView = new PeriodView(info, 4, Color.FromArgb(180, Color.Brown), Types.Arousal);
            arousalView.YMargin += 10;
            arousalView.AxisLabel = Strings.Arousals;
            AddChild(arousalView);

            HypnogramView hypnoGramView = new HypnogramView(info, 40);
            hypnoGramView.YMargin += 10;
            // Together with the previous line, the hypnogram gets +20 margin when the view above
            // is hidden and +10 otherwise.
            if (!viewAbove.Visible)
                hypnoGramView.YMargin += 10;
            AddChild(hypnoGramView);

            // Evaluated once here; scoring that becomes available later does not re-show the group
            // through this line.
            Visible = hypnoGramView.IsScoringAvailable;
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
            // Uses the in-bed statistics, whereas UpdateResultValues uses the in-analysis
            // statistics.
            SleepStatistics sleepStats = new SleepStatistics(Info.ReportPeriod.InBed);
            List<MarkerType> mtList = new List<MarkerType>();
            mtList.Add(FullTypes.Sleep.REM);
            mtList.Add(FullTypes.Sleep.N1);
            mtList.Add(FullTypes.Sleep.N2);
            mtList.Add(FullTypes.Sleep.N3);

            List<double> percentSleepOnset = new List<double>();
            List<string> sleepTextList = new List<string>();
            List<Color> colorList = new List<Color>();

            foreach (MarkerType mt in mtList)
            {
                IEventType eventType = Info.Workspace.Application.Events.Types[mt];
                double percent = sleepStats.GetPercentageSleepOnset(mt) * 100;
                percentSleepOnset.Add(percent);
                colorList.Add(eventType != null ? Color.FromArgb(180, eventType.Properties.CaptionColor) : Color.FromArgb(180, Color.Black));
                // Entries at or below 0.03 percent keep their slice value and color but get an
                // empty caption, so the value, text and color lists stay aligned index for index
                // (for example 0.02 gives a sliver with no text).
                if (percent > 0.03)
                {
                    // REM is captioned with its classification name; the other stages use the
                    // event type label when one is registered and fall back to the classification
                    // name otherwise.
                    sleepTextList.Add((eventType != null && mt.Classification.ToString() != "REM" ? eventType.Properties.Label : mt.Classification.ToString()) + " " + percent.ToString("F2") + "%");
                }
                else
                {
                    sleepTextList.Add(string.Empty);
                }
            }

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font textFont = new System.Drawing.Font("Tahoma", 8.0f, FontStyle.Regular);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);
            Rectangle r = e.Bounds;

            // The rectangle is shrunk by one pixel so the border's right and bottom lines fall
            // inside the tooltip bounds, then restored.
            r.Width -= 1;
            r.Height -= 1;
            e.Graphics.DrawRectangle(Pens.CornflowerBlue, r);
            r.Width += 1;
            r.Height += 1;

            if (sleepTextList.Count <= 0)
                return;

            // Leaves a 25 pixel margin on every side for the pie and its captions.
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

            // Disposed only after PlaceTexts, because the plotter draws its captions with this
            // font.
            textFont.Dispose();
        }

        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            IStatistics stats = reportPeriod.InAnalysis;
            SleepStatistics sleepStats = new SleepStatistics(stats);
            _sleepOnsetValue = ReportFormat.DurationMinutes(sleepStats.LatencyDuration) + "m";

            if (_sleepOnsetValue == string.Empty)
            {
                _sleepOnsetValue = "0m";
            }

         
            TimeSpan remSpan = sleepStats.RemLatencyDuration;
            _remOnsetValue =  ReportFormat.DurationMinutes(remSpan, true) + "m";

            if (_remOnsetValue == string.Empty)
            {
                _remOnsetValue = "0m";
            }

            // The base update runs after the latency strings are set.
            base.UpdateResultValues(reportPeriod);
        }

        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);
            Rectangle bounds = LayoutBounds;
            bounds.Width = resultsWidth;


            // The labels start 6 pixels below the layout top, or 16 when the view above is hidden.
            int _space = 6;
            if (!_viewAbove.Visible)
                _space += 10;
            _sleepOnsetBounds = new Rectangle(bounds.Left + 2, bounds.Y + _space, 76, 27);
            _remOnsetBounds = new Rectangle(bounds.Left + 2, bounds.Y + _space, 76, 27);

            // Centers the two 76 pixel boxes with a 3 pixel allowance: with a results width of
            // 200, X is bounds.X + 100 - 155/2 = bounds.X + 23, and the REM box starts at bounds.X
            // + 100.
            _sleepOnsetBounds.X = bounds.X + (bounds.Width / 2 - (_sleepOnsetBounds.Width + _remOnsetBounds.Width + 3) / 2);
            _remOnsetBounds.X = _sleepOnsetBounds.Right + 1;

            GelLabelRenderer.Draw(canvas, Color.DarkSeaGreen, _sleepOnsetBounds, _sleepOnsetValue);
            String label = "Sleep Onset Latency";
            // The caption area is one pixel wider on each side than the box and runs from 2 pixels
            // below it to the bottom of the layout.
            Rectangle bounds2 = new Rectangle(_sleepOnsetBounds.X - 1, _sleepOnsetBounds.Bottom + 2, _sleepOnsetBounds.Width + 2, bounds.Bottom - _sleepOnsetBounds.Bottom - 2);
            DrawResultsLabel(canvas, label, bounds2, true);

            GelLabelRenderer.Draw(canvas, Color.DarkSeaGreen, _remOnsetBounds, _remOnsetValue);
            label = "Rem Onset Latency";
            bounds2 = new Rectangle(_remOnsetBounds.X - 1, _remOnsetBounds.Bottom + 2, _remOnsetBounds.Width + 2, bounds.Bottom - _remOnsetBounds.Bottom - 2);
            DrawResultsLabel(canvas, label, bounds2, true);

        }

        public override bool Visible
        {                
            get
            {
                return base.Visible;
            }
            set
            {
                 // The base setter is only called when the value actually changes.
                 if (base.Visible != value)
                {
                    base.Visible = value;
                }
            }
        }
}
}
