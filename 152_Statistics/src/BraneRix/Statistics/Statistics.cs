/*
 * Answers statistics queries over a recording by pairing two period queries: the periods being
 * measured and the analysis periods used as reference. Each indexer returns a new Statistics whose
 * measured query is the current one ANDed with a period, expression, named period, span or
 * validator. The reference query is passed on unchanged. Only the Period indexer caches its
 * results. Signal lookups wrap the found ISignal in a SignalStatistics over the current periods.
 */
namespace BraneRix.Statistics
{
    using System.Collections.Generic;
    using Lorvitor.ComponentModel;
    using System;

    public class Statistics : IStatistics
    {
        private readonly PeriodsQuery _all;
        /// <summary>
        /// Reference query; when null, the measured periods also serve as the reference.
        /// </summary>
        private readonly PeriodsQuery _inBed;
        private MarkerStatistics _marker;
        /// <summary>
        /// Cache for the Period indexer, so asking twice for the same period returns the same
        /// instance.
        /// </summary>
        private readonly Dictionary<Period, Statistics> _statistics;
        private readonly IMarkerQuery _query;
        private readonly ISignals _signals;
        private readonly IPeriodHandler _periodHandler;
        private readonly Func<SignalLocation, ISignal> _getSignal;

        /// <summary>
        /// Starts from the whole recording period with no separate reference.
        /// </summary>
        public Statistics(IMarkerQuery query, ISignals signals, IPeriodHandler periodHandler, Period recordingPeriod, Func<SignalLocation, ISignal> getSignal)
            : this(query, signals, periodHandler, getSignal, new PeriodsQuery(recordingPeriod), null)
        {
        }

        /// <summary>
        /// Uses the given periods both as measured periods and as reference.
        /// </summary>
        public Statistics(IMarkerQuery query, ISignals signals, IPeriodHandler periodHandler, PeriodStatistics periods, Func<SignalLocation, ISignal> getSignal)
            : this(query, signals, periodHandler, getSignal, new PeriodsQuery(periods), new PeriodsQuery(periods))
        {
        }

        private Statistics(IMarkerQuery query, ISignals signals, IPeriodHandler periodHandler, Func<SignalLocation, ISignal> getSignal, PeriodsQuery all, PeriodsQuery inBed)
        {
            _query = query;
            _signals = signals;
            _periodHandler = periodHandler;
            _getSignal = getSignal;
            _all = new PeriodsQuery(all);
            // The reference query object is shared, so derived instances keep the parent's
            // reference.
            _inBed = inBed;
            _statistics = new Dictionary<Period, Statistics>();
        }

        internal IMarkerQuery GetMarkerQuery()
        {
            return _query;
        }

        internal ISignals GetSignals()
        {
            return _signals;
        }

        internal IPeriodHandler GetPeriodHandler()
        {
            return _periodHandler;
        }

        internal Lorvitor.ComponentModel.Periods GetPeriods()
        {
            return _all.ToPeriods(GetMarkerQuery(), GetSignals());
        }

        internal Lorvitor.ComponentModel.Periods GetAnalysisPeriods()
        {
            // Falls back to the measured periods when no reference query was set.
            return _inBed != null ? _inBed.ToPeriods(GetMarkerQuery(), GetSignals()) : GetPeriods();
        }


        internal ISignal GetSignal(SignalLocation signalLocation)
        {
            if (_getSignal == null)
                return null;

            return _getSignal.Invoke(signalLocation);
        }

        #region Implementation of IStatistics

        public IStatistics this[Period period]
        {
            get
            {
                if (_statistics.ContainsKey(period))
                    return _statistics[period];

                // The narrowed instance keeps this instance's reference query, so its results are
                // still set against the parent's analysis periods.
                PeriodsQuery all = _all & period;
                var statistics = new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, all, _inBed);
                _statistics[period] = statistics;
                return statistics;
            }
        }

        public IStatistics this[Lorvitor.ComponentModel.Periods periods]
        {
            get
            {
                return new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, _all & periods, _inBed);
            }
        }

        public IStatistics this[Expression expression]
        {
            get
            {
                return new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, _all & expression, _inBed);
            }
        }

        public IStatistics this[NamedPeriod named]
        {
            get
            {
                // The named period becomes a builder through this instance's period handler before
                // it is ANDed in.
                return new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, _all & named.GetBuilder(GetPeriodHandler()), _inBed);
            }
        }

        public IStatistics this[Expression from, Expression to]
        {
            get
            {
                return new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, _all & new SpanBetweenPeriodsBuilder(from, to), _inBed);
            }
        }

        public IStatistics this[Func<Period, bool> validator]
        {
            get
            {
                return new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, _all & validator, _inBed);
            }
        }

        /// <summary>
        /// Makes the current measured periods the new reference, so later narrowing is measured
        /// against them instead of the earlier reference.
        /// </summary>
        public IStatistics AsReference()
        {
            return new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, _all, new PeriodsQuery(_all));
        }

        public IStatistics ExpandMarkerPeriodsBy(TimeSpan duration)
        {
            return new Statistics(GetMarkerQuery(), GetSignals(), GetPeriodHandler(), _getSignal, _all.Expand(duration), _inBed);
        }

        /// <summary>
        /// Created on first use and kept for the life of this instance.
        /// </summary>
        public IMarkerStatistics Markers
        {
            get { return _marker ?? (_marker = new MarkerStatistics(this)); }
        }

        public PeriodStatistics Periods
        {
            // Recomputed from both queries on every read.
            get { return new PeriodStatistics(GetPeriods(), GetAnalysisPeriods()); }
        }

        /// <summary>
        /// Returns null when there is no signal collection or when the lookup for the type gives
        /// null.
        /// </summary>
        public ISignalStatistics Signal(SignalType signalType)
        {
            ISignal signal = null;
            if (GetSignals() != null)
                signal = GetSignals()[signalType];

            return Signal(signal);
        }

        public ISignalStatistics Signal(ISignal signal)
        {
            if (signal == null)
                return null;

            // The signal statistics start from this instance's measured periods.
            return new SignalStatistics(this, signal, Periods);
        }

        public ISignalStatistics Signal(IEnumerable<SignalType> signalTypes)
        {
            if (signalTypes == null)
                return null;

            ISignal result = null;
            // Types are tried in order and the first that resolves wins, so preferred types go
            // first.
            foreach (var signalType in signalTypes)
            {
                result = GetSignals()[signalType];
                if (result != null)
                    break;
            }

            if (result == null)
                return null;

            return Signal(result);
        }

        public ISignalStatistics Signal(SignalLocation location)
        {
            var signal = GetSignal(location);
            if (signal == null)
                return null;

            return Signal(signal);
        }

        #endregion
    }
}
