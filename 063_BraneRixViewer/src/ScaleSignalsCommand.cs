using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Auto scale the height of the channels.
	/// </summary>
	public class ScaleSignalsCommand : SignalSheetPropertiesCommand
	{
		/// <summary>
		/// Raised when the user Invokes the command.
		/// </summary>
		public event EventHandler OnCommandRun;

		private ToolStripButton _toolbarButton;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		/// <param name="button">Toolbar button associated with the command.</param>
		public ScaleSignalsCommand(ToolStripMenuItem menuItem,
				ToolStripButton button)
			: base(menuItem)
		{
			_toolbarButton = button;
			_toolbarButton.Click += new System.EventHandler(Click);
		}

		private void Click(object sender, EventArgs e)
		{
			Invoke();
		}

		/// <summary>
		/// Closes the command releasing the current workspace linked in to it.
		/// </summary>
		public override void Close()
		{
			base.Close();

			_toolbarButton.Click -= new System.EventHandler(Click);
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			if (sheet != null)
			{
				// One transaction makes the whole scaling a single undoable step.
				sheet.Workspace.ActionManager.BeginTransaction(Strings.AutoScaleSignals, string.Empty);

				sheet.SignalCanvas.ScaleSignals();

				sheet.Workspace.ActionManager.EndTransaction();

				// Listeners are told only after the transaction ends, with the sheet as sender.
				if (OnCommandRun != null)
					OnCommandRun(sheet, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			// Disabled when there is no sheet or it has no signals; setting base.Enabled directly
			// leaves the toolbar button in its previous state.
			if (sheet == null || sheet.Signals.Length == 0)
			{
				base.Enabled = false;
				return;
			}

			Enabled = true;
		}

		/// <summary>
		/// Gets or sets whether the command is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				// The button is updated before the base so both end up with the same value.
				_toolbarButton.Enabled = value;
				base.Enabled = value;
			}
		}
	}
}
