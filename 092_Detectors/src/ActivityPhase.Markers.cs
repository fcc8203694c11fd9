using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

// The scoring half of ActivityPhase: each stretch above the threshold is a movement marker.
internal sealed partial class ActivityPhase
{
    private void thresholdLocator_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        var stream = Streams["Activity"];
        ScoreMarker(new Marker(new Period(stream.PositionToTime(e.Data.FirstIndex), stream.PositionToTime(e.Data.LastIndex)),
            FullTypes.Activity.Movement, stream.Type));
    }
}
