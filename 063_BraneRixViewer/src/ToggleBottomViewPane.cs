/*
 * Toolbar toggle for the bottom dock of the active signal sheet's canvas. Clicks go through Invoke
 * to Execute, which flips BottomDockOpen and refreshes the button. ActiveDocumentChanged moves the
 * subscription to the canvas's tool-dock event from the old sheet to the new one, so dock changes
 * made elsewhere also refresh the button. UpdateUI enables the button when an active sheet has a
 * canvas and checks it when that dock is open.
 */
using System;
using BraneRix.UI.Core;
using BraneRix.ComponentModel;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
	public class ToggleBottomViewPane : Command
    {
		ToolStripButton _button;

		public ToggleBottomViewPane(IWorkspace workspace, ToolStripButton button)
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
			workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen = !workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen;
			// Refreshing right after the flip makes Checked follow the new dock state at once.
			UpdateUI(Manager.Workspace);
		}

		/// <summary>
		/// The new sheet is subscribed before the old one is unsubscribed; if both are the same
		/// sheet, the += and -= cancel, leaving its earlier subscription in place.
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

			// Refreshes after the subscriptions move, so the button shows the new sheet's dock
			// state.
			base.UpdateUI();
		}

		/// <summary>
		/// Keeps Enabled and Checked in step when the current canvas reports a dock change.
		/// </summary>
		void OnToolDockStatusChanged(object sender, EventArgs e)
		{
			base.UpdateUI();
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			bool hasSignalSheet = workspace.ActiveSignalSheet != null;
			if(hasSignalSheet && workspace.ActiveSignalSheet.SignalCanvas != null)
				this.Enabled = true;
			else
				this.Enabled = false;


			// Needs the same sheet and canvas as Enabled, plus an open dock; with no active sheet
			// both Enabled and Checked end up false.
			if(hasSignalSheet && workspace.ActiveSignalSheet.SignalCanvas != null && workspace.ActiveSignalSheet.SignalCanvas.BottomDockOpen)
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
