/*
 * A tool strip with fixed size and an image scaling size taken from UI.ScaleWidth and
 * UI.ScaleHeight. While ClickThrough is true, which is the default, it hands each message to
 * UI.ClickThroughWndProc after normal handling.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class ToolStripEx : ToolStrip
    {

        public bool ClickThrough { get; set; } = true;

        public ToolStripEx()
        {
            ImageScalingSize = new Size(UI.ScaleWidth(16), UI.ScaleHeight(16));
            this.AutoSize = false;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (ClickThrough)
            {
                UI.ClickThroughWndProc(ref m);
            }
        }
    }

}
