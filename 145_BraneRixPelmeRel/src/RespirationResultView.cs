/*
 * Shows breathing results: a group with apnea and hypopnea period tracks, a RIP phase trace on a
 * 0–360 axis, three index badges (AHI, AI, HI), a description tooltip per badge and a pie chart
 * tooltip of event counts by type. UpdateResultValues reads the AI, HI and AHI parameters into
 * shared value, color and description fields. DrawResults paints those fields and records the
 * badge rectangles that GetResultToolTip tests, so tooltips give nothing until a first paint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel.ParameterLibrary;
using System.Drawing.PieChart;
using BraneRix.ComponentModel;
using BraneRix.Statistics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.PelmeRel
{
    internal class RespirationResultView : GroupView
    {
        /// <summary>
        /// Display strings taken from the parameters; empty when a parameter is not found.
        /// </summary>
        private string _ahiValue;
        private string _aiValue;
        private string _hiValue;
        private SignalView _phaseView;
        private Color _aiColor = Color.LightGray;
        private Color _ahiColor = Color.LightGray;
        private Color _hiColor = Color.LightGray;
        /// <summary>
        /// Tooltip texts built from each parameter's active definition.
        /// </summary>
        private string _aiDescription = string.Empty;
        private string _hiDescription = string.Empty;
        private string _ahiDescription = string.Empty;
        private Rectangle _hiBounds = Rectangle.Empty;
        private Rectangle _aiBounds = Rectangle.Empty;
        private Rectangle _ahiBounds = Rectangle.Empty;

        /// <summary>
        /// Its Application supplies the event and signal type lists that the badge descriptions are
        /// built from.
        /// </summary>
        private IWorkspace _workspace;

        public RespirationResultView(SleepPlotInfo info, IWorkspace workspace) : base(info)
        {
            _workspace = workspace;
            // Set up Views
            GroupView apneaGroup = new GroupView(info);

            apneaGroup.YMargin += 15;
            apneaGroup.AxisImage = Properties.Resources.Lungs;
            apneaGroup.AxisLabel = Properties.Resources.Apneas;

            // Apnea periods are drawn with the longest one called out above its track.
            var apneasView = new PeriodView(Info, 4, Color.FromArgb(120, Color.Brown), Types.Apnea, true);
            apneasView.CallOutLongest = true;
            apneasView.CallOutOnTop = true;
            apneaGroup.AddChild(apneasView);

            var hypopneaView = new PeriodView(Info, 4, Color.FromArgb(255, Color.BurlyWood), Types.Hypopnea, true);
            hypopneaView.YMargin += 5;
            apneaGroup.AddChild(hypopneaView);

            AddChild(apneaGroup);

            _phaseView = new SignalView(Color.FromArgb(120, 123, 171), Info, 25);
            // The phase trace uses a fixed 0–360 range.
            _phaseView.ValueAxis.SetLowHigh(0, 360);
            _phaseView.YMargin += 4;
            _phaseView.AxisLabel = Properties.Resources.RIPPhase;
            AddChild(_phaseView);
            // Starts hidden; RipPhaseVisible shows or hides only the phase trace.
            Visible = false;
            _phaseView.Initialize(GetPhaseSignal);
        }

        private ISignal GetPhaseSignal()
        {
            ISignal signal = SignalUtility.GetRIPPhaseSignal(Info.Workspace);
            return signal;

        }

        /// <summary>
        /// Three 49x27 boxes centered in the results column, 2 px apart, ordered AHI, AI, HI from
        /// left to right; with width 300 they start at X = 75, 126 and 177.
        /// </summary>
        public override void DrawResults(System.Drawing.Graphics canvas, int resultsWidth, bool isPrinting)
        {
            base.DrawResults(canvas, resultsWidth, isPrinting);

            Rectangle bounds = LayoutBounds;
            bounds.Width = resultsWidth;

            int iBoxWidth = 49;
            int iOffset = (bounds.Width / 2) - (((iBoxWidth * 3) + 4) / 2);
            _ahiBounds = new Rectangle(iOffset, bounds.Y + 2, iBoxWidth, 27);
            _aiBounds = _ahiBounds;
            _hiBounds = _ahiBounds;

            _aiBounds.X = _ahiBounds.Right + 2;
            _hiBounds.X = _aiBounds.Right + 2;

            GelLabelRenderer.Draw(canvas, _aiColor, _aiBounds, _aiValue);
            GelLabelRenderer.Draw(canvas, _hiColor, _hiBounds, _hiValue);
            GelLabelRenderer.Draw(canvas, _ahiColor, _ahiBounds, _ahiValue);

            // All boxes share one Y, so taking the top from _aiBounds for the HI caption gives the
            // same row as the others.
            Rectangle outerBounds = _hiBounds;
            outerBounds.Inflate(1, 1);
            outerBounds.Y = _aiBounds.Bottom + 1;
            outerBounds.Height = bounds.Bottom - outerBounds.Top;
            Rectangle outerBounds_ai = _aiBounds;
            outerBounds_ai.Inflate(1, 1);
            outerBounds_ai.Y = _aiBounds.Bottom + 1;
            outerBounds_ai.Height = bounds.Bottom - outerBounds_ai.Top;
            Rectangle outerBounds_ahi = _ahiBounds;
            outerBounds_ahi.Inflate(1, 1);
            outerBounds_ahi.Y = _ahiBounds.Bottom + 1;
            outerBounds_ahi.Height = bounds.Bottom - outerBounds_ahi.Top;

            string ai = Properties.Resources.ApneaIndex;
            string hi = Properties.Resources.HypopneaIndex;
            string ahi = Properties.Resources.ApneaHypopneaIndex;
            // "Indice" becomes "Index", and two exact wordings get a space instead of a hyphen;
            // all other texts are shown unchanged.
            if(ai.Contains("Indice"))
            {
                ai = ai.Replace("Indice", "Index");
            }
            if(hi.Contains("Indice"))
            {
                hi = hi.Replace("Indice", "Index");
            }
            if(ahi.Contains("Indice"))
            {
                ahi = ahi.Replace("Indice", "Index");
            }
            if(ai == "Apnoe-Index")
                ai = "Apnoe Index";

            if(hi == "Hypopoe-Index")
                hi = "Hypopoe Index";

            // Moves caption tops to two pixels below the boxes.
            outerBounds.Y += 1;
            outerBounds_ai.Y += 1;
            outerBounds_ahi.Y += 1;
            DrawResultsLabel(canvas, hi, outerBounds, isPrinting);
            DrawResultsLabel(canvas, ai, outerBounds_ai, isPrinting);
            DrawResultsLabel(canvas, ahi, outerBounds_ahi, isPrinting);
        }

        public bool RipPhaseVisible 
        {
            get
            {
                return _phaseView.Visible;
            }
            set
            {
                _phaseView.Visible = value;
            }
        }

        /// <summary>
        /// Each of the three parameters is handled on its own: when it is not found the badge shows
        /// empty text on a gray fill. When found, GetValue must return a boxed double or the cast
        /// throws, and -1 stands in for an unknown subject age.
        /// </summary>
        public override void UpdateResultValues(IInterpreter interpreter, IParameters parameters, StatsInPeriod reportPeriod)
        {
            CustomWorkspaceParameter ai = parameters.Get("AI") as CustomWorkspaceParameter;
            if (ai == null)
            {
                _aiValue = string.Empty;
                _aiColor = Color.LightGray;
            }
            else
            {
                _aiColor = ReportFormat.GetAHIColor((double)ai.GetValue(interpreter), 255, Info.Workspace.Recording.Info.SubjectInfo.Age.HasValue ? Info.Workspace.Recording.Info.SubjectInfo.Age.Value : -1);
                _aiValue = ai.GetValueAsString(interpreter);
                _aiDescription = ai.Parameter.Active.Value.ToTextDescription(_workspace.Application.Events, _workspace.Application.SignalTypes);
            }
            CustomWorkspaceParameter hi = parameters.Get("HI") as CustomWorkspaceParameter;
            if (hi == null)
            {
                _hiValue = string.Empty;
                _hiColor = Color.LightGray;
            }
            else
            {
                _hiColor = ReportFormat.GetAHIColor((double)hi.GetValue(interpreter), 255, Info.Workspace.Recording.Info.SubjectInfo.Age.HasValue ? Info.Workspace.Recording.Info.SubjectInfo.Age.Value : -1);
                _hiValue = hi.GetValueAsString(interpreter);
                _hiDescription = hi.Parameter.Active.Value.ToTextDescription(_workspace.Application.Events, _workspace.Application.SignalTypes);
            }
            CustomWorkspaceParameter ahi = parameters.Get("AHI") as CustomWorkspaceParameter;
            if (ahi == null)
            {
                _ahiValue = string.Empty;
                _ahiColor = Color.LightGray;
            }
            else
            {
                _ahiColor = ReportFormat.GetAHIColor((double)ahi.GetValue(interpreter), 255, Info.Workspace.Recording.Info.SubjectInfo.Age.HasValue ? Info.Workspace.Recording.Info.SubjectInfo.Age.Value : -1);
                _ahiValue = ahi.GetValueAsString(interpreter);
                _ahiDescription = ahi.Parameter.Active.Value.ToTextDescription(_workspace.Application.Events, _workspace.Application.SignalTypes);
            }

            base.UpdateResultValues(interpreter, parameters, reportPeriod);
        }

        public override bool SupportsResultsToolTip { get { return true; } }

        /// <summary>
        /// Draws a 3D pie of in-bed apnea and hypopnea event counts, one slice per listed marker
        /// type that has any events.
        /// </summary>
        public override void OnResultTooltipDraw(System.Windows.Forms.DrawToolTipEventArgs e)
        {
            List<double> data = new List<double>();
            List<string> lables = new List<string>();
            List<Color> colors = new List<Color>();

            MarkerType[] usedMarkers = new MarkerType[] {
                    FullTypes.Apnea.Default,
                    FullTypes.Apnea.Obstructive,
                    FullTypes.Apnea.Mixed,
                    FullTypes.Apnea.Central,
                    FullTypes.Hypopnea.Default,
                    FullTypes.Hypopnea.Obstructive,
                    FullTypes.Hypopnea.Central
                };

            // The number of in-bed periods of either type, used as the denominator for the label
            // threshold.
            int totalapneaTime = Info.ReportPeriod.InBed.Markers[Types.Apnea | Types.Hypopnea].Periods.Count;

            foreach (var markerType in usedMarkers)
            {
                // A count of periods, not a duration; types with no periods get no slice.
                int apneaTime = Info.ReportPeriod.InBed.Markers[markerType].Periods.Count;
                if (apneaTime > 0)
                {
                    var eventType = Info.Workspace.Application.Events.Types[markerType];

                    data.Add(apneaTime);
                    // Types not found in the application's event list fall back to translucent
                    // black and their classification name.
                    colors.Add(eventType == null ? Color.FromArgb(180, Color.Black) : Color.FromArgb(180, eventType.Properties.CaptionColor));
                    double percent = apneaTime / (double)totalapneaTime;
                    // Only slices above 3% get a label: 2 of 100 events still draws a slice but
                    // with empty text.
                    if (percent > .03)
                    {
                        lables.Add((eventType == null ? markerType.Classification.ToString() : eventType.Properties.Label) + " " + apneaTime.ToString("F0"));
                    }
                    else
                    {
                        lables.Add(string.Empty);
                    }
                }
            }

            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            Font f = new Font("Tahoma", 8f, FontStyle.Regular);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);

            Rectangle bounds = e.Bounds;
            // The frame is drawn one pixel smaller so its right and bottom edges stay inside the
            // tooltip, then the size is restored.
            bounds.Width -= 1;
            bounds.Height -= 1;
            e.Graphics.DrawRectangle(Pens.CornflowerBlue, bounds);

            bounds.Width += 1;
            bounds.Height += 1;

            // With no slices only the background and frame are drawn.
            if (lables.Count <= 0) return;

            // A 25-px margin leaves room for the slice texts around the chart.
            bounds.Inflate(-25, -25);

            PieChart3D chart = new PieChart3D(bounds, data.ToArray(), 0.15f);
            chart.ShadowStyle = ShadowStyle.UniformShadow;
            chart.Texts = lables.ToArray();
            chart.Colors = colors.ToArray();
            chart.InitialAngle = 45.0f;
            chart.EdgeColorType = EdgeColorType.LighterThanSurface;
            chart.EdgeLineWidth = 1.0f;
            chart.SliceRelativeDisplacement = 0.06f;
            chart.FitToBoundingRectangle = true;
            chart.Font = f;
            chart.Draw(e.Graphics);
            // Texts are placed after the chart is drawn so they appear on top of the slices.
            chart.PlaceTexts(e.Graphics);

            f.Dispose();
        }

        /// <summary>
        /// Checked in the order AHI, AI, HI; elsewhere an empty text with an empty rectangle is
        /// returned rather than the base result.
        /// </summary>
        public override Pair<string, Rectangle> GetResultToolTip(Point location)
        {
            if (_ahiBounds.Contains(location))
                return new Pair<string, Rectangle>(_ahiDescription, _ahiBounds);
            else if (_aiBounds.Contains(location))
                return new Pair<string, Rectangle>(_aiDescription, _aiBounds);
            else if (_hiBounds.Contains(location))
            {
                return new Pair<string, Rectangle>(_hiDescription, _hiBounds);
            }
            return new Pair<string, Rectangle>(string.Empty, Rectangle.Empty);
        }
    }
}
