/*
 * Runs a fresh InBedPeriodsBuilder on each call and returns only the single period enclosing its
 * result. Any gaps between in-bed periods are therefore filled in.
 */
using Lorvitor.ComponentModel;
using BraneRix.Statistics.Periods;

internal sealed class InBedEnclosingPeriodsBuilder : IPeriodsBuilder
{
    private readonly IPeriodHandler m_PeriodHandler;

    public InBedEnclosingPeriodsBuilder(IPeriodHandler periodHandler)
    {
        m_PeriodHandler = periodHandler;
    }

    public Periods CreatePeriods(IMarkerQuery query, ISignals signals, Periods periods)
    {
        var inBedPeriodsBuilder = new InBedPeriodsBuilder(m_PeriodHandler);
        return (Periods)inBedPeriodsBuilder.CreatePeriods(query, signals, periods).Enclosing;
    }
}
