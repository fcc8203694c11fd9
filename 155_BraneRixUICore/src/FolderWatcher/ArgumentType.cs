/*
 * Enumerates five argument kinds used within the folder watcher namespace.
 */
namespace BraneRix.UI.Core.FolderWatcher
{
	public enum ArgumentType
	{
		FileSystem,
		Renamed,
		Error,
		StandardEvent,
        PathAvailability
	}
}
