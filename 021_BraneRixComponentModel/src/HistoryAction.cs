/*
 * Base class for undo history entries. Undo is required. Redo by default calls Undo again, so a
 * subclass whose Undo is not its own inverse must override Redo. Name defaults to the runtime type
 * name, and that name is what gets logged.
 */
namespace BraneRix.ComponentModel
{
	public abstract class HistoryAction
	{
		public abstract void Undo(IWorkspace workspace);
		public virtual void Dispose()
		{
		}
		public virtual void Redo(IWorkspace workspace)
		{
			this.Undo(workspace);
		}
		public virtual string Name
		{
			get
			{
				return base.GetType().Name;
			}
		}
		public virtual bool CanUndo
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// A prefix of "Edit" logs "Edit : " followed by Name; a null or empty prefix logs Name
		/// alone.
		/// </summary>
		public void WriteToLog(IWorkspace workspace, string prefix)
		{
			if (string.IsNullOrEmpty(prefix))
			{
				prefix = string.Empty;
			}
			else
			{
				prefix += " : ";
			}
			this.LogAction(workspace, prefix + this.Name);
		}
		public void WriteToLog(IWorkspace workspace)
		{
			this.LogAction(workspace, this.Name);
		}
		protected virtual void LogAction(IWorkspace workspace, string name)
		{
			// The workspace must be non-null; a null Logger skips logging.
			if (workspace.Logger != null)
			{
				workspace.Logger.Info(name, "workspace");
			}
		}
		/// <summary>
		/// The default merges nothing and returns false.
		/// </summary>
		public virtual bool MergeAction(HistoryAction action)
		{
			return false;
		}
	}
}
