using BraneRix.ComponentModel;
using BraneRix.DetectorLibrary.Components;

namespace BraneRix.PSGDerivedSignals
{

    /// <summary>
    /// Signal plugin - Returns an object containing one or more derived signals.
    /// </summary>
    public class AudioDBSignalPlugin : DerivedSignalPlugin
    {
        /// <summary>
        /// Returns a string that represents the category of the derived signal for rendering or grouping.
        /// </summary>
        public override string Category
        {
            get { return LocalizedStrings.LocalizedText05(); }
        }

        /// <summary>
        /// The signal type that will be added to the signal source when using the plugin.
        /// </summary>
        public override DeriveType DerivedType
        {
            get { return DeriveType.Auto; }
        }

        /// <summary>
        /// Creates a new instance of the signal object that the plugin is supposed to return.
        /// </summary>
        public override ISignal CreateSignal()
        {
            // Each call returns a fresh signal object, so no state is shared between recordings
            // that load this plugin.
            return new AudioVolumeDbSignal();
        }

        /// <summary>
        /// Version of the plugin and the signal provided.
        /// </summary>
        public override System.Version Version
        {
            get { return new System.Version(1, 0, 0); }
        }

        /// <summary>
        /// ID of the plugin and the signal provided.
        /// </summary>
        public override string ID
        {
            get { return "AudioDBSignal"; }
        }

        /// <summary>
        /// Display name for this plugin. The ID and the name are literal strings here, while the
        /// other plugins in this library take them from shared helper constants or localized text.
        /// </summary>
        public override string Name
        {
            get { return "AudioDB"; }
        }

        /// <summary>
        /// Returns true if the plugin will run automatically when new signal sources are being loaded.
        /// </summary>
        public override bool IsAutomatic
        {
            // Because this is true, the signal is created whenever a signal source loads, without
            // the user asking for it.
            get { return true; }
        }

    }
}
