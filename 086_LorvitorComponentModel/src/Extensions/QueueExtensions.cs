using System.Collections.Generic;
using System.Linq;

namespace Lorvitor.ComponentModel.Extensions
{
    /// <summary>
    /// Contains extensions methods related to Queue class.
    /// </summary>
    public static class QueueExtensions
    {
        /// <summary>
        /// <para>
        /// Peeks first n elements of the queue.
        /// </para>
        /// </summary>
        /// <typeparam name="T">
        /// <para>
        /// Generic type of the queue.
        /// </para>
        /// </typeparam>
        /// <param name="queue">
        /// <para>
        /// Queue with the peeked elements.
        /// </para>
        /// </param>
        /// <param name="n">
        /// <para>
        /// Number of elements of peek.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// First n elements in the queue.
        /// </para>
        /// </returns>
        public static IEnumerable<T> PeekBatch<T>(this Queue<T> queue, int n)
        {
            // Nothing is removed, and the result is lazy, so it reflects the queue at the time it
            // is enumerated. If n is greater than Count, it yields all elements.
            return queue.Take(n);
        }

        /// <summary>
        /// <para>
        /// Dequeue first n elements of the queue.
        /// </para>
        /// </summary>
        /// <typeparam name="T">
        /// <para>
        /// Generic type of the queue.
        /// </para>
        /// </typeparam>
        /// <param name="queue">
        /// <para>
        /// Queue with the dequeued elements.
        /// </para>
        /// </param>
        /// <param name="n">
        /// <para>
        /// Number of elements of dequeue.
        /// </para>
        /// </param>
        public static void DequeueBatch<T>(this Queue<T> queue, int n)
        {
            // Dequeue throws InvalidOperationException when n is greater than the number of
            // elements.
            for (var i = 0; i < n; i++)
                queue.Dequeue();
        }

        /// <summary>
        /// <para>
        /// Dequeue all elements of the queue.
        /// </para>
        /// </summary>
        /// <typeparam name="T">
        /// <para>
        /// Generic type of the queue.
        /// </para>
        /// </typeparam>
        /// <param name="queue">
        /// <para>
        /// Queue with the dequeued elements.
        /// </para>
        /// </param>
        /// <returns>
        /// <para>
        /// Extract all elements in the queue.
        /// </para>
        /// </returns>
        public static IEnumerable<T> DequeueAll<T>(this Queue<T> queue)
        {
            // Lazy: items are removed only as the caller enumerates them. Stopping early leaves
            // the rest queued.
            while (queue.Any())
                yield return queue.Dequeue();
        }
    }
}
