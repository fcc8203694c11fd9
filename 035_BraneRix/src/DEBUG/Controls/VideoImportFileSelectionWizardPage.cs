/*
 * Wizard page where the user collects video files and assigns each one a channel and a part
 * number. Each accepted file becomes a VideoFileEntry, stored both in the bridge's FileEntries
 * list, which the wizard shares, and in a grid row whose Tag refers to the same entry object;
 * later edits therefore go through the entry and are copied back to the row cells. New files go to
 * the channel after the recording's existing media channels and get consecutive part numbers in
 * creation-time order. Edits to the channel and part columns are range-checked first and then
 * renumber the affected entries. The page is valid once the bridge holds an entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using System.Drawing;

namespace BraneRix.DEBUG.Controls
{
    public class VideoImportFileSelectionWizardPage : BraneRix.UI.Forms.WizardPage
    {
        private VideoImportBridge _bridge;

        /// <summary>
        /// Channel given to every newly added file; the constructor sets it from the workspace once
        /// the bridge is known.
        /// </summary>
        private int _startChannelIndex = 1;

        public VideoImportFileSelectionWizardPage(VideoImportBridge bridge)
        {
            InitializeComponent();
            _bridge = bridge;

            // Apply sorting on specific columns only
            _videoFilesGridView.Columns[1].SortMode = DataGridViewColumnSortMode.Automatic;
            _videoFilesGridView.Columns[2].SortMode = DataGridViewColumnSortMode.Automatic;

            // change start index to the next channel available in the workspace
            _startChannelIndex = GetNextAvailableChannel();
        }

        private int GetNextAvailableChannel()
        {
            // A recording with 2 media channels gives 3.
            return _bridge.Workspace.Recording.MediaChannels.Count + 1;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public override void OnSetActive()
        {
            ;
        }

        public override void OnKillActive()
        {
            ; 
        }

        public override void OnApply()
        {
            ;
        }

        public override void OnCancel()
        {
            ;
        }

        public override bool IsValid
        {
            // The wizard treats the page as valid once at least one file is listed.
            get { return _bridge.FileEntries.Count > 0;}
        }
        
        private bool SetVideoFile(FileInfo info)
        {
            string videoPath = info.FullName;

            // The file is probed, and a zero duration triggers one re-index and a second probe.
            // Only a probe with a nonzero duration is accepted; a null result or a still-zero
            // duration returns false, and the caller reports the file as bad.
            VideoInfo videoInfo = VideoUtilities.GetVideoInfo( videoPath );
            
            if (videoInfo != null && videoInfo.Duration == TimeSpan.Zero)
            {
                VideoUtilities.ReIndexVideoFile(videoPath);
                videoInfo = VideoUtilities.GetVideoInfo(videoPath);
            }

            if ( videoInfo != null && videoInfo.Duration != TimeSpan.Zero)
            {
                

                // The part number is computed before the entry joins FileEntries, so the entry
                // does not count itself; the first file on an empty channel gets part 1.
                VideoFileEntry entry = new VideoFileEntry()
                {
                    FileInfo = info,
                    Name = Path.GetFileName(videoPath),
                    VideoInfo = videoInfo,
                    ChannelNumber = _startChannelIndex,
                    PartNumber = GetNextPartNumber(_startChannelIndex),
                };

                DataGridViewRow row = new DataGridViewRow();
                row.CreateCells(_videoFilesGridView,
                    new string[3]{
                        entry.Name,
                        entry.ChannelNumber.ToString(),
                        entry.PartNumber.ToString(),
                    }
                );

                // The Tag lets selection, edit and removal handlers reach the entry behind a row.
                row.Tag = entry;
                _videoFilesGridView.Rows.Add(row);


                _bridge.FileEntries.Add(entry);
                return true;
            }

            return false;
        }

        private int GetNextPartNumber(int channelNumber)
        {
            // This takes the highest existing part, not the count. Parts 1 and 4 on a channel give
            // 5, and a channel with no entries gives 1.
            int parts = 0;
            foreach (VideoFileEntry entry in _bridge.FileEntries)
            {
                if (entry.ChannelNumber == channelNumber)
                {
                    parts = Math.Max(parts, entry.PartNumber);
                    ;
                }
            }

            return parts + 1;
        }

        private void _addVideoFilesButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                // The filter is built as description|pattern pairs: localized media text with the
                // video extensions, then localized all-files text with *.*.
                openDialog.Filter = Strings.MeiaFiles;
                openDialog.Filter += " (*.wmv;*.mp4;*.mpg;*.mov;*.avi;*.mts)|*.wmv;*.mp4;*.mpg;*.mov;*.avi;*.mts|";
                openDialog.Filter += Strings.AllFiles;
                openDialog.Filter += "|*.*";

                openDialog.Multiselect = true;

                if (openDialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // Keying by creation time orders the files oldest first, so their part numbers
                // follow creation order. A file whose creation time equals one already in the list
                // is not added.
                SortedList<DateTime, FileInfo> fileInfos = new SortedList<DateTime, FileInfo>();
                foreach (string file in openDialog.FileNames)
                {
                    FileInfo info = new FileInfo(file);
                    if (!fileInfos.ContainsKey(info.CreationTime))
                    {
                        fileInfos.Add(info.CreationTime, info);
                    }
                 
                }

                
                
                List<string> badFiles = new List<string>();
                foreach (FileInfo info in fileInfos.Values)
                {
                    // Paths are compared ignoring case, so a file already in the list is skipped
                    // without counting as bad.
                    if (FileAlreadySelected(info))
                        continue; //do not add already selected files.
                    
                    if ( !SetVideoFile(info)  ) badFiles.Add( info.Name );
                }

                // Files that could not be probed, or that kept a zero duration, are listed one per
                // tab-indented line under a single warning.
                if (badFiles.Count > 0)
                { //show warning if any bad file was attempted.
                    StringBuilder badFileBuilder = new StringBuilder();
                    badFileBuilder.AppendLine(Strings.InvalidVideoFileOrMissingCodec);
                    badFileBuilder.AppendLine();

                    foreach (string badFileName in badFiles)
                    {
                        badFileBuilder.Append("\t");
                        badFileBuilder.AppendLine(badFileName);
                    }

                    MessageBox.Show(this,
                        badFileBuilder.ToString(),
                        Strings.ImportWarning,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning
                    );
                }
                
                //other changes, just so it can become valid.
                RaiseStatusChanged();
            }
        }

        private bool FileAlreadySelected(FileInfo info)
        {
            foreach (VideoFileEntry entry in _bridge.FileEntries)
            {
                // Full paths are compared with ordinal, case-insensitive rules.
                if (string.Compare(info.FullName, entry.FileInfo.FullName, StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        private void _videoFilesGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 1)
            { //channel
                int channel = 0;
                // Text that does not parse leaves 0, which fails the range check. Setting Cancel
                // keeps the cell in edit mode until it holds a channel from 1 to 9.
                int.TryParse((e.FormattedValue as string), out channel);
                if (channel < 1 || channel > 9)
                {
                    MessageBox.Show(this, Strings.ChannelNumberBetween1and9);
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.ColumnIndex == 2)
            { //part
                int part = 0;
                // Parts follow the same rule with a range of 1 to 99.
                int.TryParse((e.FormattedValue as string), out part);
                if (part < 1 || part > 99)
                {
                    MessageBox.Show(this, Strings.PartNumberBetween);
                    e.Cancel = true;
                    return;
                }
            }
           


        }

        private void _videoFilesGridView_SelectionChanged(object sender, EventArgs e)
        {
            VideoInfo info = null;
            // Details appear only when exactly one row is selected; otherwise every label is reset
            // to "-".
            if (_videoFilesGridView.SelectedRows.Count == 1)
            {

                VideoFileEntry entry = _videoFilesGridView.SelectedRows[0].Tag as VideoFileEntry;

                if (entry != null && entry.VideoInfo != null)
                {
                    info = entry.VideoInfo;
                }
            }

            if (info != null)
            {
                _videoWidthLabel.Text = info.VideoWidth.ToString();
                _videoHeightLabel.Text = info.VideoHeight.ToString();
                _videoDurationLabel.Text = ComponentModel.Utilities.TimespanToFormatText(info.Duration, true);
                _videoFPSLabel.Text = string.Format("{0} f/s", Math.Round(info.VideoFramesPerSecond, 2));
                _videoAudioLabel.Text = VideoUtilities.GetAudioString(info.AudioChannels);
                // The sampling rate is shown only when the file has audio channels.
                _videoAudioSamplingLabel.Text = info.AudioChannels>0? string.Format("{0} Hz", info.AudioSamplesPerSecond) : "-";
            }
            else
            {
                _videoWidthLabel.Text = "-";
                _videoHeightLabel.Text = "-";
                _videoDurationLabel.Text = "-";
                _videoFPSLabel.Text = "-";
                _videoAudioLabel.Text = "-";
                _videoAudioSamplingLabel.Text = "-";
            }


            // For several selected rows only the duration label is refilled, with the total: rows
            // of 30 s and 45 s show 1 min 15 s. A zero total leaves "-".
            if (_videoFilesGridView.SelectedRows.Count > 1)
            {
                TimeSpan sum = new TimeSpan();
                foreach (DataGridViewRow row in _videoFilesGridView.SelectedRows)
                {
                    VideoFileEntry entry = row.Tag as VideoFileEntry;
                    if (entry != null)
                    {
                        sum = sum.Add(entry.VideoInfo.Duration);
                    }
                }

                if (sum.TotalSeconds > 0)
                { // if not, the selected entry has no props.
                    _videoDurationLabel.Text = ComponentModel.Utilities.TimespanToFormatText(sum,true);
                }

            }

            _removeVideoFilesButton.Enabled = _videoFilesGridView.SelectedRows.Count > 0;
        }


        private void _removeVideoFilesButton_Click(object sender, EventArgs e)
        {
            // Rows are copied first because removing them from the grid while enumerating
            // SelectedRows would change that collection mid-loop. Part numbers of the remaining
            // entries are left as they were.
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in _videoFilesGridView.SelectedRows)
            {
                rows.Add(row);
                _bridge.FileEntries.Remove(row.Tag as VideoFileEntry);
            }

            foreach (DataGridViewRow row in rows)
            {
                _videoFilesGridView.Rows.Remove(row);
            }

            // Removal can empty FileEntries, which changes IsValid.
            RaiseStatusChanged();
        }

        private void _videoFilesGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            VideoFileEntry current = _videoFilesGridView.Rows[e.RowIndex].Tag as VideoFileEntry;
            string temp = _videoFilesGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;

            // CellValidating has already rejected values out of range, so the parsed number lies
            // within the column's limits.
            int value = -1;
            int.TryParse(temp, out value);

            if (e.ColumnIndex == 2)
            { // part changed                
                UpdatePartNumbers(current, value);
                Sort();
            }
            else if (e.ColumnIndex == 1)
            { // channel changed
                
                UpdateChannelAndPartNumbers(current, value);
                Sort();
            }
            
        }

        private void Sort()
        {
            
        }

        private void UpdateChannelAndPartNumbers(VideoFileEntry videoFileEntry, int channelNumber)
        {
            // The highest part is read before the entry's channel changes, so the entry counts
            // only if it was already on that channel. Moving it to channel 2, which holds parts 1
            // and 2, sets it to part 3 before UpdateAllEntries renumbers.
            int partNumber = GetHighestPartNumber(channelNumber);

            videoFileEntry.ChannelNumber = channelNumber;
            videoFileEntry.PartNumber = partNumber + 1;

            UpdateAllEntries();
        }

        /// <summary>
        /// Channel numbers are kept, and part numbers are reassigned from 1 per channel in
        /// FileEntries order. The existing part values do not affect the result: entries A(part 3)
        /// and B(part 1) on one channel, listed A then B, become A=1 and B=2.
        /// </summary>
        private void UpdateAllEntries()
        {
            //sort all entries
            SortedList<int, SortedList<int, VideoFileEntry>> channels = new SortedList<int, SortedList<int, VideoFileEntry>>();
            foreach (VideoFileEntry entry in _bridge.FileEntries)
            {
                if (!channels.ContainsKey(entry.ChannelNumber))
                {
                    channels.Add(entry.ChannelNumber, new SortedList<int, VideoFileEntry>());
                }

                // Keys in each channel list are always 1 through Count, so Count + 1 is free and
                // the loop ends on its first pass.
                int index = channels[entry.ChannelNumber].Count + 1;
                while (true)
                {
                    if (!channels[entry.ChannelNumber].ContainsKey(index))
                    {
                        entry.PartNumber = index;
                        channels[entry.ChannelNumber].Add(index, entry);

                        UpdateRowSource(entry);
                        break;
                    }
                    else
                    {
                        index++;
                    }
                }
            }

            
        }

        private void UpdateRowSource(VideoFileEntry entry)
        {
           // The row is found by reference to its Tag and rewritten with the entry's current
           // numbers.
           foreach (DataGridViewRow row in _videoFilesGridView.Rows )
           {
               if (row.Tag == entry)
               {
                   row.Cells[1].Value = entry.ChannelNumber.ToString();
                   row.Cells[2].Value = entry.PartNumber.ToString();
               }
           }
        }

        private int GetHighestPartNumber(int channelNumber)
        {
            int maximum = 0;
            // This scans grid rows rather than FileEntries. Every row comes from SetVideoFile and
            // carries an entry. The result is 0 when no row is on the channel.
            foreach (DataGridViewRow row in _videoFilesGridView.Rows)
            {
                VideoFileEntry entry = row.Tag as VideoFileEntry;
                if (entry.ChannelNumber == channelNumber)
                {
                    maximum = Math.Max(maximum, entry.PartNumber);
                }
            }

            return maximum;
        }

        private void UpdatePartNumbers(VideoFileEntry entry, int partNumber)
        {
            // Other entries on the same channel at or above the new part number move up
            // consecutively from partNumber + 1, in grid row order. With A1, B2, C3 on one
            // channel, setting C to 1 gives A=2 and B=3. The edited row is not rewritten, since
            // its cell already shows the typed value.
            int start = partNumber + 1;
            entry.PartNumber = partNumber;

            foreach (DataGridViewRow row in _videoFilesGridView.Rows)
            {
                VideoFileEntry e = row.Tag as VideoFileEntry;
                if (e.ChannelNumber == entry.ChannelNumber && e != entry 

                    &&
                    e.PartNumber >= partNumber
                    )
                {
                    e.PartNumber = start++;
                    UpdateRowSource(e);
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoImportFileSelectionWizardPage));
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._videoDurationLabel = new System.Windows.Forms.Label();
            this._videoWidthLabel = new System.Windows.Forms.Label();
            this._videoHeightLabel = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this._videoFPSLabel = new System.Windows.Forms.Label();
            this._videoAudioLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._videoAudioSamplingLabel = new System.Windows.Forms.Label();
            this._videoFilesGridView = new System.Windows.Forms.DataGridView();
            this.VideoFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ChannelNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PartNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._removeVideoFilesButton = new System.Windows.Forms.Button();
            this._addVideoFilesButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._videoFilesGridView)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label5, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this._videoDurationLabel, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this._videoWidthLabel, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this._videoHeightLabel, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.label6, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.label7, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this._videoFPSLabel, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this._videoAudioLabel, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.label2, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this._videoAudioSamplingLabel, 3, 2);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // _videoDurationLabel
            // 
            resources.ApplyResources(this._videoDurationLabel, "_videoDurationLabel");
            this._videoDurationLabel.Name = "_videoDurationLabel";
            // 
            // _videoWidthLabel
            // 
            resources.ApplyResources(this._videoWidthLabel, "_videoWidthLabel");
            this._videoWidthLabel.Name = "_videoWidthLabel";
            // 
            // _videoHeightLabel
            // 
            resources.ApplyResources(this._videoHeightLabel, "_videoHeightLabel");
            this._videoHeightLabel.Name = "_videoHeightLabel";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // _videoFPSLabel
            // 
            resources.ApplyResources(this._videoFPSLabel, "_videoFPSLabel");
            this._videoFPSLabel.Name = "_videoFPSLabel";
            // 
            // _videoAudioLabel
            // 
            resources.ApplyResources(this._videoAudioLabel, "_videoAudioLabel");
            this._videoAudioLabel.Name = "_videoAudioLabel";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _videoAudioSamplingLabel
            // 
            resources.ApplyResources(this._videoAudioSamplingLabel, "_videoAudioSamplingLabel");
            this._videoAudioSamplingLabel.Name = "_videoAudioSamplingLabel";
            // 
            // _videoFilesGridView
            // 
            this._videoFilesGridView.AllowUserToAddRows = false;
            this._videoFilesGridView.AllowUserToDeleteRows = false;
            this._videoFilesGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._videoFilesGridView, "_videoFilesGridView");
            this._videoFilesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._videoFilesGridView.BackgroundColor = System.Drawing.Color.White;
            this._videoFilesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._videoFilesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.VideoFileName,
            this.ChannelNumber,
            this.PartNumber});
            this._videoFilesGridView.Name = "_videoFilesGridView";
            this._videoFilesGridView.RowHeadersVisible = false;
            this._videoFilesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._videoFilesGridView.ShowEditingIcon = false;
            this._videoFilesGridView.ShowRowErrors = false;
            this._videoFilesGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._videoFilesGridView_CellEndEdit);
            this._videoFilesGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this._videoFilesGridView_CellValidating);
            this._videoFilesGridView.SelectionChanged += new System.EventHandler(this._videoFilesGridView_SelectionChanged);
            // 
            // VideoFileName
            // 
            this.VideoFileName.FillWeight = 200F;
            resources.ApplyResources(this.VideoFileName, "VideoFileName");
            this.VideoFileName.Name = "VideoFileName";
            this.VideoFileName.ReadOnly = true;
            // 
            // ChannelNumber
            // 
            resources.ApplyResources(this.ChannelNumber, "ChannelNumber");
            this.ChannelNumber.Name = "ChannelNumber";
            // 
            // PartNumber
            // 
            resources.ApplyResources(this.PartNumber, "PartNumber");
            this.PartNumber.Name = "PartNumber";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._removeVideoFilesButton);
            this.flowLayoutPanel1.Controls.Add(this._addVideoFilesButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _removeVideoFilesButton
            // 
            resources.ApplyResources(this._removeVideoFilesButton, "_removeVideoFilesButton");
            this._removeVideoFilesButton.Name = "_removeVideoFilesButton";
            this._removeVideoFilesButton.UseVisualStyleBackColor = true;
            this._removeVideoFilesButton.Click += new System.EventHandler(this._removeVideoFilesButton_Click);
            // 
            // _addVideoFilesButton
            // 
            resources.ApplyResources(this._addVideoFilesButton, "_addVideoFilesButton");
            this._addVideoFilesButton.Name = "_addVideoFilesButton";
            this._addVideoFilesButton.UseVisualStyleBackColor = true;
            this._addVideoFilesButton.Click += new System.EventHandler(this._addVideoFilesButton_Click);
            // 
            // VideoImportFileSelectionWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._videoFilesGridView);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.label1);
            this.Name = "VideoImportFileSelectionWizardPage";
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._videoFilesGridView)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Owned designer components, released in Dispose.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label _videoDurationLabel;
        private System.Windows.Forms.Label _videoWidthLabel;
        private System.Windows.Forms.Label _videoHeightLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label _videoFPSLabel;
        private System.Windows.Forms.Label _videoAudioLabel;
        /// <summary>
        /// Grid columns are by index: 0 is the read-only file name, 1 the channel, 2 the part.
        /// Event handlers and the constructor rely on these positions.
        /// </summary>
        private System.Windows.Forms.DataGridView _videoFilesGridView;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button _removeVideoFilesButton;
        private System.Windows.Forms.Button _addVideoFilesButton;
        private DataGridViewTextBoxColumn VideoFileName;
        private DataGridViewTextBoxColumn ChannelNumber;
        private DataGridViewTextBoxColumn PartNumber;
        private Label label2;
        private Label _videoAudioSamplingLabel;

    }
}
