using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.DetectorLibrary.Components;

// The halves of the snoring phases their locators report to:
// breaths and movements go to the shared buffers; a snore is scored when it lies outside movement (if excluded) and
// mostly within a breath (if synchronized with inhalation), and feeds the snore-train locator.
internal sealed partial class BreathRateMonitorPhase
{
    private void myDetector_SamplesInRangeFound(object sender, SamplesInRangeEventArgs e)
    {
        var stream = Streams["Flow"];
        adaptiveThreshold.AddFirstPeriod(new Period(stream.PositionToTime(e.Value.FirstIndex), stream.PositionToTime(e.Value.LastIndex)));
    }
}

internal sealed partial class MovementExclusionPhase
{
    private void thresholding_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        var stream = Streams[Names.Streams.SnoringSignal];
        periodBuffers.AddSecondPeriod(new Period(stream.PositionToTime(e.Data.FirstIndex), stream.PositionToTime(e.Data.LastIndex)));
    }
}

internal sealed partial class SnoringDetectionPhase
{
    /// <summary>Takes the snores of the snore locator and the trains of the train locator.</summary>
    private void thresholdLocator_PeriodFound(object sender, EventArgs e)
    {
        if (e is PeriodEventArgs train)
        {
            ScoreMarker(new Marker(train.Period, FullTypes.Snore.Train, myOldType));
            return;
        }
        var range = ((EventArgs<IndexRange>)e).Data;
        var snore = new Period(snoringSignal.PositionToTime(range.FirstIndex), snoringSignal.PositionToTime(range.LastIndex));
        if (mySettings.ExcludeDuringMovement && adaptiveThreshold.OverlapsSecondPeriod(snore))
            return;
        if (mySettings.SynchronizeWithInhalation && adaptiveThreshold.GetOverlapFraction(snore) <= 0.5)
            return;
        ScoreMarker(new Marker(snore, FullTypes.SnoreBreath.Breath, myOldType));
        trainLocator.Process(snore);
    }
}
