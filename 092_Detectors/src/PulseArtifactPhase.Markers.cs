using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

// The scoring half of PulseArtifactPhase: the artifact is marked on the pleth stream.
internal sealed partial class PulseArtifactPhase
{
    /// <summary>The pleth-amplitude stream the artifacts are marked on; null when the recording has none.</summary>
    private IStream GetArtifactMarker() =>
        Streams != null && Streams.Contains(Canonical.Oximetry.PlethysmographAmplitude) ? Streams[Canonical.Oximetry.PlethysmographAmplitude] : null;

    private void thresholdLocator_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        var stream = GetArtifactMarker();
        ScoreMarker(new Marker(new Period(stream.PositionToTime(e.Data.FirstIndex), stream.PositionToTime(e.Data.LastIndex)),
            FullTypes.Signal.Artifact, stream.Type));
    }
}
