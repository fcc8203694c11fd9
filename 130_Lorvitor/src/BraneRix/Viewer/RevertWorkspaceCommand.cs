/*
 * Menu command that reverts the loaded recording through the application service after the user
 * confirms it in a task dialog. It is enabled only while a workspace is loaded and the device
 * status is None.
 */
using BraneRix.UI.Core;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.Viewer;
using BraneRix.Viewer.Properties;
using BraneRix.UI.Forms.Controls;
using BraneRix.UI.Forms.Dialogs;
using System.Windows.Forms;
using BraneRix.ScoringEngine;
using BraneRix.Viewer.Resources;


namespace BraneRix.Viewer
{
   public class RevertWorkspaceCommand : MenuCommand
   {
        public RevertWorkspaceCommand(ToolStripMenuItem item)
         : base(item)
      {
      }

      protected override void UpdateUI(IWorkspace workspace)
      {
         if (workspace.IsLoaded && (workspace.DeviceStatus == DeviceStatus.None))
         {
            Enabled = true;
         }
         else
         {
            Enabled = false;
         }
      } 

      protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
      {
          // Only two buttons are offered: this revert button and the cancel button below, each
          // with its own explanation text.
          TaskButton yes = new TaskButton(Properties.Resources.MenuFileCloseIcon, Strings.YesRevertTheWorkspace, Strings.RevertingWillRestoreRecording);
          TaskButton no = BraneRix.UI.Forms.Controls.TaskButton.Cancel;
          no.ExplanationText = Strings.NoReturnToTheSessionAsIs;
          TaskButton button = TaskDialog.Show(null, AppUtilities.ImageToIcon(Viewer.Properties.Resources.WarningIcon), Strings.RevertWorkspaceQuestion, null, Strings.RevertExplanationText,
             new TaskButton[] { yes,  no }, no, no);
          // A null result and the cancel button both leave the workspace untouched, so only the
          // yes button gets past this check.
          if ((button == no) || (button == null))
          {
              return System.Threading.Tasks.Task.CompletedTask;
          }

          // Suppresses user prompts during the revert. The flag is reset afterwards even if
          // RevertRecording throws.
          workspace.NeverAskUser = true;
          try
          {
              // The result is cast directly, so the workspace must provide an IAppService at this
              // point.
              IAppService service = (IAppService)workspace.GetService(typeof(IAppService));
              service.RevertRecording();
          }
          finally
          {
              workspace.NeverAskUser = false;
          }
          return System.Threading.Tasks.Task.CompletedTask;
      }
   }
}
