/*
 * Opens the settings sheet on its signal manager page from a menu item. The command is always
 * enabled, and if no settings sheet plugin is found, running it adds nothing.
 */
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Opens the Settings Signal Manager Page.
    /// </summary>
    public class EditSignalTypesCommand : MenuCommand
    {
        public EditSignalTypesCommand(ToolStripMenuItem item)
            : base(item)
        {
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
        }

        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            ISheetPlugin settingsPlugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.SettingsSheet");

            if (settingsPlugin != null)
            {
                // The page identifier goes to the new settings sheet as its argument, the same
                // pattern the marker types command uses with a different page.
                workspace.AddNewSheet(settingsPlugin, (object)"TelmeTec.SignalManagerPage", true);
            }

            UpdateUI(Manager.Workspace);
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
