/*
 * Shows the sheet templates dialog for the workspace and, only when it closes with OK, removes
 * each template the dialog reports as deleted from the application's template collection. The menu
 * item is made visible on every UI update, with no loaded-recording check. Execute finishes
 * synchronously and returns a completed task.
 */
using System.Windows.Forms;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.Viewer
{
    public class ManageTemplatesCommand : MenuCommand
    {
        public ManageTemplatesCommand(ToolStripMenuItem menuItem) : base(menuItem)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Visible = true;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            using (SheetTemplatesDialog dialog = new SheetTemplatesDialog(workspace))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        foreach (ISheetTemplate template in dialog.DeletedTemplates)
                        {
                            workspace.Application.Templates.Remove(template);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
