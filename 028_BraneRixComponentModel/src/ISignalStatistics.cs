using System;
using System.Linq;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Quick statistics over signal samples. Every indexer returns a new, narrowed object and
    /// leaves this one unchanged, so filters can be chained.
    /// </summary>
    public interface ISignalStatistics
    {
        /// <summary>
        /// Evaluate a condition over ALL signal samples (outside markers)
        /// </summary>
        /// <param name="condition">a function pointer to a method taking signal samples as input and returning a boolean result</param>
        /// <returns>New statistics object - contains the original statistics limited by the condition</returns>
        ISignalStatistics this[Func<double, bool> condition] { get; }
        /// <summary>
        /// Evaluate a mathematical/logical expression to edit the signal samples
        /// </summary>
        /// <param name="expression">The expression</param>
        /// <returns>New statistics object - contains the original statistics limited by the expression</returns>
        ISignalStatistics this[Expression expression] { get; }
        /// <summary>
        /// Limit this statistics object to only values inside the given period
        /// </summary>
        /// <param name="period">period to test for</param>
        /// <returns>New statistics object - contains the original statistics limited by the period</returns>
        ISignalStatistics this[Period period] { get; }
        /// <summary>
        /// Create a new statistics object which references this statistics object - limitations on the original will be propageted to the new signal
        /// </summary>
        /// <returns>new signal statistics object</returns>
        IStatistics AsReference();

        /// <summary>
        /// Return the first time the minimum value occured in the evaluated signal
        /// </summary>
        Sample Min { get; }
        /// <summary>
        /// Return the first time the maximum value occured in the evaluated signal
        /// </summary>
        Sample Max { get; }
        /// <summary>
        /// Return the arithmetic mean value found in the evaluated signal
        /// </summary>
        double Average { get; }
        /// <summary>
        /// Return the arithmetic variance
        /// </summary>
        double Variance { get; }
        /// <summary>
        /// The mathematical standard deviation
        /// </summary>
        double StandardDeviation { get; }
        /// <summary>
        /// The sample value which is at the 50 centile
        /// </summary>
        double Median { get; }
        /// <summary>
        /// value of the sample at the ratio x (0 default min .. 1 default max)
        /// </summary>
        /// <param name="ratio">default 0 .. 1 (min .. max for the data set), can be below 0 or above 1 in which case the returned value is outside the data set.</param>
        /// <returns>The sample value at the specific ratio</returns>
        double Centile(double ratio);
        /// <summary>
        /// The peak to peak value, max-min
        /// </summary>
        double PeakToPeak { get; }
        /// <summary>
        /// Return epoch statistics from the evaluated signal
        /// </summary>
        IEpochStatistics Epochs { get; }
        /// <summary>
        /// Return period statistics from the evaluated signal
        /// </summary>
        PeriodStatistics Periods { get; }
        /// <summary>
        /// Creates a histogram from the evaluated signal
        /// </summary>
        /// <param name="minValue">Minimum value included in the histogram (all before this point will disappear)</param>
        /// <param name="maxValue">Maximum value included in the histogram (all after this point will disappear)</param>
        /// <param name="increment"></param>
        /// <returns></returns>
        Histogram Histogram(double minValue, double maxValue, double increment);
        /// <summary>
        /// Return all quick statistics items in form of an array
        /// </summary>
        ISignalStatistics[] All { get; }
    }
}
