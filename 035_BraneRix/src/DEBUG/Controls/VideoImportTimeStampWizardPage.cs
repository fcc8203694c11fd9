/*
 * Lists the bridge's video files, one read-only row per file, and lets the user choose a start
 * time in one of three ways: automatic, a fixed date and time, or an offset in seconds from the
 * recording start. The grid is rebuilt from the bridge each time the page becomes active. Any
 * radio button change enables only the input that matches the checked choice.
 */
using System;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel.ViewModels;

namespace BraneRix.DEBUG.Controls
{
    public partial class VideoImportTimeStampWizardPage : WizardPage
    {
        #region Fields

        private VideoImportBridge _bridge;
        private bool _dataset;

        #endregion

        #region Constructors

        public VideoImportTimeStampWizardPage(VideoImportBridge bridge)
        {
            InitializeComponent();
            _bridge = bridge;
        }

        #endregion

        #region Overridden Operations

        public override void OnSetActive()
        {
            // Clearing first stops rows from piling up when the user comes back to this page,
            // since each activation adds one row per file entry.
            _videoFilesGridView.Rows.Clear();
            
            foreach (var videoFile in _bridge.FileEntries)
            {
                var rowEntry = new DataGridViewRow();
                rowEntry.CreateCells(_videoFilesGridView, new object[] { videoFile.Name, videoFile.ChannelNumber.ToString(), videoFile.PartNumber.ToString() });
                // The row's Tag holds the file entry, so code that has a row can get back to its
                // entry.
                rowEntry.Tag = videoFile;
                _videoFilesGridView.Rows.Add(rowEntry);
            }
        }

        public override void OnKillActive()
        {
        }

        private DateTime GetStartTime()
        {
            if (_offsetRadioButton.Checked)
            {
                int seconds = 0;
                // If the text is empty or not a number, seconds stays 0 and the recording start
                // itself is returned; for example, "90" gives the start plus 1 min 30 s.
                int.TryParse(_offsetTextbox.Text, out seconds);
                return _bridge.Workspace.Recording.StartTime.AddSeconds(seconds);
            }
            else if (_fixedTimeRadioButton.Checked)
            {
                return _startDatePicker.Value;
            }
            else
            {
                // In automatic mode this method has no time to return, so it gives
                // DateTime.MinValue.
                return DateTime.MinValue;
            }
        }

        public override void OnApply()
        {
        }

        public override bool IsValid
        {
            get
            {
                bool valid = true;
                return valid;
            }
        }

        #endregion

        #region Event Handlers

        private void _channelIndexComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTimes();
        }

        private void UpdateTimes()
        {
        }
        #endregion

        private void _automaticRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateControls();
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
            // The date picker and the offset box are each enabled only while their own radio
            // button is checked.
            _startDatePicker.Enabled = _fixedTimeRadioButton.Checked;
            _offsetTextbox.Enabled = _offsetRadioButton.Checked;
        }
    }
}
