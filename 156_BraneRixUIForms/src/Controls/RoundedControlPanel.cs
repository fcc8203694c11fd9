// RoundedControlPanel (CloudInformationControl derives from it): a container whose outline is a
// rectangle with rounded corners (its Region), so the banner shows its BackColor as a rounded box.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class RoundedControlPanel : UserControl
    {
        private const int CornerDiameter = 16;

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (Width <= 0 || Height <= 0)
                return;
            int d = Math.Min(CornerDiameter, Math.Min(Width, Height));
            using (var path = new GraphicsPath())
            {
                path.AddArc(0, 0, d, d, 180, 90);
                path.AddArc(Width - d, 0, d, d, 270, 90);
                path.AddArc(Width - d, Height - d, d, d, 0, 90);
                path.AddArc(0, Height - d, d, d, 90, 90);
                path.CloseFigure();
                var old = Region;
                Region = new Region(path);
                old?.Dispose();
            }
        }
    }
}
