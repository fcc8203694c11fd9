/*
 * Bounds periods by OptimalPapStart and OptimalPapStop markers; allowUnfinished is forwarded as
 * the clip-to-day-end setting.
 */
using Lorvitor.ComponentModel;

internal sealed class OptimalPapPeriodsBuilder : MarkerBoundedPeriodsBuilder
{
    public OptimalPapPeriodsBuilder(bool allowUnfinished) : base(FullTypes.Period.OptimalPapStart, FullTypes.Period.OptimalPapStop, false, allowUnfinished)
    {
    }
}
