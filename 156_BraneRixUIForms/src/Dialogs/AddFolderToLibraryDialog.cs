/*
 * Runs a folder scan on a BackgroundWorker as soon as the dialog is constructed. Each visited
 * directory path is sent back to the UI as progress text, and every scan result is collected into
 * a shared list. Each given folder is scanned together with its immediate subfolders, and folders
 * whose names start with a dot are skipped. Cancellation is checked between folders, subfolders
 * and results. When the worker finishes, normally or after Cancel, IndexingDone is raised and the
 * dialog closes, and DelayedShow only makes it visible if it is still open two seconds later.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using BraneRix.ComponentModel;
using BraneRix.UI.Core;
using IScanResult = Lorvitor.ComponentModel.IScanResult;

namespace BraneRix.UI.Forms.Dialogs
{
	public partial class AddFolderToLibraryDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Raised from the worker's completion handler whether the scan ran to the end or was
        /// cancelled, so ScannedRecordings may hold a partial result.
        /// </summary>
        public event EventHandler IndexingDone;
        private RecordingIndexer _indexer;
		private BackgroundWorker _worker;
		private StudyLibrarySet _activeLibraryGroup;
		private List<IScanResult> _scannedRecordings = new List<IScanResult>();
        private Timer _delayedShowTimer;
        private IWin32Window _owner;

        public AddFolderToLibraryDialog(IRecordingIndexer indexer, string[] paths)
		{
            // The cast throws InvalidCastException for any IRecordingIndexer that is not a
            // RecordingIndexer.
            _indexer = (RecordingIndexer)indexer;

			InitializeComponent();
			
			// Scanning starts before the dialog is ever shown, so a quick scan can finish and
			// close the dialog before DelayedShow's timer fires.
			IndexFolderAsync(paths);

            _delayedShowTimer = new Timer();
            _delayedShowTimer.Interval = 2000;
            _delayedShowTimer.Tick += new EventHandler(OnShowDialogTimerTick);

            this.Disposed += new EventHandler(OnDisposed);
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            this.Disposed -= new EventHandler(OnDisposed);
            if (_delayedShowTimer != null)
            {
                _delayedShowTimer.Dispose();
                _delayedShowTimer = null;
            }
        }

        private void OnShowDialogTimerTick(object sender, EventArgs e)
        {
            _delayedShowTimer.Enabled = false;

            // Keeps the timer from showing a dialog that has already been disposed or one that is
            // already visible.
            if (!IsDisposed && !Visible)
            {
                Show(_owner);
            }
        }

        public void DelayedShow(IWin32Window owner)
        {
            _owner = owner;
            if (_delayedShowTimer != null)
            {
                _delayedShowTimer.Enabled = true;
            }
        }

		private void IndexFolderAsync(string[] paths)
		{
			_worker = new BackgroundWorker();
			_worker.WorkerSupportsCancellation = true;
			_worker.DoWork += new DoWorkEventHandler(OnIndexFolder);
			_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(FolderIndexingDone);
			_worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
            // This must be true before RunWorkerAsync. Otherwise ReportProgress in ScanFolder
            // throws, the catch there swallows it, and every directory would be skipped.
            _worker.WorkerReportsProgress = true;

			_worker.RunWorkerAsync(paths);
		}

		private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			// UserState is the full directory path that ScanFolder passes to ReportProgress.
			_folder.Text = e.UserState.ToString();
		}

		private void FolderIndexingDone(object sender, RunWorkerCompletedEventArgs e)
		{
			if (IndexingDone != null)
			{
				IndexingDone(this, EventArgs.Empty);
			}

			Close();
		}
		
		private void OnIndexFolder(object sender, DoWorkEventArgs e)
		{
			string[] paths = (string[])e.Argument;
            IndexFolder(paths);
		}

		private void _cancelButton_Click(object sender, EventArgs e)
		{
            if (_worker != null)
            {
                _worker.CancelAsync();
            }
		}

        private void IndexFolder(string[] folderPaths)
        {
            foreach (string p in folderPaths)
            {
                // Checked once per top-level folder; returning early still lets the completion
                // handler raise IndexingDone and close the dialog.
                if (_worker.CancellationPending)
                {
                    // user must have canceled
                    return;
                }
                DirectoryInfo dir = new DirectoryInfo(p);
                if (dir.Exists)
                {
                    DirectoryInfo di = new DirectoryInfo(p);
                    // Passing true also scans this folder's direct subfolders, but those are
                    // scanned with false, so for folder a, a\b is scanned and a\b\c is not.
                    ScanFolder(di, true);
                }
            }

            return;
        }

        private void ScanFolder(DirectoryInfo directory, bool scanSubDirectories)
		{
			// Any exception, including one from the indexer's Scan or from GetDirectories,
			// abandons the rest of this directory and its subfolders and reports no error.
			try
			{
                if (_worker.CancellationPending)
                {
                    // user must have canceled
                    return;
                }

				if (!directory.Name.StartsWith("."))
				{
					// The value 10 has no visible effect on the marquee-style bar; only the path
					// in UserState is used.
					_worker.ReportProgress(10, directory.FullName);
                    IScanResult[] files = _indexer.Scan(directory.FullName);
					foreach (IScanResult result in files)
					{
						if (_worker.CancellationPending)
						{
							// user must have canceled
							break;
						}
						// The list is filled from the worker thread, so read ScannedRecordings
						// once IndexingDone has been raised.
						_scannedRecordings.Add(result);
					}
					
					if (scanSubDirectories)
					{
						DirectoryInfo[] subDirectories = directory.GetDirectories();
						foreach (DirectoryInfo subFolder in subDirectories)
						{
							if (_worker.CancellationPending)
							{
								// user must have canceled
								break;
							}
							ScanFolder(subFolder, false);
						}
					}
				}
			}
			catch
			{
				// directories that cannot be scanned are skipped
			}
		}

		public StudyLibrarySet LibraryGroup
		{
			get { return _activeLibraryGroup; }
			set { _activeLibraryGroup = value; }
		}
		
        public List<IScanResult> ScannedRecordings
		{
			get { return _scannedRecordings; }
		}
	}
}
