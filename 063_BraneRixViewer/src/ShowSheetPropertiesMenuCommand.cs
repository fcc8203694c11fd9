/*
 * Opens the signal sheet properties dialog for the active signal sheet. The command is enabled
 * only while a signal sheet is active in a loaded workspace.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.UI.Data;
using BraneRix.UI.Forms;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using log4net;
using CommandManager = BraneRix.UI.Core.CommandManager;
using Command = BraneRix.UI.Core.Command;
using ViewerConstants = BraneRix.UI.Core.UIConstants;

namespace BraneRix.Viewer
{
    // Command to go to Edit Sheet Settings
    public class ShowSheetPropertiesMenuCommand : MenuCommand
    {
        public ShowSheetPropertiesMenuCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override void Execute(IWorkspace workspace)
        {
            // The active signal sheet is passed as the dialog's argument.
            workspace.Dialogs.Show(DialogID.SignalSheetProperties, workspace.ActiveSignalSheet);
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // Example: a signal sheet that is active before a workspace loads gives false. With no
            // signal sheet, the result is false whatever IsLoaded is.
            if(workspace.ActiveSignalSheet != null)
                Enabled = workspace.IsLoaded;    
            else
                Enabled = false;
        }
    }
}
