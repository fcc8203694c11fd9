/*
 * Builds a snore signal from raw pressure. The signal is only produced when the pressure file has
 * no WaveReference channel and its RawPressureLeft channel carries a specific filter plug-in name.
 * In that case the raw pressure is wrapped in a high-pass FIR filter signal with argument 5, and
 * that filter is the only source. CreateSession then returns the filter's session through
 * PassthroughSession, which reads its samples unchanged.
 */
using System;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;

internal sealed class SnoreSignal : CachedFileMultipleInputSignal
{
    ISignal _fir;

    public SnoreSignal() => OnInitialize();

    public override string GetSignalID() {
        return (new PressureSnoreSignalPlugin() as DerivedSignalPlugin).ID;
    }

    /// <summary>
    /// Initializes snore signal
    /// </summary>
    /// <returns></returns>
    protected override bool OnInitialize()
    {
        SetSourceType(SourceType.OnlineSingleSource);

        Info.Type = SignalTypes.Snore;
        Info.Label = Strings.SnoreLabel;

        return true;
    }

    /// <summary>
    /// Connects to the specific child signals
    /// </summary>
    /// <param name="signals"></param>
    /// <returns></returns>
    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals != null)
        {
            // When a WaveReference channel exists, no snore signal is built.
            if (signals[SignalType.Parse(PlugInIdentification.PressureFile, "WaveReference")] == null)
            {
                var pre = signals[SignalType.Parse(PlugInIdentification.PressurePlugInFileName, "RawPressureLeft")];
                if (pre != null)
                {
                    // The Info.Name must match this exact string, otherwise the method returns
                    // false.
                    if (pre.Info.Name == "OneChannelIPAPFilterPlugInName")
                    {
                        _fir = new FIRFilterSignal(pre, FIRFilterSignal.FilterType.HighPass, 5);
                        Add(_fir);
                        // _fir was just assigned, so this returns true.
                        return (_fir != null);
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Creates a session from the signal source(s)
    /// </summary>
    /// <param name="sources"></param>
    /// <returns></returns>
    protected override ISession CreateSession(ISession[] sources)
    {
        if (sources.Length != 1)
        {
            return null;
        }
        // Samples from the filtered source are read without further change.
        return new PassthroughSession(sources[0]);
    }
}
