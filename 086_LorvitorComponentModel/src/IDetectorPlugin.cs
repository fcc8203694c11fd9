namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Interface for the factory that can create detector algorithm-objects
    /// </summary>
    public interface IDetectorPlugin : IPlugin
    {
        /// <summary>
        /// Returns the category of the detector plugin.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Returns the identifiers of those detectors this one depends.
        /// Empty list if no dependencies.
        /// </summary>
        string[] DependsOn { get; }

        /// <summary>
        /// Creates an instance of the detector
        /// </summary>
        IDetector CreateDetector();

        /// <summary>
        /// Creates default settings of the detector
        /// </summary>
        DetectorSettings CreateSettings();

        /// <summary>
        /// Creates settings of the detector and the passes a few important members of DetectorSettingsDescription to notify
        /// the detector that it has been replaced by a derived signal
        /// </summary>
        DetectorSettings CreateSettings(DetectorSettingsDescription detectorSettingsDescription);
    }
}
