// EmptyContentControl (both dockings' DockingTab and the older TaskWindowContainer make one):
// the placeholder content of a tab or task entry that has no content control yet; it fills its host and
// shows nothing but the background.
using System.Windows.Forms;

namespace Docking
{
    public class EmptyContentControl : Control
    {
        public EmptyContentControl(object owner)
        {
            Owner = owner;
            Dock = DockStyle.Fill;
        }

        /// <summary>The tab or task entry this placeholder stands in for.</summary>
        public object Owner { get; }
    }
}
