/*
 * Bounds periods by PapTitrationStart and PapTitrationStop markers; allowUnfinished is forwarded
 * as the clip-to-day-end setting.
 */
using Lorvitor.ComponentModel;

internal sealed class PapTitrationPeriodsBuilder : MarkerBoundedPeriodsBuilder
{
    public PapTitrationPeriodsBuilder(bool allowUnfinished) : base(FullTypes.Period.PapTitrationStart, FullTypes.Period.PapTitrationStop, false, allowUnfinished)
    {
    }
}
