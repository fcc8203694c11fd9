namespace BraneRix.UI.Core.FolderWatcher
{
	/// <summary>
	/// The kind of change a folder event carries. FolderWatcherProcessor turns a Deleted into Created (a full rescan).
	/// </summary>
	public enum ChangeType
	{
		Created,
		WriteTimeChanged,
		Deleted
	}
}
