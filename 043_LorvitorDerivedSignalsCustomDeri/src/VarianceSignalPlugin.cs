using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;


namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Derived Signal Plugin to perform Variance calculation.
    /// </summary>
    public sealed class VarianceSignalPlugin : CustomDerivedSignalPlugin
    {
        /// <summary>
        /// The plugin version.
        /// </summary>
        public override Version Version
        {
            // The version and ID identify this plugin to the host; changing the ID may stop
            // existing saved signals from matching it.
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        /// The plugin ID.
        /// </summary>
        public override string ID
        {
            get { return "BraneRix.VarianceSignal"; }
        }

        /// <summary>
        /// The display name of the plugin.
        /// </summary>
        public override string Name
        {
            get { return Strings.VariancePluginName; }
        }

        /// <summary>
        /// The type of this derived signal.
        /// </summary>
        public override DeriveType DerivedType
        {
            // Per-epoch means the host produces one output value per epoch instead of one per
            // source sample.
            get { return DeriveType.PerEpoch; }
        }

        /// <summary>
        /// Creates the signal implementation for this custom derived signal plugin.
        /// </summary>
        /// <returns>A new instance of a object that inherits from the Signal class.</returns>
        public override ISignal CreateSignal()
        {
            return new VarianceSignal();
        }

        /// <summary>
        /// The category of this signal plugin type.
        /// </summary>
        public override string Category => Strings.CategoryStatistical;


        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            // The general epoch editor is used without a description, unlike the ZRatio plugin.
            return new UI.GeneralEpochSignalEditor();
        }
    }

}
