/*
 * Works out per-day analysis periods from signal periods and the analysis start and stop markers
 * in the active scoring. It also works out invalid-signal periods limited to those analysis
 * periods, caching both results. The constructor attaches handlers to the Active object it reads
 * at that moment. Changes to start or stop markers clear the caches and raise
 * AnalysisPeriodsChanged, changes to invalid-signal markers only clear the caches, and any other
 * marker change is forwarded as MarkerModified. The Move and Update methods edit the start and
 * stop markers, which the cached periods are built from.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using MTypes = Lorvitor.ComponentModel.FullTypes;

namespace BraneRix.DataEngine
{
    public class PeriodHandler : IPeriodHandler
    {
        public PeriodHandler(IScorings scorings, ISignals signals)
        {
            _scorings = scorings;
            _signals = signals;

            _scorings.Active.MarkerAdded += OnMarkerModified;
            _scorings.Active.MarkerDeleted += OnMarkerModified;
            _scorings.Active.MarkerModified += OnMarkerModified;
            _scorings.Active.Cleared += ActiveOnChanged;
            _scorings.Active.QuerySourceChanged += ActiveOnChanged;
        }

        private void ActiveOnChanged(object sender, EventArgs e)
        {
            InvalidateAnalysisPeriodsCache();
            AnalysisPeriodsChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnMarkerModified(object sender, MarkerEventArgs e)
        {
            // The order of checks matters: a start or stop marker is handled before the
            // invalid-signal check. An invalid-signal change clears the caches without raising
            // AnalysisPeriodsChanged. Only markers of neither kind reach MarkerModified.
            if (MTypes.Period.AnalysisStart.Matches(e.Marker) || MTypes.Period.AnalysisStop.Matches(e.Marker))
            {
                InvalidateAnalysisPeriodsCache();
                AnalysisPeriodsChanged?.Invoke(this, EventArgs.Empty);
                return;
            }

            if (MTypes.Signal.Invalid.Matches(e.Marker))
            {
                InvalidateAnalysisPeriodsCache();
                return;
            }

            MarkerModified?.Invoke(this, e);
        }

        public void InvalidateAnalysisPeriodsCache()
        {
            // Setting both caches to null makes the next read of either property rebuild it.
            _analysisPeriods = null;
            _invalidPeriods = null;
        }

        public IStatisticsManager StatisticsManager { get; set; }

        private bool _cacheAnalysisPeriods = true;

        public bool CacheAnalysisPeriods
        {
            get => _cacheAnalysisPeriods;
            set
            {
                // Clearing the caches when the setting changes keeps stale periods from being
                // returned. While caching is off, AnalysisPeriods is rebuilt on every read, but
                // InvalidPeriods is still cached.
                if (_cacheAnalysisPeriods == value) { return; }
                InvalidateAnalysisPeriodsCache();
                _cacheAnalysisPeriods = value;
            }
        }

        public event EventHandler AnalysisPeriodsChanged;
        public event EventHandler<MarkerEventArgs> MarkerModified;

        public Periods AnalysisPeriods
        {
            get
            {
                if (_cacheAnalysisPeriods && _analysisPeriods != null)
                {
                    return _analysisPeriods;
                }

                var analysisPeriods = new System.Collections.Generic.List<Period>();
                var signalPeriods = _signals.ToPeriods();

                // Each day is handled on its own: its recordings are the day combined with the
                // signal periods.
                foreach (var day in Days.From(signalPeriods))
                {
                    var recordings = day & signalPeriods;

                    var firstRecording = recordings.FirstOrDefault();
                    var lastRecording = recordings.LastOrDefault();

                    // The start is the From of the first AnalysisStart marker inside the span
                    // around the day's recordings. The stop is the From of the last AnalysisStop
                    // marker there.
                    var analysisStart = firstRecording != null ? _scorings.Active.Find(recordings.Enclosing, Period.Relation.LiesWithin, MTypes.Period.AnalysisStart).ToMarkers().FirstOrDefault()?.Period.From : null;
                    var analysisStop = lastRecording != null ? _scorings.Active.Find(recordings.Enclosing, Period.Relation.LiesWithin, MTypes.Period.AnalysisStop).ToMarkers().LastOrDefault()?.Period.From : null;

                    // A missing marker falls back to MinValue or MaxValue, so a day with no
                    // markers yields Period(MinValue, MaxValue) & day.
                    analysisPeriods.Add(new Period(analysisStart ?? DateTime.MinValue, analysisStop ?? DateTime.MaxValue) & day);
                }

                // With no signal days, a single Period.Any is returned. The result is always
                // stored, but it is read back only while caching is on.
                return (_analysisPeriods = (analysisPeriods.Count > 0) ? new Periods(analysisPeriods) : new Periods { Period.Any });
            }
        }
        
        public Periods InvalidPeriods
        {
            get
            {
                if (_invalidPeriods != null)
                {
                    return _invalidPeriods;
                }

                var invalidMarkers = _scorings.Active.Find(Period.Any, Period.Relation.LiesWithin, MTypes.Signal.Invalid).ToMarkers();
                var invalidPeriods = invalidMarkers.Any() ? invalidMarkers.ToPeriods() : Periods.Empty;

                // Reading this may also rebuild AnalysisPeriods. The & keeps invalid periods only
                // where they meet analysis periods.
                return (_invalidPeriods = invalidPeriods & AnalysisPeriods);
            }
        }
        
        public Task Initialize()
        {
            // There is nothing to prepare, so it returns a task that has already completed.
            return Task.CompletedTask;
        }

        public void UpdateAnalysisPeriodForNight(Period previousAnalysisPeriod, Period currentAnalysisPeriod)
        {
            var analysisStart = new Marker(new Period(currentAnalysisPeriod.From, currentAnalysisPeriod.From), MTypes.Period.AnalysisStart);
            var analysisStop = new Marker(new Period(currentAnalysisPeriod.To, currentAnalysisPeriod.To), MTypes.Period.AnalysisStop);
            // Removes every start and stop marker inside the span around both the old and new
            // periods. It then adds zero-length markers at the new From and To.
            var analysisPeriodMarkers = _scorings.Active.Find((previousAnalysisPeriod | currentAnalysisPeriod).Enclosing, Period.Relation.LiesWithin, MTypes.Period.AnalysisStart | MTypes.Period.AnalysisStop).ToMarkers();

            foreach (var analysisPeriodMarker in analysisPeriodMarkers)
            {
                _scorings.Active.Remove(analysisPeriodMarker);
            }

            _scorings.Active.Remove(analysisStart);
            _scorings.Active.Add(analysisStart);

            _scorings.Active.Remove(analysisStop);
            _scorings.Active.Add(analysisStop);
        }
        
        public void MoveAnalysisPeriodStart(Period activePeriod, DateTime previousAnalysisPeriodStart, DateTime currentAnalysisPeriodStart)
        {
            // Does nothing unless the new start lies in the same signal day as the old start, and
            // an analysis period contains the old start.
            var newDay = DayContaining(previousAnalysisPeriodStart);
            if (newDay == null || !newDay.Contains(currentAnalysisPeriodStart))
            {
                return;
            }

            var existingDay = AnalysisPeriods.FirstOrDefault(p => p.Contains(previousAnalysisPeriodStart));
            if (existingDay == null)
            {
                return;
            }

            // For example, moving the start to or past the current stop first moves the stop to
            // the day's end, so start never passes stop. The two Move methods call each other this
            // way.
            if (currentAnalysisPeriodStart >= existingDay.To)
            {
                MoveAnalysisPeriodStop(activePeriod, existingDay.To, newDay.To);
            }

            var matches = _scorings.Active.Find(new Period(previousAnalysisPeriodStart, previousAnalysisPeriodStart), Period.Relation.LiesWithin, MTypes.Period.AnalysisStart);
            // The old marker is removed only when exactly one sits at that instant. The new start
            // is added either way.
            if (matches.ToMarkers().Length == 1)
            {
                _scorings.Active.Remove(matches.First);
            }

            _scorings.Active.Add(new Marker(new Period(currentAnalysisPeriodStart, TimeSpan.Zero), MTypes.Period.AnalysisStart));
        }

        public void MoveAnalysisPeriodStop(Period activePeriod, DateTime previousAnalysisPeriodStop, DateTime currentAnalysisPeriodStop)
        {
            // Mirrors MoveAnalysisPeriodStart. A new stop at or before the current start first
            // moves the start to the day's beginning.
            var newDay = DayContaining(previousAnalysisPeriodStop);
            if (newDay == null || !newDay.Contains(currentAnalysisPeriodStop))
            {
                return;
            }

            var existingDay = AnalysisPeriods.FirstOrDefault(p => p.Contains(previousAnalysisPeriodStop));
            if (existingDay == null)
            {
                return;
            }

            if (currentAnalysisPeriodStop <= existingDay.From)
            {
                MoveAnalysisPeriodStart(activePeriod, existingDay.From, newDay.From);
            }

            var matches = _scorings.Active.Find(new Period(previousAnalysisPeriodStop, previousAnalysisPeriodStop), Period.Relation.LiesWithin, MTypes.Period.AnalysisStop);
            if (matches.ToMarkers().Length == 1)
            {
                _scorings.Active.Remove(matches.First);
            }

            _scorings.Active.Add(new Marker(new Period(currentAnalysisPeriodStop, TimeSpan.Zero), MTypes.Period.AnalysisStop));
        }

        private Period DayContaining(DateTime time)
        {
            // Returns null when no signal day contains the time.
            var days = Days.From(_signals.ToPeriods());
            return days?.FirstOrDefault(d => d.Contains(time));
        }

        // ReSharper disable once NotNullMemberIsNotInitialized
        private readonly IScorings _scorings;
        // ReSharper disable once NotNullMemberIsNotInitialized
        private readonly ISignals _signals;

        /// <summary>
        /// Null means the cache was never built or has been cleared.
        /// </summary>
        private Periods _analysisPeriods;
        private Periods _invalidPeriods;
    }
}
