/*
 * Builds a derived "RIPSum" signal from the abdomen and chest belts. Each belt is looked up with a
 * "Belt" subtype first and the bare type second. The abdomen is added before the chest, so
 * CombinedSession receives them in that order. The ID comes from RipBeltSumSignalPlugin.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class RipSumSignal : CachedFileMultipleInputSignal
{
    ISignal _chest;

    ISignal _abdomen;

    public RipSumSignal() => OnInitialize();

    public override string GetSignalID() {
        return (new RipBeltSumSignalPlugin() as DerivedSignalPlugin).ID;
    }

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.OnlineSingleSource);

        Info.Type = Lorvitor.ComponentModel.SignalType.Parse("Derived", "RIPSum");
        Info.Label = Strings.RIPSumLabel;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals == null)
        {
            return false;
        }

        _abdomen = signals[Lorvitor.ComponentModel.SignalType.Parse("Abdomen", "Belt")] ?? signals[Lorvitor.ComponentModel.SignalType.Parse("Abdomen")];
        _chest = signals[Lorvitor.ComponentModel.SignalType.Parse("Chest", "Belt")] ?? signals[Lorvitor.ComponentModel.SignalType.Parse("Chest")];

        // Both belts are required, and neither is added if one is missing.
        if (_chest == null || _abdomen == null)
        {
            return false;
        }

        if (_abdomen != null)
        {
            Add(_abdomen);
        }

        if (_chest != null)
        {
            Add(_chest);
        }
        return true;
    }

    protected override ISession CreateSession(ISession[] sessions)
    {
        // Any count other than two gives no session.
        if (sessions.Length != 2)
        {
            return null;
        }

        return new CombinedSession(sessions[0], sessions[1]);
    }
}
