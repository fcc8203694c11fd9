/*
 * Holds three views of the statistics for one period. Unfiltered is narrowed to the period and its
 * named period, InAnalysis is derived from Unfiltered, and InBed is the sleep part of InAnalysis.
 * All three are rebuilt from the statistics factory whenever the period raises Updated.
 */
namespace BraneRix.Statistics
{
    using System;
    using Lorvitor.ComponentModel;
    using Lorvitor.ParameterLibrary.Periods;

    public class StatsInPeriod : IStatsInPeriod, IDisposable
    {
        private readonly Func<IStatistics> _getStatistics;
        private readonly PeriodInfo _period;

        public Period Period => _period.Enclosing;

        public IStatistics InBed { get; private set; }

        public IStatistics InAnalysis { get; private set; }

        public IStatistics Unfiltered { get; private set; }

        internal StatsInPeriod(Func<IStatistics> getStatistics, PeriodInfo period)
        {
            _period = period;
            _period.Updated += OnPeriodUpdated;


            _getStatistics = getStatistics;
            Synchronize();
        }

        public StatsInPeriod(IStatistics fullStatistics, Period period)
            : this(() => fullStatistics, new PeriodInfo(period, null))
        {
        }

        private void OnPeriodUpdated(object sender, EventArgs e)
        {
            Synchronize();
        }

        public void Synchronize()
        {
            // With no enclosing period, the full statistics are used without narrowing.
            Unfiltered = (Period != null) ? _getStatistics.Invoke()[Period] : _getStatistics.Invoke();

            if (_period.Named != null)
                Unfiltered = Unfiltered[_period.Named];

            InAnalysis = Unfiltered.InAnalysis();
            // InBed is built from InAnalysis, so it must be assigned after it.
            InBed = InAnalysis[NamedPeriods.Sleep];
        }

        public void Dispose()
        {
            if(_period != null) _period.Updated -= OnPeriodUpdated;
        }
    }
}
