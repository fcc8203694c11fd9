/*
 * Copies one or more files on a BackgroundWorker while the form shows percent progress and the
 * current file name. Copy stores the sources and destination and starts the worker; DoWork calls
 * FileCopy, whose Progress events go through ReportProgress so the UI-thread handler can update
 * the controls. Cancel only asks the worker to stop, and the form closes itself when the worker
 * completes.
 */
using System;
using System.Windows.Forms;
using ComponentModel = BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Dialogs
{
    using CommonStrings = BraneRix.CommonStrings.Strings;
	/// <summary>
	/// Dialog used to perform and show progress of a file copy operation.
	/// </summary>
	public partial class FileCopyDialog : Form
	{
        /// <summary>
        /// FileCopyDialog default constructor.
		///</summary>
		public FileCopyDialog()
		{
            _fileCopy = new ComponentModel.FileCopy();
            // Subscribed before InitializeComponent; the handler only touches the worker once a
            // copy runs, which is after construction.
            _fileCopy.Progress += new EventHandler<ComponentModel.FileCopyArgs>(_fileCopy_Progress);
            InitializeComponent();
		}

        /// <summary>
        /// Determines if the file copy wss successful.
        /// </summary>
		public bool Success
		{
			get {return _success;}
			set {_success = value;}
		}

        private void _fileCopy_Progress(object sender, ComponentModel.FileCopyArgs e)
        {
            if (_backgroundWorker.CancellationPending)
            {
                // Sets e.Cancel so FileCopy is told that the user asked to stop.
                e.Cancel = true;
            }

            // Written on the worker thread and read by the ProgressChanged handler on the UI
            // thread.
            _currentFile = e.FileName;
            _backgroundWorker.ReportProgress((int)e.Progress);
        }

        /// <summary>
        /// Copies the source files the destination.
        /// </summary>
        /// <param name="sourceFiles">Files to copy.</param>
        /// <param name="destination">Destination to copy the file(s).</param>
        public void Copy(string[] sourceFiles, string destination)
        {
            // A call made while a copy is still running is ignored, so the fields in use are never
            // replaced mid-copy.
            if (!_backgroundWorker.IsBusy)
            {
                _sourceFiles = sourceFiles;
                _destination = destination;
                _backgroundWorker.RunWorkerAsync();
            }
        }


        private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // An empty source array takes neither branch and leaves Success at its previous value,
            // which is false for a new dialog.
            if (_sourceFiles.Length == 1)
            {
                _success = _fileCopy.Copy(_sourceFiles[0], _destination);
            }
            else if (_sourceFiles.Length > 1)
            {
                _success = _fileCopy.Copy(_sourceFiles, _destination);
            }
        }

        private void _backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            _progressBar.Value = e.ProgressPercentage;
            _progressLabel.Text = e.ProgressPercentage.ToString() + CommonStrings.Percentage;
            _informationLabel.Text = String.Format(CommonStrings.CopyingFile, System.IO.Path.GetFileName(_currentFile)); 
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Closes with Cancel whether the copy finished, failed or was stopped; Success carries
            // the outcome.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void _cancelButton_Click(object sender, EventArgs e)
        {
            if (_backgroundWorker.IsBusy)
            {
                _backgroundWorker.CancelAsync();
            }
        }

        private ComponentModel.FileCopy _fileCopy;
        private string[] _sourceFiles;
        private string _destination;
        private string _currentFile;
        /// <summary>
        /// Volatile because DoWork writes it on the worker thread while it is read on the UI
        /// thread.
        /// </summary>
        private volatile bool _success;

	}
}
