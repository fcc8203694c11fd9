/*
 * Adds a template built from the active sheet when that sheet supports templates. The command is
 * enabled only for such a sheet in a loaded workspace.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;

namespace Lorvitor.Dalbevik.Commands
{
	public class CreateTemplateFromSheetMenuCommand : MenuCommand
	{
		public CreateTemplateFromSheetMenuCommand(ToolStripMenuItem menuItem)
          : base(menuItem)
		{
		}

		protected override Task Execute(IWorkspace workspace)
		{
			// Any failure while adding the template is shown to the user in an error message.
			try
			{
				var templateSheet = workspace.ActiveSheet as ITemplateSheet;
				// Sheets of any other kind are ignored without a message.
				if (templateSheet != null)
					templateSheet.AddTemplateFromSheet();
			}
			catch (System.Exception ex)
			{
				Lorvitor.SystemUI.MessageBoxEx.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			// Every update makes the item visible, even when it is disabled.
			Visible = true;

			if (workspace.ActiveSheet is ITemplateSheet)
			{
				Enabled = workspace.IsLoaded;
				return;
			}

			Enabled = false;
		}
	}
}
