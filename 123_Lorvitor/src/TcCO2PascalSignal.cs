/*
 * Presents a TcCO2 channel recorded in mmHg as pascals. OnSetSignals accepts the channel only if
 * its unit is mmHg, compared case-insensitively. OnInitialize multiplies the display scale by
 * 133.322368 pascals per mmHg, and CreateSession wraps the single source session in a
 * ScaledSession.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class TcCO2PascalSignal : MultipleInputSignal
{
    public TcCO2PascalSignal() => OnInitialize();

    public override string GetSignalID() {
        return (new TcCO2PascalSignalPlugin() as DerivedSignalPlugin).ID;
    }

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.OnlineSingleSource);

        Info.Label = Strings.TcCO2 + " (Pa)";
        Info.Type = SignalTypes.TcCO2_Pascal;
        Info.Unit = "Pa";
        // Multiplies the existing scale instead of replacing it. Example: 40 mmHg shows as about
        // 5333 Pa.
        Info.Scale *= 133.322368;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals == null)
        {
            return false;
        }

        var tcCO2 = signals[SignalTypes.TcCO2];
        // A unit such as "MMHG" is accepted, but any other unit is rejected.
        if (tcCO2 == null || !string.Equals(tcCO2.Info.Unit, "mmHg", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        Add(tcCO2);
        return true;
    }

    protected override ISession CreateSession(ISession[] sessions)
    {
        // Exactly one session is required.
        if (sessions.Length != 1)
        {
            return null;
        }

        return new ScaledSession(sessions[0]);
    }
}
