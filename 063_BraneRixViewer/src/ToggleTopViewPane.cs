/*
 * Toolbar toggle for the top dock of the active signal sheet's canvas. Clicks go through Invoke to
 * Execute, which flips TopDockOpen when a sheet and canvas exist. ActiveDocumentChanged shifts the
 * tool-dock subscription from the old sheet's canvas to the new one, so outside dock changes
 * refresh the button. UpdateUI enables the button for any active signal sheet and checks it when
 * the top dock is open.
 */
using System;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	public class ToggleTopViewPane : Command
    {
		ToolStripButton _button;

		public ToggleTopViewPane(IWorkspace workspace, ToolStripButton button)
		{
			_button = button;
        	_button.Click += new EventHandler(OnButtonClick);
		}

		void OnButtonClick(object sender, EventArgs e)
		{
			Invoke();
 		}

		public override void Close()
		{
			_button.Click -= new EventHandler(OnButtonClick);
		}

      	protected override void Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			// Guards both the sheet and its canvas.
			if(sheet != null && sheet.SignalCanvas != null)
			{
				workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen = !workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen;
				// The refresh runs only when the dock was actually toggled.
				UpdateUI(Manager.Workspace);
			}
			
		}

		/// <summary>
		/// Subscribing to the new sheet comes first, then unsubscribing from the old; with the same
		/// sheet passed as both, the pair cancels and one subscription remains.
		/// </summary>
		public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
		{
			if(newDocument is ISignalSheet)
			{
				ISignalSheet sheet = (ISignalSheet)newDocument;
				if(sheet.SignalCanvas != null)
					sheet.SignalCanvas.ToolDockStatusChanged += new EventHandler(OnToolDockStatusChanged);
			}
			if(oldDocument is ISignalSheet)
			{
				ISignalSheet sheet = (ISignalSheet)oldDocument;
				if(sheet.SignalCanvas != null)
					sheet.SignalCanvas.ToolDockStatusChanged -= new EventHandler(OnToolDockStatusChanged);
			}

			// Refreshes once subscriptions have moved so the button reflects the new sheet.
			base.UpdateUI();
		}

		/// <summary>
		/// Reacts to dock changes reported by the current canvas by refreshing Enabled and Checked.
		/// </summary>
		void OnToolDockStatusChanged(object sender, EventArgs e)
		{
			base.UpdateUI();
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			bool hasSignalSheet = workspace.ActiveSignalSheet != null;
			// Enabled needs only an active signal sheet, so a sheet without a canvas leaves the
			// button enabled while Execute's guard makes the click do nothing.
			if(hasSignalSheet)
				this.Enabled = true;
			else
				this.Enabled = false;


			// Checked needs a sheet, a canvas and an open top dock; for example, a sheet whose
			// canvas is null gives Enabled true but Checked false.
			if(hasSignalSheet && workspace.ActiveSignalSheet.SignalCanvas != null && workspace.ActiveSignalSheet.SignalCanvas.TopDockOpen)
				this.Checked = true;
			else 
				this.Checked = false;
		}

		public override bool Checked
		{
			get
			{
				return _button.Checked;
			}
			set
			{
				_button.Checked = value;
			}
		}

		public override bool Enabled
		{
			get
			{
				return _button.Enabled;
			}
			set
			{
				_button.Enabled = value;
			}
		}

		void OnPlaymodeChanged(object sender, EventArgs e)
		{
			this.UpdateUI(Manager.Workspace);
		}


		public override bool Visible
		{
			get
			{
				return _button.Visible;
			}
			set
			{
				_button.Visible = false;
			}
		}

		public override string Text
		{
			get
			{
				return _button.Text;
			}
			set
			{
				_button.Text = value;
			}
		}
    }
}
