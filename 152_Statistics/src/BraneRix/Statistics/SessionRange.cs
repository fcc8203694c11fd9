using System.Collections.Generic;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;

namespace BraneRix.Statistics
{
    /// <summary>
    /// A session's samples within a period, read in batches of at most 10000 (written from
    /// SignalStatistics, the caller: <c>session.Range(period).Read()</c>).
    /// </summary>
    internal sealed class SessionRange
    {
        private readonly ISession _session;
        private readonly Period _period;

        internal SessionRange(ISession session, Period period)
        {
            _session = session;
            _period = period;
        }

        internal IEnumerable<Sample> Read()
        {
            foreach (var batch in _session.ReadBatchesIn(_period, 10000L))
                for (long i = 0; i < batch.Length; i++)
                    yield return new Sample(batch[i], batch.SessionIndex(i), _session);
        }
    }

    internal static class SessionRangeExtensions
    {
        internal static SessionRange Range(this ISession session, Period period) => new SessionRange(session, period);
    }
}
