// Written from its caller: ParametersPanel's tool tip. A ToolTip drawn in
// its BackColor and ForeColor.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class LorvitorToolTip : ToolTip
    {
        public LorvitorToolTip(IContainer container) : base(container)
        {
            OwnerDraw = true;
            Draw += (s, e) =>
            {
                using (var brush = new SolidBrush(BackColor)) e.Graphics.FillRectangle(brush, e.Bounds);
                TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, e.Bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            };
        }
    }
}
