/*
 * Paints a legend entry: a filled circle in ColorKey followed by the Label text, with the two
 * centred vertically against each other. OnPaint draws it at the control's origin. The public
 * DrawTo overloads let other code draw the same entry onto any Graphics at a given point.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStyles;

namespace BraneRix.UI.Forms.Controls
{
    public class ColorKeyLabel : UserControl
    {
        private IContainer components;

        public ColorKeyLabel()
        {
            InitializeComponent();
        }

        public string Label { set; get; }
        public Color ColorKey { set; get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawTo(e.Graphics);
        }

        public void DrawTo(Graphics graphics)
        {
            DrawTo(graphics, new Point(0, 0));
        }

        /// <summary>
        /// The circle's width and height in pixels, and the gap between the circle and the text.
        /// </summary>
        private const int KeyDiameter = 8;
        private const int Separation = 5;

        public void DrawTo(Graphics graphics, Point absoluteLocation)
        {
            var oldMode = graphics.SmoothingMode;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (Font font = Fonts.Tahoma.Regular.Px12)
            {
                Size size = TextRenderer.MeasureText(graphics, Label, font);
                // Whichever of circle and text is shorter moves down by half the height
                // difference. For example, text 14 px high gives the circle yoffset (14-8)/2 = 3
                // and the text 0.
                int yoffset = Math.Max(0, (size.Height - KeyDiameter) / 2);
                int textyoffset = Math.Max(0, (KeyDiameter - size.Height) / 2);
                var rect = new Rectangle(absoluteLocation.X, absoluteLocation.Y + yoffset, KeyDiameter, KeyDiameter);
                graphics.FillEllipse(new SolidBrush(ColorKey), rect);

                // The text starts to the right of the circle, for example at X + 8 + 5 = X + 13.
                graphics.DrawString(Label, font, new SolidBrush(Color.Black), absoluteLocation.X + KeyDiameter + Separation, absoluteLocation.Y + textyoffset);
            }
            // Restores the caller's smoothing mode, so drawing into a shared Graphics does not
            // leave anti-aliasing switched on.
            graphics.SmoothingMode = oldMode;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
