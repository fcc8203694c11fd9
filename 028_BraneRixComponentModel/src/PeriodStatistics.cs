/*
 * Computes count, duration and interval statistics for one set of periods measured against a
 * reference set. The constructor copies both sets, and shares one copy when the same object is
 * passed for both, so that DurationPercentage can detect that case by reference. Every statistic
 * reads Content, which is either that copy or, for an instance from Trimmed, a lazily built
 * intersection with the reference. Join and Trimmed return new instances that keep the same
 * reference set.
 */
using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    public class PeriodMarkerInfo
    {
        public PeriodMarkerInfo(string label, MarkerType markerType)
        {
            Label = label;
            MarkerType = markerType;
        }
        public MarkerType MarkerType { get; private set; }

        public string Label { get; private set; }
    }

    public class PeriodStatistics
    {
        private readonly Periods _content;
        private readonly Periods _referenceContent;
        /// <summary>
        /// Set only on the Trimmed path. It tells Content to intersect with the reference on first
        /// access.
        /// </summary>
        private readonly bool _createTrimmedContent;
        /// <summary>
        /// Cache for Content. It is null until the first read, then holds either _content itself or
        /// the trimmed copy.
        /// </summary>
        private Periods _trimmedContent;
        public PeriodStatistics(Periods periods, Periods referencePeriods)
            : this(periods, referencePeriods, false)
        {
        }
        private PeriodStatistics(Periods periods, Periods referencePeriods, bool createTrimmedContent)
        {
            _content = new Periods(periods);
            // Reusing the copy when both arguments are the same object keeps the reference
            // equality that DurationPercentage checks in order to return exactly 1.
            _referenceContent = periods == referencePeriods ? _content : new Periods(referencePeriods);
            _createTrimmedContent = createTrimmedContent;
        }
        public PeriodStatistics Trimmed
        {
            // The already copied sets are passed to the private constructor, which copies them
            // again, so the trimmed instance shares no list with this one.
            get { return new PeriodStatistics(_content, _referenceContent, true); }
        }
        /// <summary>
        /// Merges neighbouring periods whose gap is shorter than joinDuration. With 5 min, the
        /// periods 10:00–10:05, 10:07–10:10 and 10:30–10:40 become 10:00–10:10 and 10:30–10:40: the
        /// 2 min gap is joined and the 20 min gap is not.
        /// </summary>
        public PeriodStatistics Join(TimeSpan joinDuration)
        {
            var joinedPeriods = new Periods();
            Period curPeriod = null;
            foreach (Period period in Content)
            {
                if (curPeriod == null)
                {
                    curPeriod = period;
                }
                else
                {
                    // A negative gap (an overlap) is also below any positive joinDuration, so
                    // overlapping periods join too. The larger of the two ends is kept, so a
                    // contained period cannot shorten the run.
                    if (period.From - curPeriod.To < joinDuration)
                        curPeriod = new Period(curPeriod.From, period.To > curPeriod.To ? period.To : curPeriod.To);
                    else
                    {
                        joinedPeriods.Add(curPeriod);
                        curPeriod = period;
                    }
                }
            }
            if (curPeriod != null)
            {
                joinedPeriods.Add(curPeriod);
            }
            return new PeriodStatistics(joinedPeriods, _referenceContent);
        }
        public DateTime From
        {
            get { return Content.Enclosing.From; }
        }
        /// <summary>
        /// Offset of the first period from the start of the reference set. TimeSpan.MinValue marks
        /// an empty Content.
        /// </summary>
        public TimeSpan FromDuration
        {
            get
            {
                if (Content.Count == 0)
                    return TimeSpan.MinValue;

                return Content.Enclosing.From - _referenceContent.Enclosing.From;
            }
        }
        public DateTime To
        {
            get { return Content.Enclosing.To; }
        }
        public int Count
        {
            get { return Content.Count; }
        }

        /// <summary>
        /// A fraction, not a percent: 5 of 20 gives 0.25. Because the division is in double, an
        /// empty reference yields NaN or infinity instead of throwing.
        /// </summary>
        public double CountPercentage
        {
            get { return Content.Count / (double)_referenceContent.Count; }
        }

        /// <summary>
        /// The hours are the summed duration of the reference periods, not their enclosing span.
        /// For example, 6 periods over 3 reference hours give 2.
        /// </summary>
        public double CountPerHour
        {
            get { return Count / _referenceContent.Duration.TotalHours; }
        }

        public TimeSpan TotalDuration
        {
            get { return TotalDurationFor(Content); }
        }

        /// <summary>
        /// Population standard deviation, dividing by Count. For 10 s and 30 s: the mean is 20 s,
        /// the squared deviations are 100 and 100, their sum 200 divided by 2 is 100, and the
        /// square root gives 10 s.
        /// </summary>
        public TimeSpan StandardDevOfDurations
        {
            get
            {
                if (Content.Count == 0)
                    return TimeSpan.FromSeconds(0);

                var avgDuration = AverageDuration.TotalSeconds;
                var votes = Content.Select(x => (x.Duration.TotalSeconds - avgDuration)).Select(Pow2);
                var sum = votes.Sum();
                var result = Math.Sqrt(sum / Content.Count);
                return TimeSpan.FromSeconds(result);
            }
        }

        public TimeSpan ShortestDuration
        {
            get { return Content.ShortestDuration(); }
        }

        public TimeSpan LongestDuration
        {
            get { return Content.LongestDuration(); }
        }

        public TimeSpan AverageDuration
        {
            get { return Content.AverageDuration(); }
        }

        public TimeSpan MedianDuration
        {
            get { return Content.MedianDuration(); }
        }

        /// <summary>
        /// Mean gap between the end of each period and the start of the next, counting positive
        /// gaps only. For 10:00–10:05, 10:08–10:10 and 10:20–10:30, the gaps are 3 and 10 min, so
        /// the result is 6.5 min.
        /// </summary>
        public TimeSpan AverageInterval
        {
            get
            {
                if (Content.Count < 2)
                    return TimeSpan.Zero;

                int count;
                double totalTimeInSeconds;
                bool first;
                DateTime last;

                first = true;
                totalTimeInSeconds = 0;
                count = 0;
                last = DateTime.MinValue;
                foreach (Period period in Content)
                {
                    if (first)
                        first = false;
                    else
                    {
                        TimeSpan interval = period.From - last;
                        // Zero or negative gaps, from touching or overlapping periods, are left
                        // out of both the sum and the count.
                        if (interval.Ticks > 0)
                        {
                            totalTimeInSeconds += interval.TotalSeconds;
                            count++;
                        }
                    }
                    last = period.To;
                }

                if (count <= 0)
                    return TimeSpan.Zero;

                return TimeSpan.FromSeconds(totalTimeInSeconds / count);
            }
        }

        /// <summary>
        /// Smallest positive gap, found by the same walk as AverageInterval. It is zero when there
        /// are fewer than two periods or no positive gap.
        /// </summary>
        public TimeSpan ShortestInterval
        {
            get
            {
                if (Content.Count < 2)
                    return TimeSpan.Zero;

                double shortestInterval;
                int count;
                bool first;
                DateTime last;

                first = true;
                shortestInterval = double.MaxValue;
                count = 0;
                last = DateTime.MinValue;
                foreach (Period period in Content)
                {
                    if (first)
                        first = false;
                    else
                    {
                        TimeSpan interval = period.From - last;
                        if (interval.Ticks > 0)
                        {
                            if (interval.TotalSeconds < shortestInterval)
                                shortestInterval = interval.TotalSeconds;
                            count++;
                        }
                    }
                    last = period.To;
                }

                if (count <= 0)
                    return TimeSpan.Zero;

                return TimeSpan.FromSeconds(shortestInterval);
            }
        }

        public TimeSpan LongestInterval
        {
            get
            {
                if (Content.Count < 2)
                    return TimeSpan.Zero;

                double longestInterval;
                int count;
                bool first;
                DateTime last;

                first = true;
                longestInterval = double.MinValue;
                count = 0;
                last = DateTime.MinValue;
                foreach (Period period in Content)
                {
                    if (first)
                        first = false;
                    else
                    {
                        TimeSpan interval = period.From - last;
                        if (interval.Ticks > 0)
                        {
                            if (interval.TotalSeconds > longestInterval)
                                longestInterval = interval.TotalSeconds;
                            count++;
                        }
                    }
                    last = period.To;
                }

                if (count <= 0)
                    return TimeSpan.Zero;

                return TimeSpan.FromSeconds(longestInterval);
            }
        }

        /// <summary>
        /// Share of the reference duration that Content covers. The reference check gives 1 only
        /// for the shared copy. A Trimmed instance always builds a new Content object, so it is
        /// computed instead.
        /// </summary>
        public double DurationPercentage
        {
            get
            {
                if (Content == _referenceContent)
                    return 1;

                var contentDuration = TotalDurationFor(Content);
                return contentDuration.TotalSeconds / TotalDurationFor(_referenceContent).TotalSeconds;
            }
        }

        public double DurationPercentageInverted
        {
            get { return 1 - DurationPercentage; }
        }

        /// <summary>
        /// Divides this set's summed duration by that of whole: 30 min against 2 h gives 0.25. The
        /// reference sets play no part.
        /// </summary>
        public double PercentageOf(PeriodStatistics whole)
        {
            var duration = TotalDuration;
            return duration.TotalSeconds / whole.TotalDuration.TotalSeconds;
        }

        /// <summary>
        /// An empty set falls back to its Enclosing, which runs from DateTime.MinValue to itself,
        /// so the result is zero.
        /// </summary>
        private static TimeSpan TotalDurationFor(Periods periods)
        {
            if(periods.Count > 0)
                return periods.Duration;

            return periods.Enclosing.To - periods.Enclosing.From;
        }

        /// <summary>
        /// Built on first read and cached. For a trimmed instance it is a fresh copy of the
        /// content, cut down by AndWith against the reference set.
        /// </summary>
        public Periods Content
        {
            get
            {
                if (_trimmedContent == null)
                {
                    if (_createTrimmedContent)
                    {
                        _trimmedContent = new Periods(_content);
                        _trimmedContent.AndWith(_referenceContent);
                    }
                    else
                        _trimmedContent = _content;
                }

                return _trimmedContent;
            }
        }

        private static double Pow2(double value)
        {
            return Math.Pow(value, 2);
        }
    }
}
