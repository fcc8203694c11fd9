/*
 * Builds a derived signal from two inputs: one from the position GSX, level X or X-axis types, and
 * one from the matching Y types. Sessions for those inputs are paired in a ResultantChangeSession.
 * The signal reports a derived source type and a fixed physical range of -10 to 10.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;

internal sealed class GravityActivitySignal : MultipleInputSignal
{
  private ISignal _primaryGravity;
  
  private ISignal _secondaryGravity;

  private SignalType _type = SignalType.Parse(SignalTypeStrings.POSITION, SignalTypeStrings.GRAVITY_ACTIVITY);

  private string _label = LocalizedStrings.LocalizedText01();

  public GravityActivitySignal()
  {
  }

  public override SignalType Type
  {
    get
    {
      return _type;
    }
    set
    {
      _type = value;
    }
  }

  public override string Label
  {
    get
    {
      return _label;
    }
    set
    {
      _label = value;
    }
  }

  public override string Units
  {
    get
    {
      return base.Units + LocalizedStrings.LocalizedText15();
    }
  }

  public override string GetSignalID()
  {
    return new GravityActivitySignalPlugin().ID;
  }

  protected override bool OnSetSignals(ISignals signals)
  {
    if (signals != null)
    {
      // Each ?? chain takes the first type that the set contains, so GSX wins over level X, which
      // wins over the plain X axis; the Y chain works the same way.
      _primaryGravity = signals[SignalType.Parse(SignalTypeStrings.POSITION, SignalSubTypeStrings.POSITION_GSX )] ?? signals[SignalType.Parse(SignalTypeStrings.LVL, SignalSubTypeStrings.LVL_X )] ?? signals[SignalType.Parse(SignalTypeStrings.XAXIS )];
      _secondaryGravity = signals[SignalType.Parse(SignalTypeStrings.POSITION, SignalSubTypeStrings.POSITION_GSY )] ?? signals[SignalType.Parse(SignalTypeStrings.LVL, SignalSubTypeStrings.LVL_Y )] ?? signals[SignalType.Parse(SignalTypeStrings.YAXIS )];

      // Both inputs are required: if either chain finds nothing, no input is added and the signal
      // reports failure.
      if (_primaryGravity == null || _secondaryGravity == null)
        return false;
      
      if (_primaryGravity != null)
      {
        base.Add(_primaryGravity);
      }

      if (_secondaryGravity != null)
      {
        base.Add(_secondaryGravity);
      }

      return true;
    }

    return false;
  }

  protected override bool OnInitialize()
  {
    base.SetSourceType(SourceType.Derived);
    return true;
  }

  protected override ISession CreateSession(ISession[] inputSessions)
  {
    // Zero or more than two sessions yield null; with a single session, index 0 is passed as both
    // arguments.
    if (inputSessions.Length == 0 || 
      inputSessions.Length > 2)
      return null;
  
    if (inputSessions.Length == 2)
      return new ResultantChangeSession(inputSessions[0], inputSessions[1]);
    else
      return new ResultantChangeSession(inputSessions[0], inputSessions[0]);
  }

  public override double PhysicalMaximum
  {
    get
    {
      return 10.0;
    }
  }
  
  public override double PhysicalMinimum
  {
    get
    {
      return -10.0;
    }
  }
}
