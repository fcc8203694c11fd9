namespace Lorvitor.Detectors.Snoring
{
    /// <summary>
    /// The values of AdvancedSnoringDetectorSettings.ThresholdType (written from its callers; the snoring
    /// phase also named the absolute one DetectionMethod.Manual): relative to the quiet baseline, the default, or an
    /// absolute level.
    /// </summary>
    public static class SnoringThresholdType
    {
        public const int Relative = 0;
        public const int Absolute = 1;
    }
}
