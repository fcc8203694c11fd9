/*
 * Finds breaths in the breath-rate input stream and passes each range the breath locator reports
 * to ProcessRange through its SamplesInRangeFound event. Initialize must run first: it checks the
 * settings and the stream, opens the stream, builds the locator and a flattening-index calculator
 * from the stream's sampling rate, and connects session events. Process then feeds each non-empty
 * block to the locator. The locator is initialized at each session start and finalized at each
 * session end and at the stream end.
 */
using System;
using System.Linq;
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.FlowLimitation;
using BraneRix.DetectorLibrary.Components;
using BraneRix.DetectorLibrary.Phases;

sealed partial class FlowLimitationPhase : SignalAnalysisPhase
{
    private BreathLocator breathLocator;
    readonly FlowLimitationDetectorSettings settings;

    private FlatteningIndexCalculator flatteningIndexCalculator;

    public FlowLimitationPhase(FlowLimitationDetectorSettings settings) 
    {
        this.settings = settings;      
    }

    public override bool Initialize()
    {
        if (settings == null)
        {
            return false;
        }

        if (!Streams.Contains(Constants.BreathRateInputName))
        {
            return false;
        }
        Streams.Open(Constants.BreathRateInputName);

        breathLocator = new BreathLocator(BreathLocator.ValidationRule.ExcludeTooShortLong,
            Streams[Constants.BreathRateInputName].SamplingRate,
            0.25, 6.0, 1.0);
        // The handler is attached before any data is processed, so ranges found in the first block
        // also reach ProcessRange.
        breathLocator.SamplesInRangeFound += ProcessRange;

        flatteningIndexCalculator = new FlatteningIndexCalculator(0.25, 6.0,
            Streams[Constants.BreathRateInputName].SamplingRate, 0.20, 0.30, true);
        ConnectSessionEvents();

        return true;
    }



    public override bool Process()
    {
        double[] data = Streams[Constants.BreathRateInputName].Read();
        if (data.Length > 0)
        {
            breathLocator.Process(data);
        }
        if (Streams[Constants.BreathRateInputName].IsAtEnd)
        {
            breathLocator.Finalize((int)Streams[Constants.BreathRateInputName].Position);
        }
        // Returns true while the input stream still has data and false once it is at its end.
        return !Streams[Constants.BreathRateInputName].IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    public override Expression ScoredMarkers
    {
        get {
            return FullTypes.Breath.Normal | FullTypes.Breath.Limitation;
        }
    }

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        breathLocator.Initialize((int)e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        breathLocator.Finalize((int)e.Position);
    }
}
