/*
 * Adds a tool that opens a modal settings dialog with an export page and an import page, both
 * working on the workspace's application.
 */
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Forms.Settings;

namespace BraneRix.SettingsImportExport
{
    public class SettingsImportExportToolPlugin : ToolPlugin
    {
        public override bool IsWorkspacePlugin => false;

        public override void RunTool(IWorkspace workspace, bool supressUI = false)
        {
            // Without a workspace there is no application to pass to the pages, so no dialog
            // opens.
            if (workspace == null)
                return;

            using (var dialog = new SettingsDialog())
            {
                dialog.CloseOnly = true;
                dialog.AddPage(new ExportSettingsPage(workspace.Application));
                dialog.AddPage(new ImportSettingsPage(workspace.Application));
                // Tab 0 is the export page, since it is added first.
                dialog.SetActiveTab(0);
                // The as cast yields null when the service is not an IWin32Window.
                var owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                dialog.ShowDialog(owner);
            }

        }

        public override string ID => "BraneRix.SettingsImportExport";
        /// <summary>
        /// The menu name is the resource string followed by "...".
        /// </summary>
        public override string Name => SettingsImportExport.Resources.Strings.ImportExportPluginName + "...";
        public override bool Visible => true;
    }
}
