/*
 * Plugin contract for one kind of derived signal: it reports a category, a DeriveType and
 * properties, creates the ISignal, and builds a WinForms edit Control for a workspace.
 */
using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    public interface IDerivedSignalPlugin : IPlugin
    {
        string Category { get; }

        DeriveType DerivedType { get; }

        PropertyBag Properties { get; }

        ISignal CreateSignal();

        Control CreateEditControl(IWorkspace workspace);

        bool HasAdvancedProperties { get; }

        bool IsAutomatic { get; }
    }
}
