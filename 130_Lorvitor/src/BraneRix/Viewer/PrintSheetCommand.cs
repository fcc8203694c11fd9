using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Implements a command that prints the active sheet document.
    /// </summary>
    public class PrintSheetCommand : MenuCommand
    {
        /// <summary>
        /// Initializes a new instance of the command class.
        /// </summary>
        /// <param name="menuItem"></param>
        public PrintSheetCommand(ToolStripMenuItem menuItem) :
            base(menuItem)
        {
        }

        protected override void Execute(IWorkspace workspace)
        {
            // This direct cast relies on UpdateUI keeping the item disabled unless the active
            // sheet is printable.
            IPrintableSheet activeSheet = (IPrintableSheet)workspace.ActiveSheet;
            activeSheet.Print();
        }

        private void OnActionListChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            // The item is enabled only when the active sheet is printable and reports that it can
            // print.
            IPrintableSheet printable = workspace.ActiveSheet as IPrintableSheet;
            if (printable != null && printable.CanPrint)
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
