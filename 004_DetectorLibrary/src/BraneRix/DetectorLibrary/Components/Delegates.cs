/*
 * Delegate types: one announces a new IndexPeriod, one maps a stream's index range to a Period.
 */
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
  public delegate void NewPeriodHandler(object sender, IndexPeriodEventArgs e);

  public delegate Period StreamRangeToPeriodDelegate(IStream stream, ValueIndexRange range);
}
