/*
 * Plots flow against volume as a line, drawing an optional stored reference loop beneath the
 * current samples. Samples are fetched from the base class on the first draw after
 * InvalidateContent clears them, and later draws reuse them. AutoScale only raises a flag and
 * refreshes. The next draw that has both sample arrays fits the axes once and then clears the
 * flag. Both drawing and scaling negate the values, so the axis ranges are held in negated
 * coordinates.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.UI.Forms.Controls
{
    public class FlowVolumeLoopsGraph : GraphBase
    {
        /// <summary>
        /// Set by AutoScale and consumed by the next draw that has samples, so each request scales
        /// the axes once.
        /// </summary>
        private bool _autoScale;

        private double[] _xSamples;
        private double[] _ySamples;

        /// <summary>
        /// Reference loop set by SetBaseLoops; InvalidateContent leaves it in place.
        /// </summary>
        private double[] _xBaseSamples;
        private double[] _yBaseSamples;

        public FlowVolumeLoopsGraph() : base()
        {
            XAxis.AutoMagnitude = true;
            XAxis.AutoDecimals = true;

            XAxisLabel = "Volume";
            YAxisLabel = "Flow";
        }

        #region Public Methods/Properties

        /// <summary>
        /// Keeps the passed array references, so later changes to those arrays show on the next
        /// draw.
        /// </summary>
        public void SetBaseLoops(double[] volume, double[] flow)
        {
            _xBaseSamples = volume;
            _yBaseSamples = flow;
        }

        public bool ShowGraphAngle { get; set; }
        public bool ShowRIPBeltsAngle { get; set; }
        public double RIPPhaseAngle { get; set; }

        #endregion

        #region Private Methods

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            // If the base class still returns null, nothing is drawn and the next draw tries
            // again.
            if (_xSamples == null)
                _xSamples = GetXSamples();

            if (_ySamples == null)
                _ySamples = GetYSamples();

            if (_xSamples != null && _ySamples != null)
            {
                State = GraphBase.ViewState.Normal;

                if (_autoScale)
                {
                    _autoScale = false;
                    AutoScaleFromSamples(_xSamples, _ySamples);
                }

                // The reference loop is drawn first, in red at alpha 100 and width 2, so the blue
                // current loop lies on top of it.
                if (_xBaseSamples != null && _yBaseSamples != null)
                    DrawSamples(canvas, _xBaseSamples, _yBaseSamples, bounds, Color.FromArgb(100, Color.Red), 2.0f);

                DrawSamples(canvas, _xSamples, _ySamples, bounds, Color.Blue, -1);
            }
        }

        private void DrawSamples(Graphics canvas, double[] xSamples, double[] ySamples, Rectangle bounds, Color color, float width)
        {
            if ((ySamples.Length > 1) && (xSamples.Length > 1))
            {
                int sampleCount = Math.Min(ySamples.Length, xSamples.Length);
                // Sample 0 is skipped, so the array holds sampleCount - 1 points, and a line is
                // drawn only when at least three paired samples exist.
                PointF[] pointFArray = new PointF[sampleCount - 1];

                for (int i = 1; i < sampleCount; i++)
                {
                    // Both values are negated before mapping, which mirrors the plot on both axes;
                    // the result is truncated to whole pixels.
                    int x = (int)(XAxis.ValueToPixel(-xSamples[i]) + bounds.X);
                    int y = (int)(YAxis.ValueToPixel(-ySamples[i]) + bounds.Y);
                    pointFArray[i - 1] = new Point(x, y);
                }

                if (pointFArray.Length > 1)
                {
                    using (Pen p = new Pen(color, width))
                    {
                        // The previous smoothing mode is restored after drawing, so other painting
                        // on the same canvas keeps its setting.
                        SmoothingMode oldMode = canvas.SmoothingMode;
                        canvas.SmoothingMode = SmoothingMode.AntiAlias;
                        canvas.DrawLines(p, pointFArray);
                        canvas.SmoothingMode = oldMode;
                    }
                }
            }
        }

        private void AutoScaleFromSamples(double[] xSamples, double[] ySamples)
        {
            this.ScaleAxes(xSamples, ySamples);
        }

        private void ScaleAxes(double[] xSamples, double[] ySamples)
        {
            double xMax = Double.MinValue;
            double xMin = Double.MaxValue;

            foreach (double sample in xSamples)
            {
                xMax = (xMax < sample) ? sample : xMax;
                xMin = (xMin > sample) ? sample : xMin;
            }

            double yMax = Double.MinValue;
            double yMin = Double.MaxValue;

            // The first Y sample is left out, matching DrawSamples, which never plots sample 0.
            bool isFirst = true;
            foreach (double sample in ySamples)
            {
                if (isFirst)
                {
                    isFirst = false;
                    continue;
                }

                yMax = (yMax < sample) ? sample : yMax;
                yMin = (yMin > sample) ? sample : yMin;
            }

            // X gets a half-width equal to the larger absolute X extreme, centered on the X
            // midpoint, and Y gets a range symmetric about zero; both are widened by 10%. Example:
            // X samples 1..3 give half-width 3.3 and center 2, so the axis becomes -5.3..1.3,
            // which holds the plotted values -3..-1.
            double maxDelta = Math.Max(Math.Abs(xMin), Math.Abs(xMax));
            double minDelta = Math.Max(Math.Abs(yMin), Math.Abs(yMax));

            double center = (xMax + xMin) / 2.0;

            maxDelta *= 1.1;
            minDelta *= 1.1;

            // The X bounds are negated because DrawSamples plots -x; the Y range is symmetric, so
            // negation does not change it.
            XAxis.SetLowHigh(-center - maxDelta, -center + maxDelta);
            YAxis.SetLowHigh(-minDelta, minDelta);
        }

        public void AutoScale()
        {
            _autoScale = true;
            base.Refresh();
        }

        public override void InvalidateContent()
        {
            // Only the current samples are cleared; the next draw fetches them again.
            _xSamples = null;
            _ySamples = null;
        }

        #endregion
    }
}
