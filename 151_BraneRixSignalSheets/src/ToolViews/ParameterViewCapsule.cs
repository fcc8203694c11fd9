/*
 * Pins this capped label's height to ControlHeight whatever height layout asks for, and paints it
 * across the parent's inner width less its own margin.
 */
using BraneRix.UI.Core;
using BraneRix.UI.Forms.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.SignalSheets.ToolViews
{
    public class ParameterViewCapsule : LorvitorCappedLabel
    {
        public int ControlHeight { get; set; }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // The requested height is always replaced, so docking or anchoring cannot resize it;
            // ControlHeight is 0 until it is set.
            base.SetBoundsCore(x, y, width, ControlHeight, specified);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.DrawTo(pe.Graphics, new Rectangle(0, 0, Parent.Width - Parent.Padding.Horizontal - Margin.Horizontal, ControlHeight));
        }
    }
}
