/*
 * Extends a concurrent queue so that each enqueue raises QueueFull once the count reaches the
 * batch size, and adds batch peek, batch dequeue and a draining enumerator.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.RecordingServerCore
{
    public class ConcurrentBatchedQueue<T> : ConcurrentQueue<T>
    {
        private int _batchSize;

        public event EventHandler QueueFull;

        public ConcurrentBatchedQueue(int batchSize)
        {
            _batchSize = batchSize;
        }

        /// <summary>
        /// This hides the base Enqueue rather than overriding it, so a call made through a
        /// ConcurrentQueue&lt;T&gt; reference raises no event.
        /// </summary>
        public void Enqueue(T item)
        {
            base.Enqueue(item);
            // With batchSize 3, the event fires on the third enqueue and again on every later one
            // until items are removed.
            if (this.Count >= _batchSize)
            {
                QueueFull?.Invoke(this, EventArgs.Empty);
            }
        }

        public IEnumerable<T> PeekBatch(int n)
        {
            return this.Take(n);
        }

        public void DequeueBatch(int n)
        {
            for (int i = 0; i < n; ++i)
            {
                T o;
                // A failed dequeue is ignored, so fewer than n items are removed when the queue
                // runs short.
                TryDequeue(out o);
            }


        }

        public IEnumerable<T> DequeueAll()
        {
            while (!this.IsEmpty)
            {
                T o;
                // If another consumer empties the queue between the check and the dequeue, nothing
                // is yielded.
                if (this.TryDequeue(out o))
                    yield return o;
            }
        }
    }
}
