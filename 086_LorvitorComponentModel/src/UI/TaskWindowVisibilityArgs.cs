// TaskWindowVisibilityArgs, taken over from BraneRix.ComponentModel's, in the Lorvitor namespace.
namespace Lorvitor.ComponentModel.UI
{
	using System;

	/// <summary>
	/// Event data naming a task window by its ID and the visibility to apply to it.
	/// </summary>
	public class TaskWindowVisibilityArgs : EventArgs
	{
		private string id;
		private TaskWindowVisibilityOption visibilityOption;

		public TaskWindowVisibilityArgs(string id, TaskWindowVisibilityOption visibilityOption)
		{
			this.id = id;
			this.visibilityOption = visibilityOption;
		}

		public string ID
		{
			get { return id; }
		}

		public TaskWindowVisibilityOption VisibilityOption
		{
			get { return visibilityOption; }
		}
	}
}
