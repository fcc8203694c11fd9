namespace BraneRix.UI.Core
{
    /// <summary>
    /// Handles the progress updated event
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Progress event arguments ProgressEventArgs that contains the percent done and a user state object, if set</param>
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
