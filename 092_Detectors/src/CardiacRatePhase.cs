/*
 * Finds bradycardia and tachycardia periods in the "Heart Rate" stream with two threshold
 * locators: one for values below the brady threshold and one for values above the tachy threshold.
 * Each locator reports through its own handler. Initialize opens the stream and builds both
 * locators from the settings. Process cleans each block and hands the same array to both locators,
 * and the session handlers start and finish both at each session bound.
 */
using Lorvitor.ComponentModel;
using Lorvitor.Detectors.BradyTachiCardia;
using BraneRix.DetectorLibrary.Components;

internal sealed partial class CardiacRatePhase : SignalAnalysisPhase
{
    StaticThresholdLocator bradyLocator;
    StaticThresholdLocator tachyLocator;
    readonly BradyTachyCardiaSettings mySettings;

    public CardiacRatePhase(BradyTachyCardiaSettings _settings)
    {
        mySettings = _settings;
    }

    public override bool Initialize()
    {
        if (mySettings == null)
            return false;

        if (!Streams.Contains("Heart Rate"))
            return false;

        Streams.Open("Heart Rate");

        var fs = Streams["Heart Rate"].SamplingRate;
        // Durations and intervals given in seconds become sample counts here. At 1 Hz a 10 s
        // minimum duration is 10 samples.
        bradyLocator = new StaticThresholdLocator(
            mySettings.BradyCardiaThreshold, // action value
            ThresholdOperator.Less, // operator for action value
            (long)(fs * mySettings.MinimumBradyCardiaDuration), // min duration
            long.MaxValue, // max duration - no limit
            (long)(fs * mySettings.MinimumBradyCardiaInterval)); // min gap between non-consecutive events
        tachyLocator = new StaticThresholdLocator(
            mySettings.TachyCardiaThreshold, // action value
            ThresholdOperator.Greater, // operator for action value
            (long)(fs * mySettings.MinimumTachyCardiaDuration), // min duration
            long.MaxValue, // max duration - no limit
            (long)(fs * mySettings.MinimumTachyCardiaInterval)); // min gap between non-consecutive events

        bradyLocator.PeriodFound += bradyLocator_PeriodFound;
        tachyLocator.PeriodFound += tachyLocator_PeriodFound;
        ConnectSessionEvents();
        return true;
    }

    public override bool Process()
    {
        var data = Streams["Heart Rate"].Read();

        if (data.Length != 0)
        {
            for (var i = 0; i < data.Length; i++)
            {
                // Ignore esssentially noise.
                if (data[i] < 20 || data[i] > 200)
                    data[i] = double.NaN;
            }

            tachyLocator.Process(data);
            bradyLocator.Process(data);
        }

        return !Streams.IsAtEnd;
    }

    public override void Finalizing()
    {
    }

    public override Expression ScoredMarkers => FullTypes.Arrhythmia.Bradycardia | FullTypes.Arrhythmia.Tachycardia;

    protected override void StartSession(object sender, StreamEventArgs e)
    {
        bradyLocator.Initialize(e.Position);
        tachyLocator.Initialize(e.Position);
    }

    protected override void EndSession(object sender, StreamEventArgs e)
    {
        bradyLocator.Finalize(e.Position);
        tachyLocator.Finalize(e.Position);
    }
}
