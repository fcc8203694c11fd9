/*
 * Event data carrying one ValuePeriod, returned through PeriodRange exactly as given.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
  public class ValuePeriodEventArgs : EventArgs
  {
    public ValuePeriodEventArgs(ValuePeriod periodRange)
    {
      mPeriodRange = periodRange;
    }

    public ValuePeriod PeriodRange
    {
      get
      {
        return mPeriodRange;
      }
    }

    private ValuePeriod mPeriodRange;
  }
}
