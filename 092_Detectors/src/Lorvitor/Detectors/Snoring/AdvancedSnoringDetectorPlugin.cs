namespace Lorvitor.Detectors.Snoring
{
    using System;
    
    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;
    
    /// <summary>
    /// Registers the snoring detector under the respiratory category.
    /// </summary>
    public class AdvancedSnoringDetectorPlugin : DetectorPlugin
    {
        #region _override_
        /// <summary>
        /// Creates the settings object for this plugin.
        /// </summary>
        /// <returns>The settings object for this plugin.</returns>
        public override DetectorSettings CreateSettings()
        {
            return new AdvancedSnoringDetectorSettings();
        }

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        public override string ID
        {
            // Fixed key for this plugin; changing it breaks references to stored settings.
            get { return "AdvancedSnoringDetector"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return Strings.Snoring; }
        }

        /// <summary>
        /// Gets the name of the category of the plugin.
        /// </summary>
        public override string Category
        {
            get { return Strings.Respiratory; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public override Version Version
        {
            get { return new Version (1, 0, 0); }
        }

        /// <summary>
        /// Creates a new instance of the detector class.
        /// </summary>
        /// <returns>A new instance of the detector class.</returns>
        public override IDetector CreateDetector()
        {
            // Each call returns a new detector.
            return new AdvancedSnoringDetector();
        }
        #endregion
    }
}
