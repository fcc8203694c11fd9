namespace BraneRix.UI.Core.FolderWatcher
{
	/// <summary>
	/// Only creation and write-time changes are distinguished; deletions have no member.
	/// </summary>
	public enum ChangeType
	{
		Created,
		WriteTimeChanged
	}
}
