/*
 * Produces the rate of change of a 70/30 thorax/abdomen blend, weighted down where a third power
 * session is high. Each read takes count+1 samples from both inputs, aligned to this session's
 * start, and returns one fewer difference. When a power session is given, its samples over the
 * same time span are read and mapped onto output positions by the ratio of sampling rates.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class MaskedBlendSession : MultipleInputSession
{
  private readonly ISession _thoraxSession;

  private readonly ISession _abdomenSession;

  private readonly ISession _powerSession;

  private readonly long _abdomenStart;

  private readonly long _thoraxStart;

  public MaskedBlendSession(ISession thoraxSession, ISession abdomenSession, ISession powerSession) : base(new[] { thoraxSession, abdomenSession, powerSession })
  {
    _thoraxSession = thoraxSession;
    _abdomenSession = abdomenSession;
    _powerSession = powerSession;
    // These offsets make index 0 of this session read each input at StartTime.
    _abdomenStart = _abdomenSession.DateToIndex(StartTime);
    _thoraxStart = _thoraxSession.DateToIndex(StartTime);
  }

  public override double[] ReadSamples(long index, long count, ReadOptions options)
  {
    double[] thorax = _thoraxSession.ReadSamples(_thoraxStart + index, count + 1, options);
    double[] abdomen = _abdomenSession.ReadSamples(_abdomenStart + index, count + 1, options);
    double[] result = null;
    int scrollPos = 0;

    int idx, max = Math.Min(thorax.Length, abdomen.Length);

    double frequency = this.SamplingRate;
    double factor = 1;
    if (_powerSession != null)
    {
      // Output samples per power sample, e.g. 100 Hz output over 10 Hz power gives 10.
      factor = frequency / (double)_powerSession.SamplingRate;

      DateTime start = _abdomenSession.IndexToDate(_abdomenStart + index);
      DateTime end = _abdomenSession.IndexToDate(_abdomenStart + index + max);

      if (_powerSession != null)
      {
        double powerStart = _powerSession.DateToPreciseIndex(start);
        long powerIndex = _powerSession.DateToIndex(start);
        long powerEnd = _powerSession.DateToIndex(end);
        int powerLings = (int)(powerEnd - powerIndex);
        result = _powerSession.ReadSamples(powerIndex, powerLings + 1, options);
        // Offset inside the first power sample, in output samples: power index 12.4 with factor 10
        // gives 124 % 10 = 4.
        scrollPos = (int)(powerStart * factor) % (int)factor;
      }
    }
      

    // Fewer than two blended samples give no difference, so an empty array is returned.
    if (max > 1)
    {
      double[] buffer = new double[max - 1];

      for (idx = 0; idx < buffer.Length; idx++)
      {
        double powerValue = 0.0;
        
        if (_powerSession != null)
        {
          // Output idx uses power sample floor((idx+scrollPos)/factor); out of range or missing
          // data leaves power 0, giving ratio 1.
          int powerIndex = (int)Math.Floor(((double)idx + scrollPos)/ factor);
          if (powerIndex >= 0 && result != null && powerIndex < result.Length)
          {
            powerValue = result[powerIndex];
          }
        }

        double powerRatio = this.PowerRatio(powerValue);

        double a = 0.7 * thorax[idx+1] + (1.0 - 0.7) * abdomen[idx+1];
        double b = 0.7 * thorax[idx] + (1.0 - 0.7) * abdomen[idx];
        
        // Difference of neighbouring blends times the sampling rate gives change per second.
        double c = (a - b) * frequency;
        buffer[idx] = powerRatio * c;
      }

      return buffer;
    }
    else
      return new double[0];
  }

  private double PowerRatio(double power)
  {
    if (Double.IsNaN(power) || power < 90.0)
      return 1.0;

    // The weight falls linearly from 1.0 at power 90 to 0.2 at 180 and stays 0.2 above, e.g. 135
    // gives 0.2 + 0.8*45/90 = 0.6.
    return 0.2 + 0.8 * (90.0-Math.Min((power-90.0),90.0)) / 90.0;
  }
}
