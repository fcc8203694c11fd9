/*
 * A wizard page that lists a recording's bipolar, non-derived signals, filtered by a search term,
 * and hands the user's selection to a shared bridge object. The list is filled on Load and
 * refilled by a one-second timer that each keystroke in the search box restarts, so filtering
 * waits for a pause in typing. Changing the selection writes the chosen signals to the bridge,
 * sets the page's validity, shows the details of the first selected entry and raises a status
 * change.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;

#endregion

namespace BraneRix.UI.Forms.Settings {
    /// <summary>
    /// The input signal selection.
    /// </summary>
    public partial class CustomDerivedSignalInputPage : WizardPage {
        private IRecording _recording;
        /// <summary>
        /// Receives the chosen signals through InputSignals; when the selection becomes empty the
        /// bridge keeps its last array and only _isValid changes.
        /// </summary>
        private CustomDerivedSignalBridge _bridge;
        /// <summary>
        /// True only while the list has at least one selected entry; set in the selection handler
        /// and returned by IsValid.
        /// </summary>
        private bool _isValid = false;

        /// <summary>
        /// Build a new input signal selection.
        /// </summary>
        public CustomDerivedSignalInputPage(IRecording recording, CustomDerivedSignalBridge bridge) {
            InitializeComponent();

            Title = Strings.DerivedInputSignal;
            Description = Strings.DerivedInputSignalDescription;

            _recording = recording;
            _bridge = bridge;
        }

        /// <summary>
        /// Get the label string.
        /// </summary>
        public override string Text {
            get { return Title; }
        }

        /// <summary>
        /// Apply the page.
        /// </summary>
        public override void OnApply() {
        }

        /// <summary>
        /// Cancel the page.
        /// </summary>
        public override void OnCancel() {
        }

        /// <summary>
        /// Page has been shown.
        /// </summary>
        public override void OnSetActive() {
        }

        /// <summary>
        /// Page is going to be hidden.
        /// </summary>
        public override void OnKillActive() {
        }

        /// <summary>
        /// Is the page valid.
        /// </summary>
        public override bool IsValid {
            get { return _isValid; }
        }

        /// <summary>
        /// Page has been loaded.
        /// </summary>
        private void DerivedSignalInputPage_Load(object sender, System.EventArgs e) {
            PopulateSignals();
        }

        /// <summary>
        /// Populate available signals.
        /// </summary>
        private void PopulateSignals() {
            // Lowercasing both the term and the candidate strings makes matching case-insensitive,
            // and an empty term matches every signal. Example: "EEG" becomes "eeg" and matches a
            // label "Fp1-EEG".
            string searchTerm = _searchTextBox.Text.ToLower();

            _availableSignals.BeginUpdate();

            _availableSignals.Items.Clear();
            foreach (ISignal signal in _recording.Signals) {
                // A signal is listed only if it is bipolar, its label or type name contains the
                // term, and its source is not Derived; each item's Tag holds the signal for later
                // lookup.
                if (signal.Info.IsBipolar) {
                    if (string.IsNullOrEmpty(searchTerm) || signal.Info.Label.ToLower().Contains(searchTerm) || signal.Info.Type.ToString().ToLower().Contains(searchTerm)) {
                        if (signal.Info.SourceType != SourceType.Derived) {
                            ListViewItem signalItem = _availableSignals.Items.Add(signal.Info.Label);
                            signalItem.Tag = signal;
                        }
                    }
                }
            }

            _availableSignals.EndUpdate();
        }

        /// <summary>
        /// Selection has been changed.
        /// </summary>
        private void _availableSignals_SelectedIndexChanged(object sender, EventArgs e) {
            if (_availableSignals.SelectedIndices.Count > 0) {
                System.Collections.Generic.List<ISignal> iSignals = new System.Collections.Generic.List<ISignal>();
                foreach (ListViewItem item in _availableSignals.SelectedItems) {
                    // Items whose Tag is not a signal are skipped, so the array holds only real
                    // signals in selection order.
                    if (item.Tag is ISignal signal) {
                        iSignals.Add(signal);
                    }
                }

                _bridge.InputSignals = iSignals.ToArray();
                _isValid = true;
            }
            else {
                _isValid = false;
            }

            // Validity and the bridge are updated first, so whoever handles the status change
            // reads the new IsValid.
            UpdateSignalProperties();

            RaiseStatusChanged();
        }

        /// <summary>
        /// Update signal properties.
        /// </summary>
        private void UpdateSignalProperties() {
            if (_availableSignals.SelectedIndices.Count > 0) {
                // With several entries selected, only the first selected index is shown in the
                // detail boxes.
                ISignal signal = _availableSignals.Items[_availableSignals.SelectedIndices[0]].Tag as ISignal;
                if (signal != null) {
                    _labelTextBox.Text = signal.Info.Label;
                    _signalTypeTextBox.Text = signal.Info.Type.ToString();
                    _unitTextBox.Text = signal.Info.Unit;
                    _startTimeTextBox.Text = signal.StartTime.ToString();
                    TimeSpan stopTime = signal.StopTime - signal.StartTime;
                    // Placeholder {3} is Days and is printed first: a span of 1 day, 2 h, 3 min
                    // and 4.7 s shows as "1d 2h 3m 4s", with fractions of a second dropped.
                    _durationTextBox.Text = string.Format("{3}d {0}h {1}m {2}s", stopTime.Hours, stopTime.Minutes, stopTime.Seconds, stopTime.Days);
                    if (signal.Sessions.Count > 0) {
                        // Only the first session's rate is shown, rounded to two decimals: 255.999
                        // becomes "256" followed by the Hz string.
                        _samplingRateTextBox.Text = Math.Round(signal.Sessions[0].SamplingRate, 2).ToString() + Strings.Hz;
                    }
                    else {
                        _samplingRateTextBox.Text = Strings.NA;
                    }
                    // Negative channel numbers are shown as not available.
                    if (signal.Info.ChannelNumber >= 0) {
                        _channelNumberTextBox.Text = signal.Info.ChannelNumber.ToString();
                    }
                    else {
                        _channelNumberTextBox.Text = Strings.NA;
                    }
                }
                else {
                    ClearSignalProperties();
                }
            }
            else {
                ClearSignalProperties();
            }
        }

        /// <summary>
        /// Clear the signal properties.
        /// </summary>
        private void ClearSignalProperties() {
            _labelTextBox.Text = string.Empty;
            _signalTypeTextBox.Text = string.Empty;
            _unitTextBox.Text = string.Empty;
            _startTimeTextBox.Text = string.Empty;
            _durationTextBox.Text = string.Empty;
            _samplingRateTextBox.Text = string.Empty;
            _channelNumberTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Search text box has been updated.
        /// </summary>
        private void _searchTextBox_TextChanged(object sender, EventArgs e) {
            // Stopping and starting again restarts the 1000 ms interval, so the list is refilled
            // only after typing pauses for a full second.
            _searchTimer.Stop();
            _searchTimer.Start();
        }

        private void _searchTimer_Tick(object sender, EventArgs e) {
            // Stopping before refilling makes the timer fire once per pause instead of every
            // second.
            _searchTimer.Stop();
            PopulateSignals();
        }
    }
}
