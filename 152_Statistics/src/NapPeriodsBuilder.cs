/*
 * Picks the requested nap by pairing NapStart and NapStop markers, passing the count and the
 * unfinished flag through.
 */
using Lorvitor.ComponentModel;

internal sealed class NapPeriodsBuilder : NthIntervalPeriodsBuilder
{
    public NapPeriodsBuilder(int expectedPeriods, bool allowUnfinishedPeriods) : base(FullTypes.Period.NapStart, FullTypes.Period.NapStop, expectedPeriods, allowUnfinishedPeriods)
    {
    }
}
