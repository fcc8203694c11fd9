/*
 * Reverts the loaded recording after the user confirms in a task dialog that offers a revert
 * button and a cancel button. The app service then performs the revert. The command is enabled
 * only while a workspace is loaded.
 */
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using System.Windows.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.Viewer.Properties;
using BraneRix.Viewer.Resources;
using BraneRix.CommonStrings;

namespace BraneRix.Viewer
{
	public class RevertWorkspaceCommand : MenuCommand
	{
		public RevertWorkspaceCommand(ToolStripMenuItem item) : base(item)
		{
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if(workspace.IsLoaded)
				this.Enabled = true;
			else
				this.Enabled = false;
		}

		protected override void Execute(IWorkspace workspace)
		{
			TaskButton yesRevertButton = new TaskButton(Properties.Resources.MenuFileCloseIcon, Resources.Strings.YesRevertTheWorkspace, Resources.Strings.RevertingWillRestoreRecording);
			// Cancel gets explanatory text before the dialog opens and is passed both in the
			// button array and as the two trailing arguments of Show.
			TaskButton cancelButton = TaskButton.Cancel;
			cancelButton.ExplanationText = Resources.Strings.NoReturnToTheSessionAsIs;
			TaskButton button = TaskDialog.Show(null, Utility.ImageToIcon(Properties.Resources.WarningIcon), Resources.Strings.RevertWorkspaceQuestion, null, Resources.Strings.RevertExplanationText, new TaskButton[]
			{
				yesRevertButton,
				cancelButton
			}, cancelButton, cancelButton);
			// A null result is handled like Cancel; only the revert button goes on to change the
			// workspace.
			if (button == cancelButton || button == null)
			{
				return;
			}
			
			// Suppresses the user prompts during the revert, since the user has already confirmed.
			// The flag is cleared again even if RevertRecording throws.
			workspace.NeverAskUser = true;
			try
			{
				// An IAppService must be registered with the workspace; the lookup result is cast
				// directly.
				IAppService appService = (IAppService)workspace.GetService(typeof(IAppService));
				appService.RevertRecording();
			}
			finally
			{
				workspace.NeverAskUser = false;
			}
		}
	}
}
