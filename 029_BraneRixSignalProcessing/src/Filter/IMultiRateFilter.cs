/*
 * Adds integer up and down rate factors and their phases to a filter.
 */
namespace BraneRix.SignalProcessing.Filter
{
    public interface IMultiRateFilter : IFilter
    {
        int UpFactor { get; }
        int DownFactor { get; }

        int UpPhase { get; }
        int DownPhase { get; }
    }
}
