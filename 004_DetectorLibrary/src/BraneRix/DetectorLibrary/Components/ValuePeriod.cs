/*
 * Pairs a numeric value with the Period it applies to. IValuePeriod exposes only the Period, which
 * is all ValuePeriods<T> needs for its time lookups.
 */
using BraneRix.SignalProcessing;
using Lorvitor.ComponentModel;

namespace BraneRix.DetectorLibrary.Components
{
  public interface IValuePeriod
  {
    Period Period { get; }
  }

  public class ValuePeriod: IValuePeriod
  {
    public ValuePeriod(double value, Period period)
    {
      mValue = value;
      mPeriod = period;
    }

    public double Value
    {
      get { return mValue; }
    }

    public Period Period
    {
      get { return mPeriod; }
    }

    private double mValue;
    private Period mPeriod;
  }
}
