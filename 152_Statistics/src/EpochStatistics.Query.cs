using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using BraneRix.Statistics;
using BraneRix.Statistics.Periods;

// The rest of EpochStatistics (its fields and its query), written after SignalEpochStatistics, the
// old-API copy of this class: epochs are taken from the signal in the builder's periods.
internal sealed partial class EpochStatistics
{
    private DateTime _periodStartTime;
    private readonly ISignal _signal;
    private readonly Statistics _statistics;
    private readonly PeriodsBuilder _periodsBuilder;
    private readonly List<Func<double, bool>> _validators;
    private readonly List<Func<IEpoch, bool>> _filters;
    private List<IEpoch> _epochs;
    private PeriodStatistics _periods;

    /// <summary>
    /// Queries the epochs on first use; without statistics to follow, the first result is kept.
    /// </summary>
    private void PrepareSynchronize()
    {
        if (_epochs != null && _periodStartTime != DateTime.MinValue)
            return;
        var markers = _statistics?.GetMarkerQuery();
        var signals = _statistics?.GetSignals();
        var limits = _statistics?.GetPeriods() ?? _signal.Sessions.ToPeriods();
        _epochs = new List<IEpoch>();
        foreach (Period period in _periodsBuilder.CreatePeriods(markers, signals, limits))
            _epochs.AddRange(_signal.AsEpochsIn(period, _validators, _filters));
        var queried = new Lorvitor.ComponentModel.Periods(_epochs.Select(e => e.Period));
        _periods = new PeriodStatistics(queried, _statistics == null ? queried : _statistics.GetAnalysisPeriods());
        _periodStartTime = DateTime.Now;
    }

    public IEnumerator<IEpoch> GetEnumerator()
    {
        PrepareSynchronize();
        return _epochs.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
