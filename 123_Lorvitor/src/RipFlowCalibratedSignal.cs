/*
 * Derives a calibrated RIP flow signal as the time derivative of the calibrated RIP sum.
 * OnSetSignals wraps RIPSumCal in a SignalDisplayFilter with parameter 2.0 and adds it as the
 * single source. CreateSession then differentiates that source through a DerivativeSession.
 */
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.CommonStrings;

internal sealed class RipFlowCalibratedSignal : CachedFileMultipleInputSignal
{
    #region Constructor

    public RipFlowCalibratedSignal()
    {
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new RipFlowCalibratedSignalPlugin().ID;
    }

    protected override bool OnInitialize()
    {
        this.SetSourceType(SourceType.DerivedSignal);

        Info.Type = SignalTypes.RIPFlowCal;
        Info.Label = Strings.CalibratedRIPFlow;

        // With exactly one source, scale becomes the source scale times the source sampling rate,
        // matching the rate factor in each derivative step; e.g. 0.01 at 25 Hz gives 0.25. The
        // unit also gains "/" and the seconds unit. Any other source count returns false before
        // either is changed.
        if (Sources.Length != 1)
        {
            return false;
        }

        var source = Sources.First();

        var prevScale = source.Info.Scale;
        var prevRate = source.Info.SamplingRate;

        Info.Scale = prevScale * prevRate;
        Info.Unit = Info.Unit + "/" + Lorvitor.CommonStrings.Strings.Unit_Second;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        // A null signals collection or a missing RIPSumCal both land on the false return through
        // the null-conditional lookup.
        var RIPSumCal = signals?[SignalTypes.RIPSumCal];

        if (RIPSumCal == null)
        {
            return false;
        }

        this.Add(new BraneRix.DataEngine.SignalDisplayFilter(RIPSumCal, double.NaN, 2.0, false, false, false, false));

        return true;
    }

    protected override ISession CreateSession(ISession[] sources)
    {
        if (sources.Length != 1)
        {
            return null;
        }

        return new DerivativeSession(sources[0]);
    }

    #endregion
}
