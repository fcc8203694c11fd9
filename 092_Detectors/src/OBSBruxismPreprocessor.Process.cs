using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.SignalProcessing;
using Maths = BraneRix.SignalProcessing.Maths;

// The processing half of BruxismEventTracker: the rectified chin EMG (low-passed at 2 Hz above 80 Hz) gives a
// baseline from its one-second means, and
// bursts above the phasic and tonic multiples of it are scored; at the end runs of phasic bursts become phasic
// episodes, and episodes less than 3 s apart are joined (phasic with tonic: mixed).
internal sealed partial class BruxismEventTracker
{
    public void Process()
    {
        double[] block = SignalStream.Read();
        if (block.Length == 0)
            return;

        double[] data = Maths.Abs(new DoubleVector(block));
        if (extraFilter != null)
            data = sampleDropper.Process((double[])extraFilter.Process(new DoubleVector(data)));

        totalAmplitudeWindow.AddData(new DoubleVector(data));
        while (totalAmplitudeWindow.IsBlockReady)
            CircStatsCalc.Process(Maths.Mean(totalAmplitudeWindow.GetBlock()));
        CurrentThreshold = CircStatsCalc.GetCentileMean(0.1, 0.7);
        PhasicLocator.Threshold = CurrentThreshold * PhasicThreshold;
        TonicLocator.Threshold = CurrentThreshold * TonicThreshold;

        PhasicLocator.Process(data);
        TonicLocator.Process(data);
    }

    public void Finalize()
    {
        // Bursts still queued in the locators (a burst is held until the next one or the end) are closed first.
        PhasicLocator.Finalize(SignalStream.Position);
        TonicLocator.Finalize(SignalStream.Position);

        LastPhasicEvents.Sort((a, b) => a.From.CompareTo(b.From));
        foreach (Period period in LastPhasicEvents)
            LocatePhasicBursts.Process(period);
        LocatePhasicBursts.FinalizeAll();

        Marker first = null;
        foreach (Marker marker in ScoredMarkers.Values)
        {
            if (first == null)
            {
                first = marker;
                continue;
            }
            if ((marker.Period.From - first.Period.To).TotalSeconds < 3.0)
            {
                var type = first.Key.Type.IsTheSameTypeAs(marker.Key.Type) ? first.Key.Type : FullTypes.Bruxism.Mixed;
                first = new Marker((first.Period | marker.Period).Enclosing, type, SignalStream.Type);
            }
            else
            {
                Result(first);
                first = marker;
            }
        }
        if (first != null)
            Result(first);
    }

    private Period ToPeriod(IndexRange range) =>
        range.FirstIndex < 0 || range.LastIndex <= range.FirstIndex
            ? null
            : new Period(SignalStream.PositionToTime(range.FirstIndex), SignalStream.PositionToTime(range.LastIndex));

    /// <summary>Takes the phasic bursts of the phasic locator and the episodes of the burst-run locator.</summary>
    private void PhasicBursts_IntervalFound(object sender, EventArgs e)
    {
        if (e is PeriodEventArgs episode)
        {
            ScoredMarkers[episode.Period.From] = new Marker(episode.Period, FullTypes.Bruxism.Phasic, SignalStream.Type);
            return;
        }
        var period = ToPeriod(((EventArgs<IndexRange>)e).Data);
        if (period == null || !threshold.IsUnrelated(period))
            return;
        Result(new Marker(period, FullTypes.BruxismBurst.Burst, SignalStream.Type));
        LastPhasicEvents.Add(period);
    }

    private void TonicBursts_IntervalFound(object sender, EventArgs<IndexRange> e)
    {
        var period = ToPeriod(e.Data);
        if (period == null || !threshold.IsUnrelated(period))
            return;
        Result(new Marker(period, FullTypes.BruxismBurst.Burst, SignalStream.Type));
        ScoredMarkers[period.From] = new Marker(period, FullTypes.Bruxism.Tonic, SignalStream.Type);
    }

    private void PhasicBursts_StartSession(object sender, StreamEventArgs e)
    {
        PhasicLocator.Initialize(e.Position);
        TonicLocator.Initialize(e.Position);
        sampleDropper?.Reset();
    }
}

// The halves of the bruxism phases: the movement periods found on the activity signal go to
// the shared store, and each chin EMG stream gets a tracker that scores through this phase.
internal sealed partial class ThresholdBaselinePhase
{
    private IStream ActivityStream() => Streams["Activity"];

    private void thresholdLocator_PeriodFound(object sender, EventArgs<IndexRange> e)
    {
        myPeriods.Add(new Period(ActivityStream().PositionToTime(e.Data.FirstIndex), ActivityStream().PositionToTime(e.Data.LastIndex)));
    }
}

internal sealed partial class BruxismDetectionPhase
{
    private void AddTracker(string name)
    {
        bruxSeekers.Add(new BruxismEventTracker(Streams.Open(name), settings, periodStore, ScoreMarker));
    }
}
