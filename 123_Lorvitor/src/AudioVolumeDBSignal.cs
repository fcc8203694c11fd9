/*
 * Builds a derived audio-level signal in decibels from the single AudioVolume input. OnSetSignals
 * registers that input as the only source. CreateSession wraps its one source session in a
 * DecibelSession and passes along whether the source unit is already dB, which selects the
 * conversion formula. The constructor runs OnInitialize to fill the metadata.
 */
using System;
using Lorvitor.DerivedSignals.StandardDerivedSignals;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.CommonStrings;

internal sealed class AudioVolumeDBSignal : CachedFileMultipleInputSignal
{
    #region Constructor

    public AudioVolumeDBSignal()
    {
        // The bool returned by OnInitialize is ignored here.
        OnInitialize();
    }

    #endregion

    #region Methods

    public override string GetSignalID()
    {
        return new AudioDBSignalPlugin().ID;
    }

    protected override bool OnInitialize()
    {
        this.SetSourceType(SourceType.DerivedSignal);

        this.Info.Type = SignalTypes.AudioVolumeDB;
        this.Info.Label = Strings.Label_AudioVolumeDB;
        this.Info.Unit = Strings.Unit_Decibel;
        this.Info.Scale = 1.0;
        // Scale ends as 1000 divided by PhysicalMaximum, read after Scale was set to 1.0; e.g. a
        // maximum of 500 gives 2.0.
        this.Info.Scale = 1000.0 / Info.PhysicalMaximum;

        return true;
    }

    protected override bool OnSetSignals(ISignals signals)
    {
        if (signals != null)
        {
            // A null signals collection or a missing AudioVolume entry returns false without
            // adding any source.
            var audioVolumeSignal = signals[SignalTypes.AudioVolume];

            if (audioVolumeSignal != null)
            {
                Add(audioVolumeSignal);

                return true;
            }
        }

        return false;
    }

    protected override ISession CreateSession(ISession[] sources)
    {
        if (sources.Length != 1)
        {
            return null;
        }

        // The unit of the first registered source is compared with "dB" ignoring case, so "DB" or
        // "db" also pick the reference-pressure formula.
        bool isUnitDecibel = string.Equals("dB", base.Sources[0].Info.Unit, StringComparison.OrdinalIgnoreCase);

        return new DecibelSession(sources[0], isUnitDecibel);
    }

    #endregion
}
