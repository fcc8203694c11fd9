/*
 * Toggles whether the active signal sheet shows deleted markers, refreshing the sheet's control so
 * the change is drawn at once. The check mark follows the sheet's ShowDeletedMarkers flag, and the
 * menu item is disabled when no signal sheet is active.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Forms;

namespace BraneRix.Viewer
{
    public class ToggleShowDeletedEvents : SignalSheetPropertiesCommand
    {
        public ToggleShowDeletedEvents(IWorkspace workspace, ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
            sheet.ShowDeletedMarkers = !sheet.ShowDeletedMarkers;
            sheet.Control.Refresh();
            // The check state is set here at once rather than on the next UI update.
            Checked = sheet.ShowDeletedMarkers;
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            if (sheet == null)
            {
                Enabled = false;
                return;
            }

            Enabled = true;
            Checked = sheet.ShowDeletedMarkers;
        }
    }
}
