namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Stream names of the sleep-scoring input (SleepScoringFeatureCalculator names its other streams
    /// plainly, as "LChin_M2" or "ECG"). Pg1 is the left-eye electrode's older name: the calculator's E1_M2 stream.
    /// </summary>
    internal static class PSGStreams
    {
        public const string Pg1 = "E1_M2";
    }
}
