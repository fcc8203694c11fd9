/*
 * Derives sleep-study figures such as latencies, durations, efficiencies and percentages from the
 * sleep part of a statistics object. Each figure uses one of two views. One is the whole sleep
 * statistics. The other is a latency view that runs from study start plus sleep-onset latency to
 * the end of the non-wake span. Which stages count as wake, sleep and REM, and the minimum latency
 * durations, come from a settings object. Any setter on it raises PropertyChanged, which rebuilds
 * the latency view, so figures read afterwards follow the new settings. Many results return -1 or
 * NaN when the figure cannot be computed.
 */
using System;
using Lorvitor.ComponentModel;

namespace BraneRix.ReportEngine
{
    public sealed class SleepStatistics
    {
        IStatistics _sleepStatistics;
        IStatistics _latencyStatistics;
        SleepStatisticsSettings _settings;

        public SleepStatistics(IStatistics statistics)
        {
            // Only the Types.Sleep part of the input is kept, and every figure works on it.
            _sleepStatistics = statistics[Types.Sleep];
            _settings = new SleepStatisticsSettings();
            // The handler is attached before the first build, so every later change to this
            // instance's settings rebuilds the latency view.
            _settings.PropertyChanged += _settings_PropertyChanged;
            UpdateLatencyStatistics();
        }
        
        void _settings_PropertyChanged(object sender, EventArgs e)
        {
            UpdateLatencyStatistics();
        }

        void UpdateLatencyStatistics()
        {
            // enclosing spans from the first to the last non-wake period; its end is also the end
            // of the latency view.
            var stats = _sleepStatistics[!_settings.WakeExpression];
            var enclosing = stats.Periods.Content.Enclosing;
            var duration = GetLatencyDuration(_settings.SleepExpression | _settings.RemExpression, _settings.LatencyDuration);

            _latencyStatistics = null;
            // A negative duration is GetInternalLatency's -1 s for no qualifying period, so the
            // view falls back to the full statistics. Example: study starts 22:00 and the first
            // sleep or REM period longer than LatencyDuration starts 22:15. The duration is then
            // 15 min, and the view spans 22:15 to the end of the last non-wake period.
            if (duration.TotalSeconds >= 0)
            {
                _latencyStatistics = _sleepStatistics[new Period(_sleepStatistics.Periods.From + duration, enclosing.To)];
            }
            else
            {
                _latencyStatistics = _sleepStatistics;
            }
        }

        public SleepStatisticsSettings Settings
        {
            get { return _settings; }
        }

        public TimeSpan LatencyDuration
        {
            get { return GetLatencyDuration(_settings.SleepExpression | _settings.RemExpression, _settings.LatencyDuration); }
        }

        public TimeSpan SleepLatencyDuration
        {
            get { return GetLatencyDuration(_settings.SleepExpression, _settings.SleepLatencyDuration); }
        }

        /// <summary>
        /// Returns the start of the first sleepStage period that is strictly longer than
        /// minDuration, minus the start of baseStats' enclosing span. It returns -1 s when the
        /// stats are null, the stage has no periods, or no period is long enough. With minDuration
        /// zero, any period of positive length qualifies.
        /// </summary>
        private TimeSpan GetInternalLatency(IStatistics baseStats, Expression sleepStage, TimeSpan minDuration)
        {
            var latency = TimeSpan.FromSeconds(-1);

            if (baseStats != null)
            {
                var sleepPeriods = baseStats[sleepStage].Periods;

                if (sleepPeriods.Content.Count > 0)
                {
                    var latencyStart = sleepPeriods.From;
                    var foundPeriod = false;
                    foreach (var p in sleepPeriods.Content)
                    {
                        if (p.Duration > minDuration)
                        {
                            foundPeriod = true;
                            latencyStart = p.From;
                            break;
                        }
                    }

                    if (foundPeriod)
                    {
                        latency = latencyStart - baseStats.Periods.Content.Enclosing.From;
                    }
                }
            }

            return latency;
        }

        public TimeSpan GetLatencyDuration (Expression sleepStage, TimeSpan minDuration)
        {
            return GetInternalLatency(_sleepStatistics, sleepStage, minDuration);
        }

        /// <summary>
        /// Measured on the latency view, so it counts from the sleep-onset point. When no onset was
        /// found, the view is the full statistics and this equals GetLatencyDuration.
        /// </summary>
        public TimeSpan GetLatencyFromOnsetDuration (Expression sleepStage, TimeSpan minDuration)
        {
            return GetInternalLatency(_latencyStatistics, sleepStage, minDuration);
        }

        public TimeSpan RemLatencyDuration
        {
            get { return GetLatencyDuration(_settings.RemExpression, _settings.RemLatencyDuration); }
        }

        public int NumberOfScoringEpochs
        {
            get
            {
                return _sleepStatistics.Markers[Types.Sleep].OverlappingReference.Periods.Count;
            }
        }

        public TimeSpan TotalScoringDuration
        {
            // Spans from the first period to the last, so gaps between periods are included.
            get { return _sleepStatistics.Periods.Content.Enclosing.Duration; }
        }

        public TimeSpan PeriodAfterSleepOnsetDuration
        {
            get
            {
                return _latencyStatistics != null ? _latencyStatistics.Periods.Content.Enclosing.Duration : TimeSpan.FromMinutes(-1);
            }
        }

        public TimeSpan SleepDuration
        {
            get
            {
                return _sleepStatistics[!_settings.WakeExpression].Periods.TotalDuration;
            }
        }

        public TimeSpan SleepTimeAfterSleepOnsetDuration
        {
            get
            {
                return (_latencyStatistics != null) ?
                    _latencyStatistics[!_settings.WakeExpression].Periods.TotalDuration :
                    TimeSpan.FromMinutes(-1);
            }
        }

        public TimeSpan WakeTimeAfterSleepOnsetDuration
        {
            get
            {
                return (_latencyStatistics != null) ?
                    _latencyStatistics[_settings.WakeExpression].Periods.TotalDuration : 
                    TimeSpan.FromMinutes(-1);
            }
        }

        public TimeSpan WakeTimeAfterFinalAwakening
        {
            get
            {
                // This is the time from the end of the last sleep item to the end of the last wake
                // item. Example: sleep ends 06:10 and wake ends 06:40, giving 30 min. If the
                // record ends in sleep, or either kind is absent, it returns -1 min.
                var overlapping = _sleepStatistics.Markers[Types.Sleep].OverlappingReference.Merged;
                var sleep = overlapping[!_settings.WakeExpression];
                var wake = overlapping[_settings.WakeExpression];

                if (wake.Periods.Count > 0 && sleep.Periods.Count > 0)
                {
                    var period = new Period(sleep.Items.Last.Period.To, wake.Items.Last.Period.To);

                    if (period.Duration.TotalSeconds > 0)
                    {
                        return period.Duration; 
                    }
                }

                return TimeSpan.FromMinutes(-1);
            }
        }

        public double SleepEfficiency
        {
            get
            {
                // Limited to the span from the first to the last non-wake period, then computed as
                // 1 minus wake time over total time, clamped to 0..1. Example: 8 h with 1 h of
                // Wake gives 0.875. Only FullTypes.Sleep.Wake counts as wake here, not the wider
                // WakeExpression.
                var enclosing = _sleepStatistics[!_settings.WakeExpression].Periods.Content.Enclosing;
                var enclosingStats = _sleepStatistics[enclosing];
                return Math.Min(1.0, Math.Max(0, 1.0 - enclosingStats[FullTypes.Sleep.Wake].Periods.TotalDuration.TotalSeconds / enclosingStats.Periods.TotalDuration.TotalSeconds)); 
            }
        }

        public double SleepEfficiencyFromOnset
        {
            get
            {
                // Same formula as SleepEfficiency, but applied to the latency view instead of the
                // non-wake span.
                return (_latencyStatistics != null) ?
                    Math.Min(1.0, Math.Max(0, 1.0 - _latencyStatistics[FullTypes.Sleep.Wake].Periods.TotalDuration.TotalSeconds / _latencyStatistics.Periods.TotalDuration.TotalSeconds)) :
                    -1.0;
            }
        }

        public TimeSpan GetTotalDuration (Expression expression)
        {
            return _sleepStatistics.Markers [expression].OverlappingReference.Periods.TotalDuration;
        }

        /// <summary>
        /// Counterpart of GetTotalDuration that measures inside the latency view instead of the
        /// full statistics.
        /// </summary>
        public TimeSpan GetDuration (Expression expression)
        {
            return (_latencyStatistics != null) ?
                _latencyStatistics.Markers[expression].OverlappingReference.Periods.TotalDuration :
                TimeSpan.FromMinutes(-1);
        }

        public double GetTotalPercentage (Expression expression)
        {
            // Gives a fraction of the scoring span with gaps included. Example: 2 h of a stage in
            // an 8 h span gives 0.25. It returns NaN when the span is zero.
            var total = TotalScoringDuration;
            if (total.TotalSeconds > 0)
            {
                return (_latencyStatistics != null) ?
                    _sleepStatistics.Markers[expression].OverlappingReference.Periods.TotalDuration.TotalSeconds / total.TotalSeconds :
                    double.NaN;
            }
            return double.NaN;
        }

        public double GetPercentageSleepOnset (Expression expression)
        {
            // The divisor is the latency view's span, so the fraction is relative to the time
            // after sleep onset.
            var total = PeriodAfterSleepOnsetDuration;
            if (total.TotalSeconds > 0)
            {
                return (_latencyStatistics != null) ?
                    _latencyStatistics.Markers[expression].OverlappingReference.Periods.TotalDuration.TotalSeconds / total.TotalSeconds :
                    double.NaN;
            }
            return double.NaN;
        }

        public double GetPercentageTRT (Expression expression)
        {
            if (_sleepStatistics != null)
            {
                if (this.TotalScoringDuration.TotalSeconds > 0)
                {
                    // Uses the library's DurationPercentage instead of dividing by
                    // TotalScoringDuration; the zero check only turns an empty recording into NaN.
                    return _sleepStatistics.Markers[expression].OverlappingReference.Periods.DurationPercentage;
                }
            }
            return double.NaN;
        }

        public double GetPercentageTST (Expression expression)
        {
            if (_sleepStatistics != null)
            {
                if (this.SleepDuration.TotalSeconds > 0)
                {
                    // Restricting to non-wake time first makes the percentage relative to total
                    // sleep time.
                    return _sleepStatistics[!_settings.WakeExpression].Markers[expression].Periods.DurationPercentage;
                }
            }
            return double.NaN;
        }
    }

    /// <summary>
    /// Holds the stage groupings and minimum latency durations. Each setter raises PropertyChanged,
    /// even when the new value equals the old one.
    /// </summary>
    public sealed class SleepStatisticsSettings
    {
        private Expression _wakeExpression;
        private Expression _sleepExpression;
        private Expression _remExpression;
        private TimeSpan _latencyDuration;
        private TimeSpan _sleepLatencyDuration;
        private TimeSpan _remLatencyDuration;

        public event EventHandler PropertyChanged;
        
        public SleepStatisticsSettings()
        {
            // By default wake includes active wake and artifact, REM includes paradoxical, and
            // sleep covers N1 to N3 and all SWS stages.
            _wakeExpression = FullTypes.Sleep.Wake | FullTypes.Sleep.ActiveWake | FullTypes.Sleep.Artifact;
            _remExpression = FullTypes.Sleep.REM | FullTypes.Sleep.Paradoxical;
            _sleepExpression = FullTypes.Sleep.N1 | FullTypes.Sleep.N2 | FullTypes.Sleep.N3 | FullTypes.Sleep.SWS | FullTypes.Sleep.SWS1 | FullTypes.Sleep.SWS2;
            
            // Zero minimums let any period of positive length count for latency, since the
            // comparison is strictly greater.
            _latencyDuration = TimeSpan.Zero;
            _sleepLatencyDuration = TimeSpan.Zero;
            _remLatencyDuration = TimeSpan.Zero;
        }

        public Expression WakeExpression 
        {
            get { return _wakeExpression; }
            set
            {
                _wakeExpression = value;
                RaiseSettingsChangedEvent();
            }
        }

        public Expression SleepExpression
        {
            get { return _sleepExpression; }
            set
            {
                _sleepExpression = value;
                RaiseSettingsChangedEvent();
            }
        }

        public Expression RemExpression
        {
            get { return _remExpression; }
            set
            {
                _remExpression = value;
                RaiseSettingsChangedEvent();
            }
        }

        public TimeSpan LatencyDuration 
        {
            get { return _latencyDuration; }
            set
            {
                _latencyDuration = value;
                RaiseSettingsChangedEvent();
            }
        }

        public TimeSpan SleepLatencyDuration 
        {
            get { return _sleepLatencyDuration; }
            set
            {
                _sleepLatencyDuration = value;
                RaiseSettingsChangedEvent();
            }
        }

        public TimeSpan RemLatencyDuration 
        {
            get { return _remLatencyDuration; }
            set
            {
                _remLatencyDuration = value;
                RaiseSettingsChangedEvent();
            }
        }

        void RaiseSettingsChangedEvent()
        {
            // The null check lets settings change with no subscriber attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, EventArgs.Empty);
            }
        }
    }
}
