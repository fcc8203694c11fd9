/*
 * Exports the loaded recording. A dialog fills in an export request, and an overwrite warning can
 * cancel it. A topmost, non-modal progress dialog then runs the export when an exporter is chosen
 * and at least one signal is selected. The command is enabled only when a loaded workspace has at
 * least one recording-export plugin.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Forms.Dialogs;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUI;

namespace Lorvitor.Dalbevik.Commands
{
	public class ExportRecordingCommand : MenuCommand
	{
		public ExportRecordingCommand(ToolStripMenuItem menuItem)
          : base(menuItem)
		{
		}

		protected override Task Execute(IWorkspace workspace)
		{
			var request = new ExportBridge() { Workspace = workspace, Recording = workspace.Recording };
			if (workspace.Dialogs.Show(DialogID.RecordingExport, request) == DialogResult.OK)
			{
				IWin32Window parent = workspace.GetService(typeof(IWin32Window)) as IWin32Window;
				// Answering No to the overwrite warning stops before any progress dialog appears.
				if (request.MayOverwrite)
				{
					if (MessageBoxEx.Show(parent, Strings.OverwriteWarning, Strings.ExportCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
						return Task.FromResult(0);
				}

				if (request.Export != null)
				{
					// When no exporter is chosen or there are zero signals, the command ends
					// without showing anything.
					if (request.Signals.Length > 0)
					{
						Form dialog = new ExportProgressDialog(request);
                        dialog.TopMost = true;
						dialog.Show(parent);
					}
				}
			}
			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if (!workspace.IsLoaded)
			{
				Enabled = false;
				return;
			}

			var plugins = workspace.Application.Plugins.FindByType(PluginType.RecordingExport);
			Enabled = plugins.Length > 0;
		}
	}
}
