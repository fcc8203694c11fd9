/*
 * Draws a power spectrum as one coloured bar per frequency band, placing each band by its bounds
 * on the X axis and its sample value on the Y axis. Samples are pulled from the base class on the
 * first paint and cached until InvalidateContent clears them. Setting SamplingRate sizes the X
 * axis, and AutoScale sets a one-shot flag so the next paint fits the Y axis to the largest
 * sample.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lorvitor.ComponentModel;

namespace BraneRix.UI.Forms.Controls
{
    public class BarGraph : GraphBase
    {
        private double _samplingRate;
        private bool _autoScale;
        private double[] _samples;
        private PowerbandDescription[] _descriptions;

        public override void InvalidateContent()
        {
            _samples = null;
        }

        public PowerbandDescription[] Descriptions
        {
            get { return _descriptions; }
            set { _descriptions = value; }
        }

        protected override void OnDrawContent(Graphics canvas, Rectangle bounds)
        {
            if (_samples == null)
            {
                _samples = this.GetYSamples();
            }

            if (_samples != null)
            {
                this.State = ViewState.Normal;

                if (_autoScale)
                {
                    // The flag is reset before fitting, so fitting happens once per AutoScale call
                    // rather than on every repaint.
                    _autoScale = false;
                    this.AutoScaleFromSamples(_samples);
                }

                this.DrawSamples(canvas, _samples, bounds);
            }
        }

        private void DrawSamples(Graphics canvas, double[] samples, Rectangle bounds)
        {
            if(samples.Length > 0 && _descriptions != null)
            {
                // Samples and descriptions are paired by index; extra entries in the longer array
                // are ignored.
                int count = Math.Min(_samples.Length, _descriptions.Length);
                for(int i = 0; i < count; i++)
                {
                    if(Double.IsNaN(samples[i])) { continue; }

                    PowerbandDescription description = _descriptions[i];

                    // Bands lying wholly outside the visible X range are skipped; partly visible
                    // ones are still drawn.
                    if(description.LowerBounds > this.XAxis.High || description.UpperBounds < this.XAxis.Low)
                    {
                        //out of range so lets skip
                        continue;
                    }

                    float x1 = this.XAxis.ValueToPixel(description.LowerBounds) + bounds.X;
                    float x2 = this.XAxis.ValueToPixel(description.UpperBounds) + bounds.X;
                    float width = x2 - x1;

                    //render the text
                    if(width > 10)
                    {
                        // Labels are drawn only on bands wider than 10 pixels. The canvas is moved
                        // to the band's bottom-left corner and turned 270 degrees so text runs
                        // upward, which is why the layout rectangle is bounds.Height wide and the
                        // band width tall; the saved transform is put back afterwards.
                        Matrix matrix = canvas.Transform;
                        RectangleF tfrm = new RectangleF(0, 0, bounds.Height, width);

                        canvas.TranslateTransform(x1, bounds.Bottom);
                        canvas.RotateTransform(270.0f);
                        StringFormat format = new StringFormat();
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        canvas.DrawString(description.Name, this.XAxis.MajorFont, Brushes.Gray,     tfrm, format);
                        format.Dispose();
                        canvas.Transform = matrix;
                    }

                    // Values are capped at twice the axis high before conversion: with High 10, a
                    // sample of 50 is drawn as 20, reaching past the top of the axis. The bar
                    // spans from that point to the zero line, so Min and Abs also cover values
                    // below zero, and the width is cut by half a pixel.
                    float v1 = this.YAxis.ValueToPixel(Math.Min((2.0 * this.YAxis.High), _samples[i])) + bounds.Y;
                    float v2 = this.YAxis.ValueToPixel(0) + bounds.Y;
                    RectangleF band = new RectangleF(x1, Math.Min(v1, v2), x2 - x1 - 0.5f, Math.Abs(v1 - v2));
                    // Samples above the axis high get a white caret near the top edge to show that
                    // the bar runs off the scale.
                    bool showPeak = _samples[i] > this.YAxis.High;

                    //draw the power band
                    using(SolidBrush brush = new SolidBrush(Color.FromArgb(150, description.ForeColor)))
                    {
                        canvas.FillRectangle(brush, band);
                    }

                    //draw the outline
                    using(Pen pen = new Pen(description.ForeColor))
                    {
                        canvas.SmoothingMode = SmoothingMode.AntiAlias;
                        canvas.DrawRectangle(pen, Rectangle.Truncate(band));
                        canvas.SmoothingMode = SmoothingMode.Default;
                    }

                    if(showPeak)
                    {
                        using(Pen pen = new Pen(Color.White, 2f))
                        {
                            float x = band.X + band.Width / 2;
                            //then the caret
                            float cw = Math.Min(5.0f, band.Width / 2 - 2f);
                            // The caret is 5 pixels tall with its tip 5 pixels below the top; its
                            // half-width is the smaller of 5 and half the bar width minus 2, so a
                            // 10-pixel bar gets a half-width of 3.
                            float ch = 5.0f;
                            float cy = 5f + bounds.Y;
                            PointF[] points = new PointF[] {
                            new PointF(x - cw, cy + ch),
                            new PointF(x, cy),
                            new PointF(x + cw, cy + ch)
                        };
                            GraphicsPath path = new GraphicsPath();
                            path.AddLines(points);
                            canvas.SmoothingMode = SmoothingMode.AntiAlias;
                            canvas.DrawPath(pen, path);
                            canvas.SmoothingMode = SmoothingMode.Default;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The peak starts at 0, so empty or all-negative samples give a high of 0, and NaN values
        /// never pass the comparison. Min is always reset to 0, while Low and High change only when
        /// the axis is not locked.
        /// </summary>
        private void AutoScaleFromSamples(double[] samples)
        {
            //get the peak
            double peak = 0;
            foreach(double value in samples)
            {
                if(peak < value) { peak = value; }
            }

            this.YAxis.Min = 0;
            if(!this.YAxis.LockAxis)
            {
                this.YAxis.SetLowHigh(0, peak);
            }
        }

        public double SamplingRate
        {
            get { return _samplingRate; }
            set { _samplingRate = value; UpdateXAxis(); }
        }

        /// <summary>
        /// Refresh repaints at once, so the flag is used by the OnDrawContent call it triggers.
        /// </summary>
        public void AutoScale()
        {
            _autoScale = true;
            this.Refresh();
        }

        /// <summary>
        /// A positive rate spans the X axis from 0 to half the rate, e.g. 0 to 128 for 256; a zero
        /// or negative rate leaves the axis unchanged.
        /// </summary>
        private void UpdateXAxis()
        {
            if(_samplingRate > 0)
            {
                double min = 0;
                double max = _samplingRate / 2.0;

                this.XAxis.Min = min;
                this.XAxis.Max = max;
                if(!this.XAxis.LockAxis) { this.XAxis.SetLowHigh(min, max); }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }
    }
}
