using System;

using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary;


namespace BraneRix.PSGDerivedSignals 
{
    /// <summary>
    /// A derived signal plugin that provides the Pulse Wave Amplitude signal.
    /// </summary>
    public class PWASignalPlugin : DerivedSignalPlugin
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
        public override ISignal CreateSignal() {

            // Each call returns a new signal object, so recordings do not share state.
            return new PulseWaveAmplitudeSignal();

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
            get { return DetectionEventHelper.PWA; }
        }

        public override string Name
        {
            // Display name given as a literal and not localized, unlike most of the other plugins.
            get { return "PWA"; }
        }

        /// <summary>
        /// Returns true if the plugin will run automatically when new signal sources are being loaded.
        /// </summary>
        public override bool IsAutomatic
        {
            // Because this is true, this signal is created automatically whenever a signal source
            // loads.
            get { return true; }
        }

    }
}
