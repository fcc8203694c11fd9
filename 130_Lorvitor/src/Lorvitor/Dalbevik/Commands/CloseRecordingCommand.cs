/*
 * Closes the current recording from a menu item or from either of two toolbar buttons, and all
 * three routes run the same Execute. Execute first stops an active recording through the device UI
 * handler and switches every playback sheet to disconnected. It then asks for confirmation if the
 * recording is online, asks for the study type, and finally either exits the application or closes
 * the recording and starts a new one, as the app service decides. UpdateUI ties Enabled to whether
 * the workspace is loaded, and the Enabled setter passes that on to the two buttons.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using Lorvitor.ApplicationModel;
using Lorvitor.Dalbevik.Resources;
using BraneRix.UI.Core;
using BraneRix.UI.Forms;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.Dalbevik.Controls;
using BraneRix.UI.Forms.Dialogs;


namespace Lorvitor.Dalbevik.Commands
{
	public class CloseRecordingCommand : MenuCommand
	{
		readonly ToolStripButton _bottomCloseButton;
		readonly ToolStripButton _toolStripMenuCloseButton;

		/// <summary>
		/// Initialize a new instance of the CloseRecordingCommand class
		/// </summary>
		public CloseRecordingCommand(ToolStripMenuItem menuItem, ToolStripButton bottomCloseButton, ToolStripButton toolStripMenuCloseButton)
			: base(menuItem)
		{
			_toolStripMenuCloseButton = toolStripMenuCloseButton;
			_bottomCloseButton = bottomCloseButton;
			// Both buttons start hidden until the Enabled setter first runs.
			_toolStripMenuCloseButton.Click += OnToolStripMenuCloseButtonClick;
			_toolStripMenuCloseButton.Visible = false;
			_bottomCloseButton.Click += OnBottomCloseButtonClick;
			_bottomCloseButton.Visible = false;
        }
        

		void OnToolStripMenuCloseButtonClick(object sender, System.EventArgs e)
		{
			Execute(Manager.Workspace);
		}

		void OnBottomCloseButtonClick(object sender, System.EventArgs e)
		{
			Execute(Manager.Workspace);

		}

		public override void Close()
		{
			base.Close();
			// Unhooks the click handlers so the buttons stop calling this command once it is
			// closed.
			_toolStripMenuCloseButton.Click -= OnToolStripMenuCloseButtonClick;
			_bottomCloseButton.Click -= OnBottomCloseButtonClick;
		}

		protected override Task Execute(IWorkspace workspace)
		{
			IAppService appService = (IAppService)workspace.GetService(typeof(IAppService));
			// Nothing is closed when there is no app service or when the workspace must never
			// prompt the user.
			if (appService == null)
				return Task.FromResult(0);

			if (workspace.NeverAskUser)
				return Task.FromResult(0);

			if (workspace.DeviceStatus == DeviceStatus.Recording)
			{
				var deviceUIHandler = workspace.GetService(typeof(IDeviceUIHandler)) as IDeviceUIHandler;
				if (deviceUIHandler != null && workspace.Recording != null)
				{
					// The close is abandoned if stopping fails or the device still reports
					// recording afterwards.
					if (deviceUIHandler.StopRecording(false, true, false) &&
						!workspace.CurrentDevice.IsRecording())
					{
						foreach (var sheet in workspace.Sheets)
						{
							var playbackSheet = sheet as IPlaybackSheet;
							if (playbackSheet != null)
								playbackSheet.PlayBackMode = PlayBackMode.Disconnected;
						}
					}
					else
					{
						return Task.FromResult(0);
					}
				}
			}

			// Only an online recording needs confirmation, and declining leaves it open.
			if (workspace.Recording != null && workspace.Recording.Signals.IsOnline(true) && !appService.AskUserIfHeWantsToCloseOnlineRecording())
				return Task.FromResult(0);

			appService.AskUserForStudyType();

            if (appService.ExitOnRecordingClose)
			{
				appService.ExitApplication();
				return Task.FromResult(0);
			}

			// Reached only when the app service is not set to exit on close.
			appService.CloseRecordingAndCreateNew();
			return Task.FromResult(0);
		}

		protected override void UpdateUI(IWorkspace workspace)
		{
			if (workspace.IsLoaded)
			{
                Enabled = true;
                return;
			}

			Enabled = false;
		}

		public override bool Enabled
		{
			get => base.Enabled;
			set
			{
				base.Enabled = value;
				_toolStripMenuCloseButton.Visible = value;
				_bottomCloseButton.Enabled = value;
				// The bottom button stays visible even while disabled, whereas the menu-strip
				// button is hidden whenever the command is disabled.
				_bottomCloseButton.Visible = true;
               
            }
		}

	}
}
