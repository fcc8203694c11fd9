using System.Collections.Generic;


namespace BraneRix.DetectorLibrary.Components
{
    /// <summary>
    /// Smart and generic interface for BodyStateDetector
    /// </summary>
    public interface IBodySleepFeatureCalculator
    {
        /// <summary>
        /// Calculates the innerproduct of the data examples and the multiplier, only for the received position range.
        /// </summary>
        /// <param name="data">A dictionary containing all feature data sources.</param>
        /// <param name="breaths">Breaths used for feature calculation</param>
        double[] Calculate(Dictionary<string, double[]> data, List<BreathRipLocator.Breath> breaths);

        /// <summary>
        /// Resets the states within the method, so a new run can be performed.
        /// </summary>
        void Reset();
    }
}
