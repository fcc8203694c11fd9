/*
 * Supplies statistics for a recording and keeps one cached StatsInPeriod for the active period.
 * Initialize must run before RecordingStats or In are evaluated, because both read the recording.
 * Marker additions and deletions, query source changes, recording info changes and active period
 * updates all dispose the cached StatsInPeriod. The next read of Active then builds a fresh one.
 * The lock keeps the lazy build in Active and the reset from interleaving.
 */
namespace BraneRix.Statistics
{
    using System;
    using Lorvitor.ComponentModel;

    public class StatisticsManager : IStatisticsManager, IDisposable
    {
        private IStatsInPeriod activePeriodStatistics;

        private IRecording recording;
        private readonly PeriodInfo activePeriod;
        private Func<SignalLocation, ISignal> getSignal;
        private readonly object lockObject = new object();

        public StatisticsManager(PeriodInfo activePeriod)
        {
            this.activePeriod = activePeriod;
            this.activePeriod.Updated += OnStatsChanged;
        }

        public void Initialize(IRecording recording, Func<SignalLocation, ISignal> getSignal)
        {
            this.recording = recording;
            // With no recording, nothing is hooked and getSignal is not stored.
            if (this.recording == null)
                return;

            this.getSignal = getSignal;
            this.recording.Scorings.Active.QuerySourceChanged += OnStatsChanged;
            this.recording.Scorings.Active.MarkerAdded += OnStatsChanged;
            this.recording.Scorings.Active.MarkerDeleted += OnStatsChanged;
            if (recording.Info != null)
                recording.Info.InfoChanged += OnStatChanged;
        }

        private IStatistics CreateRecordingStats()
        {
            return new Statistics(recording.Scorings.Active, recording.Signals, recording.PeriodHandler, 
                new Period(recording.StartTime, recording.StopTime), getSignal);
        }

        /// <summary>
        /// A new Statistics over the full recording time on every read.
        /// </summary>
        public IStatistics RecordingStats => CreateRecordingStats();

        public IStatsInPeriod In(Period period)
        {
            // Wraps the plain period with no named period.
            return In(new PeriodInfo(period, null));
        }

        public IStatsInPeriod In(PeriodInfo period)
        {
            // The statistics are passed as a factory, so each Synchronize of the StatsInPeriod
            // works on a freshly built recording Statistics.
            return new StatsInPeriod(() => RecordingStats, period);
        }

        public IStatsInPeriod Active
        {
            get
            {
                lock (lockObject)
                {
                    // Built on the first read after construction or after any change event.
                    if (activePeriodStatistics == null)
                        activePeriodStatistics = In(activePeriod);

                    return activePeriodStatistics;
                }
            }
        }

        public void Dispose()
        {
            if (recording != null)
            {
                recording.Scorings.Active.QuerySourceChanged -= OnStatsChanged;
                recording.Scorings.Active.MarkerAdded -= OnStatsChanged;
                recording.Scorings.Active.MarkerDeleted -= OnStatsChanged;
                activePeriod.Updated -= OnStatsChanged;
            }
            activePeriodStatistics = null;
        }

        private void RecreateActiveStatistics()
        {
            lock (lockObject)
            {
                // Disposing unhooks the StatsInPeriod from its period's Updated event before it is
                // dropped.
                if (activePeriodStatistics != null)
                    ((IDisposable)activePeriodStatistics).Dispose();

                activePeriodStatistics = null;
            }
        }

        #region Event handlers

        private void OnStatsChanged(object sender, MarkerQuerySourceChangeEventArgs e)
        {
            RecreateActiveStatistics();
        }

        private void OnStatsChanged(object sender, MarkerEventArgs e)
        {
            RecreateActiveStatistics();
        }

        private void OnStatsChanged(object sender, EventArgs e)
        {
            RecreateActiveStatistics();
        }

        private void OnStatChanged(object sender, EventArgs e)
        {
            RecreateActiveStatistics();
        }
        #endregion
    }
}
