/*
 * Drop-down toolbar button built from a caption string; its paint override only defers to the base
 * class.
 */
using System.Windows.Forms;

namespace BraneRix.UI.Forms
{
    internal class PhraseDropdownButton : ToolStripDropDownButton
    {
        public PhraseDropdownButton(string txt)
            : base(txt)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
    }
}
