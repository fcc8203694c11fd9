/*
 * Aggregate statistics over any sequence of periods. Each takes a single pass, except the median,
 * which sorts a list of durations. Empty input gives TimeSpan.MinValue for average, longest and
 * shortest, but zero for total and median.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    public static class PeriodsExtensions
    {
        public static TimeSpan TotalDuration(this IEnumerable<Period> periods)
        {
            return periods.Aggregate(TimeSpan.FromTicks(0), (tot, per) => tot + per.Duration);
        }
        public static TimeSpan AverageDuration(this IEnumerable<Period> periods)
        {
            double total = 0;
            int count = 0;
            foreach (var p in periods)
            {
                total += p.Duration.TotalSeconds;
                count++;
            }
            if (count == 0)
                return TimeSpan.MinValue;
            return TimeSpan.FromSeconds(total / count);
        }

        /// <summary>
        /// For an even count, the two middle durations are averaged in seconds: 2, 4, 6 and 8 s
        /// give 5 s.
        /// </summary>
        public static TimeSpan MedianDuration(this IEnumerable<Period> periods)
        {
            var list = new List<TimeSpan>();
            foreach (var p in periods)
                list.Add(p.Duration);

            if (list.Count == 0)
                return TimeSpan.Zero;

            list.Sort();

            if (list.Count % 2 != 0)
                return list[list.Count / 2];

            return TimeSpan.FromSeconds((list[(list.Count / 2) - 1].TotalSeconds +
                list[list.Count / 2].TotalSeconds) / 2);
        }
        public static TimeSpan LongestDuration(this IEnumerable<Period> periods)
        {
            TimeSpan result = TimeSpan.MinValue;
            foreach (var p in periods)
            {
                if (p.Duration > result)
                    result = p.Duration;
            }
            return result;
        }

        public static TimeSpan ShortestDuration(this IEnumerable<Period> periods)
        {
            TimeSpan result = TimeSpan.MaxValue;
            foreach (var p in periods)
            {
                if (p.Duration < result)
                    result = p.Duration;
            }
            // Maps the untouched MaxValue start back to MinValue, so empty input gives the same
            // result as LongestDuration.
            return (result != TimeSpan.MaxValue) ? result : TimeSpan.MinValue;
        }
    }
}
