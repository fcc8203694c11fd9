/*
 * Menu command that opens page setup for the active sheet when that sheet is printable.
 */
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;


namespace Lorvitor.Dalbevik.Commands
{
    public class PageSetupCommand : MenuCommand
    {
        public PageSetupCommand(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            var sheet = workspace.ActiveSheet as IPrintableSheet;
            // Relies on UpdateUI having enabled the item only for a printable active sheet whose
            // CanPrint is true; with a non-printable sheet, sheet is null here.
            sheet.PageSetup();
#pragma warning disable VSTHRD103 // Call async methods when in an async method
            return Task.CompletedTask;
#pragma warning restore VSTHRD103 // Call async methods when in an async method
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = workspace.ActiveSheet as IPrintableSheet != null && ((IPrintableSheet) workspace.ActiveSheet).CanPrint;
        }
    }
}
