/*
 * Tree view preset for tasks: both check-box flags off, nodes kept sorted, node tooltips disabled.
 */
using System.Windows.Forms;
using BraneRix.UI.Forms;

namespace BraneRix.Workflow
{
    public class TasksTreeView : TreeViewMS
    {
        public TasksTreeView()
        {
            IsSourceCheckBoxShown = false;
            IsDestinationCheckBoxShown = false;
            Sorted = true;
            ShowNodeToolTips = false;
        }

        /// <summary>
        /// Same defaults as the parameterless constructor, plus the given node separator; change
        /// both constructors together to keep them aligned.
        /// </summary>
        public TasksTreeView(string nodeSeparator)
        {
            IsSourceCheckBoxShown = false;
            IsDestinationCheckBoxShown = false;
            Sorted = true;
            ShowNodeToolTips = false;
            NodeSeparator = nodeSeparator;
        }
    }
}
