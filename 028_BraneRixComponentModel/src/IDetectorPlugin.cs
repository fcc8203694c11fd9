namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Defines the PlugIn interface of a detector
    /// </summary>
    public interface IDetectorPlugin : IPlugin
    {
        /// <summary>
        /// The name of the category this detector belongs to.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Create a new detector component
        /// </summary>
        /// <returns></returns>
        IDetector CreateDetector();


        /// <summary>
        /// Create a new Settings object suitable for this detector component
        /// </summary>
        /// <returns></returns>
        DetectorSettings CreateSettings();


        /// <summary>
        /// Create a new Settings object suitable for this detector component
        /// </summary>
        /// <returns></returns>
        DetectorSettings CreateSettings(string xmlDescription);
    }
}
