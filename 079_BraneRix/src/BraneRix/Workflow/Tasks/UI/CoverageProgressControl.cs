/*
 * Paints a one-line coverage readout for an ICoverageSource: a caption with the covered and
 * recording spans, followed by a bar filled in proportion to the covered span. All drawing happens
 * in OnPaint from the source's current spans. Nothing is drawn while Source is null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Workflow.Tasks.UI
{
    public class CoverageProgressControl : UserControl
    {
        ICoverageSource m_source;

        public CoverageProgressControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigning a source does not repaint the control. The new values appear on the next
        /// paint.
        /// </summary>
        public ICoverageSource Source
        {
            get
            {
                return m_source;
            }
            set
            {
                m_source = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_source != null)
            {
                // The spans are read once per paint, so the caption and the bar use the same pair
                // of values.
                TimeSpan recordingSpan = m_source.RecordingSpan;
                TimeSpan coveredSpan = m_source.CoveredSpan;

                // Zero over zero gives NaN, which is shown as empty. A covered span over a zero
                // recording span gives infinity, which is also shown as empty.
                double ratio = coveredSpan.TotalSeconds / recordingSpan.TotalSeconds;
                if (double.IsNaN(ratio) || double.IsInfinity(ratio))
                    ratio = 0.0;

                // The working band is 9 pixels high and starts 5 pixels below the top of the
                // client area. The caption is placed at the band's origin.
                Rectangle rect = ClientRectangle;
                rect.Height = 9;
                rect.Y += 5;
                RectangleF cRect = rect;

                // The caption's measured size sets how far the bar is pushed right.
                string coveredString = AssetResources.GetCaption() + "Coverage: " + Utilities.GetCoverageString(recordingSpan, coveredSpan);
                SizeF strSize = e.Graphics.MeasureString(coveredString, Font);
                cRect.Width = strSize.Width;
                cRect.Height = strSize.Height;
                e.Graphics.DrawString(coveredString, Font, Brushes.Black, cRect);

                //calculate remaining space
                rect.Y += 3;
                // The bar starts 4 pixels after the caption and takes the rest of the width. Its
                // width is reduced by the same amount, so the right edge stays fixed.
                rect.X += (int)cRect.Width + 4;
                rect.Width -= (int)cRect.Width + 4;

                //Background
                e.Graphics.FillRectangle(Brushes.CornflowerBlue, rect);

                //Foreground (done via gradient)            
                RectangleF barVal = rect;
                // The fill is scaled by the ratio. With a 10-hour recording and 5 hours covered, a
                // 200-pixel bar gets a 100-pixel fill. A zero width skips the brush, since no
                // gradient can be built on an empty rectangle.
                barVal.Width *= (float)ratio;
                if (barVal.Width > 0)
                {
                    using (LinearGradientBrush fBrush = new LinearGradientBrush(barVal, Color.YellowGreen, Color.LightGray, 90f))
                    {
                        // Places the bell's peak at the middle of the gradient, so the fill is
                        // brightest across the bar's centre line.
                        fBrush.SetSigmaBellShape(0.5f, 0.4f);
                        barVal.Height -= 1;
                        e.Graphics.FillRectangle(fBrush, barVal);
                    }
                }

                //And finish with reflection
                using (LinearGradientBrush fBrush = new LinearGradientBrush(rect, Color.FromArgb(140, Color.White), Color.Transparent, 90f))
                {
                    fBrush.SetSigmaBellShape(0.4f, 0.2f);
                    // The white-to-transparent reflection covers only the top 40% of the bar.
                    RectangleF barTop = rect;
                    barTop.Height *= 0.4f;
                    e.Graphics.FillRectangle(fBrush, barTop);
                }

                //Bottom highlight
                Rectangle bottomLine = rect;
                // The highlight is the bar's last pixel row, drawn in semi-transparent white.
                bottomLine.Y = bottomLine.Bottom - 1;
                bottomLine.Height = 1;
                using (Brush bBrush = new SolidBrush(Color.FromArgb(120, Color.White)))
                {
                    e.Graphics.FillRectangle(bBrush, bottomLine);
                }

                //draw border
                rect.Width -= 1;
                // DrawRectangle outlines one pixel past the given width, so the width was reduced
                // first to keep the right border edge inside the bar.
                e.Graphics.DrawRectangle(Pens.Gray, rect);
            }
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CoverageProgressControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = StringTable.GetString(2104471959);
            this.Size = new System.Drawing.Size(244, 40);
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
    }
}
