/*
 * Clamps a time range to the session's start and stop, converts both ends to sample indices and
 * lazily reads the samples in consecutive batches tagged with their first index.
 */
namespace BraneRix.DataAccess
{
    using BraneRix.ComponentModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Extension methods to SessionSource class
    /// </summary>
    public static class SessionExtensions
    {
        /// <summary>
        /// Lists signal samples in batches of exact size
        /// </summary>
        public static IEnumerable<SessionSamplesBatch> BatchedValues(this SessionSource session, TimeRange samples, long batchSize)
        {
            DateTimeOffset p1 = samples.From >= session.StartTime ? samples.From : session.StartTime;
            DateTimeOffset p2 = samples.To <= session.StopTime ? samples.To : session.StopTime;
            // The end index is inclusive, so indices 10 to 19 give a count of 10.
            long i1 = session.DateToIndex(p1), cnt = session.DateToIndex(p2) + 1 - i1;
            for (long j = 0; j < cnt; j += batchSize)
            {
                // With a count of 10 and a batch size of 4, the batches hold 4, 4 and 2 samples.
                long len = Math.Min(cnt - j, batchSize);
                float[] values = session.ReadSamples(i1 + j, len,  ReadOptions.None);
                yield return new SessionSamplesBatch(values, i1 + j);
            }
        }
    }
}
