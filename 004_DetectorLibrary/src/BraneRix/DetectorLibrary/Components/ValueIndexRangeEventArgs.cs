/*
 * Event data carrying one ValueIndexRange, returned through IndexRange exactly as it was passed
 * in.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
  public class ValueIndexRangeEventArgs : EventArgs
  {
    public ValueIndexRangeEventArgs(ValueIndexRange indexRange)
    {
      mIndexRange = indexRange;
    }

    public ValueIndexRange IndexRange
    {
      get
      {
        return mIndexRange;
      }
    }

    private ValueIndexRange mIndexRange;
  }
}
