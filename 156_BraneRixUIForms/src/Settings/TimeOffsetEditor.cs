/*
 * Dialog that lists a recording's signals and lets the user set a time offset, in seconds, for
 * each signal. Pending offsets live in an OffsetEntry on each row's Tag and reach the signals only
 * through OnApply, which nothing in this class calls. The OK button just closes the dialog with
 * DialogResult.OK. Every offset edit recomputes the row's start time and the recording start and
 * stop labels from the pending offsets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine;
using BraneRix.UI.Forms.Controls;
using Strings = BraneRix.CommonStrings.Strings;

namespace BraneRix.UI.Forms.Settings
{
    public class TimeOffsetEditor : Form
    {
        private IWorkspace _workspace;

        /// <summary>
        /// InitializeSettings needs the controls created by InitializeComponent. The list width
        /// leaves a margin equal to its Left on both sides, so a Width of 550 and a Left of 12 give
        /// 526.
        /// </summary>
        public TimeOffsetEditor(IWorkspace workspace)
        {
            _workspace = workspace;
            InitializeComponent();
            InitializeSettings();

            Text = Strings.TimeOffsetText;
            _okButton.Click += new EventHandler(_okButton_Click);
            Width = 550;
            Height = 390;
            _signalsListView.Width = Width - 2 * _signalsListView.Left;
        }

        void _okButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        # region Private Methods

        /// <summary>
        /// Derived signals are skipped unless they are cached-file ones, and so are signals with no
        /// sessions. Subitems follow the column order label, name, start time, offset. The offset
        /// is rounded to two decimals, so 1.236 s shows as 1.24.
        /// </summary>
        private void PopulateSignals()
        {
            foreach (ISignal signal in _workspace.Recording.Signals)
            {
                if (signal is IDerivedSignal && !(signal is DataEngine.DerivedSignals.CachedFileDerivedSignal))
                    continue;

                if (signal.Sessions.Count == 0)
                    continue;

                OffsetEntry entry = new OffsetEntry();

                entry.Signal = signal;
                entry.Offset = signal.TimeOffset;

                ListViewItem item = new ListViewItem();
                item.Tag = entry;
                item.Text = signal.Label;

                item.SubItems.Add(signal.Name);
                item.SubItems.Add(signal.StartTime.ToLongTimeString());
                item.SubItems.Add(Math.Round(entry.Offset.TotalSeconds, 2).ToString());

                _signalsListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Each signal's times have its applied TimeOffset taken off and its pending offset added.
        /// A start of 10:00:05 with an applied 5 s and a pending 2 s counts as 10:00:02. With no
        /// rows, min and max stay at DateTime.MaxValue and DateTime.MinValue and are shown as such.
        /// </summary>
        private void SetRecordingTimes()
        {
            DateTime min = DateTime.MaxValue;
            DateTime max = DateTime.MinValue;

            foreach (ListViewItem item in _signalsListView.Items)
            {
                OffsetEntry entry = item.Tag as OffsetEntry;
                if (entry != null)
                {
                    DateTime start = entry.Signal.StartTime - entry.Signal.TimeOffset + entry.Offset;
                    DateTime stop = entry.Signal.StopTime - entry.Signal.TimeOffset + entry.Offset;
                    min = start < min ? start : min;
                    max = stop > max ? stop : max;
                }
            }


            _recordingStartTimeLabel.Text = min.ToShortDateString() + " " + min.ToLongTimeString();
            _recordingStopTimeLabel.Text = max.ToShortDateString() + " " + max.ToLongTimeString();
        }

        /// <summary>
        /// Only offsets that differ from the signal's current one are written, and the warning
        /// appears only in that case. The recording info's start and stop are refreshed from the
        /// recording either way. The cast throws if Info is not a RecordingInfo.
        /// </summary>
        public void OnApply()
        {
            bool hasAppliedOffset = false;

            foreach (ListViewItem item in _signalsListView.Items)
            {
                OffsetEntry entry = item.Tag as OffsetEntry;

                if (entry != null)
                {
                    if (entry.Offset != entry.Signal.TimeOffset)
                    {
                        entry.Signal.TimeOffset = entry.Offset;
                        hasAppliedOffset = true;
                    }
                }
            }

            RecordingInfo info = (RecordingInfo)_workspace.Recording.Info;
            info.RecordingStart = _workspace.Recording.StartTime;
            info.RecordingStop = _workspace.Recording.StopTime;

            if (hasAppliedOffset)
            {
                MessageBox.Show(null, Strings.RecordingTimesWarning, Strings.RecordingTimesCaption, 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        # endregion


        # region Event Handlers

        /// <summary>
        /// Setting the text raises TextChanged, which runs _offsetDurationNumeric_ValueChanged and
        /// rewrites the selected row from the same value.
        /// </summary>
        private void _signalsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_signalsListView.SelectedItems.Count > 0)
            {
                _offsetDurationNumeric.Enabled = true;

                OffsetEntry entry = _signalsListView.SelectedItems[0].Tag as OffsetEntry;
                if (entry != null)
                {
                    _offsetDurationNumeric.Text = entry.Offset.TotalSeconds.ToString();
                }
            }
            else
            {
                _offsetDurationNumeric.Enabled = false;
            }
        }

        /// <summary>
        /// Applies the typed value to every selected row. Text that fails invariant parsing becomes
        /// an offset of 0. The start-time column uses the same adjustment as SetRecordingTimes.
        /// </summary>
        private void _offsetDurationNumeric_ValueChanged(object sender, EventArgs e)
        {
            if (_signalsListView.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in _signalsListView.SelectedItems)
                {
                    var entry = item.Tag as OffsetEntry;
                    if (entry != null)
                    {
                        double offset;
                        if (!Utilities.TryParseInvariant(_offsetDurationNumeric.Text, out offset))
                            offset = 0;

                        entry.Offset = TimeSpan.FromSeconds(offset);
                        item.SubItems[2].Text = (entry.Signal.StartTime - entry.Signal.TimeOffset + entry.Offset).ToLongTimeString();
                        item.SubItems[3].Text = Math.Round(entry.Offset.TotalSeconds, 2).ToString();
                    }
                }

                SetRecordingTimes();
            }
        }

        # endregion

        /// <summary>
        /// Without a workspace, the list and the time labels stay empty.
        /// </summary>
        private void InitializeSettings()
        {
            if (_workspace != null)
            {
                PopulateSignals();
                SetRecordingTimes();
            }
        }

        # region Helper classes

        /// <summary>
        /// Offset holds the pending value, which OnApply compares with Signal.TimeOffset.
        /// </summary>
        private class OffsetEntry
        {
            public ISignal Signal;
            public TimeSpan Offset;
        }

        # endregion

        # region Form designer

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The offset box's TextChanged event drives _offsetDurationNumeric_ValueChanged. The
        /// Cancel button closes the dialog through its DialogResult alone.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeOffsetEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._recordingStartTimeLabel = new System.Windows.Forms.Label();
            this._recordingStopTimeLabel = new System.Windows.Forms.Label();
            this._signalsListView = new System.Windows.Forms.ListView();
            this._labelHeader = new System.Windows.Forms.ColumnHeader();
            this._typeHeader = new System.Windows.Forms.ColumnHeader();
            this._startTimeHeader = new System.Windows.Forms.ColumnHeader();
            this._offsetHeader = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this._offsetDurationNumeric = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _recordingStartTimeLabel
            // 
            resources.ApplyResources(this._recordingStartTimeLabel, "_recordingStartTimeLabel");
            this._recordingStartTimeLabel.Name = "_recordingStartTimeLabel";
            // 
            // _recordingStopTimeLabel
            // 
            resources.ApplyResources(this._recordingStopTimeLabel, "_recordingStopTimeLabel");
            this._recordingStopTimeLabel.Name = "_recordingStopTimeLabel";
            // 
            // _signalsListView
            // 
            resources.ApplyResources(this._signalsListView, "_signalsListView");
            this._signalsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelHeader,
            this._typeHeader,
            this._startTimeHeader,
            this._offsetHeader});
            this._signalsListView.FullRowSelect = true;
            this._signalsListView.GridLines = true;
            this._signalsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._signalsListView.HideSelection = false;
            this._signalsListView.Name = "_signalsListView";
            this._signalsListView.UseCompatibleStateImageBehavior = false;
            this._signalsListView.View = System.Windows.Forms.View.Details;
            this._signalsListView.SelectedIndexChanged += new System.EventHandler(this._signalsListView_SelectedIndexChanged);
            // 
            // _labelHeader
            // 
            resources.ApplyResources(this._labelHeader, "_labelHeader");
            // 
            // _typeHeader
            // 
            resources.ApplyResources(this._typeHeader, "_typeHeader");
            // 
            // _startTimeHeader
            // 
            resources.ApplyResources(this._startTimeHeader, "_startTimeHeader");
            // 
            // _offsetHeader
            // 
            resources.ApplyResources(this._offsetHeader, "_offsetHeader");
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
            // _offsetDurationNumeric
            // 
            resources.ApplyResources(this._offsetDurationNumeric, "_offsetDurationNumeric");
            this._offsetDurationNumeric.Name = "_offsetDurationNumeric";
            this._offsetDurationNumeric.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._offsetDurationNumeric.TextChanged += new System.EventHandler(this._offsetDurationNumeric_ValueChanged);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.label1);
            this.flowLayoutPanel2.Controls.Add(this._recordingStartTimeLabel);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.label2);
            this.flowLayoutPanel3.Controls.Add(this._recordingStopTimeLabel);
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // flowLayoutPanel4
            // 
            resources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
            this.flowLayoutPanel4.Controls.Add(this.label3);
            this.flowLayoutPanel4.Controls.Add(this._offsetDurationNumeric);
            this.flowLayoutPanel4.Controls.Add(this.label4);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            // 
            // TimeOffsetEditor
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.flowLayoutPanel4);
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._signalsListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeOffsetEditor";
            this.ShowInTaskbar = false;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);

        }
        private Label label1;
        private Label label2;
        private Label _recordingStartTimeLabel;
        private Label _recordingStopTimeLabel;
        private ListView _signalsListView;
        private Label label3;
        private ColumnHeader _labelHeader;
        private ColumnHeader _startTimeHeader;
        private ColumnHeader _offsetHeader;
        private Label label4;
        private ColumnHeader _typeHeader;
        private Button _cancelButton;
        private Button _okButton;
        private FlowLayoutPanel flowLayoutPanel1;

        # endregion

        private FlowLayoutPanel flowLayoutPanel2;

        private FlowLayoutPanel flowLayoutPanel3;

        private FlowLayoutPanel flowLayoutPanel4;

        private NumericTextBox _offsetDurationNumeric;
    }
}
