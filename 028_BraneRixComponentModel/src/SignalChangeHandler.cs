namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Handler for signals being added to or removed from a signal collection.
    /// </summary>
    public delegate void SignalChangeHandler(object sender, SignalEventArgs e);
}
