/*
 * Opens the settings sheet from a menu item. Execute finds the sheet plugin registered as
 * "BraneRix.SettingsSheet", adds it as a new sheet if it exists, and then refreshes the UI.
 * Execute returns an already completed task, so all of its work runs synchronously. The menu text
 * is set from Strings.Settings at construction.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Commands;
using BraneRix.CommonStrings;
using System.Resources;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
	public class SettingsSheetCommand : MenuCommand
	{
		private ToolStripButton _button;
		/// <summary>
		/// Chains to the main constructor with no workspace; neither constructor keeps the
		/// workspace.
		/// </summary>
		public SettingsSheetCommand(ToolStripMenuItem menuItem) : this(null, menuItem) { }
		public SettingsSheetCommand(IWorkspace workspace, ToolStripMenuItem menuItem)
            : base(menuItem)
        {
			menuItem.Text = Strings.Settings;
		}
		private void OnButtonClick(object sender, EventArgs e)
		{
			Invoke();
		}
		public override void Close()
        {
			base.Close();
		}

		protected override System.Threading.Tasks.Task Execute(IWorkspace workspace)
		{
			// When no plugin is registered under this name, nothing opens but the UI is still
			// refreshed.
			ISheetPlugin plugin = workspace.Application.SheetPlugins.FindSheet("BraneRix.SettingsSheet");
			if (plugin != null)
				workspace.AddNewSheet(plugin, true);
			UpdateUI(Manager.Workspace);
			return System.Threading.Tasks.Task.CompletedTask;
		}

		private void OnToolDockStatusChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }
	}
}
