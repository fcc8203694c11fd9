/*
 * Builds a derived "RIPFlow" signal from the abdomen belt, the chest belt and a RIP sum channel.
 * Each is looked up under two type names. OnSetSignals passes the abdomen and chest through
 * display filters and adds them, then adds the RIP sum unfiltered. CreateSession therefore
 * receives the sessions in the order abdomen, chest, sum, and hands them to a
 * WeightedDifferenceSession. The ID comes from RipBeltFlowSignalPlugin.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class RipBeltSumSignal : CachedFileMultipleInputSignal
{
    public RipBeltSumSignal() => OnInitialize();

    public override string GetSignalID() {
        return (new RipBeltFlowSignalPlugin() as DerivedSignalPlugin).ID;
    }

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.OnlineSingleSource);

        Info.Type = Lorvitor.ComponentModel.SignalType.Parse("Derived", "RIPFlow");
        Info.Label = Strings.RIPFlowLabel;
        Info.Unit = Info.Unit + Strings.PerSecond;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals == null)
        {	// Signal parameters
            return false;
        }

        // Each lookup prefers the "Belt" subtype and falls back to the bare type.
        var aa = signals[Lorvitor.ComponentModel.SignalType.Parse("Abdomen", "Belt")] ?? signals[Lorvitor.ComponentModel.SignalType.Parse("Abdomen")];
        var cc = signals[Lorvitor.ComponentModel.SignalType.Parse("Chest", "Belt")] ?? signals[Lorvitor.ComponentModel.SignalType.Parse("Chest")];
        var rr = signals[Lorvitor.ComponentModel.SignalType.Parse("RIPSum", "Target")] ?? signals[Lorvitor.ComponentModel.SignalType.Parse("RIPSum")];

        // All three inputs are required, and nothing is added unless all are found.
        if (cc == null || aa == null || rr == null)
        {	// Signal parameters
            return false;
        }

        // Filters to remove systemic sources
        var ff1 = new SignalDisplayFilter(aa, double.NaN, 0.9, false, false, false, false);
        Add(ff1);

        var ff2 = new SignalDisplayFilter(cc, double.NaN, 0.9, false, false, false, false);
        Add(ff2);

        // Added third and unfiltered, so it arrives as sessions[2].
        Add(rr);
        return true;
    }

    protected override ISession CreateSession(ISession[] sessions)
    {
        // Only two or three sessions are accepted, and any other count gives no session.
        if (sessions.Length < 2 || sessions.Length > 3)
        {
            return null;
        }
        if (sessions.Length != 2)
        {
            return new WeightedDifferenceSession(sessions[0], sessions[1], sessions[2]);
        }

        // With two sessions, the third input is passed as null.
        return new WeightedDifferenceSession(sessions[0], sessions[1], null);
    }
}
