using System;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DetectorLibrary;
using BraneRix.DetectorLibrary.Components;
using BraneRix.CommonStrings;


namespace BraneRix.PSGDerivedSignals
{
    /// <summary>
    /// Signal plugin - Returns an object containing one or more derived signals.
    /// </summary>
    public class FlatteningSignalPlugin : DerivedSignalPlugin
    {




        /// <summary>
        /// Returns a string that represents the category of the derived signal for rendering or grouping.
        /// </summary>
        public override string Category
        {
            // The same category text is used by every plugin in this library, so all of them group
            // together.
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
            // Averages over 5 breaths in window mode. The output type is the maximum of the mask
            // flow, and it is registered under the flattening index ID.
            return new FlatteningSignalBase(5, SignalType.Parse(SignalTypes.XflowMask, SignalTypes.Maximum), DetectionEventHelper.FlatteningIndex, Strings.FlowLimitation, true); 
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
            get { return DetectionEventHelper.FlatteningIndex; }
        }

        public override string Name
        {
            get { return Strings.Flattening; }
        }

        /// <summary>
        /// Returns true if the plugin will run automatically when new signal sources are being loaded.
        /// </summary>
        public override bool IsAutomatic
        {
            // Because this is true, flattening is derived automatically whenever a source with an
            // airflow channel loads.
            get { return true; }
        }





    }
}
