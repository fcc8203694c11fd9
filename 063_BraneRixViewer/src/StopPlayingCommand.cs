/*
 * Menu command that sets the workspace's PlayBackMode to Stop, enabled whenever a signal sheet is
 * active and checked while the mode is Stop. The state is refreshed on every PlayBackModeChanged
 * event, so the check follows mode changes made by other commands.
 */
using BraneRix.ComponentModel;
using System;
using System.Windows.Forms;

namespace BraneRix.Viewer
{
    public class StopPlayingCommand : MenuCommand
    {
        public StopPlayingCommand(IWorkspace workspace, ToolStripMenuItem item)
            : base(item)
        {
            workspace.PlayBackModeChanged += OnPlayBackModeChanged;
        }

        protected override void Execute(IWorkspace workspace)
        {
            workspace.PlayBackMode = PlayBackMode.Stop;
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;

            if (sheet != null)
            {
                this.Enabled = true;

                // Reads the mode through the sheet's own Workspace, not the parameter.
                if (sheet.Workspace.PlayBackMode == PlayBackMode.Stop)
                {
                    this.Checked = true;
                }
                else
                {
                    this.Checked = false;
                }
            }
            else
            {
                this.Checked = false;
                this.Enabled = false;
            }
        }

        private void OnPlayBackModeChanged(object sender, EventArgs e)
        {
            UpdateUI(Manager.Workspace);
        }
    }
}
