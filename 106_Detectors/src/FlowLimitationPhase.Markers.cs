using BraneRix.DetectorLibrary.Components;
using Lorvitor.ComponentModel;

// The scoring half of FlowLimitationPhase: each breath whose
// flattening index is above the threshold is normal, one at or below it a flow limitation; a breath without an index
// gets no marker.
sealed partial class FlowLimitationPhase
{
    private void ProcessRange(object sender, SamplesInRangeEventArgs e)
    {
        flatteningIndexCalculator.Process(e.Value, out double flatteningIndex);
        if (double.IsNaN(flatteningIndex))
            return;

        var stream = Streams[Constants.BreathRateInputName];
        var breath = new Period(stream.PositionToTime(e.Value.FirstIndex), stream.PositionToTime(e.Value.LastIndex));
        ScoreMarker(new Marker(breath, flatteningIndex > settings.FLThreshold ? FullTypes.Breath.Normal : FullTypes.Breath.Limitation, stream.Type));
    }
}
