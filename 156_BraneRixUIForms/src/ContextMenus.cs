/*
 * Declares the handler signature for task-list events, taking a sender and TaskListEventArgs.
 */
namespace BraneRix.UI.Forms
{
	#region Helper classes

    public delegate void TaskListEventHandler(object sender, TaskListEventArgs e);
	#endregion
}
