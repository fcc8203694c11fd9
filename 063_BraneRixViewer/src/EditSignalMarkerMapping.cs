/*
 * Opens the signal-to-marker mapping dialog through the workspace's dialog service, and stays
 * enabled at all times, with or without a loaded workspace.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using BraneRix.DataEngine;
using ViewerConstants = BraneRix.UI.Core.UIConstants;

namespace BraneRix.Viewer
{
    public class EditSignalMarkerMapping : MenuCommand
    {
        public EditSignalMarkerMapping(ToolStripMenuItem item) : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            this.Enabled = true;
        }


        protected override void Execute(IWorkspace workspace)
        {
            // Only the dialog ID is passed; no sheet or other argument goes with it.
            workspace.Dialogs.Show(DialogID.EditSignalMarkerMapping);
        }
    }
}
