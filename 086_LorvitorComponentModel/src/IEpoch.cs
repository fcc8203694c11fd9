namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for the values of a signal within one epoch.
    /// </summary>
    public interface IEpoch
    {
        /// <summary>
        /// Number of values in the epoch.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Statistics over the epoch's values; with Count zero there are no values to compute them
        /// from.
        /// </summary>
        double Average { get; }
        double Max { get; }
        double Min { get; }
        /// <summary>
        /// Difference between Max and Min.
        /// </summary>
        double PeakToPeak { get; }

        /// <summary>
        /// Time period of the epoch.
        /// </summary>
        Period Period { get; set; }
    }
}
