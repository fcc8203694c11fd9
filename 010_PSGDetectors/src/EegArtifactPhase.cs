using System;
using System.Linq;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;
using BraneRix.SignalProcessing;
using BraneRix.DetectorLibrary.Components;
using BraneRix.PSGDetectors;

/// <summary>
/// Scores the arifacts on the eeg signal
/// </summary>
internal sealed class EegArtifactPhase : SignalAnalysisPhase
{
    /// <summary>
    /// Counts scored artifact markers for the end-of-run log message.
    /// </summary>
    int count = 0;
    StaticThresholdLocator artifactLocator;
    EEGArtifactSettings artifacts;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="artifacts">Set of the settings to use in detector</param>
    public EegArtifactPhase(EEGArtifactSettings artifacts)
    {
        this.artifacts = artifacts;
    }
    /// <summary>Initializes the detector according ot the specified parameters</summary>
    /// <returns>true if initialize successfull; false otherwise.</returns>
    public override bool Initialize()
    {
        if (artifacts == null)
            return false;
        else if (!Streams.Contains(KnownStreamNames.Channels.EEGPrefix))
            return false;
        Streams.Open(KnownStreamNames.Channels.EEGPrefix);
        double fsample = Streams[KnownStreamNames.Channels.EEGPrefix].SamplingRate;
        // Durations are given in seconds and turned into sample counts here, so 0.5 s at 200 Hz
        // becomes 100 samples; the fraction is truncated by the cast.
        this.artifactLocator = new StaticThresholdLocator(artifacts.Threshold,
                                                           ThresholdOperator.Above,
                                                           (long)(artifacts.MinimumDuration * fsample),
                                                           Int64.MaxValue,
                                                           (long)(artifacts.JoinInterval * fsample));
        this.artifactLocator.PeriodFound += OnArtifactFound;
        return true;
    }
    /// <summary>Processes segments of data from the current position.</summary>
    /// <returns>false when processing is complete; true otherwise.</returns>
    public override bool Process()
    {
        DoubleVector currentSignal = Streams[KnownStreamNames.Channels.EEGPrefix].Read();

        if (!DoubleVector.IsNullOrEmpty(currentSignal))
        {
            // The threshold is only tested from above, so rectifying first lets negative swings of
            // the same size count as artifacts too.
            DoubleVector absSignal = Maths.Abs(currentSignal);
            artifactLocator.Process(absSignal);
        }
        // The count is logged once, on the call that reaches the end of the streams.
        if (Streams.IsAtEnd)
            LogInfo(String.Format(Strings.EEGArtifactScored, count), "");
        return !Streams.IsAtEnd;
    }
    /// <summary>Perform cleanup code associated with invoking the process routine</summary>
    public override void Finalizing()
    {

    }
    /// <summary>Called once before processing begins.</summary>
    /// <param name="sender">Object that raised the event</param>
    /// <param name="args">Event arguments for this event</param>
    protected override void StartSession(Object sender, StreamEventArgs args)
    {
        artifactLocator.Initialize(args.Position);
    }
    /// <summary>Called once after processing is complete.</summary>
    /// <param name="sender">Object that raised the event</param>
    /// <param name="args">Event arguments for this event</param>
    protected override void EndSession(Object sender, StreamEventArgs args)
    {
        artifactLocator.Finalize(args.Position);
    }
    /// <summary>
    /// Locator indices are sample positions on the EEG stream, so they are mapped to times through
    /// that same stream.
    /// </summary>
    private void OnArtifactFound(Object sender, EventArgs<IndexRange> args)
    {
        DateTime start = Streams[KnownStreamNames.Channels.EEGPrefix].PositionToTime(args.Data.FirstIndex);
        DateTime end = Streams[KnownStreamNames.Channels.EEGPrefix].PositionToTime(args.Data.LastIndex);
        Period period = new Period(start, end);
        Scoring.Add(new Marker(period, FullTypes.Signal.Artifact, Streams[KnownStreamNames.Channels.EEGPrefix].Type));
        ++count;
    }
}
