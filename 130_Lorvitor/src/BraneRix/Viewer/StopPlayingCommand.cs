/*
 * Stops playback on the active sheet by setting its playback mode to None, and shows the menu item
 * checked while the active signal sheet is not playing. The command follows the active document:
 * on each change it moves its PlayBackModeChanged subscription from the old playback sheet to the
 * new one. This way, mode changes made elsewhere also refresh the check mark.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.Viewer
{
	/// <summary>
	/// Implements a StopPlayingCommand.
	/// </summary>
	public class StopPlayingCommand : MenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the command class.
		/// </summary>
		/// <param name="workspace"></param>
		/// <param name="item"></param>
		public StopPlayingCommand(IWorkspace workspace, ToolStripMenuItem item) :
			base(item) 
		{
		}

		/// <summary>
		/// Invokes the command.
		/// </summary>
		protected override void Execute(IWorkspace workspace)
		{
			IPlaybackSheet playbackSheet = workspace.ActiveSheet as IPlaybackSheet;
			playbackSheet.PlayBackMode = PlayBackMode.None;
		}

		/// <summary>
		/// Updates the command UI.
		/// </summary>
        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet layoutSheet = workspace.ActiveSignalSheet;

            if (layoutSheet != null)
            {
                Enabled = true;
                // Checked means stopped: mode None checks the item, and any other mode clears it.
                if (((IPlaybackSheet)layoutSheet).PlayBackMode == PlayBackMode.None)
                {
                    Checked = true;
                }
                else
                {
                    Checked = false;
                }
            }
            else
            {
                Checked = false;
                Enabled = false;
            }
        }

		private void OnPlayBackModeChanged(object sender, EventArgs e)
		{
			UpdateUI(Manager.Workspace);
		}

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            IPlaybackSheet oldSheet = oldDocument as IPlaybackSheet;
            IPlaybackSheet newSheet = newDocument as IPlaybackSheet;
            
            if (newSheet != null)
            {
                // Each active playback sheet gets this handler, and it is removed when another
                // sheet becomes active. Only the current sheet's mode changes reach this command.
                newSheet.PlayBackModeChanged += new EventHandler(OnPlayBackModeChanged);
            }
            if (oldSheet != null)
            {
                oldSheet.PlayBackModeChanged -= new EventHandler(OnPlayBackModeChanged);
            }
            UpdateUI();
        }
	}
}
