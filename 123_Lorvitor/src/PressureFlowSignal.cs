/*
 * Provides a flow signal derived from pressure, but only when no Flow signal exists yet.
 * OnSetSignals takes the Pressure signal whose Info.Name is exactly "Pressure", wraps it in a
 * low-pass FIR filter with parameter 3.0, and adds the filtered signal as the sole source.
 * CreateSession then hands that one source session to an AsymmetricCompressionSession.
 */
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class PressureFlowSignal : CachedFileMultipleInputSignal
{
    #region Fields

    // NOTE: these signals are only temporary, they are set only at SetSignals!
    private ISignal _sourceSignal;

    #endregion

    #region Constructor

    public PressureFlowSignal()
    {
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new PressureFlowSignalPlugin().ID;
    }

    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.DerivedSignal);

        Info.Type = SignalTypes.Flow;
        Info.Label = Lorvitor.CommonStrings.Strings.FlowLabel;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals != null)
        {
            var flow = signals[SignalTypes.Flow];

            //Flow is already available
            if (flow != null)
            {
                // An existing Flow signal makes setup return false, so no second flow is derived.
                return false;
            }

            var pressure = signals[SignalTypes.Pressure];

            if (pressure != null)
            {
                // The name must match "Pressure" exactly and case-sensitively; a pressure signal
                // with any other name falls through to return false.
                if (pressure.Info.Name == "Pressure")
                {
                    _sourceSignal = new BraneRix.DataEngine.FIRFilterSignal(
                        pressure,
                        BraneRix.DataEngine.FIRFilterSignal.FilterType.LowPass, 3.0);

                    Add(_sourceSignal);

                    return (_sourceSignal != null);
                }
            }
        }

        return false;
    }

    protected override ISession CreateSession(ISession[] sources)
    {
        // Exactly one source is required; other counts return null.
        if (sources.Length != 1)
        {
            return null;
        }

        return new AsymmetricCompressionSession(sources[0]);
    }

    #endregion
}
