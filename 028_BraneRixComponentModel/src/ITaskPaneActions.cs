namespace BraneRix.ComponentModel
{
    /// <summary>
    /// An interface for selecting which actions tasks will show.
    /// </summary>
    public interface ITaskPaneActions
    {
        /// <summary>
        /// Return true if yhe user can close the task pane.
        /// </summary>
        bool CanClose { get; }

        /// <summary>
        /// Return true if the task pane contains information or isn't collapsable with the information hidden.
        /// </summary>
        bool HasInfo { get; }

        /// <summary>
        /// Return an integer identifying help specific to this task pane.
        /// </summary>
        int HelpID { get; }

        /// <summary>
        /// Return true to show the task pane number.
        /// </summary>
        bool ShowNumber { get; }

        /// <summary>
        /// Return true to set the task pane to collapse/expand automatically depending on task selection, Scroll buttons, or
        /// expand/collapse for the complete task window.
        /// </summary>
        bool CanCollapse { get; }
    }
}
