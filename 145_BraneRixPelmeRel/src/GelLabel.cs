// Written from its callers: DownloadDialog's progress badges. A label drawn
// as a rounded box of its BackColor (corner roundness Edge) with its Label text centred in white.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BraneRix.UI.Core;

namespace BraneRix.UI.Forms.Controls
{
    public class GelLabel : Control
    {
        private string _label = string.Empty;
        private double _edge = 0.15;

        public GelLabel()
        {
            // With UserPaint, the control draws only through OnPaintBackground and OnPaint, and
            // double buffering keeps that from flickering. ResizeRedraw repaints the whole box on
            // resize, since the corner roundness is relative to the box.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public string Label
        {
            get { return _label; }
            // Null is stored as an empty string, so DrawTo always has text to pass. Every change
            // repaints.
            set { _label = value ?? string.Empty; Invalidate(); }
        }

        /// <summary>Roundness of the corners, relative to the box.</summary>
        public double Edge
        {
            get { return _edge; }
            set { _edge = value; Invalidate(); }
        }

        public void DrawTo(Graphics canvas)
        {
            // The box is one pixel smaller than the control in each direction. A control one pixel
            // or less wide or high draws nothing, not even the text.
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            if (bounds.Width <= 0 || bounds.Height <= 0) return;
            canvas.SmoothingMode = SmoothingMode.AntiAlias;
            using (GraphicsPath path = new RoundedRectangle(bounds, _edge).ToGraphicsPath())
            using (Brush brush = new SolidBrush(BackColor))
            {
                canvas.FillPath(brush, path);
            }
            // Resets smoothing, so a Graphics passed in by a caller is not left in antialias mode.
            canvas.SmoothingMode = SmoothingMode.None;
            TextRenderer.DrawText(canvas, _label, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Areas outside the rounded corners show the parent's colour, or the system control
            // colour when there is no parent.
            e.Graphics.Clear(Parent?.BackColor ?? SystemColors.Control);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawTo(e.Graphics);
        }
    }
}
