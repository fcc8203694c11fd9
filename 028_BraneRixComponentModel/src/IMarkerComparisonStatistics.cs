namespace BraneRix.ComponentModel
{
    /// <summary>
    /// This object hold the results of a comparison with an IReferenceScoring service
    /// </summary>
    public interface IMarkerComparisonStatistics
    {
        /// <summary>
        /// Counts of matches against a reference scoring. Sensitivity is TP/(TP+FN); for example, 8
        /// TP and 2 FN give 0.8.
        /// </summary>
        int TruePositives { get; }
        int FalsePositives { get; }
        int TrueNegatives { get; }
        int FalseNegatives { get; }
        double Sensitivity { get; }
        double Specificity { get; }
        double PositivePredictiveValue{ get; }
        double NegativePredictiveValue { get; }
    }
}
