/*
 * Dialog that picks the chart's time-axis mode, a fixed window length in minutes and a marker
 * group. The constructor seeds the three public properties, opens the window at the cursor and
 * checks the radio button that matches the mode. Each radio button carries its TimeAxisType in
 * Tag, so one shared handler can copy the mode back. Only groups that have scoring events are
 * offered. The properties change as the user edits, whichever button then closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
namespace BraneRix.UI.Forms.Controls
{
    public partial class TimeBasedChartSettings : Form
    {
        public TimeBasedChartSettings(IEventGroup currentGroup, IEventManager eventManager, TimeAxisType timeType, TimeSpan fixedTime)
        {
            InitializeComponent();
            // The cursor position is then passed through AppUtilities.CorrectWindowLocation.
            Location = Cursor.Position;
            AppUtilities.CorrectWindowLocation(this);

            TimeAxisType = timeType;
            FixedTime = fixedTime;

            _fixedTimeTextBox.Enabled = false;
            // A fixed time of zero or less shows 30 as the default. For example, 45 minutes shows
            // "45".
            _fixedTimeTextBox.Text = FixedTime > TimeSpan.Zero  ? FixedTime.TotalMinutes.ToString() : "30";

            // Tags are set before the switch because changing Checked below raises
            // RadioButtonsChanged, which unboxes Tag.
            _showFixedTimeRadioButton.Tag = TimeAxisType.ShowFixedTime;
            _showOnlyScoringTimeRadioButton.Tag = TimeAxisType.ShowScoring;
            _showRecordingTimeRadioButton.Tag = TimeAxisType.ShowWholeRecording;

            // ShowAnalysis is shown with the scoring button checked. Any value not listed falls
            // back to the whole-recording button, which is already checked.
            switch(TimeAxisType)
            {
                case TimeAxisType.ShowScoring :
                case TimeAxisType.ShowAnalysis:
                    _fixedTimeTextBox.Enabled = false;
                    _showOnlyScoringTimeRadioButton.Checked = true;
                    _showFixedTimeRadioButton.Checked = false;
                    _showRecordingTimeRadioButton.Checked = false;
                    break;
                    
                case TimeAxisType.ShowFixedTime:
                    _fixedTimeTextBox.Enabled = true;
                    _showOnlyScoringTimeRadioButton.Checked = false;
                    _showFixedTimeRadioButton.Checked = true;
                    _showRecordingTimeRadioButton.Checked = false;
                    break;
                
                case TimeAxisType.ShowWholeRecording:
                    _fixedTimeTextBox.Enabled = false;
                    _showOnlyScoringTimeRadioButton.Checked = false;
                    _showFixedTimeRadioButton.Checked = false;
                    _showRecordingTimeRadioButton.Checked = true;
                    break;
                
                default:
                    _fixedTimeTextBox.Enabled = false;
                    _showOnlyScoringTimeRadioButton.Checked = false;
                    _showFixedTimeRadioButton.Checked = false;
                    _showRecordingTimeRadioButton.Checked = true;
                    break;
            }

            // With no manager or no groups, the group box is hidden and MarkerGroup is left unset.
            if (eventManager?.Groups == null)
            {
                _eventGroupBox.Visible = false;
            }
            else
            {
                // The list shows each group's Label property.
                _markerGroupComboBox.DisplayMember = "Label";            
                _markerGroupComboBox.Items.AddRange(eventManager.Groups.Where(g => g.HasScoringEvents).ToArray());

                if (currentGroup != null)
                {
                    // If currentGroup is not among the filtered items, nothing ends up selected,
                    // and the fallback below picks the first item. Its change handler then
                    // replaces MarkerGroup.
                    _markerGroupComboBox.SelectedItem = MarkerGroup = currentGroup;
                }

                // An empty list leaves nothing selected.
                if (_markerGroupComboBox.Items.Count > 0 && _markerGroupComboBox.SelectedItem == null)
                    _markerGroupComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selected time axis
        /// </summary>
        public TimeAxisType TimeAxisType {get; set;}

        public TimeSpan FixedTime { get; set; }

        /// <summary>
        /// Selected marker group
        /// </summary>
        public IEventGroup MarkerGroup { get; set; }

        private void OnSelectedGroupChanged(object sender, EventArgs e)
        {
            var o = (_markerGroupComboBox.SelectedItem);
            // The as cast yields null when nothing is selected.
            MarkerGroup = o as IEventGroup;
        }

        private void RadioButtonsChanged(object sender, EventArgs e)
        {
            // The minutes box can be edited only while the fixed-time button is checked.
            _fixedTimeTextBox.Enabled = _showFixedTimeRadioButton.Checked;

            var b = sender as RadioButton;
            // The handler also runs for buttons being unchecked and does not test Checked, so
            // TimeAxisType takes the Tag of whichever button raised the last event.
            if (b != null)
                TimeAxisType = (TimeAxisType)b.Tag;
        }


        private void _fixedTimeTextBox_Validating(object sender, CancelEventArgs e)
        {
            double value;
            // Text that fails to parse, or a value of zero or less, cancels validation and keeps
            // focus in the box. For example, "15" sets FixedTime to 15 minutes.
            if (DoubleUtils.TryParseInvariant(_fixedTimeTextBox.Text, out value) && value > 0.0)
            {
                FixedTime = TimeSpan.FromMinutes(value);
            }
            else
                e.Cancel = true;
        }
    }
}
