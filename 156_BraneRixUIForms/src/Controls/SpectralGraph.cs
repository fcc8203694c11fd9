/*
 * Draws a one-sided spectrum as a blue polyline. Samples come from GetYSamples on the first draw
 * and stay cached until InvalidateContent clears them. Sample index i sits at frequency i *
 * SamplingRate / sampleCount, and only the first half of the samples can be drawn, which matches
 * the 0 to SamplingRate/2 X range set when the rate changes. AutoScale sets a one-shot flag so the
 * next draw fits the Y range to the largest sample.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class SpectralGraph : GraphBase
    {
        public SpectralGraph()
        {
            XAxis.Min = 0;
            YAxis.Min = 0;
        }

        /// <summary>
        /// Set by AutoScale and cleared by the next draw that has samples, so each request rescales
        /// once.
        /// </summary>
        private bool _autoScale = false;
        private double[] _samples;
        private double _samplingRate = 1.0;

        protected override void OnDrawContent(
            Graphics canvas, System.Drawing.Rectangle bounds)
        {
            // If GetYSamples returns null, nothing is drawn, State is left as it was, and the
            // fetch is tried again on the next paint.
            if (_samples == null)
            {
                _samples = GetYSamples();
            }

            if (_samples != null)
            {
                State = ViewState.Normal;
                if(_autoScale)
                {
                    // The flag is cleared before rescaling, so later repaints keep whatever range
                    // the user picks.
                    _autoScale = false;
                    AutoScaleFromSamples(_samples);
                }
                DrawSamples(canvas, _samples, bounds);
            }
        }

        private void DrawSamples(Graphics canvas, double[] samples, System.Drawing.Rectangle bounds)
        {
            if (samples.Length > 1)
            {
                double x_samp_resolution = _samplingRate / (double)samples.Length;
                // Visible axis values become sample indices. For example, rate 1000 with 512
                // samples, Low 100 and High 400 give i = floor(51.2) = 51 and last = ceil(204.8) +
                // 1 = 206.
                int i = (int)Math.Floor(XAxis.Low / _samplingRate * samples.Length);
                int last = (int)Math.Ceiling(XAxis.High / _samplingRate * samples.Length) + 1;
                // Both indices are clamped to [0, count/2], so bins above half the sampling rate
                // are never drawn.
                i = System.Math.Min(System.Math.Max(0, i), samples.Length / 2);
                last = System.Math.Min(System.Math.Max(0, last), samples.Length / 2);
                PointF[] pf = new PointF[last - i];
                int ptID = 0;
                for (; i < last; i++)
                {
                    float xpix = XAxis.ValueToPixel(i * x_samp_resolution) + bounds.X;
                    // Y pixels are clamped to ±9000 so very large amplitudes still give bounded
                    // coordinates.
                    pf[ptID] = new PointF(xpix, System.Math.Max(-9000, System.Math.Min(9000, bounds.Y + YAxis.ValueToPixel(samples[i]))));
                    ptID++;
                }

                // DrawLines needs at least two points.
                if (pf.Length > 1)
                {
                    canvas.DrawLines(System.Drawing.Pens.CornflowerBlue, pf);
                }
            }
        }
        
        private void AutoScaleFromSamples(double[] samples)
        {
            // Because max starts at 0, negative samples never lower the top, and all-negative
            // samples give a 0..0 range.
            double max = 0;
            foreach (var s in samples)
            {
                if (max < s) max = s;
            }
            YAxis.Min = 0;
            // A locked axis keeps its visible range, and only Min is reset.
            if (!YAxis.LockAxis)
            {
                YAxis.SetLowHigh(0, max);
            }
        }

        /// <summary>
        /// Defines the sampling rate of the spectral sample values for display of Frequency Range instead of a vague sample.
        /// </summary>
        public double SamplingRate
        {
            get
            {
                return _samplingRate;
            }

            set
            {
                // The axis is rebuilt only when the rate changes. A rate of zero or less is stored
                // but leaves the axis as it was.
                var update_axis = _samplingRate != value;
                _samplingRate = value;
                if(update_axis)
                {
                    UpdateXAxis();                    
                }
            }
        }
                
        /// <summary>
        /// Indicates this graph should set 'auto-scale' to true so it picks a new low/high limit for the amplitude when next refreshing.
        /// </summary>
        public void AutoScale()
        {
            _autoScale = true;
            this.Refresh();
        }

        private void UpdateXAxis()
        {
            if(_samplingRate > 0)
            {
                double low = 0;
                double hi = _samplingRate / 2;
                XAxis.Min = low;
                XAxis.Max = hi;

                if (!XAxis.LockAxis)
                {
                    XAxis.SetLowHigh(low, hi);
                }
            }
        }

        /// <summary>
        /// Dropping the cache makes the next OnDrawContent fetch fresh samples.
        /// </summary>
        public override void InvalidateContent()
        {
            // Force update the samples by retrieving new data
            _samples = null;
        }

    }
}
