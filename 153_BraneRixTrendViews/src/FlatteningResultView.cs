/*
 * Shows flow limitation results for a recording: a child period view of limitation markers and a
 * flattening signal trace scaled from 0.05 to 0.35, with guide lines at 0.15 and 0.1 and labelled
 * axis levels. UpdateResultValues computes the share of limitation breaths among limitation plus
 * normal breaths and stores its text and colour. DrawResults then paints these as a gel label and
 * records its rectangle, which GetResultToolTip uses for hit testing. OnResultTooltipDraw draws a
 * 3D pie of normal versus limitation breath counts between sleep onset and wake. When the
 * flattening signal is absent no children are built, and the drawing overrides return early on the
 * null view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BraneRix.UI.Core.Drawing.Enums;
using Lorvitor.ApplicationModel;
using BraneRix.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.UI.Core.Polygons;
using Resources=BraneRix.TrendViews.Properties.Resources;
using BraneRix.UI.Forms;
using Types = Lorvitor.ComponentModel.FullTypes.Breath;
using BraneRix.Statistics;
using Lorvitor.ParameterLibrary.Periods;

namespace BraneRix.TrendViews
{
    /// <summary>
    /// Signal view whose DrawSignal fetches the cached polygon parts for the current bounds and
    /// draws them, the same steps the base SignalView takes.
    /// </summary>
    public class FlatteningSignalView : SignalView
    {
        public FlatteningSignalView(Color color, ISignal signal, SleepPlotInfo info, int height)
            : base(color, signal, info, height)
        {
        }

        protected override void DrawSignal(Graphics canvas, Rectangle bounds)
        {
            if (Signal != null)
            {
                IEnumerable<PolygonPartF> partsToDraw = GetPolygonParts(bounds);
                DrawPolygonParts(canvas, partsToDraw, bounds);
            }
        }
    }

    public class FlatteningResultView : GroupView
    {
        private ISignal _flatteningSignal;
        private SignalView _flatteningView;

        /// <summary>
        /// Index text and colour are set by UpdateResultValues and read by DrawResults; _flBounds
        /// is the gel label rectangle from the last DrawResults, zero-sized until then so
        /// GetResultToolTip matches no point.
        /// </summary>
        private string _flowLimitationIndex;
        private Color _flowLimitationColor;
        private Rectangle _flBounds;

        public FlatteningResultView(SleepPlotInfo info)
            : base(info)
        {
            // Looks up the flattening signal for the nasal cannula; a null result leaves the whole
            // group without children.
            _flatteningSignal = Info.Workspace.Recording.Signals[SignalType.Parse("Resp.Flattening", "Cannula.Nasal")];
            if (_flatteningSignal != null)
            {
                // Indicators
                PeriodView periodView = new PeriodView(Info, 4, Color.FromArgb(120, Color.SaddleBrown), FullTypes.Breath.Limitation);
                periodView.YMargin += 4;
                periodView.AxisLabel = Strings.FlowLimitation;
                AddChild(periodView);

                //Breathing limit
                _flatteningView = new FlatteningSignalView(Color.FromArgb(129, 132, 184), _flatteningSignal, Info, 50);
                // Fixes the vertical scale so that values 0.05 to 0.35 span the view height; the
                // guide lines and axis labels below convert their levels through this axis.
                _flatteningView.ValueAxis.SetLowHigh(0.05, 0.35);
                AddChild(_flatteningView);
                _flatteningView.AxisImage = Properties.Resources.flattening;            }
        }

        public override void OnResultTooltipDraw(DrawToolTipEventArgs e)
        {
            List<double> valueList = new List<double>();
            List<string> textList = new List<string>();
            List<Color> colorList = new List<Color>();
            
            int sumOfValues = 0;
            MarkerType[] breathingEvents = new MarkerType[] { Types.Normal, Types.Limitation };

            // Calculate periods
            foreach (MarkerType eventType in breathingEvents)
            {
                // Counts marker periods of each type between sleep onset and wake; valueList keeps
                // the raw counts in the same order as breathingEvents, so the percent loop below
                // can pair them by index i.
                int breathStatistics = Info.ReportPeriod.InAnalysis[NamedPeriods.SleepOnsetToWake].Markers[eventType].Periods.Count;
                valueList.Add(breathStatistics);
                sumOfValues += breathStatistics;
            }

            // Calculate percent; with no breaths there are no slices and no pie
            int i = 0;
            if (sumOfValues > 0)
            foreach (var breathingEvent in breathingEvents)
            {
                double breathValue = valueList[i];
                IEventType eventType = Info.Workspace.Application.Events.Types[breathingEvent];

                // Turns counts into fractions, e.g. 300 normal and 100 limitation breaths give
                // 0.75 and 0.25, shown as "75%" and "25%"; valueList is overwritten in place with
                // these fractions for the pie.
                double valuePercent = breathValue / sumOfValues;

                // When the event type is not registered in the application, the label falls back
                // to the marker classification name and the slice colour to translucent black.
                textList.Add(((eventType == null ? breathingEvent.Classification.ToString() : eventType.Properties.Label)) + " " + (valuePercent * 100).ToString("F0") + '%');
                colorList.Add(eventType == null ? Color.FromArgb(180, Color.Black) : Color.FromArgb(180, eventType.Properties.CaptionColor));           
                valueList[i] = valuePercent;
                i++;
            }
            
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font font = new Font("Tahoma", 8, FontStyle.Regular);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);

            Rectangle rn = e.Bounds;
            // DrawRectangle paints one pixel past the given width and height, so the size is
            // shrunk by one to keep the border inside e.Bounds and is restored afterwards.
            rn.Width -= 1;
            rn.Height -= 1;
            e.Graphics.DrawRectangle(Pens.CornflowerBlue, rn);
            rn.Width += 1;
            rn.Height += 1;

            // Background and border are drawn even when there is no data; only the pie is skipped.
            if (textList.Count <= 0)
                return;

            // Leaves a 25-pixel margin on every side for the pie and its texts.
            rn.Inflate(-25, -25);
            PieChart3D pc = new PieChart3D(rn, valueList.ToArray(), 0.15f)
            {
                ShadowStyle = ShadowStyle.UniformShadow,
                Texts = textList.ToArray(),
                Colors = colorList.ToArray(),
                InitialAngle = 45,
                EdgeColorType = EdgeColorType.LighterThanSurface,
                EdgeLineWidth = 1,
                SliceRelativeDisplacement = 0.06F,
                FitToBoundingRectangle = true,
                Font = font
            };

            // Slices are drawn before the texts so the labels end up on top.
            pc.Draw(e.Graphics);
            pc.PlaceTexts(e.Graphics);
            font.Dispose();
        }
        
        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            // Draw lines
            if (_flatteningView == null)
                return;
            
            Rectangle bounds = _flatteningView.Bounds;

            // Guide lines for two flattening levels are drawn across the full width before the
            // children, so the trace is painted over them; ValueToPixel gives an offset from the
            // view's top, hence the added bounds.Y.
            float[] levels = new float[] { 0.15F, 0.1F };
            foreach (float levelF in levels)
            {
                float axisY = _flatteningView.ValueAxis.ValueToPixel(levelF);
            
                using (Pen p = new Pen(Color.FromArgb(70, Color.CornflowerBlue)))
                    canvas.DrawLine(p, new PointF(0, bounds.Y + axisY - 1), new PointF(bounds.Right, bounds.Y + axisY - 1));
                }

            base.Draw(canvas, isPrinting);
        }

        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);

            Rectangle bounds = LayoutBounds;
            bounds.Width = resultsWidth;
            
            // The gel label is 71 pixels wide and centred in the results column, e.g. a width of
            // 120 gives x = 60 - 35 = 25; it sits 11 pixels below the top with a height of 27.
            int textWidth = 71;
            int center = bounds.Width / 2 - textWidth / 2;

            _flBounds = new Rectangle(center, bounds.Y+6, textWidth, 27);
            _flBounds.Y += 5;
            GelLabelRenderer.Draw(canvas, _flowLimitationColor, _flBounds, _flowLimitationIndex);

            // The caption fills the column width from just below the gel label to the bottom of
            // the layout.
            Rectangle textArea = _flBounds;
            textArea.X = bounds.Left;
            textArea.Width = bounds.Width;
            textArea.Y = _flBounds.Bottom + 1;
            textArea.Height = bounds.Bottom - textArea.Top;

            string text = Strings.FlowLimitationIndex;
            DrawResultsLabel(canvas, text, textArea, isPrinting);
        }

        public override void DrawAxis(Graphics canvas, int axisWidth, bool isPrinting)
        {
            if (_flatteningView == null)
                return;

            base.DrawAxis(canvas, axisWidth, isPrinting);

            Rectangle bounds = _flatteningView.Bounds;
            bounds.Width = axisWidth;
            Font axisFont = new Font("Tahoma", 6, FontStyle.Regular);

            // Labels and levels are paired by index, so both arrays must keep the same length and
            // order.
            string[] axisLabels = new string[] {Strings.NormalBreath, Strings.AirwayMildClosure, Strings.AirwaySevereClosure};
            double[] levels = new[] {0.3, 0.15, 0.1};

            for (int i = 0; i < axisLabels.Length; i++)
            {
                string label = axisLabels[i];
                double levelF = levels[i];
                
                SizeF labelSize = canvas.MeasureString(label, axisFont);
                float halfTextHeight = labelSize.Height / 2;
                float textY = _flatteningView.ValueAxis.ValueToPixel(levelF);

                float textDrawed = textY;
                float spaceFromBottom = bounds.Top + textDrawed + labelSize.Height/2;
                
                // A label centred on its level would pass the bottom edge, so it is pinned to the
                // bottom instead; otherwise it is centred vertically on the level's pixel row.
                if (spaceFromBottom > bounds.Bottom)
                    textDrawed = bounds.Bottom - labelSize.Height + 2;
                else
                    textDrawed = bounds.Top + textDrawed - labelSize.Height/2;

                canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                canvas.DrawString(axisLabels[i], axisFont, Brushes.Gray, new PointF(bounds.Right - 1 - labelSize.Width, textDrawed));
                // A short 2-pixel tick at the right edge of the axis marks each level.
                canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Y + textY - 1), new PointF(bounds.Right - 2, bounds.Top + textY - 1));
                
            }
            
            axisFont.Dispose();
        }


        public override void DrawInTopLayer(Graphics canvas)
        {
        }

        public override bool SupportsResultsToolTip
        {
            get
            {
                return true;
            }
        }

        public override void UpdateResultValues(Lorvitor.ComponentModel.IStatsInPeriod reportPeriod)
        {
            IStatistics statistics = reportPeriod.InBed;

            // Uses in-bed limitation and normal breath counts, e.g. 30 and 70 give 30 / 100 = 0.3;
            // with no breaths at all 0 / 0 yields NaN, which produces an empty grey label.
            double fl = statistics.Markers[Types.Limitation].Periods.Count;
            double nb = statistics.Markers[Types.Normal].Periods.Count;
            double flValue = fl/(fl + nb);

            if (double.IsNaN(flValue))
            {
                _flowLimitationIndex = "";
                _flowLimitationColor = Color.LightGray;
            }
            else
            {
                _flowLimitationIndex = ReportFormat.Percentage(flValue, false);
                _flowLimitationColor = BraneRix.ComponentModel.ReportFormat.GetFlatteningColor(flValue, 255);
            }
            base.UpdateResultValues(reportPeriod);
        }

        public override BraneRix.ComponentModel.Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            string explanation = Strings.FlatteningIndexExplained;

            // The explanation tooltip appears only over the gel label drawn by the last
            // DrawResults; anywhere else an empty pair is returned.
            if (_flBounds.Contains(location))
                return new BraneRix.ComponentModel.Pair<string, Rectangle>(explanation, _flBounds);
            
            return new BraneRix.ComponentModel.Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
        }
    }
}
