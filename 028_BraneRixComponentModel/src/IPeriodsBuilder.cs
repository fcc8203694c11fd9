/*
 * Builds Periods from a marker query and signals, limited by the given periods.
 */
namespace BraneRix.ComponentModel
{
    public interface IPeriodsBuilder
    {
        Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods limitingPeriods);
    }
}
