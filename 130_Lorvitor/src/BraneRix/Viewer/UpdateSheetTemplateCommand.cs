/*
 * Writes the active signal sheet's layout back to its template by calling UpdateTemplate through
 * ITemplateSheet. Access, security and I/O failures each show their own error box, and other
 * exceptions are not caught here.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.UI.Forms;
using System.IO;
using BraneRix.UI.Forms.Dialogs;
using System.Security;
using System.Security.Permissions;
using BraneRix.DataEngine;

namespace BraneRix.Viewer
{
    public class UpdateSheetTemplateCommand : MenuCommand
    {
        public UpdateSheetTemplateCommand(ToolStripMenuItem menuItem) : base(menuItem) { }
        protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;

            // Each catch maps one failure to its own message: access denied, insufficient security
            // permission, or sheet layout not saved.
            try
            {
                ((ITemplateSheet)sheet).UpdateTemplate();
            }
            catch (UnauthorizedAccessException)
            {
                DialogUtils.ErrorBox(null, global::BraneRix.CommonStrings.Strings.Error_UnauthorizedAccessException);
            }
            catch (SecurityException)
            {
                DialogUtils.ErrorBox(null, global::BraneRix.CommonStrings.Strings.Error_SecurityExceptionIsufficientPermission);
            }
            catch (IOException)
            {
                DialogUtils.ErrorBox(null, global::BraneRix.CommonStrings.Strings.Error_CouldNotSaveSheetLayout);
            }
            return System.Threading.Tasks.Task.CompletedTask;
        }
        protected override void UpdateUI(IWorkspace workspace)
        {
            Enabled = true;
            // base.UpdateUI runs after Enabled is set, so any state it assigns takes precedence
            // over this.
            base.UpdateUI(workspace);
        }
    }
}
