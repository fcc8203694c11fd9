using Lorvitor.ComponentModel;

/// <summary>
/// A marker condition of BraneRix.Statistics.MarkerStatistics: narrows a found set of markers in
/// place, by their relation to the markers of another expression (written from its callers; in the
/// global namespace like the builders that implement it).
/// </summary>
internal interface IFindResultProvider
{
    void Locate(IMarkerQuery markers, ISignals signals, ref IFindResult result);
}
