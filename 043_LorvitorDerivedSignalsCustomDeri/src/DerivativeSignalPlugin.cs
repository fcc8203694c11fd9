using System;

using Lorvitor.ComponentModel;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

using System.Windows.Forms;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Plugin for creating Derivative signals.
    /// </summary>
    public sealed class DerivativeSignalPlugin : CustomDerivedSignalPlugin
    {
        #region Plugin properties

        /// <summary>
        /// Plugin version
        /// </summary>
        public override Version Version { get { return new Version(2, 0, 0); } }

        /// <summary>
        /// Plugin ID
        /// </summary>
        public override string ID { get { return DerivativeSignal.SignalType; } }

        /// <summary>
        /// Plugin Name
        /// </summary>
        public override string Name { get { return Strings.Derivative; } }

        /// <summary>
        /// Derive type
        /// </summary>
        public override DeriveType DerivedType { get { return DeriveType.IntervalBased; } }

        /// <summary>
        /// Create new Derivative signal instance.
        /// </summary>
        /// <returns>Signal</returns>
        public override ISignal CreateSignal() { return new DerivativeSignal(); }

        /// <summary>
        /// Plugin Category
        /// </summary>
        public override string Category { get { return Resources.Strings.CategoryGeneral; } }
        #endregion

        /// <summary>
        /// Creates the edit control
        /// </summary>
        /// <returns>Edit control</returns>
        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            // A derivative has no settings, so the editor only shows that nothing can be set.
            return new NoSettingsEditor();
        }
    }
}
