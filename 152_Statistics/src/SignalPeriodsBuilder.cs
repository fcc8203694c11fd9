/*
 * Returns the signal coverage periods intersected in place with the expected periods; the marker
 * query is not used.
 */
using Lorvitor.ComponentModel;

internal sealed class SignalPeriodsBuilder : IPeriodsBuilder
{
    public SignalPeriodsBuilder()
    {
    }

    public Periods CreatePeriods(IMarkerQuery markerQuery, ISignals signals, Periods periodsExpected)
    {
        var blockPeriods = signals.ToPeriods();
        blockPeriods.AndWith(periodsExpected);
        return blockPeriods;
    }
}
