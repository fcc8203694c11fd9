/*
 * Prints the active sheet when that sheet implements IPrintableSheet and reports CanPrint.
 * UpdateUI enables the command only in that case.
 */
using System;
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
    public class PrintSheetCommand : MenuCommand
    {
        public PrintSheetCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        protected override void Execute(IWorkspace workspace)
        {
            // The direct cast requires a printable active sheet. Another sheet type throws
            // InvalidCastException, and with no active sheet the cast yields null and the call
            // throws NullReferenceException.
            IPrintableSheet printableSheet = (IPrintableSheet)workspace.ActiveSheet;
            printableSheet.Print();
        }

        void OnActionListChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // The as cast gives null for a missing or non-printable sheet, which disables the
            // command in the same way as CanPrint being false.
            IPrintableSheet printableSheet = workspace.ActiveSheet as IPrintableSheet;
            if (printableSheet != null && printableSheet.CanPrint)
            {
                Enabled = true;
            }
            else
            {
                Enabled = false;
            }
        }
    }
}
