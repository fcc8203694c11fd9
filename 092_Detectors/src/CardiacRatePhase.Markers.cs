using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;

// The scoring half of CardiacRatePhase: each stretch the locators report becomes a
// bradycardia or tachycardia marker on the heart-rate stream.
internal sealed partial class CardiacRatePhase
{
    private void bradyLocator_PeriodFound(object sender, Lorvitor.SystemUtilities.EventArgs<IndexRange> e) => Insert(e.Data, FullTypes.Arrhythmia.Bradycardia);

    private void tachyLocator_PeriodFound(object sender, Lorvitor.SystemUtilities.EventArgs<IndexRange> e) => Insert(e.Data, FullTypes.Arrhythmia.Tachycardia);

    private void Insert(IndexRange range, MarkerType type)
    {
        var stream = Streams["Heart Rate"];
        ScoreMarker(new Marker(new Period(stream.PositionToTime(range.FirstIndex), stream.PositionToTime(range.LastIndex)), type, stream.Type));
    }
}
