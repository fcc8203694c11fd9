/*
 * Paints a header background in two layers. First comes a top-to-bottom gradient over all but the
 * bottom two pixels, then a dotted line just above the bottom edge. The line is drawn as two
 * halves that fade from opaque cornflower blue at the ends to nearly transparent in the middle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.UI.BatchProcessing
{
    internal class SheetHeaderPanel : Panel
    {
        private int _itemWidth = 50;
        private int _spacing = 43;

        public SheetHeaderPanel()
        {
            this.DoubleBuffered = true;
            // ResizeRedraw repaints the whole panel on every resize, which the drawing needs
            // because every shape is placed from the current width and height.
            this.ResizeRedraw = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.DesignMode)
                return;

            Rectangle r = this.ClientRectangle;
            Rectangle g = r;
            g.Height -= 2;
            // The 90 degree angle runs the gradient from the darker blue at the top to the
            // near-white at the bottom.
            LinearGradientBrush gradientBrush = new LinearGradientBrush(g, Color.FromArgb(204, 223, 251), Color.FromArgb(247, 250, 254), 90.0f);
            e.Graphics.FillRectangle(gradientBrush, g);
            gradientBrush.Dispose();

            r.X = (r.Right - _spacing - 6) - _itemWidth;
            r.Width = _itemWidth;
            r.Height = this.Height - 30;
            r.Y = 6;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Each half of the line has its own brush running from an opaque end to an alpha-40
            // centre. For a width of 200 both halves meet at x = 100, and they span x = 10 to x =
            // 184.
            LinearGradientBrush brush = new LinearGradientBrush(new Point(10, this.Height - 3), new Point(this.Width / 2, this.Height - 3), Color.CornflowerBlue, Color.FromArgb(40, Color.CornflowerBlue));
            Pen pen = new Pen(brush);
            pen.DashStyle = DashStyle.Dot;
            e.Graphics.DrawLine(pen, new Point(this.Width / 2, this.Height - 3), new Point(10, this.Height - 3));
            pen.Dispose();
            brush = new LinearGradientBrush(new Point(this.Width / 2, this.Height - 3), new Point(this.Width - 16, this.Height - 3), Color.FromArgb(40, Color.CornflowerBlue), Color.CornflowerBlue);
            pen = new Pen(brush);
            pen.DashStyle = DashStyle.Dot;
            e.Graphics.DrawLine(pen, new Point(this.Width / 2, this.Height - 3), new Point(this.Width - 16, this.Height - 3));
            pen.Dispose();
        }
    }

}
