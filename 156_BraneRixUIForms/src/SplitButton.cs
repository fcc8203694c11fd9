// Written from its callers: the split button of WizardDialog (restore defaults),
// ParametersControl (filter) and RecordingSetControl (add folder). A Button whose right-hand arrow
// part, or the whole button when AlwaysShowDropDown is set, opens SplitMenuStrip under it; a click
// elsewhere is a plain Click. Only the members those callers use.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class SplitButton : Button
    {
        private const int SplitWidth = 18;

        /// <summary>The menu opened from the arrow part; null leaves a plain button.</summary>
        [DefaultValue(null)]
        public ContextMenuStrip SplitMenuStrip { get; set; }

        /// <summary>True: every click opens the menu instead of raising Click.</summary>
        [DefaultValue(false)]
        public bool AlwaysShowDropDown { get; set; }

        public override Size GetPreferredSize(Size proposedSize)
        {
            Size size = base.GetPreferredSize(proposedSize);
            if (SplitMenuStrip != null)
            {
                size.Width += SplitWidth;
            }
            return size;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (SplitMenuStrip != null && mevent.Button == MouseButtons.Left
                && (AlwaysShowDropDown || mevent.X >= Width - SplitWidth))
            {
                SplitMenuStrip.Show(this, new Point(0, Height));
                return;
            }
            base.OnMouseUp(mevent);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (SplitMenuStrip == null)
            {
                return;
            }
            int x = Width - SplitWidth;
            int y = Height / 2 - 1;
            Color arrowColor = Enabled ? ForeColor : SystemColors.GrayText;
            using (var brush = new SolidBrush(arrowColor))
            {
                pevent.Graphics.FillPolygon(brush, new[] { new Point(x + 5, y), new Point(x + 12, y), new Point(x + 8, y + 4) });
            }
            if (!AlwaysShowDropDown)
            {
                pevent.Graphics.DrawLine(SystemPens.ButtonShadow, x, 4, x, Height - 5);
            }
        }
    }
}
