/*
 * Describes a run of consecutive sample indices by its start and count, with an optional type
 * label and a validity flag that starts as true. The last index is derived as start plus count
 * minus one, so the stored count alone sets the span. Union merges two runs into one covering
 * span, and Distance measures the gap between two runs.
 */
using System;
using System.Linq;

namespace BraneRix.DetectorLibrary.Components
{
  public sealed class IndexPeriod
  {
    public IndexPeriod(long startIndex, long count)
    {
      this.mStartIndex = startIndex;
      this.mCount = count;
    }

    public IndexPeriod(long startIndex, long count, string type)
      : this(startIndex, count)
    {
      this.mType = type;
    }

    public IndexPeriod(long startIndex, long count, string type, bool isValid)
      : this(startIndex, count, type)
    {
      this.mIsValid = isValid;
    }

    /// <summary>
    /// Copies start, count and type only, so the new instance's IsValid is true whatever the
    /// source's flag was.
    /// </summary>
    public IndexPeriod(IndexPeriod source)
      : this(source.mStartIndex, source.mCount, source.mType)
    {
    }

    /// <summary>
    /// The Type part is left out when the label is null or empty.
    /// </summary>
    public override string ToString()
    {
      if (String.IsNullOrEmpty(mType))
      {
        return String.Format("First={0}, Last={1}, Count={2}", FirstIndex, LastIndex, Count);
      }
      else
      {
        return String.Format("First={0}, Last={1}, Count={2}, Type={3}", FirstIndex, LastIndex, Count, Type);
      }
    }

    /// <summary>
    /// Index of the first sample located inside the interval
    /// </summary>
    public long FirstIndex
    {
      get { return mStartIndex; }
    }

    /// <summary>
    /// Index of the last sample located inside the interval
    /// </summary>
    public long LastIndex
    {
      // Inclusive end: start 10 with count 3 covers 10, 11 and 12, giving 12.
      get { return mStartIndex + mCount - 1; }
    }

    /// <summary>
    /// Number of samples
    /// </summary>
    public long Count
    {
      get { return mCount; }
    }

    /// <summary>
    /// Extends the run by one sample at its end; FirstIndex stays put.
    /// </summary>
    public void IncrementCount()
    {
      ++mCount;
    }

    public string Type
    {
      get { return mType; }
    }

    public bool IsValid
    {
      get { return mIsValid; }
      set { mIsValid = value; }
    }

    /// <summary>
    /// Spans both inputs plus any gap between them, takes the type from m1 only, and is valid if
    /// either input is. Example: 5–7 and 10–12 give first 5, last 12, count 12 - 5 + 1 = 8.
    /// </summary>
    public static IndexPeriod Union(IndexPeriod m1, IndexPeriod m2)
    {
      long first = Math.Min(m1.FirstIndex, m2.FirstIndex);
      long last = Math.Max(m1.LastIndex, m2.LastIndex);
      bool validity = m1.IsValid || m2.IsValid;
      return new IndexPeriod(first, last - first + 1, m1.Type, validity);
    }

    /// <summary>
    /// Returns 0 when the runs overlap, otherwise the difference between the facing ends, so
    /// touching runs 5–7 and 8–9 give 1, not 0.
    /// </summary>
    internal static long Distance(IndexPeriod a, IndexPeriod b)
    {
      if (b.FirstIndex > a.LastIndex)
      {
        return b.FirstIndex - a.LastIndex;
      }
      else if (a.FirstIndex > b.LastIndex)
      {
        return a.FirstIndex - b.LastIndex;
      }
      else
      {
        return 0;
      }
    }

    private long mStartIndex;
    private long mCount;
    private String mType;
    private bool mIsValid = true;
  }
}
