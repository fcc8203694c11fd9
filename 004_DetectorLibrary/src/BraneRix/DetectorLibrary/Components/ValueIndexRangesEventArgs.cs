/*
 * Event data holding a list of ValueIndexRange items.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.DetectorLibrary.Components
{
  public class ValueIndexRangesEventArgs : EventArgs
  {
    public ValueIndexRangesEventArgs(IEnumerable<ValueIndexRange> periods)
    {
      // Builds a new list from the sequence, so adding to or removing from the caller's collection
      // later does not change this list.
      mIndexRanges = new List<ValueIndexRange>(periods);
    }

    public List<ValueIndexRange> IndexRanges
    {
      get
      {
        return mIndexRanges;
      }
    }

    private List<ValueIndexRange> mIndexRanges;
  }
}
