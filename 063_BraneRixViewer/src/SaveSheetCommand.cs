using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	/// <summary>
	/// A command to save the current sheet.
	/// </summary>
	public class SaveSheetCommand : MenuCommand
	{
		private ToolStripButton _button;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SaveSheetCommand(ToolStripMenuItem menuItem,
				ToolStripButton button)
			: base(menuItem)
		{
			_button = button;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			// Sheets that are not savable are ignored.
			ISavableSheet sheet = workspace.ActiveSheet as ISavableSheet;
			if (sheet != null)
			{
				sheet.Save();
			}
		}

		/// <summary>
		/// Update the UI.
		/// </summary>
		/// <param name="workspace">The current workspace.</param>
		protected override void UpdateUI(IWorkspace workspace)
		{
			ISavableSheet sheet = workspace.ActiveSheet as ISavableSheet;
			// Enabled only while the active savable sheet has unsaved changes.
			if (sheet != null && sheet.IsDirty)
				Enabled = true;
			else
				Enabled = false;

			base.UpdateUI(workspace);
		}

		/// <summary>
		/// Called whenever the active document changes.
		/// </summary>
		public override void ActiveDocumentChanged(ISheet inNewSheet,
			ISheet inOldSheet)
		{
			ISavableSheet newSheet = inNewSheet as ISavableSheet;
			ISavableSheet oldSheet = inOldSheet as ISavableSheet;

			// Subscribing to the new sheet and unsubscribing from the old keeps the enabled state
			// tracking only the active sheet's dirty state.
			if (newSheet != null)
			{
				newSheet.DirtyChanged +=
					new System.EventHandler(OnDirtyChanged);
			}

			if (oldSheet != null)
			{
				oldSheet.DirtyChanged -=
					new System.EventHandler(OnDirtyChanged);
			}

			base.ActiveDocumentChanged(inNewSheet, inOldSheet);
		}

		private void OnDirtyChanged(object sender, System.EventArgs args)
		{
			base.UpdateUI();
		}

		/// <summary>
		/// Keeps the toolbar button in step with the menu item.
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
				_button.Enabled = value;
			}
		}
	}
}
