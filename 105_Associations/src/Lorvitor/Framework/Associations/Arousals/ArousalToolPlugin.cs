/*
 * Adds a workspace tool that opens the rule wizard for the workspace's association rule manager.
 * RunTool reaches the manager only through the concrete Workspace type and returns silently when
 * it can't. Otherwise it shows ArousalToolWizardDialog modally, owned by the window the workspace
 * supplies as a service, and disposes the dialog when it closes.
 */
using Lorvitor.ApplicationModel;
using Associations.Engine;
using BraneRix.UI.Core;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.ParameterLibrary;
using Lorvitor.SystemUtilities;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace Lorvitor.Framework.Associations.Arousals
{
    public class ArousalToolPlugin : ToolPlugin
    {
        public ArousalToolPlugin()
        {
        }

        public override bool IsWorkspacePlugin
        {
            get
            {
                return true;
            }
        }

        public override void RunTool(IWorkspace workspace, bool supressUI = false)
        {
            var realWorkspace = workspace as Workspace;
            var manager = realWorkspace?.ArousalManager;
            
            // The null-conditional access makes this one check cover both a workspace that isn't a
            // Workspace and one with no ArousalManager.
            if (manager == null)
                return;

            using (var dialog = new ArousalToolWizardDialog(manager))
            {
                // The "as" cast yields null when the workspace returns no IWin32Window service.
                var parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
                dialog.ShowDialog(parent);
            }
        }

        public override string ID => "D6A90BA7-0B05-4809-8399-5511EC76BE5E";

        public override string Name => Strings.ArousalTool;
    }
}
