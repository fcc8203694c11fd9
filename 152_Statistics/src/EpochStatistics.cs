/*
 * Computes aggregates over a signal's epochs, reading each epoch's value through a selector the
 * caller supplies. Each aggregate calls PrepareSynchronize before reading _epochs. The filter
 * indexer returns a new instance with the filter appended and leaves this one unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using BraneRix.Statistics;
using BraneRix.Statistics.Periods;

internal sealed partial class EpochStatistics : IEpochStatistics, IEnumerable<IEpoch>
{
    internal EpochStatistics(Statistics statistics, ISignal signal, PeriodsBuilder periodsBuilder, IEnumerable<Func<double, bool>> validators)
        :this(statistics, signal, periodsBuilder, validators, new List<Func<IEpoch, bool>>())
    {
    }

    private EpochStatistics(Statistics statistics, ISignal signal, PeriodsBuilder periodsBuilder, IEnumerable<Func<double, bool>> validators, IEnumerable<Func<IEpoch, bool>> filters)
    {
        _periodStartTime = DateTime.MinValue;

        _signal = signal;
        _statistics = statistics;
        _periodsBuilder = periodsBuilder;

        // Validators are copied into a new list, and null becomes an empty list.
        _validators = validators == null ? new List<Func<double, bool>>() : new List<Func<double, bool>>(validators);
        _filters = new List<Func<IEpoch, bool>>(filters);
    }

    #region Implementation of IEpochStatistics

    public IEpochStatistics this[Func<IEpoch, bool> filter]
    {
        get
        {
            return new EpochStatistics(_statistics, _signal, _periodsBuilder, 
                _validators, new List<Func<IEpoch, bool>>(_filters){filter});
        }
    }

    public double Max(Func<IEpoch, double> get)
    {
        PrepareSynchronize();
        var max = double.NaN;
        // The Where reads max as it changes, so it acts as a running maximum. A NaN selector value
        // is skipped unless max is still NaN, and with no epochs the result is NaN.
        foreach (var value in _epochs.Select(get).Where(x => double.IsNaN(max) || x > max))
        {
            max = value;
        }
        return max;
    }

    public double Min(Func<IEpoch, double> get)
    {
        PrepareSynchronize();
        var result = double.NaN;
        foreach (var epoch in _epochs)
        {
            var value = get(epoch);
            // Same rule as Max: the first value is taken and later ones only if smaller, so no
            // epochs gives NaN.
            if(double.IsNaN(result) || value < result)
                result = value;
        }
        return result;
    }

    public double Average(Func<IEpoch, double> get)
    {
        PrepareSynchronize();
        double total = 0;
        long n = 0;
        foreach (var epoch in _epochs)
        {
            var value = get(epoch);

            total += value;
            n++;
        }

        // With no epochs this is 0/0 in double arithmetic, which gives NaN. A single NaN selector
        // value also makes the result NaN.
        return total/n;
    }

    public double PeakToPeak(Func<IEpoch, double> get)
    {
        PrepareSynchronize();
        // Max and Min each call PrepareSynchronize again.
        return Max(get) - Min(get);
    }

    public PeriodStatistics Periods
    {
        get
        {
            // Prepares only while _periods has not been set.
            if(_periods == null)
                PrepareSynchronize();

            return _periods;
        }
    }

    #endregion
}
