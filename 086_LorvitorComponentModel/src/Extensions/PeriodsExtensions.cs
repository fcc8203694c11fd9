/*
 * Duration statistics over a sequence of periods, each enumerating the sequence once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class PeriodsExtensions
    {
        public static TimeSpan TotalDuration(this IEnumerable<Period> periods)
        {
            // An empty sequence totals zero.
            var baseDuration = TimeSpan.FromTicks(0L);
            return periods.Aggregate(baseDuration, (current, period) => current + period.Duration);
        }

        /// <summary>
        /// Durations are summed as seconds in a double. An empty sequence returns
        /// TimeSpan.MinValue, unlike MedianDuration, which returns zero.
        /// </summary>
        public static TimeSpan AverageDuration(this IEnumerable<Period> periods)
        {
            var accumulateDuration = 0.0;
            var totalPeriods = 0;
            foreach (var period in periods)
            {
                accumulateDuration += period.Duration.TotalSeconds;
                totalPeriods++;
            }
            return totalPeriods != 0
                        ? TimeSpan.FromSeconds(accumulateDuration / totalPeriods)
                        : TimeSpan.MinValue;
        }

        /// <summary>
        /// After sorting, an odd count takes the middle item and an even count averages the two
        /// middle ones. Example: 1, 3, 4 and 10 minutes give 3.5 minutes.
        /// </summary>
        public static TimeSpan MedianDuration(this IEnumerable<Period> periods)
        {
            var list = new List<TimeSpan>();
            foreach (var period in periods)
                list.Add(period.Duration);

            if (list.Count == 0)
                return TimeSpan.Zero;

            list.Sort();

            return list.Count % 2 != 0
                        ? list[list.Count / 2]
                        : TimeSpan.FromSeconds((list[list.Count / 2 - 1].TotalSeconds + list[list.Count / 2].TotalSeconds)/ 2.0);
        }

        public static TimeSpan LongestDuration(this IEnumerable<Period> periods)
        {
            // An empty sequence returns TimeSpan.MinValue.
            var longestDuration = TimeSpan.MinValue;
            foreach (var period in periods)
            {
                if (period.Duration > longestDuration)
                    longestDuration = period.Duration;
            }
            return longestDuration;
        }

        public static TimeSpan ShortestDuration(this IEnumerable<Period> periods)
        {
            var shortestDuration = TimeSpan.MaxValue;
            foreach (var period in periods)
            {
                if (period.Duration < shortestDuration)
                    shortestDuration = period.Duration;
            }
            // MaxValue means nothing was found, so an empty sequence gives MinValue, like
            // LongestDuration.
            return shortestDuration == TimeSpan.MaxValue? TimeSpan.MinValue : shortestDuration;
        }
    }
}
