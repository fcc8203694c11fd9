using System;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.SignalProcessing;
using Lorvitor.Detectors.LimbMovement;
using Maths = BraneRix.SignalProcessing.Maths;

// The processing half of LimbMovementDetector2: the
// rectified leg EMG (low-passed at 2 Hz above 20 Hz) feeds a running baseline of the last two minutes and the
// onset/offset locator; each movement found is scored on the active scoring and kept for the PLM series.
internal sealed partial class LimbMovementDetector2
{
    private double currentMean;

    /// <summary>Reads the next block of the leg signal and locates the movements in it.</summary>
    public void Preprocess()
    {
        double[] block = SignalStream.Read();
        if (block.Length == 0)
            return;

        double[] data = Maths.Abs(new DoubleVector(block));
        if (extraFilter != null)
            data = sampleDropper.Process((double[])extraFilter.Process(new DoubleVector(data)));

        if (thresholdType == LimbMovementSettings.ThresholdType.Automatic)
        {
            // Samples are clipped at twice the onset level so that movements do not raise the baseline; the
            // baseline is the mean of the 20th to 80th centiles and both thresholds are multiples of it.
            double clip = 2 * CircStatsCalc.GetCentileMean(0.2, 0.8) * OnsetThreshold;
            foreach (double value in data)
                CircStatsCalc.Process(Math.Min(value, clip));
            currentMean = CircStatsCalc.GetCentileMean(0.2, 0.8);
            LmLocator.OffsetThreshold = currentMean * OffsetThreshold;
            LmLocator.OnsetThreshold = currentMean * OnsetThreshold;
        }
        else
        {
            // Manual thresholds are amplitudes above the running mean.
            double clip = currentMean + 2 * OnsetThreshold;
            foreach (double value in data)
                CircStatsCalc.Process(Math.Min(value, clip));
            currentMean = CircStatsCalc.Mean;
            LmLocator.OffsetThreshold = currentMean + OffsetThreshold;
            LmLocator.OnsetThreshold = currentMean + OnsetThreshold;
        }
        CurrentThreshold = LmLocator.OnsetThreshold;
        LmLocator.Process(data);
    }

    /// <summary>
    /// Closes the last movement, then scores this channel's periodic movements when the channels are not joined into one series (the scoring
    /// phase does that for joined channels).
    /// </summary>
    public void Finish()
    {
        // The locator holds the last movement until the next one or the end.
        LmLocator.Finalize(SignalStream.Position);
        if (PlmLocator == null)
            return;
        PlmLocator.Initialize(LastPlmEvents, SignalStream.Type, LMarkers);
        PlmLocator.ProcessAll();
        PlmLocator.ScorePLMs(Result);
    }

    private void LmLocatorPeriodFound(object sender, EventArgs<IndexRange> e)
    {
        if (e.Data.FirstIndex < 0 || e.Data.LastIndex <= e.Data.FirstIndex)
            return;
        var period = new Period(SignalStream.PositionToTime(e.Data.FirstIndex), SignalStream.PositionToTime(e.Data.LastIndex));
        Result(new Marker(period, FullTypes.LimbMovement.Twitch, SignalStream.Type));
        if (PlmLocator != null)
            LastPlmEvents.Add(period);
        else
            adaptiveThreshold.Add(period, SignalStream.Type, Result);
    }

    private void LmLocatorInit_SessionStarted(object sender, StreamEventArgs e)
    {
        LmLocator.Initialize(e.Position);
        sampleDropper?.Reset();
    }
}
