/*
 * Shows one cloud progress bar for a download and keeps the dialog open until the bar's task
 * finishes. The constructor builds the bar from the supplied args, docks it into the panel and
 * listens for its TaskCompleted event. That handler sets _downloadComplete and reveals the close
 * button on the UI thread. Until then, OnFormClosing cancels every close request, whether it comes
 * from Escape or the button.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Lorvitor.ComponentModel.Cloud;
using BraneRix.UI.Core.Dialogs;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class LorvitorCloudDownloadSignalsDialog : BaseDialog
    {
        /// <summary>
        /// Stays false until the progress task ends, and OnFormClosing uses it to refuse closing.
        /// </summary>
        private bool _downloadComplete;

        public LorvitorCloudDownloadSignalsDialog(ILorvitorCloudProgressBarArgs args)
        {
            InitializeComponent();
            MainPanel.BackColor = System.Drawing.Color.White;

            _downloadComplete = false;

            LorvitorCloudProgressBarControl progressBar = new LorvitorCloudProgressBarControl(args);
            progressBar.TaskCompleted += TaskCompleted;

            AddProgressBar(progressBar);
        }

        private void TaskCompleted(object sender, Task<bool> e)
        {
            _downloadComplete = true;
            // The bar raises TaskCompleted from a task continuation, so this call may arrive off
            // the UI thread and is marshalled with BeginInvoke before it touches the button.
            if (InvokeRequired)
                BeginInvoke(new Action(UpdateButton));
            else
                UpdateButton();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
                // Returning true stops Escape from being processed further, even when
                // OnFormClosing then cancels the close.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void AddProgressBar(Control control)
        {
            _progressBarPanel.Controls.Add(control);
            int index = _progressBarPanel.Controls.IndexOf(control);
            if (index != -1)
                _progressBarPanel.Controls[index].Dock = DockStyle.Fill;
        }

        private void UpdateButton()
        {
            SuspendLayout();
            _closeButton.Visible = true;
            _closeButton.Enabled = true;
            ResumeLayout();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_downloadComplete)
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        private void _closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
