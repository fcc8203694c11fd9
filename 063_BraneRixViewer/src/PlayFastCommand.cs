/*
 * Toggles looped playback from a menu item and a toolbar button, kept in step through the
 * overridden Checked and Enabled. Execute switches the workspace's PlayBackMode between PlayLoop
 * and Stop, and the UI is refreshed after each switch, on every PlayBackModeChanged event and when
 * the active document changes. The command is enabled only for a loaded, non-overview signal sheet
 * and checked while the mode is PlayLoop.
 */
using BraneRix.ComponentModel;
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel.Utilities;
using BraneRix.DataEngine;
using BraneRix.Viewer.Properties;

namespace BraneRix.Viewer
{
    public class PlayFastCommand : MenuCommand
    {
        private ToolStripButton _button;

        public PlayFastCommand(IWorkspace workspace, ToolStripMenuItem item, ToolStripButton button)
            : base(item)
        {
            this._button = button;
            this._button.Click += OnButtonClick;
            workspace.PlayBackModeChanged += OnPlaymodeChanged;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            this.Invoke();
        }

        public override void Close()
        {
            base.Close();
            this._button.Click -= OnButtonClick;
        }

        protected override void Execute(IWorkspace workspace)
        {
            // From Stop or PlayRealTime looping starts; from any other mode, e.g. PlayLoop,
            // playback stops, so a second invocation returns to Stop.
            if ((workspace.PlayBackMode == PlayBackMode.Stop) ||
                (workspace.PlayBackMode == PlayBackMode.PlayRealTime))
            {
                workspace.PlayBackMode = PlayBackMode.PlayLoop;
            }
            else
            {
                workspace.PlayBackMode = PlayBackMode.Stop;
            }

            // Refreshes from Manager.Workspace rather than the parameter.
            this.UpdateUI(Manager.Workspace);
        }

        public override void ActiveDocumentChanged(ISheet newDocument, ISheet oldDocument)
        {
            base.UpdateUI();
        }

        protected override void UpdateUI(IWorkspace workspace)
        {
            ISignalSheet sheet = workspace.ActiveSignalSheet;

            // All three checks must pass; otherwise the command is both unchecked and disabled.
            if ((sheet != null) && !sheet.IsOverviewSheet && sheet.IsLoaded)
            {
                this.Enabled = true;

                if (workspace.PlayBackMode == PlayBackMode.PlayLoop)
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

        public override bool Checked
        {
            get
            {
                return base.Checked;
            }
            set
            {
                base.Checked = value;
                // Writing the button too keeps the toolbar's pressed state matching the menu check
                // mark.
                this._button.Checked = value;
            }
        }

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                this._button.Enabled = value;
            }
        }

        private void OnPlaymodeChanged(object sender, EventArgs e)
        {
            this.UpdateUI(Manager.Workspace);
        }
    }
}
