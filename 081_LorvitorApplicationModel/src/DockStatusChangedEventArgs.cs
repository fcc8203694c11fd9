using System;
using System.Windows.Forms;

namespace Lorvitor.ApplicationModel
{
    /// <summary>
    /// Event args for the dock status changed event of the docker control. 
    /// </summary>
    public class DockStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="DockStyle"/> hide the panel that changed.
        /// </summary>
        public DockStyle Panel { get; }

        /// <summary>
        /// Gets a value indicateing whether or not the dock hide panel
        /// </summary>
        public bool DockOpen { get; }

        /// <summary>
        /// Panel is the docked side that changed, and dockOpen tells whether it is now open.
        /// </summary>
        public DockStatusChangedEventArgs(DockStyle panel, bool dockOpen)
        {
            this.Panel = panel;
            this.DockOpen = dockOpen;
        }
    }
}
