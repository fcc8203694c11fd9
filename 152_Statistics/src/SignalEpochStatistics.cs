/*
 * Gives min, max, average and peak-to-peak over a signal's epochs, with the epochs found through
 * marker-resolved periods. EnsureQueried builds the epoch list on first use. It builds it again
 * when the source's markers report a change since the last query. The indexer adds an epoch
 * predicate by creating a new instance with its own separate cache. Enumeration and every
 * aggregate call EnsureQueried first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BraneRix.ComponentModel;
using BraneRix.ScoringEngine;

internal sealed class SignalEpochStatistics : IEnumerable<IEpoch>, IEpochStatistics
{
    /// <summary>
    /// The time of the last query, compared against marker changes. The first query is triggered by
    /// _epochs being null, not by this value.
    /// </summary>
    private DateTime _lastQueriedFor;

    private ISignal _signal;

    private BraneRix.Statistics.Statistics _source;

    /// <summary>
    /// Watches source.Markers so that EnsureQueried can tell whether its cache is stale.
    /// </summary>
    private QueryChangeListener _queryChangeListener;

    private SignalPeriodsBuilder _periodsBuilder;

    private List<Func<double, bool>> _filters;

    private List<Func<IEpoch, bool>> _epochFilters;

    /// <summary>
    /// Stays null until the first query, which forces that first query.
    /// </summary>
    private List<IEpoch> _epochs;

    private PeriodStatistics _enclosingPeriods;

    internal SignalEpochStatistics(BraneRix.Statistics.Statistics source, ISignal signal, SignalPeriodsBuilder periodsBuilder, IEnumerable<Func<double, bool>> rawValueFilters)
        : this(source, signal, periodsBuilder, rawValueFilters, new List<Func<IEpoch, bool>>())
    {
    }

    private SignalEpochStatistics(BraneRix.Statistics.Statistics source, ISignal signal, SignalPeriodsBuilder periodsBuilder, IEnumerable<Func<double, bool>> rawValueFilters, IEnumerable<Func<IEpoch, bool>> epochFilters)
    {
        _lastQueriedFor = DateTime.MinValue;
        _signal = signal;
        _source = source;
        _queryChangeListener = new QueryChangeListener(source.Markers);
        _periodsBuilder = periodsBuilder;
        // A null raw filter set becomes an empty list; otherwise the filters are copied into a new
        // list.
        _filters = rawValueFilters == null ? new List<Func<double, bool>>() : new List<Func<double, bool>>(rawValueFilters);
        _epochFilters = new List<Func<IEpoch, bool>>(epochFilters);
    }

    private void EnsureQueried()
    {
        // A rebuild happens either when no epochs exist yet or when a source with markers reports
        // changes after _lastQueriedFor.
        if(_epochs == null || (_source != null && _source.Markers != null && _queryChangeListener.ModifiedSince(_lastQueriedFor)))
        {
            //Find the periods in which to query and construct enclosing epoch requests
            IMarkerQuery markers = _source == null ? null : _source.Markers;
            ISignals signals = _source == null ? null : _source.Signals;
            _epochs = new List<IEpoch>();

            // Each resolved period adds its filtered epochs in resolution order.
            foreach(Period period in PeriodResolver.Resolve(_periodsBuilder, markers, signals))
            {
                _epochs.AddRange(_signal.AsEpochsIn(period, _filters, _epochFilters));
            }

            // The bounds are built from the periods of the epochs actually found.
            Periods queriedBounds = new Periods(_epochs.Select(n => n.Period));
            // Without a source, the queried bounds also act as the enclosing bounds.
            Periods queryEncBounds = _source == null ? queriedBounds : _source.EnclosingPeriods;

            _enclosingPeriods = new PeriodStatistics(queriedBounds, queryEncBounds);
            _lastQueriedFor = DateTime.Now;
        }
    }

    public IEpochStatistics this[Func<IEpoch, bool> predicate]
    {
        // The predicate is appended to a copy of the epoch filters, so this instance's filters and
        // cache stay unchanged.
        get { return new SignalEpochStatistics(_source, _signal, _periodsBuilder, _filters, new List<Func<IEpoch, bool>>(_epochFilters) { predicate }); }
    }

    public double Max(Func<IEpoch, double> getter)
    {
        EnsureQueried();
        
        double value = double.NaN;
        // Where runs lazily, so each test sees the current value. For the values 3, 5, 2: 3 is
        // taken because value is NaN, 5 is greater, 2 is not, and the result is 5. No epochs gives
        // NaN.
        foreach(double currValue in _epochs.Select(getter).Where(n => double.IsNaN(value) || n > value))
        {
            value = currValue;
        }
        return value;
    }

    public double Min(Func<IEpoch, double> getter)
    {
        EnsureQueried();

        double value = double.NaN;
        foreach(IEpoch epoch in _epochs)
        {
            double currValue = getter(epoch);
            // This follows the same rule as Max: for the values 3, 5, 2 it gives 2, and for no
            // epochs it gives NaN.
            if(double.IsNaN(value) || currValue < value)
            {
                value = currValue;
            }
        }
        return value;
    }

    public double Average(Func<IEpoch, double> getter)
    {
        EnsureQueried();

        double total = 0.0;
        long count = 0;
        foreach(IEpoch epoch in _epochs)
        {
            double currValue = getter(epoch);
            total += currValue;
            count++;
        }
        // With no epochs this is 0/0, which is NaN.
        return total / count;
    }

    public double PeakToPeak(Func<IEpoch, double> getter)
    {
        EnsureQueried();
        // Max and Min each call EnsureQueried again. For values 3, 5, 2 the result is 5 − 2 = 3.
        return Max(getter) - Min(getter);
    }

    #region IEnumerable implementation

    IEnumerator IEnumerable.GetEnumerator()
    {
        return ((IEnumerable<IEpoch>)this).GetEnumerator();
    }

    IEnumerator<IEpoch> IEnumerable<IEpoch>.GetEnumerator()
    {
        EnsureQueried();
        // The enumerator runs directly over the cached list that the next rebuild replaces.
        return _epochs.GetEnumerator();
    }
    #endregion

    public PeriodStatistics Periods
    {
        get
        {
            // The statistics are built on demand but are not refreshed here once they exist, even
            // if the markers change.
            if(_enclosingPeriods == null)
            {
                EnsureQueried();
            }
            
            return _enclosingPeriods;
        }
    }
}
