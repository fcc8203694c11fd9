namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Handler for sessions of a stream being started or ended.
    /// </summary>
    public delegate void SessionStateEventHandler(object sender, StreamEventArgs args);
}
