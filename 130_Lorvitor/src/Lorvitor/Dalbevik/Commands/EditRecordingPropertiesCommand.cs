/*
 * Opens a recording-information sheet from a fixed plugin name, and can be started from a menu
 * item or a toolbar button. The command and the button both end up enabled exactly when the
 * workspace is loaded. This holds because the Enabled setter also writes the button, so the final
 * Enabled assignment in UpdateUI decides its state.
 */
using System.Windows.Forms;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
namespace Lorvitor.Dalbevik.Commands
{
	public class EditRecordingPropertiesCommand : MenuCommand
	{
		readonly ToolStripButton _button;

		public EditRecordingPropertiesCommand(ToolStripMenuItem menuItem, ToolStripButton editButton)
          : base(menuItem)
		{
			_button = editButton;
            
            _button.Margin = new Padding(15,1,15,2);// workaround to display button in center
			_button.Click += OnButtonClick;
        }

		public override void Close()
		{
			base.Close();
			_button.Click -= OnButtonClick;
		}

		/// <summary>
		/// The click handler awaits Invoke, so the base command's invocation path runs for button
		/// clicks as well.
		/// </summary>
		async void OnButtonClick(object sender, System.EventArgs e)
		{
			await Invoke();
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
            if (!workspace.IsLoaded)
            {
                Enabled = false;
                return;
            }

			// With a loaded workspace this condition is always true, so the button is enabled here
			// before Enabled is set below.
			if ((workspace != null && workspace.ActiveSheet != null && workspace.ActiveSheet.CanEditSubject) ||
				workspace.IsLoaded)
			{
				_button.Enabled = true;
			}
			else
			{
				_button.Enabled = false;
			}

			if ((workspace != null && workspace.IsLoaded))
			{
				Enabled = true;
				return;
			}

			Enabled = false;
		}

		public override bool Enabled
		{
			get => base.Enabled;
			set 
			{ 
				_button.Enabled = value;
				base.Enabled = value; 
			}
		}

		protected override Task Execute(IWorkspace workspace)
		{
			// Nothing happens unless a workspace is loaded; after a sheet is added, UpdateUI
			// re-evaluates the manager's workspace.
			if (workspace.IsLoaded)
			{
				var sheetPlugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.TXRecordingInfoheetSheet");
				if (sheetPlugin != null)
					workspace.AddNewSheet(sheetPlugin, true);
				UpdateUI(Manager.Workspace);
			}
        
              return Task.FromResult(0);
		} 
	}
}
