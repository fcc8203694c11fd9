using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    /// <summary>
    /// A label that keeps its ForeColor when disabled. StartPageTab uses it for its title.
    /// </summary>
    public class TabLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Enabled)
            {
                base.OnPaint(e);
                return;
            }

            // When disabled, draw the text in the label's own fore color instead of the greyed-out default.
            using (Brush foreBrush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(Text, Font, foreBrush, ClientRectangle);
            }
        }
    }
}
