namespace Lorvitor.Detectors.SingleBodySource
{
    using System;

    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;

    /// <summary>
    /// Registers the detector that checks the signals come from one person.
    /// </summary>
    public class SingleBodySourceDetectorPlugin : DetectorPlugin
    {
        #region _override_
        /// <summary>
        /// Creates the settings object for this plugin.
        /// </summary>
        /// <returns>The settings object for this plugin.</returns>
        public override DetectorSettings CreateSettings()
        {
            return new SingleBodySourceDetectorSettings();
        }

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        public override string ID
        {
            // Fixed key for this plugin; renaming it breaks references to it.
            get { return "SingleBodySourceDetector"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return Strings.SingleBodySourceDetector; }
        }

        /// <summary>
        /// Gets the name of the category of the plugin.
        /// </summary>
        public override string Category
        {
            get { return Strings.SingleBodySource; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public override Version Version
        {
            // A new Version object is returned on every read.
            get { return new Version (1, 0, 0); }
        }

        /// <summary>
        /// Creates a new instance of the detector class.
        /// </summary>
        /// <returns>A new instance of the detector class.</returns>
        public override IDetector CreateDetector()
        {
            // Each call returns a new detector.
            return new SingleBodySourceDetector();
        }
        #endregion
    }
}
