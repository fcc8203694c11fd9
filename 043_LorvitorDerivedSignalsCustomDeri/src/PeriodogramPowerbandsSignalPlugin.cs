using System;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Custom derived signal plugin for powerbands based on the periodogram  
    /// </summary>
    public sealed class PeriodogramPowerbandsSignalPlugin : CustomDerivedSignalPlugin
    {
        /// <summary>
        /// Gets the version of this plugin.
        /// </summary>
        /// <value>A Version object.</value>
        public override Version Version { get { return new Version(2, 0, 0); } }
        /// <summary>
        /// Gets an id for the plugin.
        /// </summary>
        /// <value>The id</value>
        public override string ID { get { return "BraneRix.PeriodogramPowerbands"; } }
        /// <summary>
        /// Gets a user friendly name for the plugin.
        /// </summary>
        /// <value>The name.</value>
        public override string Name { get { return Resources.Strings.PeriodogramPowerbandsName; } }
        /// <summary>
        /// Gets the type of signals that this plugin creates.
        /// </summary>
        /// <value>A DeriveType.</value>
        public override DeriveType DerivedType { get { return DeriveType.Power; } }
        /// <summary>
        /// Creates a signal object that can export and import its settings to an XmlNode
        /// </summary>
        /// <returns>A periodogram powerbands signal object</returns>
        public override ISignal CreateSignal()
        {
            // The returned object starts with default settings; saved settings are applied later
            // by the host.
            return new PeriodogramPowerbandsSignal();
        }
        /// <summary>
        /// Gets the name of the category in which the signal 
        /// is presented in the GUI
        /// </summary>
        /// <value>The category name.</value>
        public override string Category { get { return Resources.Strings.CategorySpectral; } }
        /// <summary>
        /// Creates an edit control for this format.
        /// </summary>
        public override System.Windows.Forms.Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            // The editor receives the powerband descriptions passed in by the host, so it starts
            // from the bands the signal already has.
            return new PeriodogramPowerBandsEditor(powerbands);
        }
        /// <summary>
        /// Gets a value indicating whether the signal has advanced properties.
        /// </summary>
        /// <value><see langword="true"/> if the signal has advanced properties; otherwise, <see langword="false"/>.</value>
        public override bool HasAdvancedProperties { get { return true; } }
    }
}
