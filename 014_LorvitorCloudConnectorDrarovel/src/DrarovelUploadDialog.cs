/*
 * Asks whether to upload a study's scoring. Yes disables both buttons, subscribes to the client's
 * upload events, shows the progress bar and starts a 500 ms timer whose single tick marks the
 * study as scored, zips the scoring and calls UploadAsync. Progress is passed to the UI thread and
 * scaled against the client's UploadSize. Completion sets DialogResult to Yes, or to Abort on
 * error or cancel, and No sets No without uploading.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using log4net;
using Lorvitor.CloudConnector.Drarovel.Model;

namespace Lorvitor.CloudConnector.Drarovel
{
    public class DrarovelUploadDialog : Form
    {


        private StudyTask _study;
        private IDrarovelClient _client;
        private IContainer components;
        private Label label1;
        private Button _YesButton;
        private Button _noButton;
        private ProgressBar _uploadProgressBar;
        private Timer _startTimer;
        private static ILog _logger = LogManager.GetLogger(typeof(DrarovelUploadDialog));

        public DrarovelUploadDialog(StudyTask study, IDrarovelClient client)
        {
            _logger.Info("Creating dialog");
            _study = study;
            InitializeComponent();
            _client = client;

        }

        private void _YesButton_Click(object sender, EventArgs e)
        {
            _logger.Info("Yes button clicked");
            // Both buttons are disabled first so that a second click cannot start a second upload.
            _YesButton.Enabled = false;
            _noButton.Enabled = false;
            UploadStudy();
        }

        private void UploadStudy()
        {
            // With no study nothing starts, and both buttons stay disabled.
            if (_study != null)
            {
                _logger.Info("Hook up upload events");
                _client.UploadProgressChanged += _study_UploadProgressChanged;
                _client.UploadCompleted += _study_UploadCompleted;

                _uploadProgressBar.Visible = true;
                
                _startTimer.Start();

            }
        }

        private void _startTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so that the steps below run only once.
            _startTimer.Stop();

            _logger.Info("Start timer tick");

            _logger.Info("Mark study as scored");
            // Order matters: the study is marked scored and the scoring zipped before the upload
            // starts, all run here on the UI thread.
            _client.MarkAsScored(_study);
            _logger.Info("Zip scoring");
            // zip _study.Location + scoring
            _study.Location.ZipAvailableScoring();
            _logger.Info("Call client UploadAsync");
            _client.UploadAsync(_study);
        }


        void _study_UploadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            _logger.Debug("Upload completed");
            // Setting DialogResult on a modal form closes it, so an error or a cancel closes the
            // dialog with Abort.
            if (e.Error != null || e.Cancelled)
            {
                _logger.Error("Upload did not complete", e.Error);
                DialogResult = DialogResult.Abort;
                return;
            }
            BeginInvoke(new Action(FinishProgress));
            System.Threading.Thread.Sleep(1500);
           
            // Closes the dialog with Yes once the full bar has been queued and the 1500 ms wait is
            // over.
            DialogResult = DialogResult.Yes;
        }


        void _study_UploadProgressChanged(object sender, UploadProgressChangedEventArgs e)
        {
            _logger.Debug("Upload status changed");
            BeginInvoke(new Action<double, long, long>(UpdateProgress), e.ProgressPercentage, e.BytesSent, e.TotalBytesToSend);

        }

        private void FinishProgress()
        {
            _uploadProgressBar.Value = 100;
        }

        private void UpdateProgress(double progress, long bytesSent, long totalBytesToSend)
        {
            // Measured against the client's UploadSize, not totalBytesToSend. With UploadSize
            // 1000, bytesSent 960 leaves 40, under 50 (5%), so the bar shows 100; bytesSent 500
            // gives 50.
            if (bytesSent > _client.UploadSize || _client.UploadSize - bytesSent < _client.UploadSize * 0.05)
            {
                _uploadProgressBar.Value = 100;
            }
            else
            {
                _uploadProgressBar.Value = (int)((double)bytesSent / _client.UploadSize * 100);

            }

        }

        private void _noButton_Click(object sender, EventArgs e)
        {
            // Closes the dialog with No, and no upload events are attached.
            DialogResult = DialogResult.No;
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
            var resources = new ComponentResourceManager(typeof(DrarovelUploadDialog));
            label1 = new Label();
            _YesButton = new Button();
            _noButton = new Button();
            _uploadProgressBar = new ProgressBar();
            _startTimer = new Timer(components);
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // _YesButton
            // 
            resources.ApplyResources(_YesButton, "_YesButton");
            _YesButton.Name = "_YesButton";
            _YesButton.UseVisualStyleBackColor = true;
            _YesButton.Click += _YesButton_Click;
            // 
            // _noButton
            // 
            resources.ApplyResources(_noButton, "_noButton");
            _noButton.Name = "_noButton";
            _noButton.UseVisualStyleBackColor = true;
            _noButton.Click += _noButton_Click;
            // 
            // _uploadProgressBar
            // 
            resources.ApplyResources(_uploadProgressBar, "_uploadProgressBar");
            _uploadProgressBar.Name = "_uploadProgressBar";
            // 
            // _startTimer
            // 
            _startTimer.Interval = 500;
            _startTimer.Tick += _startTimer_Tick;
            // 
            // DrarovelUploadDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_uploadProgressBar);
            Controls.Add(_noButton);
            Controls.Add(_YesButton);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DrarovelUploadDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
