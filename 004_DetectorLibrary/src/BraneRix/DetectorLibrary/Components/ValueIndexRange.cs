/*
 * Describes a run of consecutive integer indices that all share one value, with inclusive first
 * and last bounds. Enumerating it yields the value once per index, so it can stand in for the
 * expanded samples. Ordering compares value first, then first index, then last index.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BraneRix.SignalProcessing;
using BraneRix.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
  public class ValueIndexRange : IEnumerable<double>, IComparable<ValueIndexRange>
  {
    public ValueIndexRange(double value, int firstIndex, int lastIndex)
    {
      mValue = value;
      mFirstIndex = firstIndex;
      mLastIndex = lastIndex;
    }

    public double Value
    {
      get { return mValue; }
    }

    public int FirstIndex
    {
      get { return mFirstIndex; }
    }

    public int LastIndex
    {
      get { return mLastIndex; }
      // Only the end is settable, so a range can be grown in place and Count follows it.
      set { mLastIndex = value; }
    }

    public int Count
    {
      // Inclusive bounds: first 3 and last 5 give 3.
      get { return mLastIndex - mFirstIndex + 1; }
    }

    /// <summary>
    /// Yields nothing when the last index is below the first.
    /// </summary>
    public IEnumerator<double> Enumerate()
    {
      for (int n = mFirstIndex; n <= mLastIndex; ++n)
      {
        yield return mValue;
      }
    }

    public IEnumerator<double> GetEnumerator()
    {
      return Enumerate();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return (IEnumerator)Enumerate();
    }

    public int CompareTo(ValueIndexRange other)
    {
      int result = mValue.CompareTo(other.mValue);
      if (result == 0)
      {
        result = mFirstIndex.CompareTo(other.mFirstIndex);
        if (result == 0)
        {
          result = mLastIndex.CompareTo(other.mLastIndex);
        }
      }
      return result;
    }

    private double mValue;
    private int mFirstIndex;
    private int mLastIndex;
  }
}
