/*
 * Negates each sample of one input session and compresses values past a threshold with a power
 * curve, using separate settings for the positive and negative sides. Values between -0.2 and 0.2
 * after negation pass unchanged.
 */
using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class SoftClipSession : MultipleInputSession
{
  private readonly ISession _activeSession;

  private double _yMin = 0.2;
  private double _yTau = 1.0;
  private double _yK = 1;
  private double _yN = 0.7;
  private bool _bFixBaselineForPositiveActivity = true;

  private double _xMin = 0.2;
  private double _xTau = 1.0;
  private double _xK = 1;
  private double _xN = 0.5;
  private bool _bFixBaselineForNegativeActivity = true;


  public SoftClipSession(ISession activeSession) : base(new[] { activeSession })
  {
    _activeSession = activeSession;
  }

  public override double[] ReadSamples(long index, long count, ReadOptions options)
  {
    double[] buffer = _activeSession.ReadSamples(index, count, options);
    
    for (int i = 0; i < buffer.Length; i++)
    {
      buffer[i] = -buffer[i];
      
      if (_bFixBaselineForPositiveActivity && buffer[i] > _yMin)
      {
        // Excess d over _yMin becomes ((d+1)^0.7 - 1) with tau 1, so the curve joins the threshold
        // smoothly; 1.2 gives d=1 and about 0.2 + 0.62 = 0.82.
        buffer[i] = _yMin + (Math.Pow(_yTau*(buffer[i]-_yMin) + _yK , _yN) - _yK) * 1.0 / Math.Pow(_yTau,_yN);
      }
      else if (_bFixBaselineForNegativeActivity && buffer[i] < -_xMin)
      {
        // Mirror of the positive case with exponent 0.5: -1.2 becomes -(0.2 + sqrt(2) - 1), about
        // -0.61.
        buffer[i] = -(_xMin + (Math.Pow(_xTau*(-buffer[i]-_xMin) + _xK , _xN) - _xK) * 1.0 / Math.Pow(_xTau,_xN));
      }
    }

    return buffer;
  }
}
