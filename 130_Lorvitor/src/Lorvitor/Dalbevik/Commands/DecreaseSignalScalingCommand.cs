/*
 * Drives its own menu item instead of deriving from MenuCommand. A click calls Execute, which
 * calls IncresePenDeflation on the view of the active signal. Enabled, Visible and Text read and
 * write the item itself, and the command is enabled only when the active signal sheet has an
 * active signal.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using BraneRix.UI.Core;

namespace Lorvitor.Dalbevik.Commands
{
	public class DecreaseSignalScalingCommand : Command
	{
		ToolStripMenuItem _item;

		public DecreaseSignalScalingCommand(ToolStripMenuItem item)
		{
			_item = item;
			_item.Click += OnItemClick;
		}

		public override void Close()
		{
			// Detaches the click handler so the item no longer triggers this command after it is
			// closed.
			_item.Click -= OnItemClick;
		}

		void OnItemClick(object sender, System.EventArgs e)
		{
			Execute(Manager.Workspace);
		}

		protected override Task Execute(IWorkspace workspace)
		{
			// The null-conditional check makes Execute do nothing when there is no active sheet or
			// no active signal.
			if (workspace.ActiveSignalSheet?.ActiveSignal != null)
				workspace.ActiveSignalSheet.SignalCanvas.GetView(workspace.ActiveSignalSheet.ActiveSignal).IncresePenDeflation();


			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			var sheet = workspace.ActiveSignalSheet;
			if (sheet == null || sheet.ActiveSignal == null)
			{
				Enabled = false; 
				return;
			}

			Enabled = true;
		}

		public override bool Checked
		{
			// Never reports checked, and assignments are ignored.
			get => false;
            set { }
		}

		public override bool Enabled
		{
			get => _item.Enabled;
            set => _item.Enabled = value;
        }

		public override bool Visible
		{
			get => _item.Visible;
            set => _item.Visible = value;
        }

		public override string Text
		{
			get => _item.Text;
            set => _item.Text = value;
        }
	}
}
