// Written from its caller: SleepStagesPanel's chart. A ring of the sleep
// stages' shares (percentages, in their colours) with the sleep duration in its middle.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// Draws a ring chart: one slice per positive value, in the colour of the same index, with a
    /// hole in the middle that shows the duration as hours and minutes.
    /// </summary>
    public class SleepStagePieChart : Control
    {
        /// <summary>
        /// Paired with _colors by index; the loop in OnPaint stops at the shorter of the two lists,
        /// so any extra entries are never drawn.
        /// </summary>
        private List<double> _values = new List<double>();
        private List<Color> _colors = new List<Color>();
        private TimeSpan _duration;

        public SleepStagePieChart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Copies the sequences into lists and invalidates, so that the next OnPaint draws the new
        /// data.
        /// </summary>
        public void UpdateInfo(IEnumerable<string> names, IEnumerable<double> values, IEnumerable<Color> colors, TimeSpan duration)
        {
            _values = values.ToList();
            _colors = colors.ToList();
            _duration = duration;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            // Fits a square into the smaller side with a 4-pixel margin; for a 200×150 control,
            // size is 146 and the square is centred at (27, 2).
            int size = Math.Min(Width, Height) - 4;
            double total = _values.Where(v => v > 0).Sum();
            // The background is already cleared, so a control that is too small, or data with no
            // positive values, shows an empty area rather than a ring.
            if (size <= 0 || total <= 0) return;
            var bounds = new Rectangle((Width - size) / 2, (Height - size) / 2, size, size);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            // -90 degrees is twelve o'clock; GDI+ angles grow clockwise, so the slices follow each
            // other clockwise from the top.
            float start = -90;
            for (int i = 0; i < _values.Count && i < _colors.Count; i++)
            {
                if (_values[i] <= 0) continue;
                // Each share of the positive total becomes degrees; values 30, 50 and 20 give
                // sweeps of 108, 180 and 72.
                float sweep = (float)(360 * _values[i] / total);
                using (var brush = new SolidBrush(_colors[i])) e.Graphics.FillPie(brush, bounds, start, sweep);
                start += sweep;
            }
            // Shrinks the square by a quarter of its size on each side, leaving a hole half as
            // wide; with size 146, 146/4 = 36 and the hole is 74 pixels wide.
            var inner = Rectangle.Inflate(bounds, -size / 4, -size / 4);
            using (var brush = new SolidBrush(BackColor)) e.Graphics.FillEllipse(brush, inner);
            // Total hours are not wrapped at 24, so 25 h 30 min shows as "25:30" and 7 h 5 min as
            // "7:05".
            var text = string.Format("{0}:{1:00}", (int)_duration.TotalHours, _duration.Minutes);
            TextRenderer.DrawText(e.Graphics, text, Font, inner, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
