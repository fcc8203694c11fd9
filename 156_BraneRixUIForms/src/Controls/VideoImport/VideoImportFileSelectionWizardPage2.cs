/*
 * Lets the user pick video files for import, probes them off the UI thread, and hands the checked
 * ones to the bridge with channel and part numbers. The add-file and add-folder links pass paths
 * to StartFileScan, which starts a BackgroundWorker. On that worker, AddFiles drops paths it has
 * already seen, orders the rest by creation time and probes each through SetVideoFile, which posts
 * list rows back to the UI thread. A selection made during a scan is queued and scanned once the
 * running scan completes. Leaving the page copies the checked rows' entries into the bridge,
 * builds its Hash from their names, and numbers them either for a new channel or for appending to
 * an existing one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.SystemUI;
using Lorvitor.SystemUtilities;
using Lorvitor.VideoUtilitiesFW;
using BraneRix.UI.Forms.Dialogs;
using Size = System.Drawing.Size;
using Lorvitor.SystemUtilities.Extensions;
using VideoInfo = BraneRix.DEBUG.VideoInfo;
using VideoFileEntry = BraneRix.DEBUG.VideoFileEntry;

namespace BraneRix.UI.Forms.Controls.VideoImport
{
    public class VideoImportFileSelectionWizardPage2 : WizardPage
    {
        /// <summary>
        /// Supplies the recording's media channels and receives the chosen entries and Hash when
        /// the page is left.
        /// </summary>
        private readonly VideoImportBridge _bridge;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        /// <summary>
        /// This button and the new-channel button sit in different containers, so their
        /// CheckedChanged handlers keep them exclusive by hand.
        /// </summary>
        private System.Windows.Forms.RadioButton _appendPartRadioButton;
        /// <summary>
        /// Shows channel numbers starting at 1, so SelectedIndex is the zero-based channel index
        /// used when appending.
        /// </summary>
        private System.Windows.Forms.ComboBox _channelNumbersComboBox;
        private System.Windows.Forms.RadioButton _createNewChannelRadioButton;
        private System.Windows.Forms.LinkLabel _addFileLinkLabel;
        private System.Windows.Forms.LinkLabel _addFolderLinkLabel;
        /// <summary>
        /// Each row's Tag holds its VideoFileEntry, and only checked rows reach the bridge.
        /// </summary>
        private System.Windows.Forms.ListView _videoFilesListView;
        private System.Windows.Forms.ColumnHeader _fileNameHeader;
        private System.Windows.Forms.ColumnHeader _durationHeader;
        private System.Windows.Forms.ColumnHeader _sizeHeader;
        private System.Windows.Forms.ColumnHeader _framerateHeader;
        private System.Windows.Forms.ColumnHeader _hasAudioHeader;
        /// <summary>
        /// Shows a spinner while a scan runs; the completion handler clears it.
        /// </summary>
        private System.Windows.Forms.PictureBox _progressPictureBox;
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Keyed by creation time, so scans run in creation-time order; a file whose creation
        /// time matches one already held gets the next free tick. The list is kept across scans,
        /// and a scan walks only the files new to it.
        /// </summary>
        private readonly SortedList<DateTime, FileInfo> _sortedVideoFiles = new SortedList<DateTime, FileInfo>();
        // Files chosen while a scan runs; they are scanned when it completes.
        private readonly List<string> _pendingFileNames = new List<string>();

        /// <summary>
        /// Lists the existing channels as 1 to N; with no channels the combo stays empty and
        /// nothing is selected.
        /// </summary>
        public VideoImportFileSelectionWizardPage2(VideoImportBridge bridge)
        {
            InitializeComponent();

            _bridge = bridge;

            for (int channelNumber = 0; channelNumber < _bridge.Workspace.Recording.MediaChannels.Count; channelNumber++)
            {
                _channelNumbersComboBox.Items.Add(channelNumber+1);
            }

            if (_channelNumbersComboBox.Items.Count > 0)
            {
                _channelNumbersComboBox.SelectedIndex = 0;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nothing is reset on entry, so rows and scanned files from earlier visits remain.
        /// </summary>
        public override void OnSetActive()
        {
        }

        public override void OnKillActive()
        {
            // Rebuilding from scratch drops entries unchecked since the last visit; entries are
            // added in list order, which sets their part order.
            _bridge.FileEntries.Clear();

            StringBuilder hashStringBuilder = new StringBuilder();
            foreach (ListViewItem item in _videoFilesListView.Items.Cast<ListViewItem>().Where(item => item.Checked))
            {
                VideoFileEntry vfe = item.Tag as VideoFileEntry;
                if (vfe != null)
                {
                    _bridge.FileEntries.Add(vfe);
                    hashStringBuilder.Append(vfe.FileInfo.Name);
                }
            }

            // Names are joined with no separator, so the entries "a.mp4" and "b.mp4" give
            // "a.mp4b.mp4".
            _bridge.Hash = hashStringBuilder.ToString();

            // Numbers the entries just collected, using the radio choice as it stands when the
            // page is left.
            UpdateChannelAndPartInfo();
        }

        public override void OnApply()
        {
        }

        public override void OnCancel()
        {
        }

        public override bool IsValid
        {
            get { return (_videoFilesListView.CheckedItems.Count > 0); }
        }

        /// <summary>
        /// Runs on the worker thread. A file that reports zero duration is reindexed and probed
        /// once more; if the info is still null or the duration is still zero, it returns false and
        /// adds no row. Otherwise it builds a checked row showing name, duration, width x height,
        /// frame rate rounded to two places and whether there is audio, then posts that row to the
        /// list.
        /// </summary>
        private bool SetVideoFile(FileInfo info)
        {
            string filename = info.FullName;
            VideoInfo videoInfo = VideoUtilities.GetVideoInfo(filename);

            if ((videoInfo != null) && (videoInfo.Duration == TimeSpan.Zero))
            {
                VideoUtilities.ReIndexVideoFile(filename);
                videoInfo = VideoUtilities.GetVideoInfo(filename);
            }

            if ((videoInfo != null) && (videoInfo.Duration != TimeSpan.Zero))
            {
                VideoFileEntry vfe = new VideoFileEntry
                {
                    FileInfo = info,
                    Name = Path.GetFileName(filename),
                    VideoInfo = videoInfo
                };

                ListViewItem item = new ListViewItem(info.Name);
                item.SubItems.Add(TimeSpanUtils.TimespanToFormatText(videoInfo.Duration, true));
                item.SubItems.Add(String.Format("{0}x{1}", videoInfo.VideoWidth, videoInfo.VideoHeight));
                item.SubItems.Add(String.Format("{0} f/s", Math.Round(videoInfo.VideoFramesPerSecond, 2)));
                item.SubItems.Add(videoInfo.AudioChannels <= 0 ? Strings.No : Strings.Yes);
                item.Checked = true;
                item.Tag = vfe;

                AddVideoEntry(item);

                return true;
            }
            return false;
        }

        private void AddVideoEntry(ListViewItem item)
        {
            // The scan calls this from the worker thread, so the row is marshalled to the UI
            // thread without waiting for it.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<ListViewItem>(AddVideoEntry), item);
            }
            else
            {
                _videoFilesListView.Items.Add(item);
            }
        }

        private int GetNextPartNumber(int channelNumber)
        {
            int partNumber = 0;
            foreach (VideoFileEntry vfe in _bridge.FileEntries)
            {
                if (vfe.ChannelNumber == channelNumber)
                {
                    partNumber = Math.Max(partNumber, vfe.PartNumber);
                }
            }

            return partNumber;
        }

        /// <summary>
        /// Compares full paths ignoring case against the entries already committed to the bridge,
        /// so a file taken on an earlier visit does not get a second row.
        /// </summary>
        private bool FileAlreadySelected(FileInfo info)
        {
            return (_bridge.FileEntries.Any(entry => (String.Compare(info.FullName, entry.FileInfo.FullName, StringComparison.OrdinalIgnoreCase) == 0)));
        }

        private void _createNewChannelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the other button so that exactly one of the two stays checked.
            _appendPartRadioButton.Checked = !_createNewChannelRadioButton.Checked;
            UpdateChannelAndPartInfo();
        }

        private void _appendPartRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            _createNewChannelRadioButton.Checked = !_appendPartRadioButton.Checked;
            // A channel can only be picked when appending to one.
            _channelNumbersComboBox.Enabled = _appendPartRadioButton.Checked;
            UpdateChannelAndPartInfo();
        }

        private void UpdateChannelAndPartInfo()
        {
            // Does nothing until OnKillActive has filled the bridge; when called after a scan it
            // renumbers the entries from the last time the page was left.
            if (_bridge.FileEntries.Count == 0)
            {
                return;
            }

            // A new channel gets the index one past the existing ones. With 2 channels and 3
            // files, the files become channel 2, parts 0, 1 and 2.
            if (_createNewChannelRadioButton.Checked)
            {
                int partNumber = 0;
                foreach (VideoFileEntry vfe in _bridge.FileEntries)
                {
                    vfe.ChannelNumber = _bridge.Workspace.Recording.MediaChannels.Count;
                    vfe.PartNumber = partNumber++;
                    vfe.StartTime = DateTime.MinValue;
                }
            }
            else if (_appendPartRadioButton.Checked)
            {
                // Appending continues after the channel's existing parts. With 4 parts on channel
                // 0, three files become parts 4, 5 and 6.
                int partNumber = _bridge.Workspace.Recording.MediaChannels[_channelNumbersComboBox.SelectedIndex].Parts.Count;
                foreach (VideoFileEntry vfe in _bridge.FileEntries)
                {
                    vfe.ChannelNumber = _channelNumbersComboBox.SelectedIndex;
                    vfe.PartNumber = partNumber++;
                    vfe.StartTime = DateTime.MinValue;
                }
            }
        }

        private void _addFileLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog
            {
                Filter = Strings.MeiaFiles + " (*.wmv;*.mp4;*.mpg;*.mov;*.avi;*.mts)|*.wmv;*.mp4;*.mpg;*.mov;*.avi;*.mts|" + Strings.AllFiles + "|*.*",
                Multiselect = true
            })
            {
                if (ofd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                StartFileScan(ofd.FileNames);
            }
        }

        private void _addFolderLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            FolderSelectDialog dialog = new FolderSelectDialog();
            dialog.Title = Strings.SelectFolderToScanForVideoFiles;

            if (!dialog.ShowDialog(this.Handle))
            {
                return;
            }

            // Each pattern walks the whole tree once. A file found twice is dropped when AddFiles
            // checks for paths it has already seen.
            string[] extentions = new[] { "*.wmv", "*.mp4", "*.mpg", "*.mov", "*.avi", "*.mts" };
            List<string> matchingFiles = new List<string>();
            foreach (string extention in extentions)
            {
                CollectFiles(dialog.FileName, extention, matchingFiles);
            }

            StartFileScan(matchingFiles.ToArray());
        }

        // Adds the matching files of the folder and of its readable subfolders.
        private static void CollectFiles(string folder, string extention, List<string> matchingFiles)
        {
            // If listing a folder's files is refused, nothing from it or its subfolders is added.
            // If only listing its subfolders is refused, its own files are kept.
            try
            {
                matchingFiles.AddRange(Directory.GetFiles(folder, extention));
                foreach (string subFolder in Directory.GetDirectories(folder))
                {
                    CollectFiles(subFolder, extention, matchingFiles);
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private void StartFileScan(string[] fileNames)
        {
            // RunWorkerAsync throws if a scan is still running, so a selection made meanwhile waits for it.
            if (_backgroundWorker.IsBusy)
            {
                _pendingFileNames.AddRange(fileNames);
                return;
            }
            _progressPictureBox.Image = Images.MovingSpinner.ToImage();
            // The worker hands the array to DoWork as e.Argument.
            _backgroundWorker.RunWorkerAsync(fileNames);
        }

        /// <summary>
        /// Runs on the worker thread. A file that fails probing stays in the sorted list, so
        /// choosing it again later adds no row and no warning.
        /// </summary>
        private void AddFiles(IEnumerable<string> fileNames, DoWorkEventArgs e)
        {
            List<string> invalidFilenames = new List<string>();
            
            List<FileInfo> addedFiles = new List<FileInfo>();
            // Where runs lazily, so it sees files added earlier in the same batch; a path already
            // held is skipped.
            foreach (FileInfo info in fileNames.Select(filename => new FileInfo(filename)).Where(info => !_sortedVideoFiles.Values.Any(known => String.Compare(known.FullName, info.FullName, StringComparison.OrdinalIgnoreCase) == 0)))
            {
                // Files with equal creation times get consecutive ticks. Two files created at time
                // T are keyed T and T plus one tick.
                DateTime key = info.CreationTime;
                while (_sortedVideoFiles.ContainsKey(key))
                {
                    key = key.AddTicks(1);
                }
                _sortedVideoFiles.Add(key, info);
                addedFiles.Add(info);
            }

            // Walks only this batch, in creation-time order; Contains matches the same FileInfo
            // instances added above.
            foreach (FileInfo info in _sortedVideoFiles.Values.Where(addedFiles.Contains))
            {
                if (!FileAlreadySelected(info))
                {
                    if (!SetVideoFile(info))
                    {
                        invalidFilenames.Add(info.Name);
                    }
                }
            }

            if (invalidFilenames.Count > 0)
            {
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.AppendLine(Strings.InvalidVideoFileOrMissingCodec);
                stringBuilder.AppendLine();
                foreach (string invalidFilename in invalidFilenames)
                {
                    stringBuilder.Append("\t");
                    stringBuilder.AppendLine(invalidFilename);
                }
                // Builds a header, a blank line, then one tab-indented name per failed file; the
                // completion handler shows it as a warning.
                e.Result = stringBuilder.ToString();
            }
        }

        private void _videoFilesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            RaiseStatusChanged();
            UpdateControlStatus();
        }

        /// <summary>
        /// Any checked row enables the new-channel option and selects it again. Appending is
        /// offered only when the recording already has channels. With no checked rows, all three
        /// controls are disabled.
        /// </summary>
        private void UpdateControlStatus()
        {
            if (_videoFilesListView.CheckedItems.Count > 0)
            {
                _createNewChannelRadioButton.Enabled = true;
                _createNewChannelRadioButton.Checked = true;

                if (_bridge.Workspace.Recording.MediaChannels.Count > 0)
                {
                    _appendPartRadioButton.Enabled = true;
                    _channelNumbersComboBox.Enabled = true;
                }
                else
                {
                    _appendPartRadioButton.Enabled = false;
                    _channelNumbersComboBox.Enabled = false;
                }
            }
            else
            {
                _appendPartRadioButton.Enabled = false;
                _channelNumbersComboBox.Enabled = false;
                _createNewChannelRadioButton.Enabled = false;
            }
        }

        /// <summary>
        /// Runs once the worker is no longer busy, so the pending batch can start a new scan from
        /// here. The queue is copied and cleared first, so the new scan starts with an empty queue.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _progressPictureBox.Image = null;
            
            RaiseStatusChanged();

            string result = e.Result as string;
            if (!String.IsNullOrEmpty(result))
            {
                MessageBoxEx.Show(this, result, Strings.ImportWarning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            UpdateChannelAndPartInfo();

            if (_pendingFileNames.Count > 0)
            {
                string[] pending = _pendingFileNames.ToArray();
                _pendingFileNames.Clear();
                StartFileScan(pending);
            }
        }

        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Anything other than a string array ends the work with no result and so no warning.
            string[] filenames = e.Argument as string[];
            if (filenames == null)
            {
                return;
            }
            AddFiles(filenames, e);
        }

        /// <summary>
        /// Designer layout: texts and positions come from the resources, and the links, radio
        /// buttons, list check boxes and worker are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoImportFileSelectionWizardPage2));
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._addFileLinkLabel = new System.Windows.Forms.LinkLabel();
            this._addFolderLinkLabel = new System.Windows.Forms.LinkLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._appendPartRadioButton = new System.Windows.Forms.RadioButton();
            this._channelNumbersComboBox = new System.Windows.Forms.ComboBox();
            this._createNewChannelRadioButton = new System.Windows.Forms.RadioButton();
            this._videoFilesListView = new System.Windows.Forms.ListView();
            this._fileNameHeader = new System.Windows.Forms.ColumnHeader();
            this._durationHeader = new System.Windows.Forms.ColumnHeader();
            this._sizeHeader = new System.Windows.Forms.ColumnHeader();
            this._framerateHeader = new System.Windows.Forms.ColumnHeader();
            this._hasAudioHeader = new System.Windows.Forms.ColumnHeader();
            this._progressPictureBox = new System.Windows.Forms.PictureBox();
            this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.flowLayoutPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._progressPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._addFileLinkLabel);
            this.flowLayoutPanel1.Controls.Add(this._addFolderLinkLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _addFileLinkLabel
            // 
            resources.ApplyResources(this._addFileLinkLabel, "_addFileLinkLabel");
            this._addFileLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._addFileLinkLabel.LinkColor = System.Drawing.Color.SteelBlue;
            this._addFileLinkLabel.Name = "_addFileLinkLabel";
            this._addFileLinkLabel.TabStop = true;
            this._addFileLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addFileLinkLabel_LinkClicked);
            // 
            // _addFolderLinkLabel
            // 
            resources.ApplyResources(this._addFolderLinkLabel, "_addFolderLinkLabel");
            this._addFolderLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._addFolderLinkLabel.LinkColor = System.Drawing.Color.SteelBlue;
            this._addFolderLinkLabel.Name = "_addFolderLinkLabel";
            this._addFolderLinkLabel.TabStop = true;
            this._addFolderLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addFolderLinkLabel_LinkClicked);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.flowLayoutPanel2);
            this.groupBox1.Controls.Add(this._createNewChannelRadioButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._appendPartRadioButton);
            this.flowLayoutPanel2.Controls.Add(this._channelNumbersComboBox);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.TabStop = true;
            // 
            // _appendPartRadioButton
            // 
            resources.ApplyResources(this._appendPartRadioButton, "_appendPartRadioButton");
            this._appendPartRadioButton.Name = "_appendPartRadioButton";
            this._appendPartRadioButton.TabStop = true;
            this._appendPartRadioButton.UseVisualStyleBackColor = true;
            this._appendPartRadioButton.CheckedChanged += new System.EventHandler(this._appendPartRadioButton_CheckedChanged);
            // 
            // _channelNumbersComboBox
            // 
            this._channelNumbersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this._channelNumbersComboBox, "_channelNumbersComboBox");
            this._channelNumbersComboBox.FormattingEnabled = true;
            this._channelNumbersComboBox.Name = "_channelNumbersComboBox";
            // 
            // _createNewChannelRadioButton
            // 
            resources.ApplyResources(this._createNewChannelRadioButton, "_createNewChannelRadioButton");
            this._createNewChannelRadioButton.Name = "_createNewChannelRadioButton";
            this._createNewChannelRadioButton.TabStop = true;
            this._createNewChannelRadioButton.UseVisualStyleBackColor = true;
            this._createNewChannelRadioButton.CheckedChanged += new System.EventHandler(this._createNewChannelRadioButton_CheckedChanged);
            // 
            // _videoFilesListView
            // 
            resources.ApplyResources(this._videoFilesListView, "_videoFilesListView");
            this._videoFilesListView.CheckBoxes = true;
            this._videoFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._fileNameHeader,
            this._durationHeader,
            this._sizeHeader,
            this._framerateHeader,
            this._hasAudioHeader});
            this._videoFilesListView.FullRowSelect = true;
            this._videoFilesListView.GridLines = true;
            this._videoFilesListView.HideSelection = false;
            this._videoFilesListView.Name = "_videoFilesListView";
            this._videoFilesListView.ShowGroups = false;
            this._videoFilesListView.UseCompatibleStateImageBehavior = false;
            this._videoFilesListView.View = System.Windows.Forms.View.Details;
            this._videoFilesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._videoFilesListView_ItemChecked);
            // 
            // _fileNameHeader
            // 
            resources.ApplyResources(this._fileNameHeader, "_fileNameHeader");
            // 
            // _durationHeader
            // 
            resources.ApplyResources(this._durationHeader, "_durationHeader");
            // 
            // _sizeHeader
            // 
            resources.ApplyResources(this._sizeHeader, "_sizeHeader");
            // 
            // _framerateHeader
            // 
            resources.ApplyResources(this._framerateHeader, "_framerateHeader");
            // 
            // _hasAudioHeader
            // 
            resources.ApplyResources(this._hasAudioHeader, "_hasAudioHeader");
            // 
            // _progressPictureBox
            // 
            resources.ApplyResources(this._progressPictureBox, "_progressPictureBox");
            this._progressPictureBox.Name = "_progressPictureBox";
            this._progressPictureBox.TabStop = false;
            // 
            // _backgroundWorker
            // 
            this._backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._backgroundWorker_DoWork);
            this._backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._backgroundWorker_RunWorkerCompleted);
            // 
            // VideoImportFileSelectionWizardPage2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._progressPictureBox);
            this.Controls.Add(this._videoFilesListView);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.label1);
            this.Name = "VideoImportFileSelectionWizardPage2";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._progressPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
