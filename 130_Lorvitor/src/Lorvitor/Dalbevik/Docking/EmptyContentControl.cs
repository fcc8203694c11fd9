// EmptyContentControl (in no part; DockingTab's constructor makes one): the placeholder content of a tab
// that has no content control yet; it fills its host and shows nothing but the background.
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Docking
{
    internal class EmptyContentControl : Control
    {
        public EmptyContentControl(DockingTab tab)
        {
            Tab = tab;
            Dock = DockStyle.Fill;
        }

        /// <summary>The tab this placeholder stands in for.</summary>
        public DockingTab Tab { get; }
    }
}
