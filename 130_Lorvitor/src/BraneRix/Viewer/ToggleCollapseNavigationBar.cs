/*
 * Menu toggle that collapses or expands the navigation bar of the active navigation sheet. Invoke
 * is overridden to flip NavigationBarCollapsed itself and return a completed task, while Execute
 * does nothing.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;

namespace BraneRix.Viewer
{
    public class ToggleCollapseNavigationBar : MenuCommand
    {
        public ToggleCollapseNavigationBar (ToolStripMenuItem menuItem)
            : base (menuItem)
        {
        }

        public override System.Threading.Tasks.Task Invoke()
        {
            IWorkspace workspace = Manager.Workspace;
            INavigationSheet sheet = workspace.ActiveSheet as INavigationSheet;

            if (sheet != null)
            {
                // Does nothing when the active sheet is not a navigation sheet.
                sheet.NavigationBarCollapsed = !sheet.NavigationBarCollapsed;
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override System.Threading.Tasks.Task Execute (IWorkspace workspace)
        {
            return System.Threading.Tasks.Task.CompletedTask;
        }

        protected override void UpdateUI (IWorkspace workspace)
        {
            INavigationSheet sheet = workspace.ActiveSheet as INavigationSheet;

            if (sheet != null)
            {
                // The check mark means the bar is expanded. The item is enabled only when the
                // sheet can show a navigation bar, and is disabled when no navigation sheet is
                // active.
                Checked = !sheet.NavigationBarCollapsed;

                if (sheet.CanShowNavigationBar)
                {
                    Enabled = true;
                }
                else Enabled = false;
            }
            else Enabled = false;
        }
    }
}
