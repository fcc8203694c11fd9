using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using BraneRix.Statistics.Periods;

/// <summary>
/// Pairs a PeriodsBuilder with a list of period filters that every result period must pass. Each
/// &amp; operator and Expand returns a new query, and the original keeps its builder and filter
/// list. Every constructor path ends in the main constructor, which makes a new builder from the
/// given one and a new filter list.
/// </summary>
internal sealed class PeriodsQuery
{
    private readonly List<Func<Period, bool>> m_Filters;
    private readonly PeriodsBuilder m_PeriodsBuilder;

    public PeriodsQuery(PeriodsBuilder builder, IEnumerable<Func<Period, bool>> filters)
    {
        // Building a new PeriodsBuilder and a new list keeps later changes to the caller's builder
        // or filter list out of this query; null filters give an empty list.
        m_PeriodsBuilder = new PeriodsBuilder(builder);
        m_Filters = filters != null ? new List<Func<Period, bool>>(filters) : new List<Func<Period, bool>>();
    }

    public PeriodsQuery(Period period)
        : this(new PeriodsBuilder(period))
    {
    }

    public PeriodsQuery(Periods periods)
        : this(new PeriodsBuilder(periods))
    {
    }

    public PeriodsQuery(PeriodsBuilder builder)
        : this(new PeriodsBuilder(builder), null)
    {
    }

    public PeriodsQuery(PeriodsQuery query)
        : this(query.m_PeriodsBuilder, query.m_Filters)
    {
    }

    public PeriodsQuery(PeriodStatistics periodstatistics)
        : this(new PeriodsBuilder(periodstatistics), null)
    {
    }

    public static PeriodsQuery operator &(PeriodsQuery original, Period addPeriod)
    {
        // Each & passes the builder's & result and the same filters to the main constructor, which
        // puts them into a new builder and list.
        return new PeriodsQuery(original.m_PeriodsBuilder & addPeriod, original.m_Filters);
    }

    public static PeriodsQuery operator &(PeriodsQuery original, Periods addPeriods)
    {
        return new PeriodsQuery(original.m_PeriodsBuilder & addPeriods, original.m_Filters);
    }

    public static PeriodsQuery operator &(PeriodsQuery original, Expression addPeriod)
    {
        return new PeriodsQuery(original.m_PeriodsBuilder & addPeriod, original.m_Filters);
    }

    public static PeriodsQuery operator &(PeriodsQuery original, IPeriodsBuilder addPeriod)
    {
        return new PeriodsQuery(original.m_PeriodsBuilder & addPeriod, original.m_Filters);
    }

    public static PeriodsQuery operator &(PeriodsQuery original, Func<Period, bool> func)
    {
        // The collection initializer adds func to the new query's own list, which the copy
        // constructor filled from the original. The original's filters stay as they were.
        return new PeriodsQuery(original)
        {
            m_Filters = { func }
        };
    }

    /// <summary>
    /// The builder's periods with no outer limit (Period.Any), keeping those every filter passes.
    /// </summary>
    public Periods ToPeriods(IMarkerQuery markers, ISignals signals)
    {
        var periods = new PeriodsBuilder(m_PeriodsBuilder).CreatePeriods(markers, signals, new Periods(Period.Any));
        // A period is kept only when every filter returns true; with no filters, every period is
        // kept.
        return new Periods(periods, p => m_Filters.TrueForAll(f => f(p)));
    }

    /// <summary>
    /// A new query whose marker periods end later by the duration (Statistics.ExpandMarkerPeriodsBy).
    /// </summary>
    public PeriodsQuery Expand(TimeSpan duration)
    {
        var builder = new PeriodsBuilder(m_PeriodsBuilder);
        // The expansion is added to a copy, so this query itself stays unexpanded.
        builder.AddExpansion(duration);
        return new PeriodsQuery(builder, m_Filters);
    }
}
