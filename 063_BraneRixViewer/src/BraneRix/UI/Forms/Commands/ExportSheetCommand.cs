/*
 * Menu command that opens the export dialog of the active sheet, enabled only while that sheet
 * implements IPrintableSheet and reports CanExport.
 */
using BraneRix.ComponentModel;
using BraneRix.Viewer;
using System;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Commands
{
    public class ExportSheetCommand : MenuCommand
    {
        public ExportSheetCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

                protected override void Execute(IWorkspace workspace)
        {
            // The cast gives null for sheets that are not printable; UpdateUI keeps the item
            // disabled in that case.
            IPrintableSheet sheet = workspace.ActiveSheet as IPrintableSheet;
            sheet.ShowExportDialog();
        }

        private void OnActionListChanged(Object sender, EventArgs e)
        {
            base.UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            IPrintableSheet sheet = workspace.ActiveSheet as IPrintableSheet;
            // Both conditions must hold: a non-printable sheet, or one with CanExport false,
            // leaves the item disabled.
            if ((sheet != null) && sheet.CanExport)
            {
                this.Enabled = true;
            }
            else
            {
                this.Enabled = false;
            }
        }
    }
}
