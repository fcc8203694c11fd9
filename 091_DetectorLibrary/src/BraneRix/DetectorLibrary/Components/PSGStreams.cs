namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Stream names of the sleep-scoring input (in no part; SleepScoringFeatureCalculator names its other streams
    /// plainly, as "LChin_M2" or "ECG"). The value is the member's own name, guessed.
    /// </summary>
    internal static class PSGStreams
    {
        public const string Pg1 = "Pg1";
    }
}
