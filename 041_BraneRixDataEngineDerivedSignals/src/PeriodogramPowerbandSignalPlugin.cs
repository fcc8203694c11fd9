using System;
using System.Resources;
using System.Windows.Forms;

using BraneRix.DataEngine.DerivedSignals.UI;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DerivedSignals
{
    /// <summary>
    /// Endogenous Signal Interface Implementation Wrapper on Power Spectrum
    /// </summary>
    public sealed class PeriodogramPowerbandSignalPlugin : DerivedSignalPlugin
    {
        /// <summary>
        /// Returns the version of the plugin
        /// </summary>
        public override Version Version
        {
            // The version is reported to the host for this plugin.
            get { return new Version(2, 0, 0); }
        }

        /// <summary>
        /// Returns the unique plugin id
        /// </summary>
        public override string ID
        {
            // This ID must equal the signal's GetSignalID value.
            get { return "BraneRix.PeriodogramPowerband"; }
        }

        /// <summary>
        /// Returns the display name
        /// </summary>
        public override string Name
        {
            get { return Strings.PeriodogramPowerbandName; }
        }

        /// <summary>
        /// Returns the derived type
        /// </summary>
        public override DeriveType DerivedType
        {
            get { return DeriveType.Spectral; }
        }

        /// <summary>
        /// Create a signal instance
        /// </summary>
        /// <returns></returns>
        public override ISignal CreateSignal()
        {
            return new PeriodogramPowerbandSignal();
        }

        /// <summary>
        /// Returns the category of the derived signal
        /// </summary>
        public override string Category
        {
            get
            {
                return Strings.CategorySpectral;
            }
        }

        public override System.Windows.Forms.Control CreateEditControl(IWorkspace workspace)
        {
            // Each call makes a new editor for the given workspace.
            return new PeriodogramPowerBandEditor(workspace);
        }

        /// <summary>
        /// Specifies if the signal has advanced properties
        /// </summary>
        public override bool HasAdvancedProperties
        {
            get
            {
                // Returning true tells the host that the signal has advanced properties.
                return true;
            }
        }
    }
}
