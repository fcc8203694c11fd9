/*
 * Builds a calibrated RIP sum signal from the abdomen belt and the abdomen calibration channel.
 * Despite its name, cc holds the abdomen belt and _aa holds the calibration channel. They are
 * added in that order, so SumSession receives the belt session first and the calibration session
 * second. Both inputs must be found, or nothing is added.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class RipSumCalibratedSignal : MultipleInputSignal
{
    ISignal _aa;

    public RipSumCalibratedSignal() => OnInitialize();

    public override string GetSignalID() {
        return (new RipSumCalibratedSignalPlugin() as DerivedSignalPlugin).ID;
    }

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.OnlineSingleSource);

        Info.Type = Lorvitor.ComponentModel.SignalType.Parse("Derived", "RIPSumCalibrated");
        Info.Label = Strings.CalibratedRIPSum;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals != null)
        {
            // Prefers the "Belt" subtype and falls back to plain "Abdomen".
            var cc = signals[Lorvitor.ComponentModel.SignalType.Parse("Abdomen", "Belt")] ?? signals[Lorvitor.ComponentModel.SignalType.Parse("Abdomen")];
            _aa = signals[SignalTypes.AbdomenCal];

            if (_aa == null || cc == null)
            {
                return false;
            }

            if (cc != null)
            {
                Add(cc);
            }

            if (_aa != null)
            {
                Add(_aa);
            }
            return true;
        }
        return false;
    }

    protected override ISession CreateSession(ISession[] sessions)
    {
        // Exactly two sessions are needed, in the order they were added.
        if (sessions.Length != 2)
        {
            return null;
        }

        return new SumSession(sessions[0], sessions[1]);
    }

}
