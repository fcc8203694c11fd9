/*
 * Represents a contiguous block of long indexes by its first index and count, with the last index
 * derived as first + count - 1. Ranges can be built from inclusive endpoints, merged, measured
 * apart, tested for membership and enumerated one index at a time.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.ComponentModel {
  public class IndexRange : System.Collections.Generic.IEnumerable<long> {
    private long _firstIndex;
    private long _count;
    public IndexRange(long startIndex, long count) {
      this._setFirstIndex(startIndex);
      this._setCount(count);
    }
    public IndexRange(IndexRange source)
      : this(source.FirstIndex, source.Count) { }
    /// <summary>
    /// Both endpoints are inclusive: New(3, 7) gives count 5.
    /// </summary>
    public static IndexRange New(long fromIndex, long toIndex) {
      long count = toIndex - fromIndex + 1;
      return new IndexRange(fromIndex, count);
    }
    public override string ToString() {
      return String.Format("first: {0} last: {1} length: {2}", FirstIndex, LastIndex, Count);
    }
    public long FirstIndex {
      get { return _firstIndex; }
    }
    private void _setFirstIndex(long value) {
      _firstIndex = value;
    }
    public long LastIndex {
      // For a zero count this is FirstIndex - 1, so Contains is false for every index and
      // enumeration yields nothing.
      get { return FirstIndex + Count - 1; }
    }
    public long Count {
      get { return _count; }
    }
    private void _setCount(long value) {
      _count = value;
    }
    public bool Contains(long index) {
      return (index >= FirstIndex) && (index <= LastIndex);
    }
    /// <summary>
    /// Grows the range by one at its end; FirstIndex stays put.
    /// </summary>
    public void IncrementCount() {
      _setCount(Count + 1);
    }
    /// <summary>
    /// The result also spans any gap: [1..3] and [6..8] give [1..8], count 8.
    /// </summary>
    public static IndexRange Union(IndexRange m1, IndexRange m2) {
      long first = Math.Min(m1.FirstIndex, m2.FirstIndex);
      long last = Math.Max(m1.LastIndex, m2.LastIndex);
      return new IndexRange(first, last - first + 1);
    }
    /// <summary>
    /// Measures from the last index of one range to the first of the other: [1..3] and [6..8] give
    /// 3, adjacent ranges give 1, overlapping ranges give 0.
    /// </summary>
    internal static long DistanceBetween(IndexRange a, IndexRange b) {
      if (b.FirstIndex > a.LastIndex)
        return b.FirstIndex - a.LastIndex;
      else if (a.FirstIndex > b.LastIndex)
        return a.FirstIndex - b.LastIndex;
      else
        return 0;
    }
    public IEnumerator<long> Enumerate() {
      for (int i = 0; i < this.Count; i++) {
        long item = FirstIndex + i;
        yield return item;
      }
    }

    #region IEnumerable<long> Members

    public IEnumerator<long> GetEnumerator() {
      return this.Enumerate();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return this.Enumerate();
    }

    #endregion
  }
}
