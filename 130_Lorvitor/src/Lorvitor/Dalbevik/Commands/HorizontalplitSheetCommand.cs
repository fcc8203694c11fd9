/*
 * Wraps a menu item in a MenuCommand whose Execute returns an already completed task without
 * touching the workspace, and whose UpdateUI leaves the item's state as it is.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
    public class HorizontalplitSheetCommand : MenuCommand
    {
        public HorizontalplitSheetCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override Task Execute(IWorkspace workspace)
        {
            return Task.CompletedTask;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
        }
    }
}
