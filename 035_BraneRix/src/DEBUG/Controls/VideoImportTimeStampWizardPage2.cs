/*
 * This wizard page lists the bridge's video entries and lets the user set the selected entry's
 * start time, either as a fixed date and time or as seconds after the recording start, and reorder
 * the entries. On activation, start times are laid out back to back: the first entry follows the
 * last part of its media channel, or the recording start, and each later entry begins 10 ticks
 * after the previous one ends. Edits are applied in IsValidAndShowErrors only while _isValidating
 * is true, which the Validating handlers set around RaiseStatusChanged. List view Tags hold the
 * same VideoFileEntry objects as the bridge list, so edits write through. Reordering moves only
 * list view items and leaves the bridge list's order as it is.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;
using System.Globalization;

namespace BraneRix.DEBUG.Controls
{
    public partial class VideoImportTimeStampWizardPage2 : WizardPage
    {
        readonly VideoImportBridge _bridge;
        bool _isValidating;
        /// <summary>
        /// The Hash seen at the last UpdateTimes call. It starts empty, so the first activation
        /// with any other Hash clears all start times.
        /// </summary>
        string _oldHash = string.Empty;

        public VideoImportTimeStampWizardPage2(VideoImportBridge bridge)
        {
            InitializeComponent();
            // The custom format combines the culture's short date with its long time, so the
            // picker shows and edits both.
            _startDatePicker.CustomFormat = CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern;
            _bridge = bridge;
        }

        public override void OnSetActive()
        {
            UpdateTimes();
            PopulateVideoEntries();
            // Times are computed before the list is filled so the rows show them. SelectionChanged
            // then loads the selected first row into the controls.
            SelectionChanged();
        }

        private void UpdateTimes()
        {
            if (_bridge.FileEntries.Count == 0) return;

            // check if the import files are selected and not just reordered
            if (_oldHash != _bridge.Hash)
            {
                foreach (var item in _bridge.FileEntries)
                {
                    item.StartTime = DateTime.MinValue;
                }
            }

            var previousEntry = _bridge.FileEntries[0];

            // The first entry keeps an existing start time unless the reset above cleared it.
            if (previousEntry.StartTime == DateTime.MinValue)
            {
                previousEntry.StartTime = GetInitialStartTime();
                previousEntry.PartNumber = 0;
            }

            int count = 1;
            // Every later entry is recomputed. For example, if the first entry starts at 12:00:00
            // and lasts 5 minutes, the second starts at 12:05:00 plus 10 ticks (1 µs), with part
            // number 1.
            foreach (var item in _bridge.FileEntries.Skip(1))
            {
                item.StartTime = previousEntry.StartTime + previousEntry.VideoInfo.Duration + TimeSpan.FromTicks(10);
                item.PartNumber = count++;
                previousEntry = item;
            }
            _oldHash = _bridge.Hash;
        }

        private void PopulateVideoEntries()
        {
            _videoFilesListView.BeginUpdate();
            _videoFilesListView.Items.Clear();
            foreach (var entry in _bridge.FileEntries)
            {
                var item = new ListViewItem(entry.FileInfo.Name);
                item.SubItems.Add(Utilities.TimespanToFormatText(entry.VideoInfo.Duration, true));
                item.SubItems.Add(entry.StartTime.ToString());
                item.SubItems.Add(entry.ChannelNumber.ToString());
                item.SubItems.Add(entry.PartNumber.ToString());
                item.Tag = entry;
                _videoFilesListView.Items.Add(item);
            }
            _videoFilesListView.EndUpdate();

            if (_videoFilesListView.Items.Count > 0)
                _videoFilesListView.Items[0].Selected = true;
        }

        private DateTime GetInitialStartTime()
        {
            // ChannelNumber is used as an index into MediaChannels. If no channel has that index,
            // the recording start is used instead.
            var channelExists = _bridge.Workspace.Recording.MediaChannels.Count > _bridge.FileEntries[0].ChannelNumber;
            if (!channelExists)
                return _bridge.Workspace.Recording.StartTime;

            var channel = _bridge.Workspace.Recording.MediaChannels[_bridge.FileEntries[0].ChannelNumber];
            var lastPart = channel.Parts[channel.Parts.Count - 1];
            return lastPart.StopTime;
        }

        public override void OnKillActive()
        {
        }

        private DateTime GetStartTime()
        {
            // The offset is read as whole seconds here. A failed parse leaves it at 0, which gives
            // the recording start.
            if (_offsetRadioButton.Checked)
            {
                var offset = 0;
                Int32.TryParse(_offsetTextbox.Text, out offset);
                return _bridge.Workspace.Recording.StartTime.AddSeconds(offset);
            }

            if (_fixedTimeRadioButton.Checked)
            {
                return _startDatePicker.Value;
            }

            return DateTime.MinValue;
        }

        public override void OnApply()
        {
        }

        public override bool IsValid
        {
            // Reading IsValid can also apply the user's edits, through IsValidAndShowErrors.
            get { return IsValidAndShowErrors(); }
        }

        private void _fixedTimeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void _offsetRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void UpdateControls()
        {
            _startDatePicker.Enabled = _fixedTimeRadioButton.Checked;
            _offsetTextbox.Enabled = _offsetRadioButton.Checked;
        }

        private void _offsetTextbox_Validating(object sender, CancelEventArgs e)
        {
            // The flag limits edits to this Validating path. Other reads of IsValid only check the
            // error state and the item count.
            _isValidating = true;
            RaiseStatusChanged();
            _isValidating = false;
        }

        private bool IsValidAndShowErrors()
        {
            var hasSelection = _videoFilesListView.SelectedItems.Count > 0;
            bool hasError = false;
            // Without an active validation, this only reports whether any entries are listed.
            if (hasSelection && _isValidating)
            {
                var entry = _videoFilesListView.SelectedItems[0].Tag as VideoFileEntry;
                if (entry != null)
                {
                    if (_fixedTimeRadioButton.Checked)
                    {
                        entry.StartTime = _startDatePicker.Value;
                        entry.StartTimeOption = VideoFileEntry.VideoStartTimeOption.FixedTime;
                        UpdateStartTimes();
                    }
                    else if (_offsetRadioButton.Checked)
                    {
                        double offset = 0.0;
                        // Parsed invariantly, matching the invariant text written in
                        // SelectionChanged. For example, "90.5" gives the recording start plus
                        // 90.5 seconds.
                        if (!Utilities.TryParseInvariant(_offsetTextbox.Text, out offset))
                        {
                            _errorProvider.SetError(_offsetTextbox, Strings.InvalidNumber);
                            hasError = true;
                        }
                        else
                        {
                            entry.StartTime = _bridge.Workspace.Recording.StartTime.AddSeconds(offset);
                            entry.StartTimeOption = VideoFileEntry.VideoStartTimeOption.Offset;
                            UpdateStartTimes();
                        }
                    }
                }
            }

            // The error icon is cleared only on success, so an invalid number stays flagged. The
            // page is valid only when there is at least one entry.
            if (!hasError)
                _errorProvider.Clear();
            return (!hasError) && _videoFilesListView.Items.Count > 0;
        }

        /// <summary>
        /// Walks the rows in list view order. Each entry that starts at or before the end of the
        /// one above is pushed to 10 ticks after that end. Later entries already past the end are
        /// left alone. For example, if A starts at 12:00 and lasts 10 minutes, B at 12:05 becomes
        /// 12:10:00 plus 10 ticks.
        /// </summary>
        private void UpdateStartTimes()
        {
            if (!_isValidating) return;

            DateTime expectedStartTime = DateTime.MinValue;
            foreach (ListViewItem item in _videoFilesListView.Items)
            {
                var entry = item.Tag as VideoFileEntry;
                if (expectedStartTime == DateTime.MinValue)
                    expectedStartTime = entry.StartTime + entry.VideoInfo.Duration;
                else
                {
                    if (entry.StartTime <= expectedStartTime)
                        entry.StartTime = expectedStartTime + TimeSpan.FromTicks(10);
                    expectedStartTime = entry.StartTime + entry.VideoInfo.Duration;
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
            var hasSelection = _videoFilesListView.SelectedItems.Count > 0;

            // Moving needs a selected row and at least two rows.
            _moveUpLinkLabel.Enabled = hasSelection && _videoFilesListView.Items.Count > 1;
            _moveDownLinkLabel.Enabled = hasSelection && _videoFilesListView.Items.Count > 1;

            _fixedTimeRadioButton.Enabled = hasSelection;
            _offsetRadioButton.Enabled = hasSelection;
            _startDatePicker.Enabled = hasSelection;
            _offsetTextbox.Enabled = hasSelection;

            if (hasSelection)
            {
                var entry = _videoFilesListView.SelectedItems[0].Tag as VideoFileEntry;

                _startDatePicker.Value = entry.StartTime;
                // The offset is shown as seconds after the recording start, rounded to two
                // decimals.
                _offsetTextbox.Text = Math.Round((entry.StartTime - _bridge.Workspace.Recording.StartTime).TotalSeconds, 2).ToString(CultureInfo.InvariantCulture);
                switch (entry.StartTimeOption)
                {
                    // Automatic entries are presented as fixed times.
                    case VideoFileEntry.VideoStartTimeOption.Automatic:
                    case VideoFileEntry.VideoStartTimeOption.FixedTime:
                        _fixedTimeRadioButton.Checked = true;
                        _offsetRadioButton.Checked = false;
                        break;
                    case VideoFileEntry.VideoStartTimeOption.Offset:
                        _fixedTimeRadioButton.Checked = false;
                        _offsetRadioButton.Checked = true;
                        break;
                    default:
                        break;
                }
            }
        }

        private void _startDatePicker_Validating(object sender, CancelEventArgs e)
        {
            _isValidating = true;
            RaiseStatusChanged();
            _isValidating = false;
        }

        private void _moveUpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_videoFilesListView.SelectedItems.Count <= 0) return;

            var selectedItem = _videoFilesListView.SelectedItems[0];
            int newIndex = selectedItem.Index - 1;
            if (newIndex < 0) return;

            var previous = _videoFilesListView.Items[newIndex].Tag as VideoFileEntry;
            var current = selectedItem.Tag as VideoFileEntry;
            // Swaps the two entries' slots. The moved entry takes the previous entry's start time
            // and part number, and the previous entry follows it. For example, previous at 12:00,
            // part 0, and current lasting 3 minutes at part 1 become current at 12:00, part 0, and
            // previous at 12:03:00 plus 10 ticks, part 1.
            current.StartTime = previous.StartTime;
            previous.StartTime = current.StartTime + current.VideoInfo.Duration + TimeSpan.FromTicks(10);
            current.PartNumber = previous.PartNumber;
            previous.PartNumber = current.PartNumber + 1;
            selectedItem.Remove();
            _videoFilesListView.Items.Insert(Math.Max(0, newIndex), selectedItem);

            UpdateEntriesInListView();
        }

        private void _moveDownLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_videoFilesListView.SelectedItems.Count <= 0) return;

            var selectedItem = _videoFilesListView.SelectedItems[0];
            int newIndex = selectedItem.Index + 1;
            if (newIndex >= _videoFilesListView.Items.Count) return;

            var next = _videoFilesListView.Items[newIndex].Tag as VideoFileEntry;
            var current = selectedItem.Tag as VideoFileEntry;
            // The mirror of a move up. The next entry takes the current one's start, the current
            // entry follows 10 ticks after the next one ends, and the part numbers swap.
            next.StartTime = current.StartTime;
            current.StartTime = next.StartTime + next.VideoInfo.Duration + TimeSpan.FromTicks(10);
            current.PartNumber = next.PartNumber;
            next.PartNumber = current.PartNumber - 1;
            selectedItem.Remove();
            _videoFilesListView.Items.Insert(Math.Min(_videoFilesListView.Items.Count, newIndex), selectedItem);

            UpdateEntriesInListView();
        }

        private void UpdateEntriesInListView()
        {
            _videoFilesListView.BeginUpdate();
            foreach (ListViewItem item in _videoFilesListView.Items)
            {
                var entry = item.Tag as VideoFileEntry;
                if (entry == null) continue;
                // Indexes 2 and 4 are the start-time and part-number columns, in the order
                // PopulateVideoEntries adds them. The other columns are not refreshed.
                item.SubItems[2].Text = entry.StartTime.ToString();
                item.SubItems[4].Text = entry.PartNumber.ToString();
            }
            _videoFilesListView.EndUpdate();
        }
    }
}
