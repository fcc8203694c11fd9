/*
 * Event data for NewPeriodHandler, carrying one IndexPeriod exposed through Marker.
 */
using System;

namespace BraneRix.DetectorLibrary.Components
{
  public class IndexPeriodEventArgs : EventArgs
  {
    public IndexPeriodEventArgs(IndexPeriod period)
    {
      mPeriod = period;
    }

    public IndexPeriod Marker
    {
      get
      {
        return mPeriod;
      }
    }

    private IndexPeriod mPeriod;
  }
}
