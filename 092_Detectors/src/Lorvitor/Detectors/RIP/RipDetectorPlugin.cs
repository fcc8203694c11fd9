namespace Lorvitor.Detectors.RIP
{
    using System;

    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;
    
    /// <summary>
    /// Registers the breathing-belt signal detector under the respiratory category.
    /// </summary>
    public class RipDetectorPlugin : DetectorPlugin
    {
        #region _override_
        /// <summary>
        /// Creates the settings object for this plugin.
        /// </summary>
        /// <returns>The settings object for this plugin.</returns>
        public override DetectorSettings CreateSettings()
        {
            return new RipDetectorSettings();
        }

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        public override string ID
        {
            // Fixed key for this plugin; changing it breaks references to it.
            get { return "RipDetector"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return Strings.RipDetector; }
        }

        /// <summary>
        /// Gets the name of the category of the plugin.
        /// </summary>
        public override string Category
        {
            get { return Strings.Respiratory; }
        }

        /// <summary>
        /// Gets the description of the plugin.
        /// </summary>
        public override string Description
        {
            get { return Strings.RipDetectorDescription; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public override Version Version
        {
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Creates a new instance of the detector class.
        /// </summary>
        /// <returns>A new instance of the detector class.</returns>
        public override IDetector CreateDetector()
        {
            // Each call returns a new detector.
            return new RipDetector();
        }
        #endregion
    }
}
