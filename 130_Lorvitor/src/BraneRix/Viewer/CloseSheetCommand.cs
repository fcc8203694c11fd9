/*
 * Closes the workspace's active sheet through its Sheets collection. The menu item is enabled only
 * while a recording is loaded and an active sheet exists whose plugin category is not Hidden, so
 * hidden sheets cannot be closed from here.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;


namespace BraneRix.Viewer
{
    public class CloseSheetCommand : MenuCommand
    {
        public CloseSheetCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override void Execute(IWorkspace workspace)
        {
            workspace.Sheets.Close(workspace.ActiveSheet);
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            if (workspace.ActiveSheet != null && workspace.ActiveSheet.Plugin.Category != SheetCategory.Hidden)
                Enabled = workspace.IsLoaded;
            else
                Enabled = false;
        }
    }
}
