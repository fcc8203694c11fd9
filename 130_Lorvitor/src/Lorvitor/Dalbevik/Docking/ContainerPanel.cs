/*
 * A control that paints nothing of its own. UserPaint, Opaque, AllPaintingInWmPaint and an empty
 * OnPaint leave every visible pixel to its child controls.
 */
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    public class ContainerPanel : Control
    {
        public ContainerPanel()
        {
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.Opaque |
                     ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Don't paint anything within this control
        }
    }
}
