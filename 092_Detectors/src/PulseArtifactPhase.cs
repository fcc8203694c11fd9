/*
 * Marks stretches of plethysmograph amplitude whose values lie inside a range and reports them
 * through thresholdLocator_PeriodFound. Initialize opens the stream and builds a range locator,
 * and Process feeds it each block and finalizes it when the stream ends. The session handlers
 * start and close the locator at each session bound.
 */
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;
using Lorvitor.Detectors.PulseArtifact;
using BraneRix.DetectorLibrary.Components;

internal sealed partial class PulseArtifactPhase : SignalAnalysisPhase
{
    ThresholdRangeLocator thresholdLocator;
    readonly PulseArtifactSettings mySettings;

    public PulseArtifactPhase(PulseArtifactSettings _settings)
    {
        mySettings = _settings;
    }

    public override bool Initialize()
    {
        if (!Streams.Contains(Canonical.Oximetry.PlethysmographAmplitude))
            return false;

        Streams.Open(Canonical.Oximetry.PlethysmographAmplitude);

        // The range runs from the configured MinimumValue up to a fixed 250, and the minimum
        // duration passed to the locator is 1.
        thresholdLocator = new ThresholdRangeLocator(
            mySettings.MinimumValue, // min value
            250, // max value
            1, // min duration
            ThresholdRangeLocator.LocateOption.WithinRange);
        thresholdLocator.PeriodFound += thresholdLocator_PeriodFound;
        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        var data = Streams[Canonical.Oximetry.PlethysmographAmplitude].Read();
        if (data.Length != 0)
            thresholdLocator.Process(data);

        if (Streams[Canonical.Oximetry.PlethysmographAmplitude].IsAtEnd)
            thresholdLocator.Finalize((int)Streams[Canonical.Oximetry.PlethysmographAmplitude].Position);

        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    /// <summary>
    /// No markers are declared when GetArtifactMarker returns null. Otherwise the artifact type is
    /// combined with that marker's type through &amp;, which calls GetArtifactMarker a second time.
    /// </summary>
    public override Expression ScoredMarkers =>
        GetArtifactMarker() is null ?
            null :
            FullTypes.Signal.Artifact & GetArtifactMarker().Type;

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        thresholdLocator.Initialize((int)e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        thresholdLocator.Finalize((int)e.Position);
    }
}
