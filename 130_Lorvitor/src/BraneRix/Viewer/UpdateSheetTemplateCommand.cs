using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using System.IO;
using BraneRix.UI.Forms.Dialogs;
using System.Security;
using System.Security.Permissions;
using BraneRix.DataEngine;

namespace BraneRix.Viewer
{
    /// <summary>
    /// Writes the active sheet's current layout back to the template it came from.
    /// </summary>
    public class UpdateSheetTemplateCommand : MenuCommand
    {
        public UpdateSheetTemplateCommand(ToolStripMenuItem menuItem) : base(menuItem) { }
        protected override void Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;

            try
            {
                ((ITemplateSheet)sheet).UpdateTemplate();
            }
            catch (UnauthorizedAccessException)
            {
                AppUtilities.ErrorBox(null, global::BraneRix.CommonStrings.Strings.Error_UnauthorizedAccessException);
            }
            catch (SecurityException)
            {
                AppUtilities.ErrorBox(null, global::BraneRix.CommonStrings.Strings.Error_SecurityExceptionIsufficientPermission);
            }
            catch (IOException)
            {
                AppUtilities.ErrorBox(null, global::BraneRix.CommonStrings.Strings.Error_CouldNotSaveSheetLayout);
            }
            

        }
        protected override void UpdateUI(IWorkspace workspace)
        {
            // Enabled is set first so the base update can still override it.
            Enabled = true;
            base.UpdateUI(workspace);
        }
    }
}
