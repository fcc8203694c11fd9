using System;
using System.Windows.Forms;
using log4net;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.Preferences;
using BraneRix.DataEngine;
using BraneRix.UI.Forms;
using BraneRix.UI.Core;
using BraneRix.Viewer.Resources;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Browse for a recording and open it.
	/// </summary>
	public class OpenRecordingCommand : MenuCommand
	{
		private static ILog _logger = LogManager.GetLogger(typeof(OpenRecordingCommand));

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="item">Menu item to insert.</param>
		public OpenRecordingCommand(System.Windows.Forms.ToolStripMenuItem item)
			: base(item)
		{
		}

		/// <summary>
		/// Updates the UI according to current application workspace state.
		/// </summary>
		/// <param name="workspace"></param>
		protected override void UpdateUI(IWorkspace workspace)
		{
			base.Enabled = true;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="workspace">The workspace the command is executing against.</param>
		protected override void Execute(IWorkspace workspace)
		{
			try
			{
				// Get the recording browser
				IRecordingBrowser browser =
					(IRecordingBrowser)workspace.GetService(typeof(IRecordingBrowser));

				// A null result means the user cancelled browsing, and nothing is opened.
				IScanResult scanResult = browser.BrowseForRecording();
				if (scanResult != null)
				{
					// With a recording already loaded the application opens the new one, otherwise
					// it opens in this workspace.
					if (workspace.IsLoaded)
						workspace.Application.Open(scanResult);
					else
						workspace.Open(scanResult);
				}

				// This status is checked even after a cancelled browse, so a previous failed open
				// can bring up the message again.
				if (workspace.OpenStatus == OpenStatus.OpenFailed)
				{
					MessageBox.Show(null, CommonStrings.Strings.CantOpenRecordingBecauseInUseElseWhere, CommonStrings.Strings.CantOpenRecording, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception exc)
			{
				// Any failure is shown as a generic warning rather than ending the application;
				// the exception is logged only when the workspace is not null.
				System.Windows.Forms.MessageBox.Show(Strings.CouldNotOpenRecording,
													 Strings.WarningCaption,
													 System.Windows.Forms.MessageBoxButtons.OK,
													 System.Windows.Forms.MessageBoxIcon.Warning);

				if (workspace != null)
					_logger.Error("Error when opening recording", exc);
			}
		}
	}
}
