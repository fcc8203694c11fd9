/*
 * Cuts a time range into named recording periods that repeat from a fixed time of day. They are
 * either back-to-back periods of a given length or one window per day. Both overloads start one
 * day before the range's first day, so that a period begun the day before and still overlapping
 * the range is included. All periods of one call share one new parent Guid, and their names are
 * numbered from 1 in order.
 */
using System;
using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUtilities.Extensions;


namespace BraneRix.UI.Core
{
    public class DateUtils
    {
        /// <summary>
        /// Periods run back to back, each one starting where the previous one ended, from the day
        /// before minTime at periodStart's time of day. Periods ending at or before minTime are
        /// dropped without using a number. Example: minTime day D 10:00, periodStart 08:00 and
        /// duration 12 h give D-1 08:00–20:00 and D-1 20:00–D 08:00, which are both skipped, then D
        /// 08:00–20:00 as name1, which restrictRange clips to start at 10:00.
        /// </summary>
        public static RecordingPeriod[] SplitIntoPeriods(DateTime minTime, DateTime maxTime, DateTime periodStart, TimeSpan duration, string name, bool restrictRange)
        {
            var list = new List<RecordingPeriod>();
            var timeCounter = minTime;
            var idx = 1;
            var parentPeriodGuid = Guid.NewGuid();
            timeCounter = new DateTime(timeCounter.Year, timeCounter.Month, timeCounter.Day);
            timeCounter = timeCounter.AddDays(-1);
            timeCounter = timeCounter + periodStart.TimeOfDay;


            while (timeCounter < maxTime)
            {
                periodStart = timeCounter;
                var periodEnd = timeCounter + duration; ;
                if (periodEnd > minTime)
                {
                    if (restrictRange) 
                    {
                        if (periodEnd > maxTime) 
                        {
                            periodEnd = maxTime;
                        }
                        if (periodStart < minTime) 
                        {
                            periodStart = minTime;
                        }
                    }
                    var period = new Period(periodStart, periodEnd);
                    var recordingPeriod = new RecordingPeriod(period, name + idx.ToString(), parentPeriodGuid);
                    list.Add(recordingPeriod);
                    idx++;
                }
                timeCounter = periodEnd;
            }

            return list.ToArray();
        }

        public static RecordingPeriod[] SplitIntoPeriods(DateTime minTime, DateTime maxTime, DateTime periodStart, DateTime periodEnd, string name, bool restrictRange)
        {
            var list = new List<RecordingPeriod>();
            var minTimeCounter = minTime;
            var maxTimeCounter = maxTime;

            var fullPeriod = new RecordingPeriod(new Period(minTimeCounter, maxTimeCounter), Lorvitor.CommonStrings.Strings.WholeRecording);

            // Only the times of day count, and an end at or before the start wraps to the next
            // day, so 22:00 to 06:00 gives 8 h and equal times give 24 h.
            var durationFrom = new TimeSpan(periodStart.Hour, periodStart.Minute, periodStart.Second);
            var durationTo = new TimeSpan(periodEnd.Hour, periodEnd.Minute, periodEnd.Second); ;
            if (durationTo <= durationFrom)
            {
                durationTo += TimeSpan.FromDays(1);
            }
            var duration = durationTo - durationFrom;

            var timeCounter = new DateTime(minTimeCounter.Year, minTimeCounter.Month, minTimeCounter.Day, periodStart.Hour, periodStart.Minute, periodStart.Second);
            try
            {
                // Moving back a day is skipped at DateTime.MinValue, where AddDays(-1) would
                // throw.
                if (timeCounter != DateTime.MinValue)
                {
                    timeCounter = timeCounter.AddDays(-1);
                }
            }
            catch { }
            var idx = 1;
            var parentPeriodGuid = Guid.NewGuid();

            while (timeCounter < maxTime)
            {
                periodStart = timeCounter;
                periodEnd = timeCounter + duration;
                if (periodEnd > minTimeCounter && periodStart < maxTimeCounter)
                {
                    var period = new Period(periodStart, periodEnd);
                    // A window that compares equal to the whole recording is not returned but
                    // still uses up its number.
                    if (period.CompareTo(fullPeriod) != 0)
                    {
                        var pperiod = restrictRange == false ? period : new Period(period.From < minTimeCounter ? minTimeCounter : period.From, period.To > maxTimeCounter ? maxTimeCounter : period.To);
                        list.Add(new RecordingPeriod(pperiod, name + idx.ToString(), parentPeriodGuid));
                    }

                    idx++;
                }
                timeCounter += TimeSpan.FromDays(1);
            }

            return list.ToArray();
        }
    }
}
