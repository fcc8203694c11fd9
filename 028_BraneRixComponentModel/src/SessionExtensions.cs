using System;
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Session extensions
    /// </summary>
    public static class SessionExtensions
    {
        #region Find in session

        /// <summary>
        /// Reads the session samples in the period in batches.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="period">The period.</param>
        /// <param name="maxLength">Max number of samples per batch.</param>
        /// <returns></returns>
        public static IEnumerable<SessionSamplesBatch> ReadBatchesIn(this ISession session, Period period, long maxLength)
        {
            // The requested period is clamped to the session bounds first, so a period that starts
            // early or ends late still maps to valid indexes.
            DateTime start = period.From >= session.StartTime ? period.From : session.StartTime;
            DateTime end = period.To <= session.StopTime ? period.To : session.StopTime;
            long index = session.DateToIndex(start);
            long indexTo = session.DateToIndex(end);
            // Zero or negative when the clamped period is empty or reversed; the loop below then
            // yields no batches.
            long total = indexTo - index;

            while (total > 0)
            {
                // Each batch holds at most maxLength samples. For example, 25000 samples with
                // maxLength 10000 give batches of 10000, 10000 and 5000.
                long read = Math.Min(maxLength, total);
                double[] samples = session.ReadSamples(index, (int) read, ReadOptions.Smooth);
                SessionSamplesBatch batch = new SessionSamplesBatch(samples, index);
                // Advancing by the length actually returned, rather than by the length requested,
                // keeps the next batch aligned. If a read returns no samples, total never drops
                // and the loop does not end.
                index += samples.Length;
                total -= samples.Length;
                yield return batch;
            }

        }

        /// <summary>
        /// Reads the session samples. Considers all boundaries of the requested range.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="period">The period.</param>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        public static double[] ReadSamples(this ISession session, Period period, ReadOptions options)
        {
            DateTime start = period.From >= session.StartTime ? period.From : session.StartTime;
            DateTime end = period.To <= session.StopTime ? period.To : session.StopTime;
            long index = session.DateToIndex(start);
            long indexTo = session.DateToIndex(end);
            // The cast to int bounds a single read to int.MaxValue samples. Larger ranges need
            // ReadBatchesIn.
            int total = (int) (indexTo - index);

            // An empty or reversed period returns an empty array, never null, and no read is made.
            if (total <= 0)
                return new double[0];

            return session.ReadSamples(index, total, options);
        }

        /// <summary>
        /// To the period.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <returns></returns>
        public static Period ToPeriod(this ISession session)
        {
            return new Period(session.StartTime, session.StopTime);
        }

        /// <summary>
        /// Finds the sessions in period.
        /// </summary>
        /// <param name="sessions">The sessions.</param>
        /// <param name="from">From.</param>
        /// <param name="to">To.</param>
        /// <returns></returns>
        public static ISession[] InPeriod(this ISessions sessions, DateTime from, DateTime to)
        {
            return sessions.InPeriod(new Period(from, to));
        }

        /// <summary>
        /// Finds continuius periods when specified condition is fulfilled.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static Periods FindPeriods(this ISession session, Func<double, bool> condition)
        {
            return FindPeriodsIn(session, Period.Any, condition);
        }

        /// <summary>
        /// Finds the periods in specified periods.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="periods">The periods.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static Periods FindPeriodsIn(this ISession session, Periods periods, Func<double, bool> condition)
        {
            Periods results = new Periods();

            foreach (Period period in periods)
            {
                results.Add(session.FindPeriodsIn(period, condition));
            }

            return results;
        }

        /// <summary>
        /// Compresses the session samples in the specified period.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="period">The period.</param>
        /// <returns></returns>
        public static IEpoch Compress(this ISession session, Period period)
        {
            // Samples are fed one at a time in session order, through batches of 10000, so the
            // whole period is never held in memory at once.
            var results = new Epoch();

            foreach (SessionSamplesBatch batch in session.ReadBatchesIn(period, 10000))
            {
                foreach (double sample in batch)
                {
                    results.AddValue(sample);
                }
            }
            return results;
        }

        /// <summary>
        /// Finds continuius periods when specified condition is fulfilled.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="period">Period to search.</param>
        /// <param name="condition">The condition.</param>
        /// <returns></returns>
        public static Periods FindPeriodsIn(this ISession session, Period period, Func<double, bool> condition)
        {
            Periods periods = new Periods();

            IndexRange range = null;
            // Only the start is clamped here. It has to match the clamping in ReadBatchesIn so
            // that index + current points at the same sample the batch returned.
            DateTime start = period.From >= session.StartTime ? period.From : session.StartTime;
            long index = session.DateToIndex(start);
            // Counts samples across all batches, so index + current is the absolute session index
            // of the current sample.
            long current = 0;

            foreach (SessionSamplesBatch batch in session.ReadBatchesIn(period, 10000))
            {
                foreach (double sample in batch)
                {
                    if (condition(sample))
                    {
                        if (range == null)
                        {
                            range = new IndexRange(index + current, 1);
                        }
                        else
                        {
                            range.IncrementCount();
                        }
                    }
                    else if (range != null)
                    {
                        if (range.Count > 1)
                            periods.Add(session.IndexesToPeriod(range));
                        range = null;
                    }

                    current++;
                }
            }

            // A run still open when the samples end is added even if it holds only one sample.
            if (range != null)
            {
                periods.Add(session.IndexesToPeriod(range));
                range = null;
            }

            return periods;
        }

        /// <summary>
        /// Converts the DateTime to local session index with decimal places.
        /// </summary>
        /// <param name="session">The session.</param>
        /// <param name="time">The value.</param>
        /// <returns></returns>
        public static double DateToPreciseIndex(this ISession session, DateTime time)
        {
            // Fractional index. For example, 2.5 s after the start at 100 samples per second gives
            // 250.0.
            return (time - session.StartTime).TotalSeconds*session.SamplingRate;
        }

        private static Period IndexesToPeriod(this ISession session, IndexRange range)
        {
            // The end is the time of the sample after the last one, so the period covers the whole
            // last sample.
            return new Period(session.IndexToDate(range.FirstIndex), session.IndexToDate(range.LastIndex + 1));
        }

        /// <summary>
        /// Gets the start date and time.
        /// </summary>
        /// <param name="sessions">The sessions.</param>
        /// <returns></returns>
        public static DateTime GetStartTime(this ISession[] sessions)
        {
            // Assumes the array is in time order. An empty array yields DateTime.MinValue.
            return sessions.Length > 0 ? sessions[0].StartTime : DateTime.MinValue;
        }

        /// <summary>
        /// Gets the stop date and time.
        /// </summary>
        /// <param name="sessions">The sessions.</param>
        /// <returns></returns>
        public static DateTime GetStopTime(this ISession[] sessions)
        {
            // An empty array yields DateTime.MinValue here too, not DateTime.MaxValue.
            return sessions.Length > 0 ? sessions[sessions.Length - 1].StopTime : DateTime.MinValue;
        }

        #endregion
    }
}
