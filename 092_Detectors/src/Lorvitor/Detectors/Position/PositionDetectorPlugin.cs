namespace Lorvitor.Detectors.Position
{
    using System;
    using Lorvitor.CommonStrings;
    using Lorvitor.ComponentModel;

    /// <summary>
    /// Registers the position detector; the settings object and the detector instance it creates go
    /// together.
    /// </summary>
    public class PositionDetectorPlugin : DetectorPlugin
    {
        #region _override_
        /// <summary>
        /// Creates the settings object for this plugin.
        /// </summary>
        /// <returns>The settings object for this plugin.</returns>
        public override DetectorSettings CreateSettings()
        {
            return new PositionDetectorSettings();
        }

        /// <summary>
        /// Gets the unique identifier of the plugin.
        /// </summary>
        public override string ID
        {
            // This ID is a fixed key, so changing it would detach any stored settings or results
            // that refer to the old value.
            get { return "Position"; }
        }

        /// <summary>
        /// Gets the name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return Strings.Position; }
        }

        /// <summary>
        /// Gets the name of the category of the plugin.
        /// </summary>
        public override string Category
        {
            get { return Strings.Movement; }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public override Version Version
        {
            // A new Version is built on every read, so compare versions by value, not by
            // reference.
            get { return new Version(1, 0, 0); }
        }

        /// <summary>
        /// Gets the description of the plugin.
        /// </summary>
        public override string Description
        {
            get { return Strings.PositionDetectorDescription; }
        }

        /// <summary>
        /// Creates a new instance of the detector class.
        /// </summary>
        /// <returns>A new instance of the detector class.</returns>
        public override IDetector CreateDetector()
        {
            // Each call returns a fresh detector, so no state is shared between runs.
            return new PositionDetector();
        }
        #endregion
    }
}
