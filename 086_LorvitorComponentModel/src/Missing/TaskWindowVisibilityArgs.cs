// The new API's TaskWindowVisibilityArgs (missing from 086), taken over from the old-API twin in 028,
// in the Lorvitor namespace so that it carries the new API's types.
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
