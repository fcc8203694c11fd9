/*
 * Paints a header strip. A vertical gradient from light blue at the top to near-white fills all
 * but the bottom two pixels. Two dotted lines three pixels above the bottom edge fade from
 * CornflowerBlue at the outer ends to a faint tint at the centre. DoubleBuffered and ResizeRedraw
 * make the whole surface repaint on every resize without flicker.
 */
using System.Windows.Forms;
using Lorvitor.ParameterLibrary;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using Lorvitor.CommonStrings;
namespace BraneRix.UI.Forms
{
    class SheetHeaderPanel : Panel
    {
        public SheetHeaderPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }
        int _itemWidth = 50;
        int _spacing = 43;
        protected override void OnPaint(PaintEventArgs e)
        {
            // Nothing is painted in the designer.
            if (DesignMode)
                return;

            Rectangle r = this.ClientRectangle;
            Rectangle titleR = r;
            titleR.Height -= 2;
            LinearGradientBrush backLGBrush = new LinearGradientBrush(titleR, Color.FromArgb(204, 223, 251), Color.FromArgb(247, 250, 254), 90);
            e.Graphics.FillRectangle(backLGBrush, titleR);
            backLGBrush.Dispose();

            r.X = r.Right - _spacing - 6 - _itemWidth;
            r.Width = _itemWidth;
            r.Height = this.Height - 30;
            r.Y = 6;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Pen p;

            // The left line's gradient runs from CornflowerBlue at x = 10 to alpha 40 at the
            // midpoint. The right line mirrors it and ends at Width - 16.
            p = new Pen(new LinearGradientBrush(new Point(10, Height - 3), new Point(Width / 2, Height - 3), Color.CornflowerBlue, Color.FromArgb(40, Color.CornflowerBlue)));
            p.DashStyle = DashStyle.Dot;
            e.Graphics.DrawLine(p, new Point(Width / 2, Height - 3), new Point(10, Height - 3));
            p.Dispose();

            p = new Pen(new LinearGradientBrush(new Point(Width / 2, Height - 3), new Point(Width - 16, Height - 3), Color.FromArgb(40, Color.CornflowerBlue), Color.CornflowerBlue));
            p.DashStyle = DashStyle.Dot;
            e.Graphics.DrawLine(p, new Point(Width / 2, Height - 3), new Point(Width - 16, Height - 3));
            p.Dispose();

        }

    }
}
