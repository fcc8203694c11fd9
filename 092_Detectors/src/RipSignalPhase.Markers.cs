using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

// The scoring half of RipSignalPhase: a belt signal flat at zero for 5 s is an artifact
// of that belt.
internal sealed partial class RipSignalPhase
{
    private IStream CurrentStream() => Streams != null && Streams.Contains(inputType) ? Streams[inputType] : null;

    private void Thresholding_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        var stream = CurrentStream();
        ScoreMarker(new Marker(new Period(stream.PositionToTime(e.Data.FirstIndex), stream.PositionToTime(e.Data.LastIndex)),
            FullTypes.Signal.Artifact, stream.Type));
    }
}
