/*
 * Menu command that shows or hides the navigation bar of the active sheet when it implements
 * INavigationSheet. Invoke is overridden to flip NavigationBarCollapsed directly, leaving Execute
 * empty, and UpdateUI checks the item while the bar is expanded.
 */
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
    public class ToggleCollapseNavigationBar : MenuCommand
    {
        public ToggleCollapseNavigationBar(ToolStripMenuItem menuItem)
            : base(menuItem)
        {
        }

        /// <summary>
        /// Does nothing when the active sheet is not a navigation sheet; Manager.Workspace is used
        /// because Invoke takes no workspace.
        /// </summary>
        public override void Invoke()
        {
            IWorkspace ws = Manager.Workspace;
            INavigationSheet navSheet = ws.ActiveSheet as INavigationSheet;

            if (navSheet != null)
            {
                navSheet.NavigationBarCollapsed = !navSheet.NavigationBarCollapsed;
            }
        }

        protected override void Execute(IWorkspace workspace)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            INavigationSheet navSheet = workspace.ActiveSheet as INavigationSheet;
            if (navSheet != null)
            {
                this.Checked = !navSheet.NavigationBarCollapsed;

                if (navSheet.CanShowNavigationBar)
                {
                    this.Enabled = true;
                }
                else
                {
                    this.Enabled = false;
                }
            }
            else
            {
                // Checked is left unchanged for non-navigation sheets; only Enabled is set.
                this.Enabled = false;
            }
        }
    }
}
