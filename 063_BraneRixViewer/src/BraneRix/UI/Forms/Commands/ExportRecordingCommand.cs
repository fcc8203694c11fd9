/*
 * Exports the loaded recording. Execute fills an ExportBridge with the workspace and its recording
 * and passes it to the export dialog. It asks before overwriting when the bridge reports that may
 * happen, then opens a progress dialog that works from the same bridge. UpdateUI enables the
 * command only while a recording is loaded and at least one format plugin exists.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms.Dialogs;

namespace BraneRix.UI.Forms.Commands
{
	public class ExportRecordingCommand : BraneRix.Viewer.MenuCommand
	{
		public ExportRecordingCommand(ToolStripMenuItem menuItem) : base(menuItem)
		{
		}

		protected override void Execute(IWorkspace workspace)
		{
			ExportBridge bridge = new ExportBridge();
			bridge.Workspace = workspace;
			bridge.Recording = workspace.Recording;

			// The dialog is expected to fill the bridge's Export, Signals and MayOverwrite; any
			// result other than OK ends the command.
			if (workspace.Dialogs.Show(DialogID.ExportDialog, bridge) == DialogResult.OK)
			{
				IWin32Window parentWindow = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
				if (bridge.MayOverwrite)
				{
					if (MessageBox.Show(parentWindow, BraneRix.Viewer.Resources.Strings.OverwriteWarning, BraneRix.Viewer.Resources.Strings.ExportCaption, MessageBoxButtons.YesNo, 	
						MessageBoxIcon.Warning) == DialogResult.No)
					{
						return;
					}
				}
				// An export needs both a chosen exporter and at least one signal; otherwise
				// nothing further opens.
				if (bridge.Export != null && bridge.Signals.Length > 0)
				{
					ExportProgressDialog export = new ExportProgressDialog(bridge);
					export.TopMost = true;
					// Show, not ShowDialog, so Execute returns without waiting for the progress
					// dialog to close.
					export.Show(parentWindow);
				}
			}
		}

        void OnActionListChanged(object sender, EventArgs e)
        {
            base.UpdateUI();
        }

		protected override void UpdateUI(IWorkspace workspace)
		{
			if(!workspace.IsLoaded)
			{
				this.Enabled = false;
				return;
			}
		
			IPlugin[] pls = workspace.Application.Plugins.FindByType(BraneRix.ComponentModel.PluginType.Format);
			this.Enabled = pls.Length > 0;
		}
	}
}
