/*
 * Computes statistics over one signal's samples inside periods built from markers and signal
 * sessions. The PeriodsBuilder is always limited to the signal's type and to time without artifact
 * markers. Every aggregate re-reads the samples in those periods, drops NaN values and values
 * failing the conditions, and reduces the rest. Indexers return a new instance with an extended
 * builder or condition list, so filters compose by chaining.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.SystemUtilities.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix;
using BraneRix.Statistics.Periods;

namespace BraneRix.Statistics
{
    public class SignalStatistics :
        ISignalStatistics
    {
        public SignalStatistics(
            Statistics stats,
            ISignal signal,
            PeriodStatistics periods)
            : this(stats, signal, new PeriodsBuilder(periods.Content))
        {
        }

        public SignalStatistics(
            Statistics stats,
            ISignal signal,
            Lorvitor.ComponentModel.Periods periods)
            : this(stats, signal, new PeriodsBuilder(periods))
        {
        }

        DateTime lastUpdateCheck = DateTime.MinValue;
        /// <summary>
        /// Each instance, including those made by the indexers, narrows the builder to the signal
        /// type and excludes artifact-marked time. A null condition list becomes an empty one, so
        /// conditions is never null afterwards.
        /// </summary>
        private SignalStatistics(
            Statistics stats,
            ISignal sourceSignal,
            PeriodsBuilder builder,
            List<Func<double, bool>> initialConditions = null)
        {
            statistics = stats;
            signal = sourceSignal;
            periodsBuilder = builder.WithSignalType(signal.Info.Type) & !(Expression)FullTypes.Signal.Artifact;
            conditions = initialConditions ?? new List<Func<double, bool>>();
        }

        private readonly ISignal signal;
        private readonly PeriodsBuilder periodsBuilder;
        /// <summary>
        /// Cache for the Periods property, filled on first read and not cleared.
        /// </summary>
        private PeriodStatistics periodsStats;
        private Statistics statistics;
        private Lorvitor.ComponentModel.Periods periods;
        private List<Func<double, bool>> conditions;

        private IEnumerable<double> GetValues()
        {
            return GetSamples().Where(GetValidValue).Select(z => z.Value);
        }

        /// <summary>
        /// Average, Variance, StandardDeviation and each Centile call re-read every sample in the
        /// periods; nothing is kept between calls.
        /// </summary>
        public double Average
        {
            get { return GetValues().Mean(); }
        }

        public double Variance
        {
            get { return GetValues().Variance(); }
        }

        public double StandardDeviation
        {
            get { return GetValues().StandardDeviation(); }
        }

        public double Median
        {
            get { return Centile(0.5); }
        }

        /// <summary>
        /// Median passes 0.5, so ratio is a fraction of the distribution, not a percent.
        /// </summary>
        public double Centile(double ratio)
        {
            var fpc = new FuzzyPercentileCalculator();
            fpc.Add(GetValues());
            return fpc.Centile(ratio);
        }

        /// <summary>
        /// Turns runs of consecutive valid samples into periods. A run starts at a valid sample
        /// with count 1, grows by one per following valid sample, and closes at an invalid sample
        /// or the session's end. Runs cross batch boundaries but not sessions. Example: valid,
        /// valid, invalid, valid from index 100 give runs (100, 2) and (103, 1).
        /// </summary>
        private Lorvitor.ComponentModel.Periods GetContiguosPeriods()
        {
            IndexRange current;
            long i;
            var result = new Lorvitor.ComponentModel.Periods();
            foreach (var period in GetPeriods())
            {
                foreach (var session in signal.Sessions.InPeriod(period))
                {
                    // Resetting here keeps a run from joining samples of two sessions.
                    current = null;
                    foreach (var sessionSamplesBatch in session.ReadBatchesIn(period,10000))
                    {
                        for (i = 0; i < sessionSamplesBatch.Length; i++)
                        {
                            var index = sessionSamplesBatch.SessionIndex(i);
                            if (!GetValidValue(sessionSamplesBatch[i]))
                            {
                                if (HasValue(current))
                                    result.Add(GetPeriod(session, current));
                                current = null;
                            }
                            else if (current is null)
                            {
                                current = new IndexRange(index, 1);
                            }
                            else
                            {
                                current.IncrementCount();
                            }

                        }
                    }
                    // Flushes a run still open when the session's data ends.
                    if (HasValue(current))
                        result.Add(GetPeriod(session, current));
                }
            }
            return result;
        }

        /// <summary>
        /// Lazily yields every sample of each session's range within each period, keeping only
        /// values that pass GetValidValue.
        /// </summary>
        private IEnumerable<Sample> GetSamples()
        {
            return from z in GetPeriods()
                   from s in signal.Sessions.InPeriod(z)
                   from r in s.Range(z).Read()
                   where GetValidValue(r.Value) select r;
        }

        private static bool HasValue(IndexRange range)
        {
            return !(range is null);
        }

        private static Period GetPeriod(ISession session, IndexRange range)
        {
            var start = session.IndexToDate(range.FirstIndex);
            // The end is the date of the index after the last sample, so a one-sample run (100, 1)
            // spans from the date of 100 to the date of 101.
            var end = session.IndexToDate(range.LastIndex + 1);
            return new Period(start, end);
        }

        /// <summary>
        /// NaN is always invalid. Otherwise a value is valid only when every condition accepts it,
        /// and with no conditions every non-NaN value is valid.
        /// </summary>
        private bool GetValidValue(double value)
        {
            if (double.IsNaN(value))
                return false;
            return conditions == null ||
                conditions.Count() == 0 ||
                conditions.All(z => z(value));
        }

        /// <summary>
        /// Keeps the first sample with the largest value, because a later equal value does not
        /// replace it. With no valid samples, Sample.Empty is returned instead of null.
        /// </summary>
        public Sample Max
        {
            get
            {
                Sample max = null;
                foreach (var sample in GetSamples())
                {
                    if (GetValidValue(sample.Value) &&
                        (max is null ||
                        sample.Value > max.Value))
                    {
                        max = sample;
                    }
                }
                return max ?? Sample.Empty;
            }
        }

        public Sample Min
        {
            get
            {
                Sample min = null;
                foreach (var sample in GetSamples())
                {
                    if (GetValidValue(sample.Value) &&
                        (min is null ||
                        sample.Value < min.Value))
                    {
                        min = sample;
                    }
                }
                return min ?? Sample.Empty;
            }
        }

        /// <summary>
        /// Reads the samples twice, once for Max and once for Min.
        /// </summary>
        public double PeakToPeak
        {
            get { return Max.Value - Min.Value; }
        }

        public IEpochStatistics Epochs
        {
            get
            {
                return new EpochStatistics(statistics, signal, periodsBuilder, conditions);
            }
        }

        public ISignalStatistics this[Func<double, bool> condition]
        {
            get
            {
                // The list is copied, so the new condition is seen only by the returned instance.
                var newConditions = conditions != null ? new List<Func<double, bool>>(conditions) : new List<Func<double, bool>>();
                newConditions.Add(condition);
                return new SignalStatistics(statistics, signal, periodsBuilder, newConditions);
            }
        }

        public ISignalStatistics this[Expression expression]
        {
            get
            {
                // The expression is ANDed into this instance's builder, so the periods narrow
                // further.
                return new SignalStatistics(statistics, signal, periodsBuilder.WithSignalType(signal.Info.Type) & expression, conditions);
            }
        }

        public ISignalStatistics this[Period period]
        {
            get
            {
                return new SignalStatistics(statistics, signal, periodsBuilder & period, conditions);
            }
        }

        public ISignalStatistics[] All
        {
            get
            {
                return GetPeriods().Select(GetSignalStatistics).ToArray();
            }
        }

        private Lorvitor.ComponentModel.Periods GetPeriods()
        {
            // Periods are built once and cached, but rebuilt on each call while the Statistics has
            // a null marker query. Without a Statistics, the builder gets null markers and
            // sessions.
            if (periods is null || (statistics != null && statistics.GetMarkerQuery() is null))
            {
                var markers = statistics != null ? statistics.GetMarkerQuery() : null;
                var sessions = statistics != null ? statistics.GetSignals() : null;
                lastUpdateCheck = DateTime.Now;
                periods = periodsBuilder.CreatePeriods(markers, sessions);
                periods.AndWith(signal.Sessions.ToPeriods());
            }

            return periods;
        }

        public PeriodStatistics Periods
        {
            // Built once: the contiguous valid-data periods, measured against the Statistics'
            // analysis periods, or against this instance's own periods when there is no
            // Statistics.
            get { return periodsStats ?? (periodsStats = new PeriodStatistics(GetContiguosPeriods(), statistics != null ? statistics.GetAnalysisPeriods() : GetPeriods())); }
        }

        public Histogram Histogram(double minValue, double maxValue, double increment)
        {
            var histogram = new Histogram(minValue, maxValue, increment);
            foreach (var sample in GetSamples())
            {
                if (GetValidValue(sample.Value))
                    histogram.Add(sample.Value);
            }
            return histogram;
        }

        public IStatistics AsReference()
        {
            // The returned Statistics uses the contiguous valid-data periods both as measured
            // periods and as reference. statistics is read without a null check here.
            return new Statistics(statistics.GetMarkerQuery(), statistics.GetSignals(), statistics.GetPeriodHandler(), Periods, statistics.GetSignal);
        }

        #region Private Members

        private bool GetValidValue(Sample sample)
        {
            return GetValidValue(sample.Value);
        }

        private ISignalStatistics GetSignalStatistics(Period period)
        {
            return this[period];
        }
        #endregion
    }
}
