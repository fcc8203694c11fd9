/*
 * Bounded queue that drops its oldest item to make room for a new one, with every member locking
 * the same object. With Size 3 holding 1, 2, 3, enqueuing 4 leaves 2, 3, 4, and ToArray returns
 * them oldest first.
 */
using System.Collections.Generic;
using System.Linq;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class FixedSizedQueue<T>
    {
        public int Size
        { get; private set; }

        private readonly object _lockObject = new object();
        private readonly Queue<T> _queue = new Queue<T>();

        public FixedSizedQueue(int size)
        {
            Size = size;
        }

        public void Enqueue(T obj)
        {
            lock (_lockObject)
            {
                if (_queue.Count == Size)
                {
                    _queue.Dequeue();
                }
                _queue.Enqueue(obj);
            }
        }

        public bool IsFull()
        {
            lock (_lockObject)
            {
                return _queue.Count() == Size;
            }
        }

        public T[] ToArray()
        {
            lock (_lockObject)
            {
                return _queue.ToArray();
            }
        }
    }
}
