/*
 * Builds pane containers for a task list: the "profile.properties" pane gets a plain
 * TaskPaneContainer, and every other pane gets an AnalysisTaskContainer with the same colours and
 * selection setting.
 */
using System.Windows.Forms;
using System.ComponentModel;
using BraneRix.UI.Forms;


namespace BraneRix.AnalysisProtocolSheet
{
    [DesignTimeVisible(false)]
    public class AnalysisTaskListBox : TaskListBox
    {
        protected override TaskPaneContainer CreateContainer(string title, string id, UserControl task)
        {
            if (id == "profile.properties")
                return new TaskPaneContainer(task, title, id, BackColor, CaptionBarColor, ShowSelection);
            return new AnalysisTaskContainer(task, title, id, BackColor, CaptionBarColor, ShowSelection);
        }
    }
}
