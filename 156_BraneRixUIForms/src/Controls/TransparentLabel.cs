/*
 * Label that lets what is behind it show through. It marks itself opaque so no background is
 * erased, turns off double buffering and adds an extended window style flag.
 */
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
        }

        protected override CreateParams CreateParams
        {
            // WS_EX_TRANSPARENT 
            get
            {
                var cp = base.CreateParams;
                // OR-ing keeps every extended style the base class already set.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

    }
}
