// Written from its callers: the section divider the forms name (BraneRix.UI.Forms.Controls.SectionDivider) is in
// no part. It draws its Label followed by a horizontal line across the rest of its width.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class SectionDivider : Control
    {
        private string _label = string.Empty;

        public SectionDivider()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint, true);
            TabStop = false;
        }

        [DefaultValue("")]
        public string Label
        {
            get { return _label; }
            set { _label = value ?? string.Empty; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var textSize = TextRenderer.MeasureText(e.Graphics, _label, Font);
            TextRenderer.DrawText(e.Graphics, _label, Font, new Point(0, (Height - textSize.Height) / 2), ForeColor);
            int x = _label.Length > 0 ? textSize.Width + 4 : 0, y = Height / 2;
            if (x < Width)
                e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
        }
    }
}
