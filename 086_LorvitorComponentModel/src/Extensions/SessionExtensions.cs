using System;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel.Extensions
{
    /// <summary>
    /// Contains extensions methods related to ISession.
    /// </summary>
    public static class SessionExtensions
    {
        /// <summary>
        /// <para>
        /// Returns enumeration of session batches within a specified period of time.
        /// </para>
        /// </summary>
        /// <param name="session">
        /// <para>
        /// Session object.
        /// </para>
        /// </param>
        /// <param name="period">
        /// <para>
        /// Period delimiting requested batches.
        /// </para>
        /// </param>
        /// <param name="maxLength">
        /// <para>
        /// Maximum batch length in samples.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Enumerated SessionSamplesBatch objects.
        /// </para>
        /// </returns>
        /// <remarks>
        /// <para>
        /// Returned SessionSamplesBatch objects my have different number of samples.
        /// </para>
        /// </remarks>
        public static IEnumerable<SessionSamplesBatch> ReadBatchesIn(this ISession session, Period period, long maxLength)
        {
            // Determine the actual period (0 <= actualStartTime <= actualStopTime <= session.Duration)
            var actualStartTime = period.From < session.StartTime ? session.StartTime : period.From;
            var actualStopTime = period.To > session.StopTime ? session.StopTime : period.To;

            // Get first and last sample indexes
            var startIndex = session.DateToIndex(actualStartTime);
            // The count covers both end indexes. Example: indexes 100 to 149 give 50 samples.
            var count = (session.DateToIndex(actualStopTime) + 1) - startIndex;

            var currentCount = 0L;
            while (currentCount < count)
            {
                // The last batch holds the remainder. For 25,000 samples with maxLength 10,000,
                // the batches are 10,000, 10,000 and 5,000.
                var batchLength = Math.Min(count - currentCount, maxLength);

                // Read batch of samples
                var values = session.ReadSamples(startIndex + currentCount, batchLength, ReadOptions.None);

                yield return new SessionSamplesBatch(values, startIndex + currentCount);

                currentCount += batchLength;
            }
        }


        /// <summary>
        /// <para>
        /// Returns epoch of the session within a specified period of time.
        /// </para>
        /// </summary>
        /// <param name="session">
        /// <para>
        /// Session object.
        /// </para>
        /// </param>
        /// <param name="period">
        /// <para>
        /// Period delimiting the requested epoch.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Reference to IEpoch object.
        /// </para>
        /// </returns>
        public static IEpoch Compress(this ISession session, Period period)
        {
            // All samples in the period are collected into one epoch, read 10,000 at a time.
            var epoch = new Epoch();
            foreach (var batch in session.ReadBatchesIn(period, 10000))
            {
                foreach (var value in batch)
                    epoch.Add(value);
            }

            return epoch;
        }

        /// <summary>
        /// <para>
        /// Finds Periods in which the condition is satisfied
        /// </para>
        /// </summary>
        /// <param name="session">
        /// <para>
        /// Session object.
        /// </para>
        /// </param>
        /// <param name="period">
        /// <para>
        /// Period delimiting the search area.
        /// </para>
        /// </param>
        /// <param name="condition">
        /// <para>
        /// Pointer to the search condition
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Periods in which the condition is satisfied.
        /// </para>
        /// </returns>
        public static Periods FindPeriodsIn(this ISession session, Period period, Func<double, bool> condition)
        {
            // Collects the runs of consecutive samples that satisfy the condition. An interrupted
            // run needs at least two samples, but the run still open at the end is kept even with
            // one sample.
            var result = new Periods();

            IndexRange indexRange = null;
            var actualPeriodStart = period.From < session.StartTime ? session.StartTime : period.From;
            // This matches the clamped start used by ReadBatchesIn, so startAt + i gives each
            // sample's absolute index.
            var startAt = session.DateToIndex(actualPeriodStart);
            var i = 0L;
            foreach (var batch in session.ReadBatchesIn(period, 10000))
            {
                foreach (var value in batch)
                {
                    if (condition(value))
                    {
                        if (indexRange == null)
                            indexRange = new IndexRange(startAt + i, 1);
                        else
                            indexRange.IncrementCount();
                    }
                    else if (indexRange != null)
                    {
                        if (indexRange.Count > 1)
                        {
                            result.Add(IndexPeriodToPeriod(session, indexRange));
                        }
                        indexRange = null;
                    }

                    ++i;
                }
            }

            if (indexRange != null)
            {
                result.Add(IndexPeriodToPeriod(session, indexRange));
                indexRange = null;
            }

            return result;
        }

        /// <summary>
        /// Date to non rounded sample index.
        /// </summary>
        /// <param name="session">Session object.</param>
        /// <param name="time">Time to convert.</param>
        /// <returns>Sample index.</returns>
        public static double DateToPreciseIndex(this ISession session, DateTime time)
        {
            // Not rounded. Example: 2.5 s after the start at 256 Hz gives 640.0.
            return (time - session.StartTime).TotalSeconds * session.SamplingRate;
        }

        private static Period IndexPeriodToPeriod(ISession session, IndexRange indexPeriod)
        {
            // LastIndex + 1 makes the period end after the last sample.
            return new Period(session.IndexToDate(indexPeriod.FirstIndex), session.IndexToDate(indexPeriod.LastIndex + 1));
        }

        /// <summary>
        /// Assumes the sessions are in chronological order. An empty array gives MinValue.
        /// </summary>
        public static DateTime GetStartTime(this ISession[] sessions)
        {
            return sessions.Length > 0 ? sessions[0].StartTime : DateTime.MinValue;
        }

        public static DateTime GetStopTime(this ISession[] sessions)
        {
            return sessions.Length > 0 ? sessions[sessions.Length - 1].StopTime : DateTime.MinValue;
        }

        /// <summary>
        /// Indicates if the sessions overlaps with another session, i.e. has some samples that is found in the other session too.
        /// </summary>
        /// <param name="session">This session.</param>
        /// <param name="otherSession">The sessions that we may overlap with.</param>
        /// <param name="greedy">If false, the first and last sample in this session must overlap with something in the other session. If true, the two session may share one sample at their ends.</param>
        public static bool Overlaps(this ISession session, ISession otherSession, bool greedy = false)
        {
            // Greedy mode uses inclusive bounds, so sessions that only touch at one end still
            // count as overlapping.
            return greedy
                    ? session.StopTime >= otherSession.StartTime && session.StartTime <= otherSession.StopTime
                    : session.StopTime >  otherSession.StartTime && session.StartTime <  otherSession.StopTime;
        }
    }
}
