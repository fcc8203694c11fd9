/*
 * Runs an upload of a local recording folder in the background while the dialog shows its
 * progress, and lets the user retry after a failure or exit once an attempt finishes. The
 * constructor starts the first attempt at once through StartTask, which hands the task and its
 * progress reporter to a progress bar control placed in the panel. That control's TaskCompleted
 * event brings control back to TaskCompleted, which enables Exit and shows Retry unless the upload
 * returned true. Each retry replaces both the task and the progress bar.
 */
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel.Cloud;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Dialogs
{
    public partial class LorvitorCloudUploadRecordingDialog : Form
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(nameof(LorvitorCloudUploadRecordingDialog));

        private readonly string _serverPath;
        private readonly string _localFolderPath;
        private readonly string _medicalRecord;
        private readonly Func<string, IProgress<double>, Task<bool>> _uploadFunction;
        private Task<bool> _uploadTask;

        /// <summary>
        /// Result is read only after the status check passes, so it never blocks and never rethrows
        /// a fault or cancellation.
        /// </summary>
        public bool UploadSuccessful => _uploadTask.Status == TaskStatus.RanToCompletion && _uploadTask.Result;

        public LorvitorCloudUploadRecordingDialog(UploadRecordingArgs args)
        {
            InitializeComponent();

            _medicalRecord = args.MedicalRecord;
            _serverPath = args.ServerPath;
            _localFolderPath = args.LocalRecordingPath;
            _uploadFunction = args.UploadFunction;

            StartTask();
        }

        private void StartTask()
        {
            var progress = new Progress<double>();
            // The delegate runs on a thread-pool thread, and _uploadTask always holds the latest
            // attempt.
            _uploadTask = Task.Run(() => _uploadFunction(_localFolderPath, progress));

            var uploadProgressBar = new LorvitorCloudProgressBarControl(new UploadRecordingProgressBarArgs(_medicalRecord, _serverPath, _uploadTask, progress));

            uploadProgressBar.TaskCompleted += TaskCompleted;
            AddProgressBar(uploadProgressBar);
        }

        private void AddProgressBar(Control progressBarControl)
        {
            if (_progressPanel.Controls.Count > 0)
            {
                _progressPanel.Controls.Clear();
            }

            _progressPanel.Controls.Add(progressBarControl);
            // Index 0 is the control just added, because any earlier progress bar was cleared
            // first.
            _progressPanel.Controls[0].Dock = DockStyle.Fill;
        }

        private void TaskCompleted(object sender, Task<bool> e)
        {
            // Invoke runs the body on the thread that owns the form, so the buttons are changed
            // there whichever thread raised the event.
            this.Invoke((Action)(() =>
            {
                _exitButton.Enabled = true;

                if (e.Status == TaskStatus.RanToCompletion && e.Result)
                {
                    return;
                }

                if (e.Status == TaskStatus.Faulted && e.Exception != null)
                {
                    Logger.Error("Exception caught when uploading recording", e.Exception);
                }

                _retryButton.Visible = true;
                _retryButton.Enabled = true;
            }));
        }

        private void _retryButton_Click(object sender, EventArgs e)
        {
            _retryButton.Enabled = false;
            _retryButton.Visible = false;
            StartTask();
            // Exit stays disabled until the new attempt completes.
            _exitButton.Enabled = false;
        }

        private void _exitButton_Click(object sender, EventArgs e)
        {
            // If the upload did not succeed, DialogResult is left as it is.
            if (UploadSuccessful)
            {
                DialogResult = DialogResult.OK;
            }

            this.Close();
        }
    }
}
