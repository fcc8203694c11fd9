/*
 * Menu command that prints the active sheet; it is enabled only when that sheet is printable and
 * reports CanPrint, and Execute casts the active sheet to that printable interface.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
    public class PrintSheetCommand : MenuCommand
    {
        public PrintSheetCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            ((IPrintableSheet)workspace.ActiveSheet).Print();
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = (workspace.ActiveSheet is IPrintableSheet printableSheet) && printableSheet.CanPrint;
        }
    }
}
