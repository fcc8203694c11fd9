/*
 * Streams the signal's samples lazily. For each epoch, each session overlapping it is read in
 * batches of 10000, invalid values are skipped, and each remaining value is yielded with its
 * session index and its session.
 */
namespace BraneRix.Statistics
{
    using System.Collections.Generic;
    using Lorvitor.ComponentModel;
    using Lorvitor.ComponentModel.Extensions;

    public partial class SignalStatistics : ISignalStatistics
    {
        private IEnumerable<Sample> GetSamples()
        {
            foreach (var epoch in GetEpochs())
            {
                var sessions = _signal.Sessions.InPeriod(epoch);
                for (int i = 0; i < sessions.Length; i++)
                {
                    var session = sessions[i];
                    // batch[index] is the value at a position inside the batch; SessionIndex turns
                    // that position into the session's own sample index.
                    foreach (var batch in session.ReadBatchesIn(epoch, 10000L))
                    {
                        for (long index = 0; index < batch.Length; index++)
                        {
                            if (!IsValidSample(batch[index]))
                                continue;

                            yield return new Sample(batch[index], batch.SessionIndex(index), session);
                        }
                    }
                }
            }
        }
    }
}
