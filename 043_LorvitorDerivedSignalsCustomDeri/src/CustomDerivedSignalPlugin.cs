using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.DataEngine.DerivedSignals;

// Suppress the warning: Check warning for more details, 
// see: https://learn.microsoft.com/en-us/dotnet/csharp/language-reference/compiler-messages/nullable-warnings#warning-cs8764
#pragma warning disable CS8764
#pragma warning disable CS0108

namespace Lorvitor.DerivedSignals.CustomDerivedSignals
{
    /// <summary>
    /// Base class for all Custom Derived Signal plugins.
    /// </summary>
    public abstract class CustomDerivedSignalPlugin : DerivedSignalPlugin, ICustomDerivedSignalPlugin
    {
        /// <summary>
        /// Gets the custom derived plugin properties.
        /// </summary>
        public PropertyBag Properties
        {
            // Each access creates a new signal and returns the default properties of that
            // instance, so changes to the returned bag are not kept.
            get { return ((ICustomDerivedSignal)CreateSignal()).Properties; }
        }

        /// <summary>
        /// Creates the edit control
        /// </summary>
        /// <returns>Edit control</returns>
        public virtual Control CreateEditControl(PowerbandDescription[] powerbands)
        {
            // The base plugin has no editor; derived plugins override this to supply one.
            return null;
        }

        /// <summary>
        /// Gets if this signal is auto derive or not.
        /// </summary>
        public override bool IsAutomatic
        {
            get { return false; }
        }
    }
}
