using System;
using Lorvitor.ComponentModel;

// The scoring half of PositionPhase: the position held since startTime is scored up to end.
internal sealed partial class PositionPhase
{
    private void OutputPosition(DateTime end)
    {
        ScoreMarker(new Marker(new Period(startTime, end), lastPosition, positionSignalType));
    }
}
