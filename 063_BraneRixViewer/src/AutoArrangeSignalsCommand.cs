using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Automatically arrange the traces when the intersignal spacing is changed.
	/// </summary>
	public class AutoArrangeSignalsCommand : SignalSheetPropertiesCommand
	{
		private ToolStripButton _toolbarButton;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		/// <param name="button">Toolbar button</param>
		public AutoArrangeSignalsCommand(ToolStripMenuItem menuItem, ToolStripButton button)
			: base(menuItem)
		{
			_toolbarButton = button;
			// The handler added here is removed in Close; both use the same method so the delegate
			// removal matches.
			_toolbarButton.Click += new System.EventHandler(_toolbarButton_Click);
		}

		private void _toolbarButton_Click(object sender, EventArgs e)
		{
			Invoke();
		}

		/// <summary>
		/// Closes the command releasing the current workspace linked in to it.
		/// </summary>
		public override void Close()
		{
			base.Close();

			_toolbarButton.Click -= new EventHandler(_toolbarButton_Click);
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
			if (sheet != null)
			{
				// Toggles the sheet setting; UpdateUI is then called so the checked state reflects
				// the new value straight away.
				sheet.AutoArrangeSignals = !sheet.AutoArrangeSignals;
				UpdateUI();
			}
		}

		private void OnAutoArrangeTracesChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}
		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
			// An unloaded workspace or no active sheet disables the command; Checked is then left
			// at its last value.
			if (!workspace.IsLoaded || sheet == null)
			{
				Enabled = false;
			}
			else
			{
				Checked = sheet.AutoArrangeSignals;
				// Bordered sheets cannot be arranged, so the toggle stays checked-or-not but
				// cannot be changed there.
				Enabled = !sheet.IsBordered;
			}

			//If it's a bordered sheet we cant arrange signals anyway,
			//so hide the button if we're looking at a bordered sheet,
			//otherwise we want it to be always visible unless its
			//disabled on a null sheet.
			if (sheet != null && sheet.IsBordered)
			{
				_toolbarButton.Visible = false;
			}
			else
			{
				_toolbarButton.Visible = true;
			}
		}

		/// <summary>
		/// Gets or sets whether the command is checked.
		/// </summary>
		public override bool Checked
		{
			get
			{
				// Checked and Enabled are stored only on the toolbar button, not on the base menu
				// item.
				return _toolbarButton.Checked;
			}
			set
			{
				_toolbarButton.Checked = value;
			}
		}
		/// <summary>
		/// Gets or sets whether the command is enabled.
		/// </summary>
		public override bool Enabled
		{
			get
			{
				return _toolbarButton.Enabled;
			}
			set
			{
				_toolbarButton.Enabled = value;
			}
		}
	}
}
