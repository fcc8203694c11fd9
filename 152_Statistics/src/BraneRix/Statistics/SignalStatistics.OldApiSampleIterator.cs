/*
 * Lazily lists a parent SignalStatistics' samples. For each period from QueryPeriods, it takes
 * each source session in that period and reads that session's batches within the period. Every
 * batch value that passes the parent's IsIncluded becomes a Sample. Nothing is queried until
 * enumeration starts, and each new enumeration runs all the queries again.
 */
using System.Collections;
using System.Collections.Generic;
using BraneRix.ComponentModel;

namespace BraneRix.Statistics
{
    public partial class SignalStatistics : ISignalStatistics
    {
        private sealed class SampleIterator : IEnumerable<Sample>
        {
            private readonly SignalStatistics _parent;

            public SampleIterator(SignalStatistics parent)
            {
                _parent = parent;
            }

            #region Implementation of IEnumerable
            /// <summary>
            /// The loops nest period, then session, then batch, then value, so samples come out
            /// grouped in that order.
            /// </summary>
            public IEnumerator<Sample> GetEnumerator()
            {
                foreach (var currPeriod in _parent.QueryPeriods())
                {
                    var currSessions = _parent._source.Sessions.InPeriod(currPeriod);
                    for (var sessionIndex = 0; sessionIndex < currSessions.Length; sessionIndex++)
                    {
                        var currSession = currSessions[sessionIndex];
                        foreach (var currBatch in currSession.ReadBatchesIn(currPeriod, 10000L))
                        {
                            for (var batchIndex = 0L; batchIndex < currBatch.Length; batchIndex++)
                            {
                                // Excluded values are skipped one at a time; the rest of the batch
                                // is still scanned.
                                if (!_parent.IsIncluded(currBatch[batchIndex]))
                                {
                                    continue;
                                }

                                // SessionIndex maps the value's position in the batch to its index
                                // within the session, which is stored together with the owning
                                // session.
                                yield return new Sample(currBatch[batchIndex], currBatch.SessionIndex(batchIndex), currSession);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The non-generic form reuses the generic iterator.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
            #endregion
        }
    }
}
