using System.Windows.Forms;
using System.Drawing;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// The preferred docking side of a task window.
    /// </summary>
    public enum TaskWindowPosition
    {
        Bottom,
        Right
    }
    /// <summary>
    /// A plugin that supplies a control for the task window manager. CreateControl is called with
    /// the current workspace.
    /// </summary>
    public interface ITaskWindowPlugin : IPlugin
    {
        /// <summary>
        /// Create and return the user control.
        /// </summary>
        /// <returns>The user control</returns>
        Control CreateControl(IWorkspace workspace);

        /// <summary>
        /// Return the image associated with the plugin
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Returns the preferred position in the manager
        /// </summary>
        TaskWindowPosition Position { get; }

        /// <summary>
        /// True to allow this plugin to be displayed as floating window inside the
        /// task window manager
        /// </summary>
        bool AllowFloat { get; }


        /// <summary>
        /// True to make this plugin visible by default
        /// </summary>
        bool Default { get; }
    }
}
