/*
 * Copies the selected video files into the recording's directory on a background worker while
 * showing progress, and registers them as parts of one media channel. On load, every source and
 * destination path is collected and a media part is added for each destination before the copy
 * starts. The worker forwards progress and cancellation between the copy and the form. When the
 * copy finishes or is cancelled, the completion handler either keeps the parts whose files exist
 * or deletes every copied file. It then saves the video index and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using System.Linq;

namespace BraneRix.DEBUG.Controls {

    public partial class ImportVideoProgressDialog : Form {

        private IMediaChannel _mediaChannel;
        private FileCopy _fileCopy;
        private readonly VideoImportBridge _bridge;
        private readonly List<string> _sourceFiles = new List<string>();
        private readonly List<string> _destinationFiles = new List<string>();

        public ImportVideoProgressDialog(VideoImportBridge bridge) {
            InitializeComponent();
            _bridge = bridge;
            _fileCopy = new FileCopy();
        }

        /// <summary>
        /// While the copy runs this requests cancellation and keeps the form open; the completion
        /// handler closes it.
        /// </summary>
        private void ImportVideoProgressDialog_FormClosing(object sender, FormClosingEventArgs e) {
            if (_backgroundWorker.IsBusy) {
                _backgroundWorker.CancelAsync();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// An index past the end yields a new channel that is not yet in the recording; it is only
        /// added to the recording when the import is saved.
        /// </summary>
        private IMediaChannel GetOrCreateMediaChannel(int channelNumber) {
            return _bridge.Workspace.Recording.MediaChannels.Count > channelNumber 
                ? _bridge.Workspace.Recording.MediaChannels[channelNumber] 
                : new MediaChannel(MediaType.Video, channelNumber);
        }

        private void ImportVideoProgressDialog_Load(object sender, EventArgs e) {

            // All entries go into the channel numbered by the first entry.
            _mediaChannel = GetOrCreateMediaChannel(_bridge.FileEntries[0].ChannelNumber);

            foreach (VideoFileEntry entry in _bridge.FileEntries) {
                string sourceFile = entry.FileInfo.FullName;
                string destinationFile = VideoUtilities.GetVideoFileName(_bridge.Workspace.Recording.Location.Directory, _mediaChannel);
                _sourceFiles.Add(sourceFile);
                _destinationFiles.Add(destinationFile);
                // Parts are registered before any file is copied, so after a cancel the parts
                // whose files were never written have to be removed again.
                _mediaChannel.Parts.Add(new MediaPart(destinationFile, entry.StartTime, entry.VideoInfo.Duration, null));
            }

            _backgroundWorker.RunWorkerAsync();
        }

        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {

            if (_backgroundWorker.CancellationPending) {
                e.Cancel = true;
                return;
            }

            // Setting e2.Cancel from CancellationPending lets the copy stop between progress
            // reports once the user cancels.
            _fileCopy.Progress += ((sender2, e2) => {
                e2.Cancel = _backgroundWorker.CancellationPending;
                _backgroundWorker.ReportProgress((int)e2.Progress);
            });

            _fileCopy.Copy(_sourceFiles.ToArray(), _destinationFiles.ToArray());
            // A cancel that arrives during the copy is reported here, so the completion handler
            // sees e.Cancelled.
            e.Cancel = _backgroundWorker.CancellationPending;
        }

        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            _videoImportProgressBar.Style = ProgressBarStyle.Continuous;

            bool save = true;

            // Answering Yes discards everything: all destination files are deleted, so no part
            // remains and nothing is saved; answering No keeps the parts whose files were fully
            // written.
            if (e.Cancelled) {
                // ask user what to do with the media data obtained so far.
                if (MessageBox.Show(this, Strings.VideoImportWarning, Strings.VideoImportWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
                    save = false;
                    DeleteDestinationFiles();
                }
                RemoveUnusedMediaParts();
            }

            if (save) {
                if (_mediaChannel.Parts.Count > 0) {
                    _bridge.Workspace.Recording.MediaChannels.Add(_mediaChannel);
                }
                VideoUtilities.UpdateVideoIndexFile(_bridge.Workspace.Recording);
            }

            // The worker is no longer busy at this point, so the FormClosing handler lets the form
            // close.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// When the user cancels the import and wants to save the imported
        /// files which were completed, we remove MediaParts generated by the files which were not completed.
        /// </summary>
        private void RemoveUnusedMediaParts() {
            var unusedMediaParts = _mediaChannel.Parts.Where(mediaPart => !File.Exists(mediaPart.Path)).ToList();
            foreach (var unusedMediaPart in unusedMediaParts) {
                _mediaChannel.Parts.Remove(unusedMediaPart);
            }
            if (_mediaChannel.Parts.Count == 0) {
                _bridge.Workspace.Recording.MediaChannels.Remove(_mediaChannel);
            }
        }

        private void DeleteDestinationFiles() {
            foreach (string destinationFile in _destinationFiles) {
                // Failures are ignored so that the remaining files are still deleted; this
                // includes paths that were never created.
                try { File.Delete(destinationFile); }
                catch { }
            }
        }

        private void _cancelButton_Click(object sender, EventArgs e) {
            if (_backgroundWorker.IsBusy) {
                _backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Starting at -1 ensures the first report, even 0, updates the bar.
        /// </summary>
        private int _currentProgess = -1;

        private void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {

            int progress = e.ProgressPercentage;

            // stop updating progress if the new value is the same.
            if (progress == _currentProgess) {
                return;
            }

            _videoImportProgressBar.Value = progress;
            _importVideoProgressLabel.Text = string.Format(Strings.IMportVideoFilesPercentage, progress);
            _currentProgess = progress;
        }
    }
}
