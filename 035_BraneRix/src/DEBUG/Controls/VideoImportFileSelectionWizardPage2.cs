namespace BraneRix.DEBUG.Controls
{
    #region

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using BraneRix.ComponentModel;
    using BraneRix.UI.Forms;
    using BraneRix.UI.Forms.Dialogs;
    using BraneRix.WMediaEditor.Properties;

    #region Using Directives

using BraneRix.CommonStrings;

    #endregion

    #endregion

    /// <summary>
    /// The video import file selection wizard page 2.
    /// </summary>
    public class VideoImportFileSelectionWizardPage2 : WizardPage
    {
        /// <summary>
        /// The _bridge.
        /// </summary>
        private readonly VideoImportBridge _bridge;

        /// <summary>
        /// The _sorted video files.
        /// </summary>
        private readonly SortedList<DateTime, FileInfo> _sortedVideoFiles = new SortedList<DateTime, FileInfo>();

        /// <summary>
        /// Files chosen while a scan runs; they are scanned when it completes.
        /// </summary>
        private readonly List<string> _pendingFileNames = new List<string>();

        /// <summary>
        /// The components.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The label 1.
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// The flow layout panel 1.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        /// <summary>
        /// The group box.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// The flow layout panel 2.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;

        /// <summary>
        /// The _append part radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton _appendPartRadioButton;

        /// <summary>
        /// The _channel numbers combo box.
        /// </summary>
        private System.Windows.Forms.ComboBox _channelNumbersComboBox;

        /// <summary>
        /// The _create new channel radio button.
        /// </summary>
        private System.Windows.Forms.RadioButton _createNewChannelRadioButton;

        /// <summary>
        /// The _add file link label.
        /// </summary>
        private System.Windows.Forms.LinkLabel _addFileLinkLabel;

        /// <summary>
        /// The _add folder link label.
        /// </summary>
        private System.Windows.Forms.LinkLabel _addFolderLinkLabel;

        /// <summary>
        /// The _video files list view.
        /// </summary>
        private System.Windows.Forms.ListView _videoFilesListView;

        /// <summary>
        /// The _file name header.
        /// </summary>
        private System.Windows.Forms.ColumnHeader _fileNameHeader;

        /// <summary>
        /// The _duration header.
        /// </summary>
        private System.Windows.Forms.ColumnHeader _durationHeader;

        /// <summary>
        /// The _size header.
        /// </summary>
        private System.Windows.Forms.ColumnHeader _sizeHeader;

        /// <summary>
        /// The _framerate header.
        /// </summary>
        private System.Windows.Forms.ColumnHeader _framerateHeader;

        /// <summary>
        /// The _has audio header.
        /// </summary>
        private System.Windows.Forms.ColumnHeader _hasAudioHeader;

        /// <summary>
        /// The _progress picture box.
        /// </summary>
        private System.Windows.Forms.PictureBox _progressPictureBox;

        /// <summary>
        /// The _background worker.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoImportFileSelectionWizardPage2"/> class.
        /// </summary>
        /// <param name="bridge">
        /// The bridge.
        /// </param>
        public VideoImportFileSelectionWizardPage2(VideoImportBridge bridge)
        {
            this.InitializeComponent();
            this._bridge = bridge;

            for (int i = 0; i < this._bridge.Workspace.Recording.MediaChannels.Count; i++)
            {
                this._channelNumbersComboBox.Items.Add(i + 1);
            }

            // With no existing channels the combo box stays empty, and appending must stay
            // disabled because SelectedIndex would be -1.
            if (this._channelNumbersComboBox.Items.Count > 0)
            {
                this._channelNumbersComboBox.SelectedIndex = 0;
            }
        }

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The on set active.
        /// </summary>
        public override void OnSetActive()
        {
        }

        /// <summary>
        /// The on kill active.
        /// </summary>
        public override void OnKillActive()
        {
            // The bridge is rebuilt from the checked rows each time the page is left, so unchecked
            // files and rows without a VideoFileEntry tag are dropped.
            this._bridge.FileEntries.Clear();
            var importHash = new StringBuilder();

            foreach (VideoFileEntry entry in
                this._videoFilesListView.Items.Cast<ListViewItem>().Where(item => item.Checked).Select(
                    item => item.Tag as VideoFileEntry).Where(entry => entry != null))
            {
                this._bridge.FileEntries.Add(entry);
                importHash.Append(entry.FileInfo.Name);
            }

            // The hash is the plain concatenation of the checked file names in list order, so any
            // change in selection or order changes it.
            this._bridge.Hash = importHash.ToString();
            // Channel and part numbers must be assigned after the entries are rebuilt, because
            // UpdateChannelAndPartInfo only touches entries already in the bridge.
            this.UpdateChannelAndPartInfo();
        }

        /// <summary>
        /// The on apply.
        /// </summary>
        public override void OnApply()
        {
        }

        /// <summary>
        /// The on cancel.
        /// </summary>
        public override void OnCancel()
        {
        }

        /// <summary>
        /// Gets a value indicating whether is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return this._videoFilesListView.CheckedItems.Count > 0;
            }
        }

        /// <summary>
        /// The set video file.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool SetVideoFile(FileInfo info)
        {
            string fileName = info.FullName;

            // get the video info, force a re-index if the duration is zero
            VideoInfo videoInfo = VideoUtilities.GetVideoInfo(fileName);
            // A zero duration triggers one re-index and a second read; a file still reporting zero
            // after that is counted as invalid.
            if ((videoInfo != null) && (videoInfo.Duration == TimeSpan.Zero))
            {
                // re-index file and get the duration again
                VideoUtilities.ReIndexVideoFile(fileName);
                videoInfo = VideoUtilities.GetVideoInfo(fileName);
            }

            // make sure we have a valid entry (including a valid duration)
            if ((videoInfo != null) && (videoInfo.Duration != TimeSpan.Zero))
            {
                var entry = new VideoFileEntry
                                {
                                    FileInfo = info,
                                    Name = Path.GetFileName(fileName),
                                    VideoInfo = videoInfo
                                };

                var item = new ListViewItem(info.Name);
                item.SubItems.Add(Utilities.TimespanToFormatText(videoInfo.Duration, true));
                item.SubItems.Add(string.Format("{0}x{1}", videoInfo.VideoWidth, videoInfo.VideoHeight));
                item.SubItems.Add(string.Format("{0} f/s", Math.Round(videoInfo.VideoFramesPerSecond, 2)));

                item.SubItems.Add(videoInfo.AudioChannels > 0 ? Strings.Yes : Strings.No);

                // New rows start checked, which raises ItemChecked and so refreshes the page's
                // validity and the radio buttons.
                item.Checked = true;

                item.Tag = entry;

                // SetVideoFile runs on the worker thread, so the row is added through
                // AddVideoEntry, which marshals to the UI thread.
                this.AddVideoEntry(item);

                return true;
            }

            return false;
        }

        /// <summary>
        /// The add video entry.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        private void AddVideoEntry(ListViewItem item)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the add without waiting, so rows can appear after the worker
                // has already moved on to later files.
                this.BeginInvoke(new Action<ListViewItem>(this.AddVideoEntry), item);
            }
            else
            {
                this._videoFilesListView.Items.Add(item);
            }
        }

        /// <summary>
        /// The get next part number.
        /// </summary>
        /// <param name="channelNumber">
        /// The channel number.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int GetNextPartNumber(int channelNumber)
        {
            var result = 0;

            foreach (VideoFileEntry entry in this._bridge.FileEntries)
            {
                if (entry.ChannelNumber == channelNumber)
                {
                    // This returns the highest part number in use, not the next free one; with
                    // parts 0 to 2 it returns 2.
                    result = Math.Max(result, entry.PartNumber);
                }
            }

            return result;
        }

        /// <summary>
        /// The file already selected.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool FileAlreadySelected(FileInfo info)
        {
            return this._bridge.FileEntries.Any(entry =>
                string.Compare(info.FullName, entry.FileInfo.FullName, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// The _create new channel radio button_ checked changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _createNewChannelRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            this._appendPartRadioButton.Checked = !this._createNewChannelRadioButton.Checked;
            this.UpdateChannelAndPartInfo();

            // ReSharper restore AssignNullToNotNullAttribute
        }

        /// <summary>
        /// The _append part radio button_ checked changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _appendPartRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // ReSharper disable AssignNullToNotNullAttribute
            this._createNewChannelRadioButton.Checked = !this._appendPartRadioButton.Checked;
            // The combo box is only used for appending, so it is enabled only while that option is
            // chosen.
            this._channelNumbersComboBox.Enabled = this._appendPartRadioButton.Checked;

            // ReSharper restore AssignNullToNotNullAttribute
            this.UpdateChannelAndPartInfo();
        }

        /// <summary>
        /// The update channel and part info.
        /// </summary>
        private void UpdateChannelAndPartInfo()
        {
            // Until the page has been left once, or files carried over from an earlier visit are
            // present, the bridge has no entries, so this returns early and assignments are only
            // made after OnKillActive fills the bridge.
            if (this._bridge.FileEntries.Count == 0)
            {
                return;
            }

            int partNumber;
            if (this._createNewChannelRadioButton.Checked)
            {
                // A new channel's parts are numbered from zero in bridge order, which follows the
                // list view order and so the creation-time sort of each scan.
                partNumber = 0;
                foreach (VideoFileEntry entry in this._bridge.FileEntries)
                {
                    // the new count will match the index of the new media channel to be created
                    entry.ChannelNumber = this._bridge.Workspace.Recording.MediaChannels.Count;
                    entry.PartNumber = partNumber++;
                    entry.StartTime = DateTime.MinValue;
                }
            }
            else if (this._appendPartRadioButton.Checked)
            {
                // check the number of parts in the media channel
                partNumber = this._bridge.Workspace.Recording.MediaChannels[this._channelNumbersComboBox.SelectedIndex].Parts.Count;

                foreach (VideoFileEntry entry in this._bridge.FileEntries)
                {
                    // ChannelNumber holds the zero-based index, one less than the number shown in
                    // the combo box, which lists 1 to Count.
                    entry.ChannelNumber = this._channelNumbersComboBox.SelectedIndex;
                    entry.PartNumber = partNumber++;
                    entry.StartTime = DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// The _add file link label_ link clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _addFileLinkLabel_LinkClicked(
            object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = Strings.MeiaFiles
                                + " (*.wmv;*.mp4;*.mpg;*.mov;*.avi;*.mts)|*.wmv;*.mp4;*.mpg;*.mov;*.avi;*.mts|"
                                + Strings.AllFiles + "|*.*";

                dialog.Multiselect = true;

                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                this.StartFileScan(dialog.FileNames);
            }
        }

        /// <summary>
        /// The _add folder link label_ link clicked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _addFolderLinkLabel_LinkClicked(
            object sender, LinkLabelLinkClickedEventArgs e)
        {
            var dialog = new FolderSelectDialog { Title = Strings.SelectFolderToScanForVideoFiles };

            if (!dialog.ShowDialog(this.Handle))
            {
                return;
            }

            var searchString = new[] { "*.wmv", "*.mp4", "*.mpg", "*.mov", "*.avi", "*.mts" };

            var fileNames = new List<string>();
            foreach (string search in searchString)
            {
                // Each pattern searches the whole tree below the folder, so a large tree is walked
                // once per extension on the UI thread before the scan starts.
                CollectFiles(dialog.FileName, search, fileNames);
            }

            this.StartFileScan(fileNames.ToArray());
        }

        /// <summary>
        /// Adds the files matching the pattern in the folder and its readable subfolders.
        /// </summary>
        /// <param name="folder">
        /// The folder.
        /// </param>
        /// <param name="search">
        /// The search pattern.
        /// </param>
        /// <param name="fileNames">
        /// The file names.
        /// </param>
        private static void CollectFiles(string folder, string search, List<string> fileNames)
        {
            try
            {
                fileNames.AddRange(Directory.GetFiles(folder, search));
                foreach (string subFolder in Directory.GetDirectories(folder))
                {
                    CollectFiles(subFolder, search, fileNames);
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        /// <summary>
        /// The start file scan.
        /// </summary>
        /// <param name="fileNames">
        /// The file names.
        /// </param>
        private void StartFileScan(string[] fileNames)
        {
            // RunWorkerAsync throws InvalidOperationException if a scan is still running, so
            // a selection made before the first scan finishes waits for it.
            if (this._backgroundWorker.IsBusy)
            {
                this._pendingFileNames.AddRange(fileNames);
                return;
            }

            this._progressPictureBox.Image = Resources.spinner;
            this._backgroundWorker.RunWorkerAsync(fileNames);
        }

        /// <summary>
        /// The add files.
        /// </summary>
        /// <param name="fileNames">
        /// The file names.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AddFiles(IEnumerable<string> fileNames, DoWorkEventArgs e)
        {
            // Files are keyed by creation time in a list that persists across scans; a file whose
            // path is already held is skipped, and only the files new to this scan are walked.
            var invalidFileList = new List<string>();
            var addedFiles = new List<FileInfo>();

            // sort by creation date
            foreach (var entry in fileNames.Select(filename => new FileInfo(filename)).Where(
                info => !this._sortedVideoFiles.Values.Any(known =>
                    string.Compare(known.FullName, info.FullName, StringComparison.OrdinalIgnoreCase) == 0)))
            {
                DateTime key = entry.CreationTime;
                while (this._sortedVideoFiles.ContainsKey(key))
                {
                    key = key.AddTicks(1);
                }

                this._sortedVideoFiles.Add(key, entry);
                addedFiles.Add(entry);
            }

            // FileAlreadySelected also skips files whose full path is already in the bridge
            // entries carried over from an earlier visit.
            foreach (FileInfo info in this._sortedVideoFiles.Values.Where(addedFiles.Contains))
            {
                // The path comparison ignores case, so two spellings of the same Windows path
                // count as one file.
                if (this.FileAlreadySelected(info))
                {
                    continue;
                }

                if (this.SetVideoFile(info))
                {
                    continue;
                }

                invalidFileList.Add(info.Name);
            }

            if (invalidFileList.Count > 0)
            {
                var builder = new StringBuilder();

                builder.AppendLine(BraneRix.CommonStrings.Strings.InvalidVideoFileOrMissingCodec);
                builder.AppendLine();

                foreach (string file in invalidFileList)
                {
                    builder.Append("\t");
                    builder.AppendLine(file);
                }

                // A non-empty result makes the completion handler show a warning; leaving Result
                // null means every file was either read or already selected.
                e.Result = builder.ToString();
            }
        }

        /// <summary>
        /// The _video files list view_ item checked.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _videoFilesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            this.RaiseStatusChanged();
            this.UpdateControlStatus();
        }

        /// <summary>
        /// The update control status.
        /// </summary>
        private void UpdateControlStatus()
        {
            if (this._videoFilesListView.CheckedItems.Count > 0)
            {
                this._createNewChannelRadioButton.Enabled = true;
                // Any check change forces "create new channel" back on, discarding an earlier
                // choice to append.
                this._createNewChannelRadioButton.Checked = true;

                // Appending is only offered when the recording already has a channel, which also
                // keeps SelectedIndex valid for the append branch.
                if (this._bridge.Workspace.Recording.MediaChannels.Count > 0)
                {
                    this._appendPartRadioButton.Enabled = true;
                    this._channelNumbersComboBox.Enabled = true;
                }
                else
                {
                    this._appendPartRadioButton.Enabled = false;
                    this._channelNumbersComboBox.Enabled = false;
                }
            }
            else
            {
                this._appendPartRadioButton.Enabled = false;
                this._channelNumbersComboBox.Enabled = false;
                this._createNewChannelRadioButton.Enabled = false;
            }
        }

        /// <summary>
        /// The _background worker_ run worker completed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _backgroundWorker_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            this._progressPictureBox.Image = null;
            this.RaiseStatusChanged();

            // Completion runs on the UI thread, so the spinner and message box can be touched here
            // without marshalling.
            var result = e.Result as string;
            if (!string.IsNullOrEmpty(result))
            {
                MessageBox.Show(this, result, BraneRix.CommonStrings.Strings.ImportWarning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            // This runs after the worker, but it uses the bridge entries, which only change when
            // the page is left.
            this.UpdateChannelAndPartInfo();

            if (this._pendingFileNames.Count > 0)
            {
                var pending = this._pendingFileNames.ToArray();
                this._pendingFileNames.Clear();
                this.StartFileScan(pending);
            }
        }

        /// <summary>
        /// The _background worker_ do work.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var fileNames = e.Argument as string[];
            if (fileNames == null)
            {
                return;
            }

            this.AddFiles(fileNames, e);
        }

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VideoImportFileSelectionWizardPage2));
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

        #endregion
    }
}
