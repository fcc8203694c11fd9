namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Per-detector progress within a running analysis.
    /// </summary>
    public interface IAnalysisEntry
    {
        /// <summary>
        /// The <see cref="IDetectorPlugin"/> that is being calculated
        /// </summary>
        IDetectorPlugin Info { get; }

        /// <summary>
        /// The status of the detector
        /// </summary>
        DetectorStatus Status { get; }

        /// <summary>
        /// Message on what the detector is doing or any pertinent information
        /// </summary>
        string Message { get; }

        /// <summary>
        /// The completion precentage of the detector
        /// </summary>
        double Progress { get; }
    }
}
