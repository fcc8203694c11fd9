namespace BraneRix.UI.Core.FolderWatcher
{
    /// <summary>
    /// Handles a watcher event
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Watcher Extended EventArgs</param>
	public delegate void WatcherExEventHandler(object sender, WatcherExEventArgs e);
}
