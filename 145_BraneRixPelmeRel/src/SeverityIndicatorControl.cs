// Written from its callers: RespiratoryIndicesPanel's
// severity gauges. One bar each for AHI and ODI (events per hour), split at 5, 15 and 30 into normal, mild,
// moderate and severe, with a marker at the value (none for NaN).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class SeverityIndicatorControl : Control
    {
        /// <summary>
        /// Band edges in events per hour; the last one, 45, is the bar's right end, so each bar
        /// spans 0 to 45.
        /// </summary>
        private static readonly float[] Limits = { 0, 5, 15, 30, 45 };
        /// <summary>
        /// One colour for each band between consecutive limits, so there is one fewer colour than
        /// limits.
        /// </summary>
        private static readonly Color[] Colours = { Color.FromArgb(120, 190, 80), Color.FromArgb(240, 200, 60), Color.FromArgb(240, 140, 50), Color.FromArgb(210, 60, 50) };
        /// <summary>
        /// Both values start as NaN, so no marker is drawn until they are set.
        /// </summary>
        private float _ahiValue = float.NaN;
        private float _odiValue = float.NaN;

        public SeverityIndicatorControl()
        {
            // The control is double-buffered, painted entirely in OnPaint, and redrawn on every
            // resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            Size = new Size(335, 135);
        }

        /// <summary>
        /// Hidden from designer serialization, so the value is set only at run time and never
        /// written into designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float AHIValue { get { return _ahiValue; } set { _ahiValue = value; Invalidate(); } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float ODIValue { get { return _odiValue; } set { _odiValue = value; Invalidate(); } }

        public void DrawTo(Graphics canvas)
        {
            // Two equal rows, AHI above ODI, each at least 1 pixel high.
            int rowHeight = Math.Max(Height / 2, 1);
            DrawBar(canvas, "AHI", _ahiValue, new Rectangle(0, 0, Width, rowHeight));
            DrawBar(canvas, "ODI", _odiValue, new Rectangle(0, rowHeight, Width, rowHeight));
        }

        private void DrawBar(Graphics canvas, string name, float value, Rectangle row)
        {
            const int labelWidth = 40;
            // The bar starts after a 40-pixel label column, leaves 10 pixels free at the right,
            // and sits a third of the way down its row, a third of the row high (at least 4): at
            // the default 335x135, rows are 67 high and the bar is at x 40, y 22, 285 wide and 22
            // high.
            var bar = new Rectangle(row.X + labelWidth, row.Y + row.Height / 3, row.Width - labelWidth - 10, Math.Max(row.Height / 3, 4));
            TextRenderer.DrawText(canvas, name, Font, new Rectangle(row.X, bar.Y, labelWidth, bar.Height), ForeColor, TextFormatFlags.VerticalCenter);
            float max = Limits[Limits.Length - 1];
            for (int i = 0; i < Colours.Length; i++)
            {
                // Limits map linearly to pixels: on a 285-pixel bar, the edge at 5 lands at 40 +
                // (int)(285*5/45) = 40 + 31 = 71.
                int x0 = bar.X + (int)(bar.Width * Limits[i] / max);
                int x1 = bar.X + (int)(bar.Width * Limits[i + 1] / max);
                using (var brush = new SolidBrush(Colours[i])) canvas.FillRectangle(brush, x0, bar.Y, x1 - x0, bar.Height);
            }
            if (float.IsNaN(value)) return;
            // The value is clamped to 0..45 before scaling, so 60 puts the marker at the bar's
            // right end and a negative value at its left end.
            int x = bar.X + (int)(bar.Width * Math.Min(Math.Max(value, 0), max) / max);
            // A downward triangle, 10 wide and 8 high, points at the value from above the bar, and
            // the value itself is written below the bar with one decimal.
            canvas.FillPolygon(Brushes.Black, new[] { new Point(x - 5, bar.Y - 8), new Point(x + 5, bar.Y - 8), new Point(x, bar.Y) });
            TextRenderer.DrawText(canvas, value.ToString("0.0"), Font, new Point(x - 10, bar.Bottom + 2), ForeColor);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting goes through DrawTo, so a printout drawn with DrawTo matches the screen.
            DrawTo(e.Graphics);
        }
    }
}
