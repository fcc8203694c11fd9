/*
 * Shows a study download from an IDrarovelClient with progress, then unpacks it. On load it
 * subscribes to the client's progress and completion events and starts a 500 ms timer, and the
 * first tick starts DownloadStudyAsync, so the form is on screen before any event arrives.
 * Progress events are passed to the UI thread through BeginInvoke. On completion it fetches and
 * unpacks scoring when the task has a score document id, unpacks the study, and closes with OK; a
 * cancel, an error or an exception closes it with Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using log4net;
using Lorvitor.CloudConnector.Drarovel.Model;
using BraneRix.CommonStrings;

namespace Lorvitor.CloudConnector.Drarovel
{
    public class DrarovelDownloadDialog : Form
    {
        private StudyTask _studyTask;
        private IDrarovelClient _client;
        private IContainer components;
        private ProgressBar _downloadProgressBar;
        private Label _downloadingProgressLabel;
        private Button _cancelButton;
        private Label _detailsLabel;
        private Timer _startTimer;
        private static ILog _logger = LogManager.GetLogger(typeof(DrarovelDownloadDialog));

        public DrarovelDownloadDialog(StudyTask studyTask, IDrarovelClient client)
        {
            InitializeComponent();
            _studyTask = studyTask;
            _client = client;
        }

        private void DrarovelDownloadDialog_Load(object sender, EventArgs e)
        {
            // With no task the form closes with Cancel before any handler is attached or the timer
            // starts.
            if (_studyTask == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            _client.DownloadFileProgressChanged += _study_DownloadProgressChanged;
            _client.DownloadFileCompleted += _study_DownloadCompleted;

            _startTimer.Start();
        }

        void _study_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            try
            {

                // The event may be raised off the UI thread, so the control update is queued to
                // it; if queuing fails the error is only logged.
                BeginInvoke(new Action<double, long, long>(UpdateProgress), e.ProgressPercentage, e.BytesReceived,
                            e.TotalBytesToReceive);
            }
            catch (Exception ex)
            {
                _logger.Error("Error updating download progress.", ex);
            }
        }

        void _study_DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            try
            {
                // e.Error is null when the download was only cancelled, so the log entry may carry
                // no exception.
                if (e.Cancelled || e.Error != null)
                {
                    _logger.Error("Study download failed or was cancelled.", e.Error);
                    CancelDialog();
                    return;
                }
                // Scoring is fetched only when there is a score document id, and the same test
                // guards UncompressScoring below so the two stay paired.
                if (!string.IsNullOrEmpty(_studyTask.ScoreDataDocumentId))
                {
                    _client.DownloadScoring(_studyTask);
                }
                // Only switches the label and the marquee bar on the UI thread; the unpacking
                // itself runs next, inside this handler.
                BeginInvoke(new Action(Decompress));
                _studyTask.Location.UncompressStudy();
                if (!string.IsNullOrEmpty(_studyTask.ScoreDataDocumentId))
                {
                    _studyTask.Location.UncompressScoring();
                }
                BeginInvoke(new Action(CloseDialog));
            }
            catch (Exception ex)
            {
                // If any step fails it is logged, and the dialog closes with Cancel.
                _logger.Error("Error compleating download.", ex);
                CancelDialog();
            }
        }

        private void CancelDialog()
        {
            try
            {
                // Close is queued to the UI thread; BeginInvoke throws InvalidOperationException
                // when the window handle no longer exists, which is caught and logged.
                BeginInvoke(new Action(() =>
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }));
            }
            catch (InvalidOperationException ex)
            {
                _logger.Error("Error closing download dialog.", ex);
            }
        }

        private void CloseDialog()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void Decompress()
        {
            _detailsLabel.Text = Strings.Uncompressing;
            _downloadProgressBar.Style = ProgressBarStyle.Marquee;
        }


        private void UpdateProgress(double progress, long bytesReceived, long totalBytesReceived)
        {
            // The percentage is truncated to a whole number for the bar.
            _downloadProgressBar.Value = (int)progress;
            _detailsLabel.Text = string.Format(Strings.UpdateProgressInMB, BytesToMegabytes(bytesReceived), BytesToMegabytes(totalBytesReceived));
        }

        private double BytesToMegabytes(long bytes)
        {
            // Divides by 1024 squared, so 5,242,880 bytes gives 5.0 MB.
            return bytes / (double)Math.Pow(1024, 2);
        }

        private void _startTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so that the download is started only once.
            _startTimer.Stop();
            
            _client.DownloadStudyAsync(_studyTask);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // components owns the start timer, so disposing it also disposes the timer.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DrarovelDownloadDialog));
            _downloadProgressBar = new ProgressBar();
            _downloadingProgressLabel = new Label();
            _cancelButton = new Button();
            _detailsLabel = new Label();
            _startTimer = new Timer(components);
            SuspendLayout();
            // 
            // _downloadProgressBar
            // 
            resources.ApplyResources(_downloadProgressBar, "_downloadProgressBar");
            _downloadProgressBar.Name = "_downloadProgressBar";
            // 
            // _downloadingProgressLabel
            // 
            resources.ApplyResources(_downloadingProgressLabel, "_downloadingProgressLabel");
            _downloadingProgressLabel.Name = "_downloadingProgressLabel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _detailsLabel
            // 
            resources.ApplyResources(_detailsLabel, "_detailsLabel");
            _detailsLabel.Name = "_detailsLabel";
            // 
            // _startTimer
            // 
            _startTimer.Interval = 500;
            _startTimer.Tick += _startTimer_Tick;
            // 
            // DrarovelDownloadDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            Controls.Add(_detailsLabel);
            Controls.Add(_cancelButton);
            Controls.Add(_downloadingProgressLabel);
            Controls.Add(_downloadProgressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DrarovelDownloadDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += DrarovelDownloadDialog_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
