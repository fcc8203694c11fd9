namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for a special marker container that contains comparison between two marker containers
    /// </summary>
    public interface IMarkerComparisonStatistics
    {
        /// <summary>
        /// The amount of true positive.
        /// Also known as Hit or True detection.
        /// </summary>
        int TruePositives { get; }

        /// <summary>
        /// The amount of false positive.
        /// Also known as Miss, False-alarm, or False detection.
        /// </summary>
        int FalsePositives { get; }

        /// <summary>
        /// The amount of true negative.
        /// Also known as Correct-rejection, Background,
        /// Quiet, or Normal.
        /// </summary>
        int TrueNegatives { get; }

        /// <summary>
        /// The amount of false negative.
        /// Also known as Blow, Oversight-error, or Silence.
        /// </summary>
        int FalseNegatives { get; }

        /// <summary>
        /// Details: http://en.wikipedia.org/wiki/Sensitivity_and_specificity
        /// </summary>
        double Sensitivity { get;}

        /// <summary>
        /// Specificity is TN / (TN + FP); e.g. 90 TN and 10 FP give 0.9.
        /// </summary>
        double Specificity { get;}
        /// <summary>
        /// PPV is TP / (TP + FP); e.g. 30 TP and 10 FP give 0.75.
        /// </summary>
        double PositivePredictiveValue { get; }
        /// <summary>
        /// NPV is TN / (TN + FN).
        /// </summary>
        double NegativePredictiveValue { get; }
    }
}
