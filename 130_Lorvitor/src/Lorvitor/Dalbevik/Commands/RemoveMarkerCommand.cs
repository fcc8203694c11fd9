/*
 * Menu command that deletes the selected marker of the active signal sheet, clearing the sheet's
 * selections first and then the marker selection.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonImages;
using Lorvitor.ComponentModel;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
    public class RemoveMarkerCommand : MenuCommand
    {
        #region Init

        public RemoveMarkerCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        #endregion

        protected override Task Execute(IWorkspace workspace)
        {
            if (workspace.ActiveSignalSheet != null)
            {
                workspace.ActiveSignalSheet.Selections.Clear();
                var marker = workspace.ActiveSignalSheet.SelectedMarker;
                if (marker != null)
                {
                    // Removal goes through ScoreActionWrapper with the manager's workspace, then
                    // the sheet's marker selection is cleared.
                    ScoreActionWrapper.Remove(Manager.Workspace, marker);
                    workspace.ActiveSignalSheet.SelectedMarker = null;
                }
            }
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSignalSheet;
            // Enabling only needs an active signal; whether a marker is selected is checked when
            // the command runs, and with none only the selections are cleared.
            if (sheet == null || sheet.ActiveSignal == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }
    }
}
