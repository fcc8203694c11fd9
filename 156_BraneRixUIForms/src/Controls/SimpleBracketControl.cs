using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// A bracket drawn down the control's left side, beside a group of options (the device wizard pages place it next
    /// to a panel of radio buttons and make it that panel's height plus 8). Written from its callers, which set only
    /// its layout (resources, Name, Height).
    /// </summary>
    public class SimpleBracketControl : Control
    {
        public SimpleBracketControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var x = 1;
            var right = Width - 1;
            var bottom = Height - 1;
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawLine(pen, x, 1, right, 1);
                e.Graphics.DrawLine(pen, x, 1, x, bottom - 1);
                e.Graphics.DrawLine(pen, x, bottom - 1, right, bottom - 1);
            }
        }
    }
}
