/*
 * Shows a hypnodensity band over a fixed period on a time axis, with a compact 0.0 to 1.0 value
 * scale. The constructor stores the workspace and period before calling Initialize, which sets the
 * time axis to span exactly that period. Callers pass scored markers in through SetMarkers.
 * OnDrawContent turns them into markers and has HypnodensityHelper draw the density and a key
 * chosen for the recording's PSG type. Axis labels and grid lines are drawn by overrides that
 * shift the canvas to the band's origin and shift it back afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using Lorvitor.ScoringEngine.Core;
using System.Collections.Generic;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    public class HypnodensityViewControl : TimeGraphBase
    {
        private readonly IWorkspace _workspace;
        private readonly Period _period;
        private IFindResult _markerResults;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only its count is read, by the grid drawing, which needs more than one entry before it
        /// draws lines.
        /// </summary>
        readonly List<IEventType> _infos = new List<IEventType>();

        public HypnodensityViewControl(IWorkspace workspace, Period period)
        {
            // The fields must be set before Initialize, since InitializeTimeAxis reads _period.
            _workspace = workspace;
            _period = period;
            Initialize();
        }

        public override void Initialize()
        {
            base.Initialize();
            InitializeTimeAxis();
        }

        private void InitializeTimeAxis()
        {
            // Range, start and window span all match the period, so the whole period is visible at
            // once.
            XAxis.SetMinMax(_period.From, _period.To);
            XAxis.Low = _period.From;
            XAxis.WindowSpan = _period.Duration;
            XAxis.DesiredMinPixelsBetweenMajors = 50;
        }

        public void SetMarkers(IFindResult markerResults)
        {
            // OnDrawContent reads this result on each paint.
            _markerResults = markerResults;
        }

        public override void OnDrawYAxis(Graphics canvas, Rectangle bounds)
        {
            canvas.TranslateTransform(bounds.X, bounds.Y);

            // Font size follows half the band height: above 7 px it is 7, from 6 to 7 it is 6,
            // below 6 it is 5. For example, a 13 px band gives 6.5 and a 6 px font.
            float h = bounds.Height / 2f;
            int sz = 7;
            if (h >= 6 && h <= 7)
                sz = 6;
            else if (h < 6)
                sz = 5;

            using  (Font dispFont = new Font("Tahoma", sz, GraphicsUnit.Pixel))
            {
                string topLabel = "1.0";
                string bottomLabel = "0.0";
                SizeF topSize = canvas.MeasureString(topLabel, dispFont);
                SizeF bottomSize = canvas.MeasureString(bottomLabel, dispFont);

                // Labels are right aligned 1 px from the axis edge; the top one is centred 4 px
                // below the top and the bottom one 4 px above the bottom.
                canvas.DrawString(topLabel, dispFont, Brushes.Black,
                                    new PointF(bounds.Width - topSize.Width - 1f,
                                              4 - topSize.Height / 2));
                canvas.DrawString(bottomLabel, dispFont, Brushes.Black,
                                    new PointF(bounds.Width - bottomSize.Width - 1f,
                                           -4 + bounds.Height - bottomSize.Height / 2));
            }

            // Undoes the translation so later drawing uses the original coordinates.
            canvas.TranslateTransform(-bounds.X, -bounds.Y);
        }


        protected override void DrawValueAxisGrid(Graphics canvas, Rectangle bounds, IValueAxis yAxis, Color majorGridColor)
        {
            // A pen width of 0 draws one-pixel lines whatever the transform.
            using var pen = new Pen(majorGridColor, 0.0f);

            canvas.TranslateTransform(bounds.X, bounds.Y);

            if (_infos.Count > 1)
            {
                float fY = bounds.Height / 2f;
                var minScrollingPixelHeight = 8;

                // Lines are drawn only when each half of the band is at least 8 px tall; the loop
                // then draws three lines, at the top, middle and bottom.
                if (fY >= minScrollingPixelHeight)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        canvas.DrawLine(pen, 0, fY * i, bounds.Width, fY * i);
                    }
                }
            }
            canvas.TranslateTransform(-bounds.X, -bounds.Y);
        }

        public override void OnDrawXAxis(Graphics canvas, Rectangle bounds)
        {
            var viewBounds = ViewBounds;
            // Ticks span the view area horizontally but use the axis band's own vertical position
            // and height.
            var fullRect = new Rectangle(viewBounds.X, bounds.Y, viewBounds.Width, bounds.Height);
            using var dispFont = new Font("Tahoma", 7f, GraphicsUnit.Pixel);
            _xAxis.DrawTicks(canvas, fullRect, dispFont, BackColor, false, true);
        }

        public override void RenderTo(Graphics canvas)
        {
            var e = new PaintEventArgs(canvas, Bounds);
            OnPaint(e);
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            // The PSG type of the active scoring decides the stage marker types, the confidence
            // labels and the key height.
            var psgType = _workspace.Recording.Scorings.Active.FindPSGType();
            var infos = _workspace.Application.Events.Types;
            var stagesTypes = ScoringUtilities.GetMarkerTypesForPSGType(psgType, true);
            var dispStrings = psgType == PSGType.BodySleep ? HypnodensityHelper.SleepTypeConfidenceStrings : HypnodensityHelper.SleepStageConfidenceStrings;
            HypnodensityHelper.DrawDensity(canvas, bounds, XAxis, _markerResults.ToMarkers(), stagesTypes, dispStrings, infos);
            var plotHeight = 0.4f * bounds.Height;
            var plotWidth = plotHeight * (float)((1.0 + Math.Sqrt(5.0)) / 2.0); // golden ratio
            // For a 100 px band, the key is about 64.7 px wide and 40 px high for BodySleep. Other
            // types scale the height by 1.6153846, to about 64.6 px.
            HypnodensityHelper.DrawPlotKey(canvas, bounds, stagesTypes, infos, plotWidth, psgType == PSGType.BodySleep ? plotHeight : 1.6153846f * plotHeight);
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
