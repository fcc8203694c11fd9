/*
 * Builds the flow-limitation panel of a sleep report plot: a strip of flow-limitation breath
 * periods on top and a flattening signal trace below, with reference lines, axis captions, a flow
 * limitation index box and a pie-chart tooltip. UpdateResultValues computes the index text and
 * color from in-bed breath marker counts. DrawResults then paints that box and records its
 * rectangle, which GetResultToolTip uses for hit testing, so the box must be drawn before any
 * tooltip can be found. The pie tooltip recounts the same two breath markers over the
 * sleep-onset-to-wake period, so its shares can differ from the index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.PieChart;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.ParameterLibrary.Periods;
using BraneRix.Statistics;

namespace BraneRix.PelmeRel
{
    /// <summary>
    /// Signal view whose drawing is the filled polygon parts of its signal across the given bounds.
    /// </summary>
    internal class FlatteningSignalView : SignalView
    {
        public FlatteningSignalView(Color color, SleepPlotInfo info, int height)
            : base(color, info, height)
        {
        }
        protected override void DrawSignal(Graphics canvas, Rectangle bounds)
        {
            // Nothing is drawn while no signal is attached, so a recording without the flattening
            // channel leaves the strip empty.
            if (Signal != null)
            {
                IEnumerable<PolygonPartF> parts = GetPolygonParts(bounds);
                DrawPolygonParts(canvas, parts, bounds);
            }
        }
    }
    internal class FlatteningResultView : GroupView
    {
        private ISignal _flatteningSignal;
        /// <summary>
        /// Shows the flattening signal in the lower window
        /// </summary>
        private SignalView _flatteningView;
        
        /// <summary>
        /// Stores the value for flowlimitation index that appears in the result 
        /// pane
        /// </summary>
        private string _flowLimitationIndex;

        /// <summary>
        /// Stores the color for the Flatenning index in the result pane, depending
        /// on the value
        /// </summary>
        private Color _flowLimitationColor;

        /// <summary>
        /// Stores the boundaries of the value for the flowlimiation index,
        /// used to draw the tooltips
        /// </summary>
        private Rectangle _flBounds;

        /// <summary>
        /// Adds the flow limitation period strip first and the flattening trace second; Draw and
        /// DrawAxis work from the trace's bounds, and the whole group starts hidden.
        /// </summary>
        public FlatteningResultView(SleepPlotInfo info)
            : base(info)
        {
            // Show the flowLimitation in the top window
            var flowLimitationView = new PeriodView(Info, 4, Color.FromArgb(120, Color.SaddleBrown), FullTypes.Breath.Limitation, true);
            flowLimitationView.YMargin += 4;
            flowLimitationView.AxisLabel = Strings.FlowLimitation;
            AddChild(flowLimitationView);

            // Shows the flattening in the middle window
            _flatteningView = new FlatteningSignalView(Color.FromArgb(129, 132, 184), Info, 50);
            // Fixes the trace scale to 0.05..0.35, the range in which Draw puts reference lines at
            // 0.1 and 0.15 and DrawAxis puts captions at 0.1, 0.15 and 0.3.
            _flatteningView.ValueAxis.SetLowHigh(0.05, 0.35);
            AddChild(_flatteningView);
            _flatteningView.AxisImage = Properties.Resources.flattening;
            Visible = false;

            // Initialize the flattening view
            _flatteningView.Initialize(GetSignal);
        }

        private ISignal GetSignal()
        {
            // Looks the channel up by a type parsed from a main type and a nasal cannula subtype;
            // whatever the indexer returns, including no signal, is passed on unchanged.
            ISignal flatSignal = Info.Workspace.Recording.Signals[SignalType.Parse("Resp.Flattening","Cannula.Nasal")];
            return flatSignal;
        }

        public override void OnResultTooltipDraw(DrawToolTipEventArgs e)
        {
            // Generate the pie chart inside the class
            List<double> dataSource = new List<double>();
            List<string> listOfTexts = new List<string>();
            List<Color> listOfColors = new List<Color>();
            // Order matters: index 0 is normal breaths and index 1 is flow limitation, and
            // dataSource, texts and colors are filled in that same order so each slice matches its
            // label and color.
            MarkerType[] MT = new MarkerType[] { FullTypes.Breath.Normal, FullTypes.Breath.Limitation };

            double counter = 0;
            for (int i = 0; i < MT.Length; i++)
            {

                // Counts periods, not their durations, in the sleep-onset-to-wake analysis; for
                // example 30 normal and 10 limited periods give a counter of 40.
                double t = Info.ReportPeriod.InAnalysis[NamedPeriods.SleepOnsetToWake].Markers[MT[i]].Periods.Count;
                dataSource.Add(t);
                counter += t;
            }

            for (int i = 0; counter > 0 && i < MT.Length; i++)
            {
                double v = dataSource[i];


                IEventType type = Info.Workspace.Application.Events.Types[MT[i]];


                // Each count is replaced by its share of the total. If both counts are zero, no
                // slices are built and no pie is drawn.
                double r = v / counter;
                // With the counts above, r is 0.75 and 0.25 and the labels end in "75%" and "25%";
                // when the event type is not registered, the marker's classification text is used
                // and the slice is drawn in translucent black.
                listOfTexts.Add(((type == null) ? MT[i].Classification.ToString() : type.Properties.Label) + " " + (r * 100).ToString("F0") + "%");
                listOfColors.Add((type == null) ? Color.FromArgb(180, Color.Black) : Color.FromArgb(180, type.Properties.CaptionColor));

                dataSource[i] = r;
            }
            // Draw the pie
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font f = new Font("Tahoma", 8f, FontStyle.Regular);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);
            var rc = e.Bounds;
            // DrawRectangle paints one pixel past the given width and height, so the rectangle is
            // shrunk by one to keep the border inside e.Bounds and then restored.
            rc.Width--;
            rc.Height--;
            e.Graphics.DrawRectangle(Pens.CornflowerBlue, rc);
            rc.Width++;
            rc.Height++;
            // Background and border are painted even when there is nothing to chart, so an empty
            // tooltip still shows a framed box.
            if (listOfTexts.Count <= 0) return;
            // Leaves a 25 pixel margin on each side for the slice texts placed by PlaceTexts.
            rc.Inflate(-25, -25);
            PieChart3D pie = new PieChart3D(rc, dataSource.ToArray(), 0.15f)
            {
                ShadowStyle = ShadowStyle.UniformShadow,
                Texts = listOfTexts.ToArray(),
                Colors = listOfColors.ToArray(),
                InitialAngle = 45,
                EdgeColorType = EdgeColorType.LighterThanSurface,
                EdgeLineWidth = 1f,
                SliceRelativeDisplacement = 0.06f,
                FitToBoundingRectangle = true,
                Font = f
            };

            pie.Draw(e.Graphics);
            pie.PlaceTexts(e.Graphics);
            
            f.Dispose();
        }
        
        protected override void Draw(Graphics canvas, bool isPrinting)
        {
            if (_flatteningView == null)
            {
                return;
            }
            // Draw some lines in the graph depending on the different ranges.
            var r = _flatteningView.Bounds;
            // Horizontal guides at flattening values 0.15 and 0.1, converted to pixels by the
            // trace's value axis and offset by the trace's top; they span from x 0 to the trace's
            // right edge and are painted before base.Draw runs.
            float[] curves = { 0.15f, 0.1f };
            foreach (float curve in curves)
            {
                float f = (float)curve;
                float y = (float)_flatteningView.ValueAxis.ValueToPixel(f);
                Pen pen = new Pen(Color.FromArgb(70, Color.CornflowerBlue));
                try
                {
                    canvas.DrawLine(pen, new PointF(0, (r.Y + y) - 1), new PointF(r.Right, (r.Y + y) - 1));
                }
                finally
                {
                    if (pen != null)
                    {
                        pen.Dispose();
                    }
                }
            }
            base.Draw(canvas, isPrinting);
        }

        public override void DrawResults(Graphics canvas, int resultsWidth, bool isPrinting)
        {
            // A collapsed group draws no results and leaves _flBounds as it was.
            if (Height == 0)
            {
                return;
            }

            base.DrawResults(canvas, resultsWidth, isPrinting);

            #region Draw flowlimitation

            Rectangle layoutBounds = LayoutBounds;
            layoutBounds.Width = resultsWidth;
            int flLabelWidth = 71;

            // Centers a 71 by 27 box in the results column; with a resultsWidth of 200 the left
            // edge is 100 - 35 = 65, and the top sits 11 pixels below the layout top.
            int deltaX = layoutBounds.Width / 2 - flLabelWidth / 2;
            _flBounds = new Rectangle(deltaX, layoutBounds.Y + 6, flLabelWidth, 27);
            _flBounds.Y = _flBounds.Y + 5;
            GelLabelRenderer.Draw(canvas, _flowLimitationColor, _flBounds,_flowLimitationIndex);
            #endregion

            #region Draw label for flowlimitation index
            // The caption takes the full column width directly under the box and fills the rest of
            // the layout height.
            Rectangle labelBounds = _flBounds;
            labelBounds.X = layoutBounds.Left;
            labelBounds.Width = layoutBounds.Width;
            labelBounds.Y = _flBounds.Bottom + 1;
            labelBounds.Height = layoutBounds.Bottom - labelBounds.Top;
            string flowLimitationLabel = Strings.FlowLimitationIndex;
            DrawResultsLabel(canvas,flowLimitationLabel, labelBounds, isPrinting);
            #endregion
        }

        public override void DrawAxis(Graphics canvas,int axisWidth, bool isPrinting)
        {
            if (_flatteningView == null)
            {
                return;
            }

            base.DrawAxis(canvas,axisWidth,isPrinting);

            // Captions are placed against the flattening trace's bounds, not the group's, and
            // right-aligned in the axis column.
            Rectangle bounds = _flatteningView.Bounds;
            bounds.Width = axisWidth;
            Font f = new Font("Tahoma", 6f, FontStyle.Regular);

            string[] strs = new string[]{Strings.NormalBreath, Strings.AirwayMildClosure, Strings.AirwaySevereClosure};

            // Values where the three captions sit, matched to strs by index: 0.3 normal, 0.15 mild
            // closure, 0.10 severe closure.
            double[] axisOffset = { 0.3, 0.15, 0.10 };
            for (int i = 0; i < strs.Length; i++)
            {
                string text = strs[i];
                double offsetValue = axisOffset[i];

                SizeF txtSize = canvas.MeasureString(text, f);
                float offset = txtSize.Height/2f;
                float pix = (float) _flatteningView.ValueAxis.ValueToPixel(offsetValue);
                float finalOffset = pix;
                // A caption is normally centered on its value's pixel; when its lower half would
                // pass the trace bottom, its top is instead set to the bottom minus the text
                // height plus 2.
                if ((bounds.Top + pix) + (txtSize.Height/2f) > bounds.Bottom)
                {
                    finalOffset = bounds.Bottom - (txtSize.Height)+2;
                }
                else
                {
                    finalOffset = bounds.Top + pix - (txtSize.Height/2f);
                }
                canvas.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                canvas.DrawString(strs[i], f, Brushes.Gray, new PointF(bounds.Right - 1 - txtSize.Width, finalOffset));
                // Two-pixel tick at the caption's value on the axis's right edge, one pixel above
                // that pixel row, matching the guide lines drawn by Draw.
                canvas.DrawLine(Pens.Gray, new PointF(bounds.Right, bounds.Y + pix - 1), new PointF(bounds.Right - 2, bounds.Top + pix - 1));
            }

            f.Dispose();
        }

        public override void DrawInTopLayer(Graphics canvas)
        {
        }

        /// <summary>
        /// Enables the result tooltip path that calls GetResultToolTip and OnResultTooltipDraw.
        /// </summary>
        public override bool SupportsResultsToolTip
        {
            get
            {
                return true;
            }
        }

        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, StatsInPeriod reportPeriod)
        {
            IStatistics stats = reportPeriod.InBed;
            // The index is limited periods over all normal and limited periods in bed; 10 limited
            // and 30 normal give 0.25, while zero of both gives 0/0, which is NaN and leaves an
            // empty light gray box.
            double FLCount = stats.Markers[FullTypes.Breath.Limitation].Periods.Count;
            double normalCount = stats.Markers[FullTypes.Breath.Normal].Periods.Count;
            double result = FLCount / (FLCount + normalCount);
            if (double.IsNaN(result))
            {
                _flowLimitationIndex = "";
                _flowLimitationColor = Color.LightGray;
            }
            else
            {
                _flowLimitationIndex = ReportFormat.Percentage(result);
                _flowLimitationColor = ReportFormat.GetFlatteningColor(result);
            }

            base.UpdateResultValues(interpreter, parameters, reportPeriod);
        }

        public override Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            string strToolTip = Strings.FlatteningIndexExplained;
            // Only the index box has a tooltip; _flBounds has zero size until DrawResults has run,
            // so no point matches before then, and a miss returns an empty text and rectangle.
            if (_flBounds.Contains(location))
            {
                return new Pair<string, Rectangle>(strToolTip, _flBounds);
            }
            return new Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
        }
    }
}
