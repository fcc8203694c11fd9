/*
 * Hands a queue of keyed items to an async delegate in batches of at most batchSize, each batch as
 * a dictionary, and removes a batch only after its delegate call finishes.
 */
using Lorvitor.ComponentModel.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lorvitor.RecordingServerCore
{
    public static class BatchProcessingHelper
    {
        public delegate Task AsyncDictionaryOperationDelegate<T>(Dictionary<string, T> input);

        public static async Task BatchProcessQueueAsync<T>(Queue<KeyValuePair<string, T>> queue, AsyncDictionaryOperationDelegate<T> processFunc, int batchSize)
        {
            while (queue.Any())
            {
                // With 5 queued items and batchSize 2, the batches hold 2, 2, then 1 items.
                int nSend = System.Math.Min(batchSize, queue.Count);
                var pairs = queue
                    .PeekBatch(nSend);
                var changes = pairs.ToDictionary(d => d.Key, d => d.Value);

                // If the delegate throws, the batch is never dequeued and stays at the queue's
                // front.
                await processFunc(changes);

                queue.DequeueBatch(nSend);
            }
        }
    }
}
