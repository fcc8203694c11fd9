using System;
using Lorvitor.ComponentModel;

// The scoring half of ManualPositionPhase: the segment of the
// current position closes at the sample before the change, and the next segment starts there.
sealed partial class ManualPositionPhase
{
    private void ScorePosition()
    {
        var stream = Streams[Constants.PositionInputName];
        DateTime end = stream.PositionToTime(Math.Max(0, sampleIndex - 1));
        ScoreMarker(new Marker(new Period(segmentStart, end), currentPosition, stream.Type));
        segmentStart = end;
    }
}
