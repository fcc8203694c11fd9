using System;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Preferences;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Arrange the signals by their channel order.
	/// </summary>
	public class ArrangeSignalsCommand : SignalSheetPropertiesCommand
	{
		/// <summary>
		/// Toolbar button that mirrors the menu item; its Click is routed through Invoke so both
		/// paths share the same execution logic.
		/// </summary>
		private System.Windows.Forms.ToolStripButton _button;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		/// <param name="button">Toolbar button associated with this command.</param>
		public ArrangeSignalsCommand(System.Windows.Forms.ToolStripMenuItem menuItem, System.Windows.Forms.ToolStripButton button)
			: base(menuItem)
		{
			_button = button;
			_button.Click += new System.EventHandler(OnButtonClick);
		}

		private void OnButtonClick(object sender, System.EventArgs e)
		{
			Invoke();
		}

		/// <summary>
		/// Closes the command releasing the current workspace linked in to it.
		/// </summary>
		public override void Close()
		{
			base.Close();
			_button.Click -= new System.EventHandler(OnButtonClick);
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			if (sheet != null)
			{
				// Wrapping the arrange in one transaction makes the whole rearrangement a single
				// undoable step with this description.
				sheet.Workspace.ActionManager.BeginTransaction(Strings.ArrangeSignals, string.Empty);

				sheet.SignalCanvas.ArrangeSignals();

				sheet.Workspace.ActionManager.EndTransaction();
			}
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		protected override void UpdateUI(IWorkspace workspace)
		{
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			// With no sheet, canvas or views there is nothing to arrange, so the command is
			// disabled but the button stays visible.
			if (sheet == null || sheet.SignalCanvas == null || sheet.SignalCanvas.Views.Length == 0)
			{
				Enabled = false;
				_button.Visible = true;
				return;
			}

			// Bordered or auto-arranged sheets position their traces themselves, so manual
			// arranging is disabled and the button hidden.
			if (sheet.IsBordered || sheet.AutoArrangeSignals)
			{
				Enabled = false;
			}
			else
			{
				Enabled = true;
			}

			_button.Visible = Enabled;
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
				base.Enabled = value;
				// Keeps the toolbar button's enabled state in step with the menu item on every
				// change.
				_button.Enabled = value;
			}
		}
	}
}
