/*
 * Menu command that opens the active sheet's export dialog, enabled only while the active sheet is
 * an IPrintableSheet that reports CanExport.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Commands
{
    using Viewer;

    public class ExportSheetCommand : MenuCommand
    {
        public ExportSheetCommand (ToolStripMenuItem menuItem)
            : base (menuItem)
        {
        }


        /// <summary>
        /// Expects the active sheet to implement IPrintableSheet, the same condition UpdateUI
        /// checks before it enables the item.
        /// </summary>
        protected override void Execute (IWorkspace workspace)
        {
            var printer = (IPrintableSheet)workspace.ActiveSheet;
            printer.ShowExportDialog ();
        }

        void OnActionListChanged (object sender, EventArgs e)
        {
            UpdateUI ();
        }

        protected override void UpdateUI (IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPrintableSheet;

            if (sheet != null && sheet.CanExport)
            {
                Enabled = true;
            }
            else Enabled = false;
        }
    }
}
