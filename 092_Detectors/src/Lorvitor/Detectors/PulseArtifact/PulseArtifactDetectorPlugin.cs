namespace Lorvitor.Detectors.PulseArtifact
{
    using System;

    using Lorvitor.ComponentModel;
    using Lorvitor.CommonStrings;

    /// <summary>
    /// Registers the pulse artifact detector under the oximeter category.
    /// </summary>
    public class PulseArtifactDetectorPlugin : DetectorPlugin
    {
        #region _override_
        /// <summary>
        /// Creates the settings object for this plugin.
        /// </summary>
        /// <returns>The settings object for this plugin.</returns>
        public override DetectorSettings CreateSettings()
        {
            return new PulseArtifactSettings();
        }

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        public override string ID
        {
            // Fixed key for this plugin; renaming it would break references to stored settings.
            get { return "PulseArtifactDetector"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return Strings.PulseArtifactDetector; }
        }

        /// <summary>
        /// Gets the name of the category of the plugin.
        /// </summary>
        public override string Category
        {
            get { return Strings.Oximeter; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public override Version Version
        {
            // A new Version object is returned on every read.
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Gets the description of the plugin.
        /// </summary>
        public override string Description
        {
            get { return Strings.PulseArtifactDetectorDescription; }
        }

        /// <summary>
        /// Creates a new instance of the detector class.
        /// </summary>
        /// <returns>A new instance of the detector class.</returns>
        public override IDetector CreateDetector()
        {
            // Each call returns a new detector instance.
            return new PulseArtifactDetector();
        }
        #endregion
    }
}
