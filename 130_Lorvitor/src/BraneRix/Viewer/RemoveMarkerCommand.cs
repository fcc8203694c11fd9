/*
 * Removes the selected marker from the active signal sheet. Selections are cleared first, then the
 * marker goes through ScoreActionWrapper.Remove and the sheet's selected marker is reset to null.
 * The menu item is enabled whenever the active signal sheet has an active signal, and Execute does
 * nothing when no marker is selected.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;


namespace BraneRix.Viewer
{
    public class RemoveMarkerCommand : MenuCommand
    {
        public RemoveMarkerCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override void Execute(IWorkspace workspace)
        {
            if (workspace.ActiveSignalSheet != null)
            {
                workspace.ActiveSignalSheet.Selections.Clear();
                Marker marker = workspace.ActiveSignalSheet.SelectedMarker;
                if (marker != null)
                {
                    UI.Core.ScoreActionWrapper.Remove(Manager.Workspace, marker);
                    workspace.ActiveSignalSheet.SelectedMarker = null;
                }
            }
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;
            if (sheet == null)
            {
                Enabled = false;
                return;
            }

            if (sheet.ActiveSignal == null)
            {
                Enabled = false;
                return;
            }
            Enabled = true;
        }
    }
}
