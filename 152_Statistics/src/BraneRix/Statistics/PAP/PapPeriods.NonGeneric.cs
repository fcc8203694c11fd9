  /*
   * Pairs a uint pressure with a Periods collection built from one Period. Both values are set
   * only in the constructor, and the properties expose them read-only.
   */
  namespace BraneRix.Statistics.PAP
  {
      using BraneRix.ComponentModel;

      public class PapPeriods
      {
          private uint _pressure;

          private Periods _periods;

          public PapPeriods(uint pressure, Period period)
          {
              // The Periods object is created once from the constructor's single period, and no
              // member here replaces it later.
              InitialisePeriods(new Periods(period));
              InitialisePressure(pressure);
          }

          public uint Pressure { get { return _pressure; } }
          private void InitialisePressure(uint value)
          {
              _pressure = value;
          }

          public Periods Periods { get { return _periods; } }
          private void InitialisePeriods(Periods value)
          {
              _periods = value;
          }
      }
  }
