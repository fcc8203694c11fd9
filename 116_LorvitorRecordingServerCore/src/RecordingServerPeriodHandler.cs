/*
 * Keeps a recording's analysis periods in step with the AnalysisStart and AnalysisStop markers in
 * the active scoring, and mirrors them to a recording-server connection. Local marker edits and
 * moves rewrite those markers, and then CalculatePeriods derives one analysis period per recorded
 * day. It publishes the result locally and on the connection, and starts a background send.
 * Periods arriving from the connection go the other way: the markers are rewritten from them and
 * then recalculated, with no send when the result equals what arrived. IsUpdatePending is set
 * before marker edits so the marker events they raise don't trigger recalculation, and
 * CalculatePeriods clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using log4net;


using Constants = Lorvitor.ComponentModel.Constants;
using Mode = Lorvitor.ComponentModel.Mode;
namespace Lorvitor.RecordingServerCore
{
    public class RecordingServerPeriodHandler : IPeriodHandler
    {
        private readonly IRecordingServerConnection _connection;
        /// <summary>
        /// Starts as Period.Any and is replaced by each CalculatePeriods run;
        /// InvalidateAnalysisPeriodsCache sets it to null.
        /// </summary>
        private Periods _analysisPeriods;
        /// <summary>
        /// Cached result of InvalidPeriods; null means it is recomputed on the next read.
        /// </summary>
        private Periods _invalidPeriods;
        private readonly IScorings _scorings;
        private readonly ISignals _signals;
        /// <summary>
        /// Most recent background send to the connection; OnAnalysisPeriodsChanged ignores incoming
        /// periods while it is still running.
        /// </summary>
        private Task _syncWithCloud;
        /// <summary>
        /// Read and written only through IsUpdatePending, under _updatePendingLock, because event
        /// handlers and the background send can run on other threads.
        /// </summary>
        private bool _updatePending;
        private readonly object _updatePendingLock = new object();
        private static ILog _logger = LogManager.GetLogger(typeof(RecordingServerPeriodHandler));

        public RecordingServerPeriodHandler(IScorings scorings, ISignals signals, IRecordingServerConnection connection)
        {
            _scorings = scorings;
            _signals = signals;
            _connection = connection;
            _connection.AnalysisPeriodsChanged += OnAnalysisPeriodsChanged;
            _scorings.Active.MarkerAdded += OnMarkerModified;
            _scorings.Active.MarkerDeleted += OnMarkerModified;
            _scorings.Active.MarkerModified += OnMarkerModified;
            _scorings.Active.Cleared += ActiveOnChanged;
            _scorings.Active.QuerySourceChanged += ActiveOnChanged;
            // Before any calculation, the whole timeline counts as analysed.
            _analysisPeriods = new Periods { Period.Any };
        }

        private bool IsUpdatePending
        {
            get { lock (_updatePendingLock) { return _updatePending; } }
            set { lock (_updatePendingLock) { _updatePending = value; } }
        }

        public Periods AnalysisPeriods => _analysisPeriods;

        public Periods InvalidPeriods
        {
            get
            {
                if (_invalidPeriods != null)
                    return _invalidPeriods;
                var markers = _scorings.Active.Find(Period.Any, Period.Relation.Overlaps, FullTypes.Signal.Invalid).ToMarkers();
                var invalidRecordingPeriods = markers.Any() ? markers.ToPeriods() : Periods.Empty;
                // Invalid-signal periods are clipped to the analysis periods and cached until a
                // marker change, recalculation or invalidation clears the cache.
                return _invalidPeriods = invalidRecordingPeriods & AnalysisPeriods;
            }
        }

        public async Task Initialize()
        {
            // Initial periods are fetched only in cloud mode; a null reply leaves the markers
            // untouched.
            if (Constants.Settings.CloudMode == Mode.CloudMode.Cloud)
            {
                var initialAnalysisPeriods = await _connection.GetInitialAnalysisPeriods(CancellationToken.None);
                if (initialAnalysisPeriods != null)
                    SetMarkersFromCloudPeriods(initialAnalysisPeriods);
            }
        }

        public void UpdateAnalysisPeriodForNight(Period previousAnalysisPeriod, Period currentAnalysisPeriod)
        {
            IsUpdatePending = true;
            var analysisStart = new Marker(new Period(currentAnalysisPeriod.From, currentAnalysisPeriod.From), FullTypes.Period.AnalysisStart);
            var analysisStop = new Marker(new Period(currentAnalysisPeriod.To, currentAnalysisPeriod.To), FullTypes.Period.AnalysisStop);
            // Every start or stop marker within the span enclosing both the old and the new period
            // is removed, so moving a night leaves no stale boundary behind.
            foreach (var marker in _scorings.Active.Find((previousAnalysisPeriod | currentAnalysisPeriod).Enclosing, Period.Relation.Overlaps, FullTypes.Period.AnalysisStart | FullTypes.Period.AnalysisStop).ToMarkers())
                _scorings.Active.Remove(marker);
            // The new marker is removed first so adding it does not leave a second copy when an
            // equal one already exists.
            _scorings.Active.Remove(analysisStart);
            _scorings.Active.Add(analysisStart);
            _scorings.Active.Remove(analysisStop);
            _scorings.Active.Add(analysisStop);
            CalculatePeriods();
        }

        /// <summary>
        /// For each recorded day, the period runs from the first AnalysisStart to the last
        /// AnalysisStop found over that day's recording span, clipped to the day. For example, with
        /// a start marker at 22:00 and no stop marker, from is 22:00 and to is DateTime.MaxValue,
        /// so the day's period is 22:00 to the day's end. With no markers at all, the whole day is
        /// used.
        /// </summary>
        private void CalculatePeriods(Periods periodsSentByCloud = null)
        {
            var updatedAnalysisPeriods = new List<Period>();
            var recordingPeriods = _signals.ToPeriods();
            foreach (var day in Days.From(recordingPeriods))
            {
                var resultPeriodsForDay = day & recordingPeriods;
                var firstRecordingPeriodForDay = resultPeriodsForDay.FirstOrDefault();
                var lastRecordingPeriodForDay = resultPeriodsForDay.LastOrDefault();
                var startAnalysis = firstRecordingPeriodForDay != null ? _scorings.Active
                    .Find(resultPeriodsForDay.Enclosing, Period.Relation.Overlaps, FullTypes.Period.AnalysisStart).ToMarkers().FirstOrDefault()?.Period.From : null;
                var stopAnalysis = lastRecordingPeriodForDay != null ? _scorings.Active
                    .Find(resultPeriodsForDay.Enclosing, Period.Relation.Overlaps, FullTypes.Period.AnalysisStop).ToMarkers().LastOrDefault()?.Period.From : null;
                var from = startAnalysis ?? DateTime.MinValue;
                var to = stopAnalysis ?? DateTime.MaxValue;
                var measurePeriod = new Period(from, to);
                updatedAnalysisPeriods.Add(measurePeriod & day);
            }
            // With no recorded days, the result falls back to Period.Any.
            var updatedPeriods = updatedAnalysisPeriods.Count > 0 ? new Periods(updatedAnalysisPeriods) : new Periods { Period.Any };
            _analysisPeriods = updatedPeriods;
            // Invalid periods depend on the analysis periods, so their cache is dropped here.
            _invalidPeriods = null;
            _connection.AnalysisPeriods = updatedPeriods;
            // The flag is cleared before listeners are notified, so marker events raised from
            // their handlers are handled again.
            IsUpdatePending = false;
            AnalysisPeriodsChanged?.Invoke(this, EventArgs.Empty);
            // When the periods came from the connection and the recalculation reproduces them
            // exactly, sending them back would only echo them.
            if (periodsSentByCloud is not null)
            {
                if (periodsSentByCloud.CompareTo(updatedPeriods) == 0)
                {
                    return;
                }
            }
            // The send is not awaited; UpdateAnalysisPeriods logs any failure.
            _syncWithCloud = Task.Run(() => UpdateAnalysisPeriods(updatedPeriods));
        }

        /// <summary>
        /// Moves are ignored when the new start is on a different recorded day or the old start
        /// lies in no analysis period. A start moved to or past the period's end first pushes the
        /// stop to the end of that day, so the period stays non-empty.
        /// </summary>
        public void MoveAnalysisPeriodStart(Period activePeriod, DateTime previousAnalysisPeriodStart, DateTime currentAnalysisPeriodStart)
        {
            var previousDayContainingPeriod = DayContaining(previousAnalysisPeriodStart);
            if (previousDayContainingPeriod == null || !previousDayContainingPeriod.Contains(currentAnalysisPeriodStart))
                return;
            var previouslyContainingPeriod = AnalysisPeriods.FirstOrDefault(p => p.Contains(previousAnalysisPeriodStart));
            if (previouslyContainingPeriod == null)
                return;
            if (currentAnalysisPeriodStart >= previouslyContainingPeriod.To)
            {
                MoveAnalysisPeriodStop(activePeriod, previouslyContainingPeriod.To, previousDayContainingPeriod.To);
            }
            IsUpdatePending = true;
            var markers = _scorings.Active.Find(new Period(previousAnalysisPeriodStart, previousAnalysisPeriodStart),
                Period.Relation.Overlaps, FullTypes.Period.AnalysisStart);
            // The old marker is removed only when exactly one start marker sits at the old
            // instant.
            if (markers.ToMarkers().Length == 1)
                _scorings.Active.Remove(markers.First);
            // A zero-length marker is added; CalculatePeriods uses the first start marker of the
            // day.
            _scorings.Active.Add(new Marker(new Period(currentAnalysisPeriodStart, TimeSpan.Zero), FullTypes.Period.AnalysisStart));
            CalculatePeriods();
        }

        /// <summary>
        /// Mirrors MoveAnalysisPeriodStart: a stop moved to or before the period's start first
        /// pulls the start back to the beginning of that day.
        /// </summary>
        public void MoveAnalysisPeriodStop(Period activePeriod, DateTime previousAnalysisPeriodStop, DateTime currentAnalysisPeriodStop)
        {
            var previousDayContainingPeriod = DayContaining(previousAnalysisPeriodStop);
            if (previousDayContainingPeriod == null || !previousDayContainingPeriod.Contains(currentAnalysisPeriodStop))
                return;
            var previouslyContainingPeriod = AnalysisPeriods.FirstOrDefault(p => p.Contains(previousAnalysisPeriodStop));
            if (previouslyContainingPeriod == null)
                return;
            if (currentAnalysisPeriodStop <= previouslyContainingPeriod.From)
            {
                MoveAnalysisPeriodStart(activePeriod, previouslyContainingPeriod.From, previousDayContainingPeriod.From);
            }
            var markers = _scorings.Active.Find(new Period(previousAnalysisPeriodStop, previousAnalysisPeriodStop),
                Period.Relation.Overlaps, FullTypes.Period.AnalysisStop);
            IsUpdatePending = true;
            if (markers.ToMarkers().Length == 1)
                _scorings.Active.Remove(markers.First);
            _scorings.Active.Add(new Marker(new Period(currentAnalysisPeriodStop, TimeSpan.Zero), FullTypes.Period.AnalysisStop));
            CalculatePeriods();
        }

        public event EventHandler AnalysisPeriodsChanged;

        public event EventHandler<MarkerEventArgs> MarkerModified;

        /// <summary>
        /// Clearing the scoring or changing its query source can change any marker, so the periods
        /// are rebuilt from scratch.
        /// </summary>
        private void ActiveOnChanged(object sender, EventArgs e)
        {
            IsUpdatePending = true;
            _invalidPeriods = null;
            CalculatePeriods();
        }

        /// <summary>
        /// Ignored during our own marker edits. Boundary markers trigger a recalculation,
        /// invalid-signal markers only drop the invalid cache, and all other markers are forwarded
        /// to MarkerModified listeners.
        /// </summary>
        private void OnMarkerModified(object sender, MarkerEventArgs e)
        {
            if (IsUpdatePending)
                return;
            if (FullTypes.Period.AnalysisStart.Matches(e.Marker) ||
                FullTypes.Period.AnalysisStop.Matches(e.Marker))
            {
                CalculatePeriods();
            }
            else if (FullTypes.Signal.Invalid.Matches(e.Marker))
            {
                _invalidPeriods = null;
            }
            else
            {
                MarkerModified?.Invoke(this, e);
            }
        }

        private void OnAnalysisPeriodsChanged(object sender, EventArgs e)
        {
            // Incoming periods are dropped while a local update or a send is in progress, so our
            // own write doesn't race with the connection's change.
            if (IsUpdatePending || (_syncWithCloud is not null && !_syncWithCloud.IsCompleted))
            {
                _logger.Debug($"Attempting to deal with periods from cloud while updating. {IsUpdatePending}. SyncWithCloud Completed: {_syncWithCloud?.IsCompleted}");
                return;
            }

            var pendingAnalysisPeriods = _connection.GetPendingAnalysisPeriods();
            if (pendingAnalysisPeriods == null || pendingAnalysisPeriods.Count == 0)
                return;
            var periods = new Periods(pendingAnalysisPeriods);
            if (_analysisPeriods is not null)
            {
                // Periods equal to the current ones need no marker rewrite.
                if (periods.CompareTo(_analysisPeriods) == 0)
                {
                    return;
                }
            }

            SetMarkersFromCloudPeriods(periods);
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so the background task never ends faulted.
        /// </summary>
        private async Task UpdateAnalysisPeriods(Periods periods)
        {
            try
            {
                await _connection.SetAnalysisPeriods(periods);
            }
            catch (Exception e)
            {
                _logger.Error($"Caught exception while sending periods to cloud", e);
            }
        }

        public bool CacheAnalysisPeriods { get; set; }

        /// <summary>
        /// AnalysisPeriods reads null until the next CalculatePeriods run; InvalidPeriods is
        /// recomputed on its next read.
        /// </summary>
        public void InvalidateAnalysisPeriodsCache()
        {
            _invalidPeriods = null;
            _analysisPeriods = null;
        }

        /// <summary>
        /// All existing boundary markers are replaced by one start/stop pair per incoming period.
        /// Passing the periods on to CalculatePeriods lets it skip sending an unchanged result
        /// back.
        /// </summary>
        private void SetMarkersFromCloudPeriods(Periods periods)
        {
            IsUpdatePending = true;

            // Remove existing items if any
            foreach (var marker in _scorings.Active.Find(Period.Any, Period.Relation.LiesWithin, FullTypes.Period.AnalysisStart | FullTypes.Period.AnalysisStop).ToMarkers())
                _scorings.Active.Remove(marker);

            // Update with new
            foreach (var period in periods)
            {
                var analysisStart = new Marker(new Period(period.From, period.From), FullTypes.Period.AnalysisStart);
                var analysisStop = new Marker(new Period(period.To, period.To), FullTypes.Period.AnalysisStop);
                _scorings.Active.Remove(analysisStart);
                _scorings.Active.Add(analysisStart);
                _scorings.Active.Remove(analysisStop);
                _scorings.Active.Add(analysisStop);
            }

            CalculatePeriods(periods);
        }

        /// <summary>
        /// Returns the recorded day containing the given time, or null when no recorded day
        /// contains it.
        /// </summary>
        private Period DayContaining(DateTime time)
        {
            var days = Days.From(_signals.ToPeriods());
            if (days == null)
                return null;
            return days.FirstOrDefault(d => d.Contains(time));
        }
    }
}
