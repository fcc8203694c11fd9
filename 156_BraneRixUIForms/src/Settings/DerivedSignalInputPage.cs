/*
 * A wizard page that lists the recording's bipolar, non-derived signals, filtered by the search
 * box, and hands the selected ones to the shared DerivedSignalBridge as its inputs. Each selection
 * change sets the bridge's InputSignals, which triggers a rebuild of its derived signals. It then
 * updates validity, shows details of the first selected signal and raises a status change. Typing
 * into the search box restarts a timer, and the list is rebuilt only when the timer ticks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using CommonStrings = BraneRix.CommonStrings;

namespace BraneRix.UI.Forms.Settings
{
    public partial class DerivedSignalInputPage : WizardPage
    {
        public DerivedSignalInputPage(IRecording recording, DerivedSignalBridge bridge)
        {
            InitializeComponent();

            this.Title = CommonStrings.Strings.DerivedInputSignal;
            this.Description = CommonStrings.Strings.DerivedInputSignalDescription;
            _recording = recording;
            _bridge = bridge;

            // Groups are keyed by the fixed first argument, and their header text comes from the
            // localized strings.
            _availableSignals.Groups.Add(new ListViewGroup("Signals", CommonStrings.Strings.SignalsGroupName));
            _availableSignals.Groups.Add(new ListViewGroup("ReferencedSignals", CommonStrings.Strings.ReferencedSignals));
			_availableSignals.Groups.Add(new ListViewGroup("DerivedSignals", CommonStrings.Strings.DerivedSignals));
			_availableSignals.Groups.Add(new ListViewGroup("SignalGroups", CommonStrings.Strings.SignalGroupsText));
        }

        BraneRix.ComponentModel.IRecording _recording;
        DerivedSignalBridge _bridge;

        private bool _isValid;

        public override string Text
        {
            get { return this.Title; }
        }

        public override void OnApply()
        { }

        public override void OnCancel()
        { }

        public override void OnSetActive()
        { }

        public override void OnKillActive()
        { }

        /// <summary>
        /// False until a selection change has seen at least one selected item, and false again once
        /// nothing is selected.
        /// </summary>
        public override bool IsValid
        {
            get { return _isValid; }
        }

        private void DerivedSignalInputPage_Load(object sender, EventArgs e)
        {
            PopulateSignals();
        }

        private void PopulateSignals()
        {
            // Lower-casing both sides makes the match case-insensitive; an empty search term lets
            // every candidate through.
            string keyword = this._searchTextBox.Text.ToLower();

            // Suspends repainting while items are cleared and re-added, then EndUpdate redraws
            // once.
            _availableSignals.BeginUpdate();
            _availableSignals.Items.Clear();

            foreach (var signal in _recording.Signals)
            {
                if (signal.IsBiPolar)
                {
                    if (String.IsNullOrEmpty(keyword) || signal.Label.ToLower().Contains(keyword) || signal.Type.ToString().ToLower().Contains(keyword))
                    {
						// MII-2522 - hide derived signals from this list
						if (signal.SourceType == SourceType.DerivedSignal)
						{
							// A derived signal is left out even when it matches the search.
							continue;
						}

                        var item = this._availableSignals.Items.Add(signal.Label);
                        // The signal is stored in Tag so that the selection handlers can read it
                        // back.
                        item.Tag = signal;
                    }
                }
            }

            _availableSignals.EndUpdate();
        }

        private void _availableSignals_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_availableSignals.SelectedIndices.Count > 0)
            {
                List<ISignal> signals = new List<ISignal>();

                ISignal s;
                foreach (ListViewItem item in _availableSignals.SelectedItems)
                {
                    s = item.Tag as ISignal;
                    if (s != null)
                    {
                        signals.Add(s);
                    }
                }

                // An exception from the bridge's rebuild propagates out of this handler, so
                // validity, the details and the status event are not updated.
                _bridge.InputSignals = signals.ToArray();

                // The page counts as valid as soon as any item is selected, even if no tag held an
                // ISignal and the bridge received an empty array.
                _isValid = true;
            }
            else
            {
                _isValid = false;
            }

            UpdateSignalProperties();

            RaiseStatusChanged();
        }

        private void UpdateSignalProperties()
        {
            if (_availableSignals.SelectedIndices.Count > 0)
            {
                // Details are shown only for the first selected index, even when several items are
                // selected.
                ISignal signal = _availableSignals.Items[_availableSignals.SelectedIndices[0]].Tag as ISignal;

                if (signal != null)
                {
                    _labelTextBox.Text = signal.Label;
                    _signalTypeTextBox.Text = signal.Type.ToString();
                    _unitTextBox.Text = signal.Units;
                    this._startTimeTextBox.Text = signal.StartTime.ToString();
                    var d = signal.StopTime - signal.StartTime;
                    // Days come first through argument index 3. For example, 1 day 2 h 3 min 4 s
                    // prints as "1d 2h 3m 4s".
                    this._durationTextBox.Text = String.Format("{3}d {0}h {1}m {2}s", d.Hours, d.Minutes, d.Seconds, d.Days);
                    if (signal.Sessions.Count > 0)
                    {
                        // Uses only the first session's rate, rounded to two decimals, so 255.999
                        // displays as "256" followed by the Hz text.
                        this._samplingRateTextBox.Text = Math.Round(signal.Sessions[0].SamplingRate, 2).ToString() + CommonStrings.Strings.Hz;
                    }
                    else
                    {
                        _samplingRateTextBox.Text = CommonStrings.Strings.NotAvailable;
                    }
					// A negative channel number is shown as not available.
					_channelNumberTextBox.Text = (signal.ChannelNumber >= 0) ? signal.ChannelNumber.ToString() : CommonStrings.Strings.NotAvailable;
                }
                else
                {
                    ClearSignalProperties();
                }
            }
            else
            {
                ClearSignalProperties();
            }
        }

        private void ClearSignalProperties()
        {
            _labelTextBox.Text = String.Empty;
            _signalTypeTextBox.Text = String.Empty;
            _unitTextBox.Text = String.Empty;
            _startTimeTextBox.Text = String.Empty;
            _durationTextBox.Text = String.Empty;
            _samplingRateTextBox.Text = String.Empty;
            _channelNumberTextBox.Text = String.Empty;
        }

        private void _searchTextBox_TextChanged(object sender, EventArgs e)
        {
            // Stop followed by Start restarts the interval, so the list is rebuilt only after a
            // pause of one full interval since the last keystroke.
            this._searchTimer.Stop();
            this._searchTimer.Start();
        }

        private void _searchTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each pause in typing trigger a single rebuild.
            this._searchTimer.Stop();
            PopulateSignals();
        }
    }
}
