using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Opens the power band editor dialog; it is always enabled.
    /// </summary>
    public class EditPowerbandsCommand : MenuCommand
    {
        public EditPowerbandsCommand(ToolStripMenuItem item) : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }

        protected override void Execute(IWorkspace workspace)
        {
            workspace.Dialogs.Show(DialogID.EditPowerBands);
        }
    }
}
