using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
    /// <summary>
    /// The product logo that SplashControl shows. Written from its callers (no part held it, and no logo image came
    /// with the parts): a blank placeholder control of the splash panel's logo size.
    /// </summary>
    public class EVRALIXLogoControl : UserControl
    {
        public EVRALIXLogoControl()
        {
            Size = new Size(200, 100);
        }
    }
}
