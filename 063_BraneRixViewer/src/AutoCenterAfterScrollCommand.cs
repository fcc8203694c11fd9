using System;
using BraneRix.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Center the signals after each scroll
	/// </summary>
	public class AutoCenterAfterScrollCommand : SignalSheetPropertiesCommand
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="menuItem">Menu item to insert.</param>
		public AutoCenterAfterScrollCommand(System.Windows.Forms.ToolStripMenuItem menuItem)
			: base(menuItem)
		{
		}

		/// <summary>
		/// Callback after receiving the command.
		/// </summary>
		public override void Invoke()
		{
			ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
			// Invoke is overridden to toggle directly, so this path does not go through Execute;
			// both dereference the sheet without a null check.
			sheet.AutoCenterAfterScroll = !sheet.AutoCenterAfterScroll;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void Execute(IWorkspace workspace)
		{
			ISignalSheet sheet = Manager.Workspace.ActiveSignalSheet;
			sheet.AutoCenterAfterScroll = !sheet.AutoCenterAfterScroll;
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
			ISignalSheet sheet = workspace.ActiveSignalSheet;
			// A sheet with no signals has nothing to centre, so the toggle is disabled.
			if (sheet == null || sheet.Signals.Length == 0)
			{
				//sheet can be null when a sheet is not opened.
				base.Enabled = false;
				return;
			}

			// Checked mirrors the sheet's setting each time the UI is refreshed.
			Checked = sheet.AutoCenterAfterScroll;
			Enabled = true;
		}
	}
}
