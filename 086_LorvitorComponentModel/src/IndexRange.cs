/*
 * A contiguous run of long indices given by its first index and count, with the last index derived
 * from them. It can be enumerated, tested for membership, widened by IncrementCount, combined with
 * Union and compared with DistanceBetween.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lorvitor.ComponentModel
{
    public class IndexRange : IEnumerable<long>
    {
        public IndexRange(long startIndex, long count)
        {
            FirstIndex = startIndex;
            Count = count;
        }

        public IndexRange(IndexRange source)
            : this(source.FirstIndex, source.Count)
        {
        }

        public static IndexRange New(long fromIndex, long toIndex)
        {
            // The bounds are inclusive: New(3, 5) gives count 3, covering 3, 4 and 5.
            long count = toIndex - fromIndex + 1;

            return new IndexRange(fromIndex, count);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1} - {2}", FirstIndex, LastIndex, Count);
        }

        public long FirstIndex { get; private set; }
        /// <summary>
        /// With Count 0, LastIndex is FirstIndex - 1, so Contains is false for every index.
        /// </summary>
        public long LastIndex { get { return FirstIndex + Count - 1; } }
        public long Count { get; private set; }

        public bool Contains(long index)
        {
            return index >= FirstIndex && index <= LastIndex;
        }

        public void IncrementCount()
        {
            Count++;
        }

        public static IndexRange Union(IndexRange m1, IndexRange m2)
        {
            var start = Math.Min(m1.FirstIndex, m2.FirstIndex);
            var stop = Math.Max(m1.LastIndex, m2.LastIndex);

            // The union also covers any gap between the two ranges: 0–2 and 5–6 give 0–6 with
            // count 7.
            return new IndexRange(start, stop - start + 1);
        }

        internal static long DistanceBetween(IndexRange a, IndexRange b)
        {
            // This is the difference of the facing boundary indices, so adjacent ranges 0–2 and
            // 3–4 give 1 and overlapping ranges give 0.
            if (b.FirstIndex > a.LastIndex)
                return b.FirstIndex - a.LastIndex;
            else if (a.FirstIndex > b.LastIndex)
                return a.FirstIndex - b.LastIndex;

            return 0;
        }

        public IEnumerator<long> Enumerate()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return FirstIndex + i;
            }
        }

        public IEnumerator<long> GetEnumerator()
        {
            return Enumerate();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Enumerate();
        }
    }
}
