/*
 * Event data holding a list of ValuePeriod items, copied from the given sequence into a new list
 * at construction.
 */
using System;
using System.Collections.Generic;

namespace BraneRix.DetectorLibrary.Components
{
  public class ValuePeriodsEventArgs : EventArgs
  {
    public ValuePeriodsEventArgs(IEnumerable<ValuePeriod> periods)
    {
      mPeriods = new List<ValuePeriod>(periods);
    }

    public List<ValuePeriod> Periods
    {
      get
      {
        return mPeriods;
      }
    }

    private List<ValuePeriod> mPeriods;
  }
}
