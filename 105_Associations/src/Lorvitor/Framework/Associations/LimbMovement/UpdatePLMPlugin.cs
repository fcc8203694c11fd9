/*
 * Workspace tool that opens the PLM wizard. RunTool needs application settings, a loaded workspace
 * and the concrete Workspace type. When any is missing, it returns without showing anything.
 * Otherwise it shows the dialog modally over the workspace's window and disposes it afterwards.
 */
using Associations.Engine;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using BraneRix.UI.Core;
using System.Windows.Forms;

namespace Lorvitor.Framework.Associations.LimbMovement
{
    public sealed class UpdatePLMPlugin : ToolPlugin
    {
        public UpdatePLMPlugin()
        {
        }

        public override bool IsWorkspacePlugin => true;

        public override void RunTool(IWorkspace workspace, bool supressUI = false)
        {
            // The null-conditional chain catches a null workspace, application or settings before
            // IsLoaded is read.
            if (workspace?.Application?.Settings == null || !workspace.IsLoaded)
                return;

            var realWorkspace = workspace as Workspace;
            if (realWorkspace == null)
                return;

            var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
            // Passes both the application settings and the workspace's PLMManager to the dialog,
            // which disposes when the using block ends.
            using (var dialog = new PLMToolWizardDialog(workspace.Application.Settings, realWorkspace.PLMManager))
            {
                dialog.ShowDialog(parent);
            }
        }

        public override string ID => "FDAFF70E-2ADF-4b45-88A3-01D6F87E9336";

        public override string Name => Strings.Analysis_PLM_UpdatePLM;
    }
}
