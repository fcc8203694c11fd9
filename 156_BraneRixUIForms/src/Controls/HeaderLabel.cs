// Written from its callers' designer code: a label for a section header, keeping RightMargin pixels free at its right.
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class HeaderLabel : Label
    {
        /// <summary>Space kept free at the right of the text, in pixels.</summary>
        public int RightMargin
        {
            get { return Padding.Right; }
            set { Padding = new Padding(Padding.Left, Padding.Top, value, Padding.Bottom); }
        }
    }
}
