/*
 * Adds a new sheet from the plugin registered under a fixed name, and can be started from a menu
 * item or a toolbar button that both run Invoke. Every UpdateUI pass hides the base item and the
 * button through the Visible setter. It then enables both only while a workspace is loaded and not
 * recording. Checked and Text map straight onto the button.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Forms;

namespace Lorvitor.Dalbevik.Commands
{
    /// <summary>
	/// Command to create a Edi Attachments viewer sheet.
	/// </summary>
	public class EdiattachmentsCommand : MenuCommand
    {
		ToolStripButton _button;

		/// <summary>
		/// The workspace argument is not stored; the methods use the workspace they are passed or
		/// the one held by the manager.
		/// </summary>
		public EdiattachmentsCommand(IWorkspace workspace, ToolStripMenuItem menuItem, ToolStripButton button)
          : base(menuItem)
		{
			_button = button;
		  _button.Click += OnButtonClick;
        }


		async void OnButtonClick(object sender, System.EventArgs e)
		{
			await Invoke();
		}

		public override void Close()
		{
			base.Close();
			_button.Click -= OnButtonClick;
		}

		protected override Task Execute(IWorkspace workspace)
		{
			var sheetPlugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.TXNotesEditorSheet");
			// If no plugin has that name, no sheet is added, but the UI is still refreshed.
			if (sheetPlugin != null)
				workspace.AddNewSheet(sheetPlugin, true);
			UpdateUI(Manager.Workspace);

			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			Visible = false;

			if (workspace.IsLoaded && workspace.DeviceStatus != DeviceStatus.Recording)
				Enabled = true;
			else
				Enabled = false;

			_button.Enabled = Enabled;
		}

		public override bool Checked
		{
			get => _button.Checked;
			set => _button.Checked = value;
		}

		public override bool Enabled
		{
			// Reads come from the button, while writes go to both the button and the base command
			// so the two stay in step.
			get => _button.Enabled;
			set
			{
				_button.Enabled = value;
				base.Enabled = value;
			}
		}

		public override bool Visible
		{
			get => base.Visible;
			// Hiding here also hides the button, so the button follows every UpdateUI pass.
			set 
			{ 
				_button.Visible = value;
				base.Visible = value;
			}
		}

		public override string Text
		{
			get => _button.Text;
			set => _button.Text = value;
		}
    }
}
