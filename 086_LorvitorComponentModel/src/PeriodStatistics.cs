using System;
using System.Linq;
using Lorvitor.ComponentModel.Extensions;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    ///   These statistics describe nesed periods within a time frame.<para />
    ///   Example: if the time frame is 24 hours of certain day, and the nested period is when room was occupied,
    ///   then this class can be used to describe how the occupance correlates with day of time.<para />
    ///   NOTE: 'percentage' refers to the fraction of 'Content' relative to 'InputRefPeriods'.
    /// </summary>
    public class PeriodStatistics
    {
        private readonly Periods _inputPeriods;
        private readonly Periods _inputRefPeriods;
        private readonly bool    _trim;

        /// <summary>
        /// Filled on the first read of Content and reused after that.
        /// </summary>
        private Periods _periods;

        public PeriodStatistics(Periods periods, Periods referencePeriods)
            : this(periods, referencePeriods, false)
        {
        }

        /// <summary>
        /// Only Trimmed passes true, so trimming is never applied to an instance built through the
        /// public constructor.
        /// </summary>
        private PeriodStatistics(Periods periods, Periods referencePeriods, bool trim)
        {
            _inputPeriods    = new Periods(periods);
            // Sharing one instance when both arguments are the same object lets DurationPercentage
            // detect that Content is the reference itself and return 1.0 directly.
            _inputRefPeriods = ReferenceEquals(periods, referencePeriods) ? _inputPeriods : new Periods(referencePeriods);
            _trim            = trim;
        }

        /// <summary>
        ///   Creates a new instance in which 'Content' has been trimmed to fit into 'InputRefPeriods'.
        /// </summary>
        public PeriodStatistics Trimmed => new PeriodStatistics(_inputPeriods, _inputRefPeriods, true);

        /// <summary>
        ///   Create a new instance based on the input 'periods', joined it together with 'joinDuration'.<para />
        ///   Example: period1 lasts from 00:00-00:01, and period2 lasts from 00:02-00:03.
        ///   Then, if 'joinDuration' is 1 minute, the resulting period will last from 00:00-00:03.
        /// </summary>
        public PeriodStatistics Join(TimeSpan joinDuration)
        {
            var newPeriods = new Periods();

            Period prvPeriod = null;

            // Join reads Content, so a trimmed instance merges the clipped periods; each period is
            // compared only with the one before it.
            foreach (var period in Content)
            {
                if (prvPeriod == null)
                {
                    prvPeriod = period;
                }
                else if (period.From - prvPeriod.To <= joinDuration)
                {
                    // Only a gap no longer than joinDuration merges; overlaps give a
                    // negative gap, which merges for any non-negative joinDuration.
                    prvPeriod = new Period(prvPeriod.From, period.To > prvPeriod.To ? period.To : prvPeriod.To);
                }
                else
                {
                    newPeriods.Add(prvPeriod);
                    prvPeriod = period;
                }
            }

            // Flushes the last pending period; an empty Content yields an empty result.
            if (prvPeriod != null)
                newPeriods.Add(prvPeriod);

            // The result is built from periods that are already trimmed where needed, so it uses
            // the untrimmed constructor and keeps the same reference.
            return new PeriodStatistics(newPeriods, _inputRefPeriods);
        }

        /// <summary>
        /// An empty collection falls back to the span of its Enclosing period instead of Duration.
        /// </summary>
        private static TimeSpan CalculateDuration(Periods periods) => periods.Count != 0 ? periods.Duration : (periods.Enclosing.To - periods.Enclosing.From);

        /// <summary>
        ///   Earliest 'From'.
        /// </summary>
        public DateTime From => Content.Enclosing.From;

        /// <summary>
        ///   Time difference from beginning of reference period.<para />
        ///   Example: if reference is a day, then this would be the time difference from the beginning of the day.
        /// </summary>
        public TimeSpan FromDuration => Content.Count != 0 ? Content.Enclosing.From - _inputRefPeriods.Enclosing.From : TimeSpan.MinValue;

        /// <summary>
        ///   Latest 'To'.
        /// </summary>
        public DateTime To => Content.Enclosing.To;

        /// <summary>
        ///   How many items in 'Content'.
        /// </summary>
        public int Count => Content.Count;

        /// <summary>
        ///   Fraction of items in 'Content' of the amount of items in 'InputRefPeriods'
        /// </summary>
        public double CountPercentage => (double) Content.Count / _inputRefPeriods.Count;

        /// <summary>
        ///   Count per hour.
        /// </summary>
        public double CountPerHour => Count / _inputRefPeriods.Duration.TotalHours;

        /// <summary>
        ///   Sum of durations of 'Content'.
        /// </summary>
        public TimeSpan TotalDuration => CalculateDuration(Content);

        /// <summary>
        ///   Standard deviation of the durations in 'Content'
        /// </summary>
        public TimeSpan StandardDevOfDurations
        {
            get
            {
                // Returning zero here avoids dividing by a count of zero below.
                if (Content.Count == 0)
                    return TimeSpan.FromSeconds(0);

                var average = AverageDuration.TotalSeconds;

                // Population deviation, divided by Count rather than Count - 1. Example: durations
                // of 1 h and 3 h average 7200 s, each differs by 3600 s, (12,960,000 + 12,960,000)
                // / 2 = 12,960,000, and its root is 3600 s, which is 1 h.
                return TimeSpan.FromSeconds(Math.Sqrt(Content.Select(period => period.Duration.TotalSeconds - average).Select(diff => Math.Pow(diff, 2)).Sum() / Content.Count));
            }
        }

        /// <summary>
        ///   The shortest duration in 'Content'
        /// </summary>
        public TimeSpan ShortestDuration => Content.ShortestDuration();

        /// <summary>
        ///   The longest duration in 'Content'
        /// </summary>
        public TimeSpan LongestDuration => Content.LongestDuration();

        /// <summary>
        ///   The average duration in 'Content'
        /// </summary>
        public TimeSpan AverageDuration => Content.AverageDuration();

        /// <summary>
        ///   The median duration in 'Content'
        /// </summary>
        public TimeSpan MedianDuration => Content.MedianDuration();

        /// <summary>
        ///   The average interval between all the periods in 'Content'
        /// </summary>
        public TimeSpan AverageInterval
        {
            get
            {
                if (Content.Count < 2)
                {
                    return TimeSpan.Zero;
                }

                var first = true;
                var accumulatedTotalSeconds = 0d;
                var n = 0;

                var prvTo = DateTime.MinValue;

                foreach (var period in Content)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        // The gap runs from the previous To to this From. Example: 08-09, 10-11,
                        // 11-12 and 14-15 give gaps of 1 h, 0 and 2 h, and the 0 is skipped, so
                        // the average is 1.5 h.
                        var interval = period.From - prvTo;

                        // Touching or overlapping neighbours give no positive gap and are left out
                        // of both the sum and n.
                        if (interval.Ticks > 0)
                        {
                            accumulatedTotalSeconds += interval.TotalSeconds;

                            ++n;
                        }
                    }

                    prvTo = period.To;
                }

                // If every neighbouring pair touches or overlaps, zero is returned instead of
                // dividing by zero.
                if (n <= 0)
                    return TimeSpan.Zero;

                return TimeSpan.FromSeconds(accumulatedTotalSeconds / n);
            }
        }

        /// <summary>
        ///   The shortest interval between all the periods in 'Content'
        /// </summary>
        public TimeSpan ShortestInterval
        {
            get
            {
                if (Content.Count < 2)
                {
                    return TimeSpan.Zero;
                }

                var first = true;
                // The sentinel is returned only when n is positive, so double.MaxValue never
                // reaches the caller.
                var shortest = double.MaxValue;
                var n = 0;

                var prvTo = DateTime.MinValue;

                foreach (var period in Content)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        var interval = period.From - prvTo;

                        if (interval.Ticks > 0)
                        {
                            if (interval.TotalSeconds < shortest)
                            {
                                shortest = interval.TotalSeconds;
                            }

                            ++n;
                        }
                    }

                    prvTo = period.To;
                }

                if (n <= 0)
                    return TimeSpan.Zero;

                return TimeSpan.FromSeconds(shortest);
            }
        }

        /// <summary>
        ///   The longest interval between all the periods in 'Content'
        /// </summary>
        public TimeSpan LongestInterval
        {
            get
            {
                if (Content.Count < 2)
                {
                    return TimeSpan.Zero;
                }

                var first   = true;
                // The same rule as in ShortestInterval applies: the double.MinValue sentinel is
                // returned only when n is positive.
                var longest = double.MinValue;
                var n = 0;
                
                var prvTo = DateTime.MinValue;

                foreach (var period in Content)
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        var interval = period.From - prvTo;

                        if (interval.Ticks > 0)
                        {
                            if (interval.TotalSeconds > longest)
                            {
                                longest = interval.TotalSeconds;
                            }

                            ++n;
                        }
                    }

                    prvTo = period.To;
                }

                if (n <= 0)
                    return TimeSpan.Zero;

                return TimeSpan.FromSeconds(longest);
            }
        }

        /// <summary>
        ///   Duration percentage in relation to duration of 'InputRefPeriods'
        /// </summary>
        public double DurationPercentage => ReferenceEquals(Content, _inputRefPeriods) ? 1.0 : (CalculateDuration(Content).TotalSeconds / CalculateDuration(_inputRefPeriods).TotalSeconds);

        /// <summary>
        ///   The inverted 'DurationPercentage'
        /// </summary>
        public double DurationPercentageInverted => 1.0 - DurationPercentage;

        /// <summary>
        ///   The percentage of this relative to 'whole', based on 'TotalDuration'
        /// </summary>
        public double PercentageOf(PeriodStatistics whole) => TotalDuration.TotalSeconds / whole.TotalDuration.TotalSeconds;

        /// <summary>
        ///   Content as periods.<para />
        ///   NOTE: 'Content' may be trimmed to fit into 'InputRefPeriods', see 'Trimmed'.
        /// </summary>
        public Periods Content
        {
            get
            {
                if (_periods == null)
                {
                    if (_trim)
                    {
                        // AndWith runs on a new Periods, not on _inputPeriods, which Trimmed and
                        // Join still pass on.
                        _periods = new Periods(_inputPeriods);
                        _periods.AndWith(_inputRefPeriods);
                    }
                    else
                    {
                        // Untrimmed Content is the very instance held in _inputPeriods, which
                        // keeps the identity check in DurationPercentage working.
                        _periods = _inputPeriods;
                    }
                }

                return _periods;
            }
        }
    }
}
