using System;

namespace BraneRix.ComponentModel
{
    public static class PeriodExtensions
    {
        /// <summary>
        /// Adjusts a range to (from;to) to fit the supplied enclosures.
        /// </summary>
        /// <param name="day"></param>
        /// <param name="enclosure"></param>
        /// <returns></returns>
        public static Period ClosestDayFit(this Period day, Period enclosure)
        {
            // Candidates are the enclosure's time of day placed on the prior, same and next day of
            // the given day.
            Period[] overlaps = new Period[3];

            // Start above any distance that can be found below
            TimeSpan minimumDistance = TimeSpan.FromDays(3);

            // Index of the nearest candidate, defaults to the prior day
            Int32 hitIdx = 0;

            // Normalise our period-enclosure to the same timing/date as our day
            // only in relation to the time, which is clamped to start at the specified hour
            DateTime modifiedStart = new DateTime(day.From.Year,
                                                    day.From.Month,
                                                    day.From.Day,
                                                    enclosure.From.Hour,
                                                    enclosure.From.Minute,
                                                    enclosure.From.Second,
                                                    DateTimeKind.Unspecified);

            for (int index = 0; index < 3; index++)
            {
                // Prior, same and next day
                DateTime start = modifiedStart.AddDays(index - 1);
                Period overlap = new Period(start, start + enclosure.Duration);

                overlaps[index] = overlap;

                // See which period the day-center is nearest
                TimeSpan measure = overlap.Center - day.Center;

                // The absolute distance is used so that earlier and later candidates compare
                // fairly.
                TimeSpan measure2 = TimeSpan.FromSeconds(Math.Abs(measure.TotalSeconds));

                // Strict less-than keeps the earlier candidate on ties, so the prior day wins over
                // an equidistant next day.
                if (measure2 < minimumDistance)
                {
                    hitIdx = index;

                    minimumDistance = measure2;
                }
            }

            return overlaps[hitIdx];
        }

        /// <summary>
        /// Adjusts the specified period to fit along whole-day ranges.
        /// </summary>
        /// <remarks>
        /// Periods of 300 days or longer, empty periods and negative day-offsets yield null.
        /// </remarks>
        /// <param name="period"></param>
        /// <param name="dayOffset">Zero-based day-offset, counted over the days that overlap the period.</param>
        /// <param name="hourOffset">Hour at which each day starts.</param>
        /// <returns></returns>
        public static Period Day(this Period period, Int32 dayOffset, Int32 hourOffset)
        {
            // null if no day has been found
            Period found = null;

            // Empty periods, periods of 300 days or more, and negative offsets return null.
            if (!period.IsEmpty && period.Duration.TotalDays < 300 && dayOffset >= 0)
            {
                // Always start one day before and iterate over period
                DateTime time = period.From.AddDays(-1);

                // Slice-off our truncated to a timeslice
                time = new DateTime(time.Year, time.Month, time.Day, hourOffset, 0, 0);

                // For 02:00 to 05:00 with hour offset 6, the day from the previous 06:00 overlaps
                // and is index 0.
                for (Int32 dayIdx = 0; time < period.To; time = time.AddDays(1))
                {
                    // A day spans from the hour-offset to the same hour on the next day.
                    Period day = new Period(time, time.AddDays(1));

                    // See if the day overlaps with at least one timestamp in the range
                    Boolean overlaps = day.Overlaps(period);

                    if (overlaps)
                    {
                        // Will always start where the specified day-offset starts (ignoring the empty starting slot)
                        if (dayIdx == dayOffset)
                        {
                            found = day;

                            break;
                        }

                        // Only overlapping days are counted, so the day starting one day early is
                        // skipped when it does not reach the period.
                        dayIdx++;
                    }
                }
            }
            return found;
        }
    }
}
