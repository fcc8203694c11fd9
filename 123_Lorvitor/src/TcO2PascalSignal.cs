/*
 * Exposes a tcO2 channel in pascals built from a TcO2 signal whose unit is mmHg in any letter
 * case; OnSetSignals rejects other units. The inherited scale is multiplied by 133.322368 and the
 * unit set to "Pa". CreateSession reads the source through a PressureUnitSession, which converts
 * samples by the same factor.
 */
using System;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.CommonStrings;

internal sealed class TcO2PascalSignal : MultipleInputSignal
{
    #region Constructor

    public TcO2PascalSignal()
    {
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new TcO2PascalSignalPlugin().ID;
    }

    protected override bool OnInitialize()
    {
        this.SetSourceType(SourceType.DerivedSignal);

        this.Info.Label = Strings.TcO2 + " (Pascal)";
        this.Info.Type = SignalTypes.TcO2_Pascal;
        this.Info.Unit = "Pa";
        this.Info.Scale *= 133.322368; // 1mmHg = 133.322368 Pa

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals != null)
        {
            var tcO2Signal = signals[SignalTypes.TcO2];

            // Any other unit, or a missing TcO2 signal, falls through to return false with no
            // source added.
            if (tcO2Signal != null && string.Equals(tcO2Signal.Info.Unit, "mmHg", StringComparison.OrdinalIgnoreCase))
            {
                this.Add(tcO2Signal);

                return true;
            }
        }

        return false;
    }

    protected override ISession CreateSession(ISession[] sources)
    {
        // Exactly one source is needed; other counts yield null.
        if (sources.Length != 1)
        {
            return null;
        }

        return new PressureUnitSession(sources[0]);
    }

    #endregion
}
