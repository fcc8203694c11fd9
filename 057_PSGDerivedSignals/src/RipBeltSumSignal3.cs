/*
 * Builds a derived signal from a thorax input (RIP thorax or COMPECE), an abdomen input (RIP
 * abdomen or SSNASAL) and a power input. Thorax and abdomen are wrapped in WritableSignalFilter of
 * type RemoveBaseline with parameter 0.9 before being registered, while power is added as is.
 * Inputs are added in the order thorax, abdomen, power, and CreateSession passes the sessions to
 * MaskedBlendSession by position in that same order.
 */
using System;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.PSGDerivedSignals;

internal sealed class RipBeltSumSignal3 : MultipleInputSignal
{
  private ISignal _thorax;

  private ISignal _abdomen;

  private ISignal _power;

  private SignalType _type = SignalType.Parse(SignalTypeStrings.RIP, SignalSubTypeStrings.RIP_THORAX_PLUS_ABDOMEN);

  private string _label = LocalizedStrings.LocalizedText20();

  public RipBeltSumSignal3()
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
    // The ID is read from a new RipBeltFlowSignalPlugin instance.
    return new RipBeltFlowSignalPlugin().ID;
  }

  protected override bool OnInitialize()
  {
    base.SetSourceType(SourceType.Derived);
    return true;
  }

  protected override bool OnSetSignals(ISignals signals)
  {
    if (signals != null)
    {
      _thorax = signals[SignalType.Parse(SignalTypeStrings.RIP, SignalSubTypeStrings.RIP_THORAX)] ?? signals[SignalType.Parse(SignalTypeStrings.COMPECE)];
      _abdomen = signals[SignalType.Parse(SignalTypeStrings.RIP, SignalSubTypeStrings.RIP_ABDOMEN)] ?? signals[SignalType.Parse(SignalTypeStrings.SSNASAL)];
      _power = signals[SignalType.Parse(SignalTypeStrings.POWER, SignalSubTypeStrings.POWER_SIGNAL_POWER)] ?? signals[SignalType.Parse(SignalTypeStrings.POWER, SignalSubTypeStrings.RIP_THORAX_PLUS_ABDOMEN)];

      // All three inputs must be found; otherwise nothing is added and the method returns false.
      if (_abdomen == null || _thorax == null || _power == null)
        return false;

      if (_thorax != null)
      {
        ISignal baselineThorax = new WritableSignalFilter(_thorax, WritableSignalFilter.FilterType.RemoveBaseline, 0.9);
        base.Add(baselineThorax);
        // The field is replaced by the filtered wrapper, so later uses of _thorax see the filtered
        // signal.
        _thorax = baselineThorax;
      }

      if (_abdomen != null)
      {
        ISignal baselineAbdomen = new WritableSignalFilter(_abdomen, WritableSignalFilter.FilterType.RemoveBaseline, 0.9);
        base.Add(baselineAbdomen);
        _abdomen = baselineAbdomen;
      }

      if (_power != null)
      {
        base.Add(_power);
      }

      return true;
    }

    return false;
  }

  protected override ISession CreateSession(ISession[] inputSessions)
  {
    // Only two or three sessions are accepted; with two, no power session is passed, so every
    // output keeps weight 1.
    if (inputSessions.Length < 2 ||
      inputSessions.Length > 3)
      return null;

    if (inputSessions.Length == 2)
      return new MaskedBlendSession(inputSessions[0], inputSessions[1], null);
    else
      return new MaskedBlendSession(inputSessions[0], inputSessions[1], inputSessions[2]);
  }
}
