/*
 * MenuStrip that scales its item images from 16 pixels through UI.ScaleWidth and UI.ScaleHeight.
 * After normal processing, it hands every message to UI.ClickThroughWndProc while ClickThrough is
 * true, which is the default.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    public class MenuStripEx : MenuStrip
    {
        public MenuStripEx()
        {
            ClickThrough = true;
            ImageScalingSize = new System.Drawing.Size(UI.ScaleWidth(16), UI.ScaleHeight(16));
        }

        public bool ClickThrough
        {
            get;
            set;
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
