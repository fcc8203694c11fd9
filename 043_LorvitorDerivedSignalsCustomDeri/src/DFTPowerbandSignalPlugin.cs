using System;

using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;
#pragma warning disable CS0108

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Main plugin settings.
    /// </summary>
    public sealed class DFTPowerbandSignalPlugin : CustomDerivedSignalPlugin
    {
        /// <summary>
        /// Version.
        /// </summary>
        public override Version Version { get { return new Version(2, 0, 0); } }

        /// <summary>
        /// Plignin identifier.
        /// </summary>
        public override string ID { get { return DFTPowerbandSignal.SignalType; } }

        /// <summary>
        /// Signal name.
        /// </summary>
        public override string Name { get { return Strings.DFTPowerbandName; } }

        /// <summary>
        /// Derived signal type
        /// </summary>
        public override DeriveType DerivedType { get { return DeriveType.EpochBased; } }

        /// <summary>
        /// Create signal object.
        /// </summary>
        /// <returns>Signal</returns>
        public override ISignal CreateSignal() { return new DFTPowerbandSignal(); }

        /// <summary>
        /// Plugin category.
        /// </summary>
        public override string Category { get { return Resources.Strings.CategorySpectral; } }

        /// <summary>
        /// Plugin description.
        /// </summary>
        public override string Description { get { return Strings.DFTPowerbandDescription; } }

        /// <summary>
        /// Create the edit control.
        /// </summary>
        /// <returns>Edit Control.</returns>
        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            // The editor gets the known powerband descriptions so the user can pick a predefined
            // band.
            return new DFTPowerBandEditor(powerbands);
        }
    }
}
