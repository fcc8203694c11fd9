/*
 * Period arithmetic: widening a period, fitting a time-of-day window to the nearest day, and
 * picking the n-th day-long window that overlaps a period.
 */
using System;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class PeriodExtensions
    {
        public static Period Expand(this Period period, TimeSpan timeSpan)
        {
            // Both ends move out by timeSpan; an empty period is returned unchanged.
            return period.IsEmpty
                        ? period
                        : new Period(period.From.Subtract(timeSpan), period.To.Add(timeSpan));
        }

        /// <summary>
        /// Builds three candidates with the enclosure's time of day and duration, starting on the
        /// day before, the same day and the day after, and returns the one whose center is nearest
        /// the day's center. Example: a full day with a 22:00 window of 10 hours puts the first
        /// center at 03:00 (9 hours from noon) and the second at 03:00 next day (15 hours), so the
        /// window starting the evening before wins. Ties keep the earlier candidate.
        /// </summary>
        public static Period ClosestDayFit(this Period day, Period enclosure)
        {
            var closestIndex = 0;
            var candidates = new Period[3];
            var shortestDistance = TimeSpan.FromDays(3.0);

            var offsetStart = new DateTime(day.From.Year, day.From.Month, day.From.Day,
                enclosure.From.Hour, enclosure.From.Minute, enclosure.From.Second, DateTimeKind.Unspecified);

            for (var index = 0; index < 3; index++)
            {
                var start = offsetStart.AddDays(index - 1);
                var candidate = new Period(start, start + enclosure.Duration);
                candidates[index] = candidate;

                var currentDistance = TimeSpan.FromSeconds(Math.Abs((candidate.Center - day.Center).TotalSeconds));
                if (currentDistance < shortestDistance)
                {
                    closestIndex = index;
                    shortestDistance = currentDistance;
                }
            }

            return candidates[closestIndex];
        }

        /// <summary>
        /// Steps through one-day windows that start at hourOffset on the day before period.From and
        /// returns the zero-based dayOffset-th one that overlaps the period. Returns null for an
        /// empty period, 300 days or more, a negative offset, or too few windows. An hourOffset
        /// outside 0–23 makes the DateTime constructor throw.
        /// </summary>
        public static Period Day(this Period period, int dayOffset, int hourOffset)
        {
            Period result = null;
            if (!period.IsEmpty)
            {
                if (period.Duration.TotalDays < 300.0 && dayOffset >= 0)
                {
                    var index = 0;
                    var start = period.From.AddDays(-1.0);
                    start = new DateTime(start.Year, start.Month, start.Day, hourOffset, 0, 0);

                    while (start < period.To)
                    {
                        var candidate = new Period(start, start.AddDays(1.0));
                        if (candidate.Overlaps(period))
                        {
                            if (index == dayOffset)
                            {
                                result = candidate;
                                break;
                            }

                            index++;
                        }

                        start = start.AddDays(1.0);
                    }
                }
            }

            return result;
        }
    }
}
