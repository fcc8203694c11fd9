using System;

using System.Windows.Forms;

using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;

using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.DerivedSignals.CustomDerivedSignals.UI;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Plugin for creating Moving Average signals.
    /// </summary>
    public sealed class MovingAverageSignalPlugin : CustomDerivedSignalPlugin
    {
        /// <summary>
        /// Plugin version.
        /// </summary>
        public override Version Version { get { return new Version(1, 0, 0); } }

        /// <summary>
        /// Plugin ID.
        /// </summary>
        public override string ID { get { return MovingAverageSignal.SignalType; } }

        /// <summary>
        /// Plugin Name.
        /// </summary>
        public override string Name { get { return Strings.MovingAverage; } }

        /// <summary>
        /// Gets the derived type.
        /// </summary>
        public override DeriveType DerivedType { get { return DeriveType.IntervalBased; } }

        /// <summary>
        /// Creates the signal.
        /// </summary>
        /// <returns>Signal</returns>
        public override ISignal CreateSignal() { return new MovingAverageSignal(); }
        
        /// <summary>
        /// Plugin Category.
        /// </summary>
        public override string Category { get { return Resources.Strings.CategoryFiltering; } }

        /// <summary>
        /// Plugin description.
        /// </summary>
        public override string Description { get { return string.Empty; } }

        /// <summary>
        /// Creates the edit control
        /// </summary>
        /// <returns>Edit control</returns>
        public override Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            // Opens the editor in which the user sets the window size.
            return new MovingAverageEditor();
        }
    }
}
