using Lorvitor.ComponentModel;

internal sealed class PrePapPeriodsBuilder : MarkerBoundedPeriodsBuilder
{
    /// <summary>
    /// Bounds periods by PrePapStart and PrePapStop markers; allowUnfinished is forwarded as the
    /// clip-to-day-end setting.
    /// </summary>
    public PrePapPeriodsBuilder(bool allowUnfinished) : base(FullTypes.Period.PrePapStart, FullTypes.Period.PrePapStop, false, allowUnfinished)
    {
    }
}
