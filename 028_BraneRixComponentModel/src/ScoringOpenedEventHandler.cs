namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Handler for a scoring being opened.
    /// </summary>
    public delegate void ScoringOpenedEventHandler(object sender, ScoringOpenedEventArgs e);
}
