/*
 * Plots thorax against abdomen samples, fits a least-squares line through them, and can print that
 * line's angle together with a supplied RIP phase value. Samples are fetched from the base class
 * lazily and cached until InvalidateContent clears them. AutoScale requests a single axis fit on
 * the next draw that has data. The fitted line is recomputed only on a draw that fetched the X
 * samples again, so its slope, intercept and angle stay in fields between draws. The samples are
 * drawn as segments that fade in from the first to the last.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BraneRix.UI.Forms.Controls
{
    public class KonnoMeadGraph : GraphBase
    {
        private bool _autoScale = false;
        private double[] _xSamples;
        private double[] _ySamples;

        /// <summary>
        /// Slope, intercept and angle in radians of the fitted line. They are NaN until the first
        /// fit, and a NaN slope suppresses the red line.
        /// </summary>
        private double _a = Double.NaN;
        private double _b = Double.NaN;
        private double _angle = Double.NaN;

        public KonnoMeadGraph()
            :
            base()
        {
            XAxis.AutoMagnitude = true;
            XAxis.AutoDecimals = true;

            XAxisLabel = "Abdomen";
            YAxisLabel = "Thorax";
        }

        public bool ShowGraphAngle { get; set; }
        public bool ShowRIPBeltsAngle { get; set; }
        public double RIPPhaseAngle { get; set; }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            // Records whether X was fetched again in this draw, the only trigger for refitting the
            // line.
            bool isNullX = false;

            if (_xSamples == null)
            {
                isNullX = true;
                _xSamples = GetXSamples();
            }

            if (_ySamples == null)
                _ySamples = GetYSamples();

            if (_xSamples != null && _ySamples != null)
            {
                State = ViewState.Normal;

                if (_autoScale)
                {
                    _autoScale = false;
                    AutoScaleFromSamples(_xSamples, _ySamples);
                }

                // A draw that found X already cached keeps the previous slope, intercept and
                // angle.
                if (isNullX)
                     _angle = CalculatePhaseAngle(out _a, out _b);

                if (!Double.IsNaN(_a))
                {
                    using (Pen p = new Pen(Color.Red))
                    {
                        // The line y = a*x + b is evaluated at the low and high ends of the X
                        // axis, so it spans the full plot width whatever the sample range.
                        PointF p1 = new PointF(XAxis.ValueToPixel(XAxis.Low) + bounds.X,
                            YAxis.ValueToPixel(XAxis.Low * _a + _b) + bounds.Y);
                        PointF p2 = new PointF(XAxis.ValueToPixel(XAxis.High) + bounds.X,
                            YAxis.ValueToPixel(XAxis.High * _a + _b) + bounds.Y);

                        canvas.DrawLine(p, p1, p2);
                    }
                }

                DrawSamples
                    (
                        canvas,
                        _xSamples,
                        _ySamples,
                        bounds
                    );

                if (ShowGraphAngle || ShowRIPBeltsAngle)
                {
                    string str = string.Empty;

                    // The angle is converted from radians to whole degrees, and a NaN angle prints
                    // as a dash. Example: slope 1 gives atan 0.785 rad, shown as "Angle: 45°".
                    if (ShowGraphAngle)
                    {
                        str += "Angle:";
                        if (Double.IsNaN(_angle))
                            str += " -°";
                        else
                            str += String.Format(" {0:F0}°", _angle * 180.0 / Math.PI);
                    }

                    if (ShowRIPBeltsAngle)
                    {
                        // The line break is added only after angle text, so a lone RIP line has no
                        // leading blank line.
                        if (!string.IsNullOrEmpty(str))
                            str += "\r\n";

                        str += "RIP Phase:";
                        // RIPPhaseAngle is printed without conversion, rounded to whole units.
                        if (Double.IsNaN(RIPPhaseAngle))
                            str += " -°";
                        else
                            str += String.Format(" {0:F0}°", RIPPhaseAngle);
                    }

                    // Text is drawn one pixel inside the top-left corner of the plot area.
                    canvas.DrawString
                        (
                            str, Font, Brushes.Black,
                            new PointF(bounds.X + 1, bounds.Y + 1)
                        );
                }
            }
        }

        /// <summary>
        /// Ordinary least-squares fit of Y on X over the shorter array's length. The slope is the
        /// sum of products of deviations from the means divided by the sum of squared X deviations.
        /// The intercept puts the line through the mean point, and the returned angle is
        /// atan(slope) in radians, between -π/2 and π/2. Example: points (0,0), (1,2), (2,4) give
        /// means 1 and 2, product sum 4 and square sum 2, so a = 2, b = 0 and the angle is about
        /// 1.107 rad (63°). With no samples the means are 0/0, so a, b and the angle come out NaN.
        /// </summary>
        private double CalculatePhaseAngle(out double a, out double b)
        {
            double xSum = 0;
            double ySum = 0;

            int sampleCount = Math.Min(_xSamples.Length, _ySamples.Length);

            for (int i = 0; i < sampleCount; ++i)
            {
                xSum += _xSamples[i];
                ySum += _ySamples[i];
            }

            xSum = xSum / sampleCount;
            ySum = ySum / sampleCount;

            double r = 0;
            double sum2 = 0;

            for (int i = 0; i < sampleCount; ++i)
            {
                r += (_xSamples[i] - xSum) * (_ySamples[i] - ySum);
                sum2 += Math.Pow(_xSamples[i] - xSum, 2);
            }

            a = r / sum2;
            b = ySum - a * xSum;

            return Math.Atan2(a, 1);
        }

        private void DrawSamples(Graphics canvas, double[] xSamples, double[] ySamples, Rectangle bounds)
        {
            if ((ySamples.Length > 1) && (xSamples.Length > 1))
            {
                int sampleCount = Math.Min(ySamples.Length, xSamples.Length);
                // Every sample, including the first, is plotted, and values are not negated.
                PointF[] pointFArray = new PointF[sampleCount];

                for (int i = 0; i < sampleCount; i++)
                {
                    int x = (int)(XAxis.ValueToPixel(xSamples[i]) + bounds.X);
                    int y = (int)(YAxis.ValueToPixel(ySamples[i]) + bounds.Y);
                    pointFArray[i] = new Point(x, y);
                }

                // Segment alpha rises from 0 in steps of 255/sampleCount, so later samples are more
                // opaque. Example: sampleCount = 5 gives alphas 0, 51, 102 and 153, and the first segment
                // is invisible.
                double index = 0;
                double indexStep = 1.0 / sampleCount;
                // PointF.Empty marks that there is no previous point, so the first pass only
                // records where the first segment starts.
                PointF lastPoint = PointF.Empty;
                // Saved here and restored after the loop, so the canvas keeps its earlier
                // smoothing setting.
                SmoothingMode oldMode = canvas.SmoothingMode;
                canvas.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (PointF p in pointFArray)
                {
                    if (!lastPoint.IsEmpty)
                    {
                        // A new pen is made per segment because the alpha changes each time.
                        using (Pen p1 = new Pen(Color.FromArgb((int)(index * 255), Color.Blue)))
                            canvas.DrawLine(p1, lastPoint, p);

                        index += indexStep;
                    }

                    lastPoint = p;
                }
                canvas.SmoothingMode = oldMode;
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

            foreach (double sample in ySamples)
            {
                yMax = (yMax < sample) ? sample : yMax;
                yMin = (yMin > sample) ? sample : yMin;
            }

            // Both axes get the same half-width, the largest absolute value on either axis plus
            // 10%, centered on each axis's own midpoint. Example: X 1..3 and Y -2..6 give
            // half-width 6.6, so both axes become -4.6..8.6.
            double xExtent = Math.Max(Math.Abs(xMin), Math.Abs(xMax));
            double yExtent = Math.Max(Math.Abs(yMin), Math.Abs(yMax));
            double maxDelta = Math.Max(xExtent, yExtent) * 1.1;

            double centerX = (xMax + xMin) / 2.0;
            double centerY = (yMax + yMin) / 2.0;

            XAxis.SetLowHigh(centerX - maxDelta, centerX + maxDelta);
            YAxis.SetLowHigh(centerY - maxDelta, centerY + maxDelta);
        }

        public void AutoScale()
        {
            // The axes are fitted in the paint that follows, not in this method.
            _autoScale = true;
            Refresh();
        }

        public override void InvalidateContent()
        {
            // Clearing X also forces a new line fit on the next draw.
            _xSamples = null;
            _ySamples = null;
        }
    }
}
