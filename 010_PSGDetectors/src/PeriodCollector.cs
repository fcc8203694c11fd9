using BraneRix.ComponentModel;

/// <summary>
/// Collects periods and reports whether a new one stands apart from all collected ones.
/// </summary>
sealed class PeriodCollector
{
    readonly Periods rPeriods = new Periods();

    public void AddPeriod(Period period)
    {
        rPeriods.Add(period);
    }

    public bool IsUnrelated(Period period)
    {
        // True only when no stored period overlaps this one.
        return !rPeriods.AnyIsRelatedTo(Period.Relation.Overlaps, period);
    }
}
