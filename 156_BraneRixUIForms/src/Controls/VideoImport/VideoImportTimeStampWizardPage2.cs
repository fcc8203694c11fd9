/*
 * Wizard page that gives each imported video file a start time and a part number, and lets the
 * user reorder the files. On activation it chains start times through the bridge's file entries,
 * rebuilds the list view with each entry object in its item Tag, and loads the selected entry into
 * the fixed-time and offset inputs. Entries are written back only from the Validating handlers,
 * which set _isValidating around RaiseStatusChanged. The move links swap neighbouring entries and
 * refresh the shown columns.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.CommonImages;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.VideoUtilitiesFW;
using VideoFileEntry = BraneRix.DEBUG.VideoFileEntry;

namespace BraneRix.UI.Forms.Controls.VideoImport
{
    public class VideoImportTimeStampWizardPage2 : WizardPage
    {
        private readonly VideoImportBridge _bridge;
        /// <summary>
        /// This is true only while a Validating handler runs. IsValidAndShowErrors and
        /// UpdateStartTimes change entries only then, so other IsValid reads leave the data
        /// untouched.
        /// </summary>
        private bool _isValidating = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private NumericTextBox _offsetTextbox;
        private System.Windows.Forms.DateTimePicker _startDatePicker;
        private System.Windows.Forms.RadioButton _offsetRadioButton;
        private System.Windows.Forms.RadioButton _fixedTimeRadioButton;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.ListView _videoFilesListView;
        private System.Windows.Forms.ColumnHeader _fileNameHeader;
        private System.Windows.Forms.ColumnHeader _durationHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel _moveDownLinkLabel;
        private System.Windows.Forms.LinkLabel _moveUpLinkLabel;
        private System.Windows.Forms.ColumnHeader _startTimeHeader;
        private System.Windows.Forms.ColumnHeader _channelNumberHeader;
        private System.Windows.Forms.ColumnHeader _partNumberHeader;
        /// <summary>
        /// Holds the bridge Hash seen by the last UpdateTimes. A different hash makes UpdateTimes
        /// discard and rebuild every start time.
        /// </summary>
        private string _oldHash = string.Empty;
        public VideoImportTimeStampWizardPage2(VideoImportBridge bridge)
        {
            InitializeComponent();
            // Shows the date and a time with seconds in the current UI culture, for example
            // "M/d/yyyy h:mm:ss tt" for en-US.
            _startDatePicker.CustomFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern +
                               " " + System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern;

            _bridge = bridge;
        }

        /// <summary>
        /// Times are computed before the list is built so the list shows them. SelectionChanged
        /// runs last so the inputs are set even when the list is empty.
        /// </summary>
        public override void OnSetActive()
        {
            UpdateTimes();
            PopulateVideoEntries();
            SelectionChanged();
        }

        private void UpdateTimes()
        {
            if (_bridge.FileEntries.Count == 0)
                return;

            // A changed hash clears every start time, so the first entry below gets a fresh
            // initial time.
            if (_oldHash != _bridge.Hash)
            {
                foreach (VideoFileEntry entry in _bridge.FileEntries)
                    entry.StartTime = DateTime.MinValue;
            }

            var prevEntry = _bridge.FileEntries[0];
            if (prevEntry.StartTime == DateTime.MinValue)
            {
                prevEntry.StartTime = GetInitialStartTime();
                prevEntry.PartNumber = 0;
            }

            VideoFileEntry previousEntry = prevEntry;
            int counter                    = 1;
            // Each later entry starts 10 ticks (1 microsecond) after the previous one ends,
            // overwriting any value it had. A first entry at 10:00:00 lasting 5 minutes puts the
            // second at 10:05:00.000001. Part numbers run 0, 1, 2 in entry order.
            foreach (VideoFileEntry entry in _bridge.FileEntries.Skip(1))
            {
                entry.StartTime = previousEntry.StartTime + previousEntry.VideoInfo.Duration + TimeSpan.FromTicks(10L);
                entry.PartNumber = counter++;
                previousEntry    = entry;
            }

            _oldHash = _bridge.Hash;
        }

        private void PopulateVideoEntries()
        {
            _videoFilesListView.BeginUpdate();
            _videoFilesListView.Items.Clear();
            foreach (VideoFileEntry entry in _bridge.FileEntries)
            {
                // The sub item order (duration, start time, channel, part) fixes the indexes 2 and
                // 4 used by UpdateEntriesInListView. The Tag holds the entry object itself, so
                // edits made through it change the bridge's entries.
                var item = new ListViewItem(entry.FileInfo.Name);
                item.SubItems.Add(TimeSpanUtils.TimespanToFormatText(entry.VideoInfo.Duration, true));
                item.SubItems.Add(entry.StartTime.ToString());
                item.SubItems.Add(entry.ChannelNumber.ToString());
                item.SubItems.Add(entry.PartNumber.ToString());
                item.Tag = entry;
                _videoFilesListView.Items.Add(item);
            }
            _videoFilesListView.EndUpdate();

            // Selecting the first item raises SelectedIndexChanged, which loads that entry into
            // the inputs.
            if (_videoFilesListView.Items.Count > 0)
                _videoFilesListView.Items[0].Selected = true;
        }

        /// <summary>
        /// If the first file's channel number is a valid index into MediaChannels, this returns the
        /// stop time of that channel's last part; otherwise it returns the recording start. Reading
        /// Parts[Count - 1] needs at least one part.
        /// </summary>
        DateTime GetInitialStartTime()
        {
            if (_bridge.Workspace.Recording.MediaChannels.Count > _bridge.FileEntries[0].ChannelNumber)
            {
                IMediaChannel mediaChannel = _bridge.Workspace.Recording.MediaChannels[_bridge.FileEntries[0].ChannelNumber];
                return mediaChannel.Parts[mediaChannel.Parts.Count - 1].StopTime;
            }

            return _bridge.Workspace.Recording.StartTime;
        }

        public override void OnKillActive()
        {
        }

        DateTime GetStartTime()
        {
            if (_offsetRadioButton.Checked)
            {
                int offset;

                // Text that is not a whole number leaves offset at 0, which gives the recording
                // start.
                int.TryParse(_offsetTextbox.Text, out offset);

                return _bridge.Workspace.Recording.StartTime.AddSeconds(offset);
            }
            else if (_fixedTimeRadioButton.Checked)
            {
                return _startDatePicker.Value;
            }
            else
            {
                return DateTime.MinValue;
            }
        }

        public override void OnApply()
        {
        }

        public override bool IsValid => IsValidAndShowErrors();

        private void _fixedTimeRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            UpdateControls();
        }

        private void _offsetRadioButton_CheckedChanged( object sender, EventArgs e )
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            // Only the input that matches the checked radio button stays enabled.
            _startDatePicker.Enabled = _fixedTimeRadioButton.Checked;
            _offsetTextbox.Enabled   = _offsetRadioButton.Checked;
        }

        private void _offsetTextbox_Validating( object sender, System.ComponentModel.CancelEventArgs e )
        {
            // Setting the flag lets any IsValid check made during RaiseStatusChanged store the
            // typed offset. Clearing it afterwards keeps later checks from writing.
            _isValidating = true;
            RaiseStatusChanged();
            _isValidating = false;
        }

        /// <summary>
        /// Returns true unless the offset text failed to parse, and only if the list has at least
        /// one item. While validating with a selection, it writes the chosen time and option to the
        /// selected entry and re-spaces the entries after it.
        /// </summary>
        private bool IsValidAndShowErrors()
        {
            bool hasSelectedItem = _videoFilesListView.SelectedItems.Count > 0;
            bool isValid         = false;

            if (hasSelectedItem && _isValidating)
            {
                if (_videoFilesListView.SelectedItems[0].Tag is VideoFileEntry entry)
                {
                    if (_fixedTimeRadioButton.Checked)
                    {
                        entry.StartTime = _startDatePicker.Value;
                        entry.StartTimeOption = VideoFileEntry.VideoStartTimeOption.FixedTime;
                        UpdateStartTimes();
                    }
                    else if (_offsetRadioButton.Checked)
                    {
                        double offset;
                        if (!DoubleUtils.TryParseInvariant(_offsetTextbox.Text, out offset))
                        {
                            _errorProvider.SetError(_offsetTextbox, Strings.InvalidNumber);
                            // Here isValid marks a parse failure. It keeps the error icon, skips
                            // Clear and makes the method return false.
                            isValid = true;
                        }
                        else
                        {
                            // The offset is parsed with the invariant culture, matching the text
                            // SelectionChanged writes. For example, "90.5" gives the recording
                            // start plus 90.5 seconds.
                            entry.StartTime = _bridge.Workspace.Recording.StartTime.AddSeconds(offset);
                            entry.StartTimeOption = VideoFileEntry.VideoStartTimeOption.Offset;
                            UpdateStartTimes();
                        }
                    }
                }
            }

            if (!isValid)
                _errorProvider.Clear();

            return !isValid && _videoFilesListView.Items.Count > 0;
        }

        /// <summary>
        /// Walks the list view in display order. The first entry keeps its start, and any later
        /// entry that begins at or before the previous end moves to 10 ticks past that end. With
        /// the first at 10:00 lasting 5 minutes, a second at 10:03 moves to 10:05:00.000001, while
        /// one at 10:10 stays. Entries that start later are never pulled earlier.
        /// </summary>
        void UpdateStartTimes()
        {
            if (!_isValidating)
                return;

            var time = DateTime.MinValue;
            foreach (ListViewItem item in _videoFilesListView.Items)
            {
                if (item.Tag is VideoFileEntry entry)
                {
                    if (time == DateTime.MinValue)
                    {
                        time = entry.StartTime + entry.VideoInfo.Duration; // For next calculation
                    }
                    else
                    {
                        if (entry.StartTime <= time)
                            entry.StartTime = time + TimeSpan.FromTicks(10);
                        
                        time = entry.StartTime + entry.VideoInfo.Duration; 
                    }
                }
            }
            UpdateEntriesInListView();
        }

        private void _videoFilesListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectionChanged();
        }

        private void SelectionChanged()
        {
            bool selected          = _videoFilesListView.SelectedItems.Count > 0;
            _moveUpLinkLabel.Enabled   = selected && _videoFilesListView.Items.Count > 1;
            _moveDownLinkLabel.Enabled = selected && _videoFilesListView.Items.Count > 1;

            _fixedTimeRadioButton.Enabled = selected;
            _offsetRadioButton.Enabled    = selected;
            _startDatePicker.Enabled = selected;

            _offsetTextbox.Enabled = selected;

            if (selected)
            {
                VideoFileEntry entry = _videoFilesListView.SelectedItems[0].Tag as VideoFileEntry;

                _startDatePicker.Value = entry.StartTime;
                // The offset is the number of seconds from the recording start, rounded to two
                // places in the invariant culture. For example, 90.456 s shows as "90.46".
                _offsetTextbox.Text = Math.Round((entry.StartTime - _bridge.Workspace.Recording.StartTime).TotalSeconds, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);

                switch (entry.StartTimeOption)
                {
                    // The enum's zero value is shown as a fixed time. When a Checked value
                    // actually changes, CheckedChanged runs UpdateControls, which disables the
                    // input of the unchecked option.
                    case default(VideoFileEntry.VideoStartTimeOption):
                    case VideoFileEntry.VideoStartTimeOption.FixedTime:
                        _fixedTimeRadioButton.Checked = true;
                        _offsetRadioButton.Checked    = false;
                        break;
                    case VideoFileEntry.VideoStartTimeOption.Offset:
                        _fixedTimeRadioButton.Checked = false;
                        _offsetRadioButton.Checked    = true;
                        break;
                }
            }
        }

        private void _startDatePicker_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same flag pattern as the offset box, applied to the fixed time.
            _isValidating = true;

            RaiseStatusChanged();

            _isValidating = false;
        }

        private void _moveUpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_videoFilesListView.SelectedItems.Count <= 0)
                return;

            ListViewItem item  = _videoFilesListView.SelectedItems[0];
            int          index = item.Index - 1;
            if (index < 0) return;

            VideoFileEntry previousEntry = _videoFilesListView.Items[index].Tag as VideoFileEntry;
            VideoFileEntry currentEntry = item.Tag as VideoFileEntry;

            // The selected entry takes the upper entry's start time and part number, and the upper
            // entry restarts 10 ticks after the selected one ends. With A at 10:00 (5 min, part 0)
            // and B at 3 min, part 1, B becomes 10:00, part 0, and A becomes 10:03:00.000001, part
            // 1. Entries further down keep their times.
            currentEntry.StartTime = previousEntry.StartTime;
            previousEntry.StartTime = currentEntry.StartTime + currentEntry.VideoInfo.Duration + TimeSpan.FromTicks(10L);

            currentEntry.PartNumber = previousEntry.PartNumber;
            previousEntry.PartNumber = currentEntry.PartNumber + 1;

            // Reinserting at the old index minus one places the item above its former neighbour.
            // Only the list view items are reordered here.
            item.Remove();
            _videoFilesListView.Items.Insert(Math.Max(0, index), item);

            UpdateEntriesInListView();
        }

        private void _moveDownLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_videoFilesListView.SelectedItems.Count <= 0)
                return;

            ListViewItem item  = _videoFilesListView.SelectedItems[0];
            int          index = item.Index + 1;
            if (index >= _videoFilesListView.Items.Count)
                return;

            var nextEntry     = _videoFilesListView.Items[index].Tag as VideoFileEntry;
            var currentEntry = item.Tag as VideoFileEntry;

            // This mirrors the move up: the entry below takes the selected start, the selected
            // entry restarts 10 ticks after that entry ends, and their part numbers swap.
            nextEntry.StartTime = currentEntry.StartTime;
            currentEntry.StartTime = nextEntry.StartTime + nextEntry.VideoInfo.Duration + TimeSpan.FromTicks(10L);

            currentEntry.PartNumber = nextEntry.PartNumber;
            nextEntry.PartNumber = currentEntry.PartNumber - 1;

            item.Remove();
            // After Remove the count drops by one, so index is at most Count and the item lands
            // just below its former neighbour.
            _videoFilesListView.Items.Insert(Math.Min(_videoFilesListView.Items.Count, index), item);

            UpdateEntriesInListView();
        }

        /// <summary>
        /// Refreshes only the start time and part number columns, reading the entry in each item's
        /// Tag.
        /// </summary>
        private void UpdateEntriesInListView()
        {
            _videoFilesListView.BeginUpdate();
            foreach (ListViewItem item in _videoFilesListView.Items)
            {
                if (item.Tag is VideoFileEntry entry)
                {
                    item.SubItems[2].Text = entry.StartTime.ToString();
                    item.SubItems[4].Text = entry.PartNumber.ToString();
                }
            }
            _videoFilesListView.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoImportTimeStampWizardPage2));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this._offsetTextbox = new NumericTextBox();
            this._startDatePicker = new System.Windows.Forms.DateTimePicker();
            this._offsetRadioButton = new System.Windows.Forms.RadioButton();
            this._fixedTimeRadioButton = new System.Windows.Forms.RadioButton();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._videoFilesListView = new System.Windows.Forms.ListView();
            this._fileNameHeader = new System.Windows.Forms.ColumnHeader();
            this._durationHeader = new System.Windows.Forms.ColumnHeader();
            this._startTimeHeader = new System.Windows.Forms.ColumnHeader();
            this._channelNumberHeader = new System.Windows.Forms.ColumnHeader();
            this._partNumberHeader = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._moveDownLinkLabel = new System.Windows.Forms.LinkLabel();
            this._moveUpLinkLabel = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._offsetTextbox);
            this.groupBox1.Controls.Add(this._startDatePicker);
            this.groupBox1.Controls.Add(this._offsetRadioButton);
            this.groupBox1.Controls.Add(this._fixedTimeRadioButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _offsetTextbox
            // 
            resources.ApplyResources(this._offsetTextbox, "_offsetTextbox");
            this._offsetTextbox.Name = "_offsetTextbox";
            this._offsetTextbox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._offsetTextbox.Validating += new System.ComponentModel.CancelEventHandler(this._offsetTextbox_Validating);
            // 
            // _startDatePicker
            // 
            resources.ApplyResources(this._startDatePicker, "_startDatePicker");
            this._startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._startDatePicker.Name = "_startDatePicker";
            this._startDatePicker.ShowUpDown = true;
            this._startDatePicker.Validating += new System.ComponentModel.CancelEventHandler(this._startDatePicker_Validating);
            // 
            // _offsetRadioButton
            // 
            resources.ApplyResources(this._offsetRadioButton, "_offsetRadioButton");
            this._offsetRadioButton.Name = "_offsetRadioButton";
            this._offsetRadioButton.TabStop = true;
            this._offsetRadioButton.UseVisualStyleBackColor = true;
            this._offsetRadioButton.CheckedChanged += new System.EventHandler(this._offsetRadioButton_CheckedChanged);
            // 
            // _fixedTimeRadioButton
            // 
            resources.ApplyResources(this._fixedTimeRadioButton, "_fixedTimeRadioButton");
            this._fixedTimeRadioButton.Name = "_fixedTimeRadioButton";
            this._fixedTimeRadioButton.TabStop = true;
            this._fixedTimeRadioButton.UseVisualStyleBackColor = true;
            this._fixedTimeRadioButton.CheckedChanged += new System.EventHandler(this._fixedTimeRadioButton_CheckedChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _videoFilesListView
            // 
            resources.ApplyResources(this._videoFilesListView, "_videoFilesListView");
            this._videoFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._fileNameHeader,
            this._durationHeader,
            this._startTimeHeader,
            this._channelNumberHeader,
            this._partNumberHeader});
            this._videoFilesListView.FullRowSelect = true;
            this._videoFilesListView.GridLines = true;
            this._videoFilesListView.HideSelection = false;
            this._videoFilesListView.MultiSelect = false;
            this._videoFilesListView.Name = "_videoFilesListView";
            this._videoFilesListView.ShowGroups = false;
            this._videoFilesListView.UseCompatibleStateImageBehavior = false;
            this._videoFilesListView.View = System.Windows.Forms.View.Details;
            this._videoFilesListView.SelectedIndexChanged += new System.EventHandler(this._videoFilesListView_SelectedIndexChanged);
            // 
            // _fileNameHeader
            // 
            resources.ApplyResources(this._fileNameHeader, "_fileNameHeader");
            // 
            // _durationHeader
            // 
            resources.ApplyResources(this._durationHeader, "_durationHeader");
            // 
            // _startTimeHeader
            // 
            resources.ApplyResources(this._startTimeHeader, "_startTimeHeader");
            // 
            // _channelNumberHeader
            // 
            resources.ApplyResources(this._channelNumberHeader, "_channelNumberHeader");
            // 
            // _partNumberHeader
            // 
            resources.ApplyResources(this._partNumberHeader, "_partNumberHeader");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._moveDownLinkLabel);
            this.flowLayoutPanel1.Controls.Add(this._moveUpLinkLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _moveDownLinkLabel
            // 
            resources.ApplyResources(this._moveDownLinkLabel, "_moveDownLinkLabel");
            this._moveDownLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._moveDownLinkLabel.LinkColor = System.Drawing.Color.SteelBlue;
            this._moveDownLinkLabel.Name = "_moveDownLinkLabel";
            this._moveDownLinkLabel.TabStop = true;
            this._moveDownLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._moveDownLinkLabel_LinkClicked);
            // 
            // _moveUpLinkLabel
            // 
            resources.ApplyResources(this._moveUpLinkLabel, "_moveUpLinkLabel");
            this._moveUpLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._moveUpLinkLabel.LinkColor = System.Drawing.Color.SteelBlue;
            this._moveUpLinkLabel.Name = "_moveUpLinkLabel";
            this._moveUpLinkLabel.TabStop = true;
            this._moveUpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._moveUpLinkLabel_LinkClicked);
            // 
            // VideoImportTimeStampWizardPage2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._videoFilesListView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "VideoImportTimeStampWizardPage2";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
