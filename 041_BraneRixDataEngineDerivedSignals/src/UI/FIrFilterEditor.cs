using System;
using System.Windows.Forms;

using BraneRix.ComponentModel;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.DataEngine.DerivedSignals;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.SignalProcessing.Filter.Designer;

namespace BraneRix.DataEngine.DerivedSignals.UI
{
    [global::System.ComponentModel.DesignTimeVisible(false)]
    public partial class FIrFilterEditor : UserControl, IDerivedSignalEditor
    {
        #region Private members

        private ISignal[] _derivedSignals;
        private ISignal[] _inputSignals;
        
        /// <summary>
        /// Defaults to 1 until UpdateSamplingRate reads a real rate, so the valid range is (0, 0.5)
        /// Hz before that.
        /// </summary>
        private double _samplingRate = 1;

        #endregion Private members

        #region Constructors & Initializaitons

        /// <summary>
        /// Default constructor
        /// </summary>
        public FIrFilterEditor()
            : base()
        {
            InitializeComponent();
        }

        #endregion Constructors & Initializaitons

        #region Properties

        /// <summary>
        /// Handles the UIProperty changed events to update the filter designs.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFilterChanged(object sender, System.EventArgs e)
        {
            // Display the proper controls and labels depending on the filter type.
            if (_filterHPButton.Checked || _filterLPButton.Checked)
            {
                _cutoffHighTextBox.Visible = false;
                _secondLabel.Visible = false;
                _firstLabel.Text = Strings.Hz;
                _freqDescriptionLabel.Text = Strings.CutOffFrequency;
                // LP and HP use one cutoff, so the high-cutoff box is hidden. The low-cutoff box
                // then holds the single cutoff value.
                _filterImage.Image = _filterHPButton.Checked ? Properties.Resources.Filter_HP : Properties.Resources.Filter_LP;
            }
            else
            {
                _cutoffHighTextBox.Visible = true;
                _secondLabel.Visible = true;
                // Band types show two boxes, read as "low to high".
                _firstLabel.Text = Strings.To;

                if (_filterBPButton.Checked)
                {
                    _freqDescriptionLabel.Text = Strings.BandPassFrequency;
                    _filterImage.Image = Properties.Resources.Filter_BP;
                }

                else
                {
                    _freqDescriptionLabel.Text = Strings.CutOffFrequency;
                    _filterImage.Image = Properties.Resources.Filter_BS;
                }
            }

            if (_derivedSignals != null)
            {
                foreach (ISignal signal in _derivedSignals)
                {
                    if (signal is FIRFilterSignal)
                    {
                        ((FIRFilterSignal)signal).FilterType = (FilterCutoffType)GetFilterType();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the epochs should get synchronized
        /// </summary>
        public bool SynchronizeEpochs
        {
            set { /* Not applicable */ }
        }

        #region ISignalEditor Members

        /// <summary>
        /// Applies the editor
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Gets or sets the signal input
        /// </summary>
        public ISignal[] DerivedSignals
        {
            set
            {
                _derivedSignals = value;
            }
        }

        /// <summary>
        /// Gets or sets the signals associated with this editor.
        /// </summary>
        public ISignal[] InputSignals
        {
            set
            {
                _inputSignals = value;
            }
        }

        /// <summary>
        /// Gets or sets the epoch(s) duration
        /// </summary>
        public TimeSpan EpochDuration
        {
            set { /* Not applicable */ }
        }

        /// <summary>
        /// Gets or sets whether the fixed epoch duration should be used.
        /// </summary>
        public bool IsFixedEpochDuration
        {
            set { /* Not applicable */ }
        }

        #endregion ISignalEditor Members

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Initializes the associated UI with the current property values.
        /// </summary>
        public void Initialize()
        {
            // Requires the input signals to be set, and the first derived signal must be a
            // FIRFilterSignal.
            if (_inputSignals != null && _derivedSignals != null && _derivedSignals.Length > 0)
            {
                _cutoffHighTextBox.Text = ((FIRFilterSignal)_derivedSignals[0]).HighCutoff.ToString("G4", System.Globalization.CultureInfo.InvariantCulture);
                _cutoffLowTextBox.Text = ((FIRFilterSignal)_derivedSignals[0]).LowCutoff.ToString("G4", System.Globalization.CultureInfo.InvariantCulture);
                _tapsTextBox.Text = ((FIRFilterSignal)_derivedSignals[0]).FilterSize.ToString();
                // The index is taken straight from the WindowType value. This only works while the
                // combo items stay in the order added in FIrFilterEditor_Load.
                _signalWindowComboBox.SelectedIndex = (int)((FIRFilterSignal)_derivedSignals[0]).SignalWindow;
                // Example: a 1000 Hz sampling rate gives the label "0-500 Hz", the Nyquist range.
                _freqRangeLabel.Text = string.Format("{0:G5}-{1:G5} {2}", (double)0, _samplingRate / 2, Strings.Hz);
                // Runs last. Checking a radio button raises OnFilterChanged, which writes the
                // filter type back to every signal.
                SetFilterType((int)((FIRFilterSignal)_derivedSignals[0]).FilterType);
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Handles the editor load method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FIrFilterEditor_Load(object sender, System.EventArgs e)
        {
            // The add order must match the WindowType numbering, because the selected index is
            // cast to WindowType in both directions.
            _signalWindowComboBox.Items.Add(WindowType.None);
            _signalWindowComboBox.Items.Add(WindowType.Hann);
            _signalWindowComboBox.Items.Add(WindowType.Hamming);
            _signalWindowComboBox.Items.Add(WindowType.Blackman);
            _signalWindowComboBox.Items.Add(WindowType.Triangular);
            _signalWindowComboBox.Items.Add(WindowType.Tukey);

            // initialize the cutoffs from the sampling rate
            if (_derivedSignals != null && _derivedSignals.Length > 0)
            {
                // Reads _inputSignals[0] without checking for null, so InputSignals must be set
                // before the control loads.
                UpdateSamplingRate();
                foreach (ISignal signal in _derivedSignals)
                {
                    // Signals that were already loaded keep their saved cutoffs. Only new signals
                    // get defaults.
                    if (((FIRFilterSignal)signal).IsLoaded)
                        continue;

                    ((FIRFilterSignal)signal).HighCutoff = _samplingRate * 0.1;
                    ((FIRFilterSignal)signal).LowCutoff = _samplingRate * 0.05;
                }
            }
            Initialize();
        }

        /// <summary>
        /// Gets the sampling rate from first session of the first signal
        /// </summary>
        private void UpdateSamplingRate()
        {
            // Double.MaxValue marks "no session found". In that case the previous rate, starting
            // at 1, is kept.
            double samplingRate = Double.MaxValue;
            if (_inputSignals[0].Sessions.Count > 0)
            {
                samplingRate = Math.Min(samplingRate, _inputSignals[0].Sessions[0].SamplingRate);
            }
            if (samplingRate != Double.MaxValue)
            {
                _samplingRate = samplingRate;
            }
        }

        /// <summary>
        /// Gets the selected filter type
        /// </summary>
        /// <returns></returns>
        private int GetFilterType()
        {
            // Returns 0 (LP) when no button is checked.
            int ret = 0;
            if (_filterHPButton.Checked)
            {
                ret = 1;
            }
            else if (_filterBPButton.Checked)
            {
                ret = 2;
            }
            else if (_filterBSButton.Checked)
            {
                ret = 3;
            }

            return ret;
        }

        /// <summary>
        /// Sets the filter type
        /// </summary>
        /// <param name="filterType"></param>
        private void SetFilterType(int filterType)
        {
            // Values outside 0 to 3 leave every button as it was.
            switch (filterType)
            {
                case 0:
                    _filterLPButton.Checked = true;
                    break;
                case 1:
                    _filterHPButton.Checked = true;
                    break;
                case 2:
                    _filterBPButton.Checked = true;
                    break;
                case 3:
                    _filterBSButton.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Handles the lower cutoff textbox validate method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _cutoffLowTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double result;

            if (Utilities.TryParseInvariant(_cutoffLowTextBox.Text, out result))
            {
                if (ValidateCutoff(result))
                {
                    _errorProvider.Clear();
                    // The high cutoff is adjusted before the low cutoff is stored, so the pair
                    // stays ordered with low < high.
                    UpdateHighCutoff(result);
                    if (_derivedSignals != null)
                    {
                        foreach (ISignal signal in _derivedSignals)
                        {
                            if (signal is FIRFilterSignal)
                            {
                                ((FIRFilterSignal)signal).LowCutoff = result;
                            }
                        }
                    }
                }
                else
                {
                    _errorProvider.SetError(_cutoffLowTextBox, Strings.FilterRangeInvalid);
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_cutoffLowTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the higher cutoff textbox validate method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _cutoffHighTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double result;

            if (Utilities.TryParseInvariant(_cutoffHighTextBox.Text, out result))
            {
                if (ValidateCutoff(result))
                {
                    _errorProvider.Clear();
                    UpdateLowCutoff(result);
                    if (_derivedSignals != null)
                    {
                        foreach (ISignal signal in _derivedSignals)
                        {
                            if (signal is FIRFilterSignal)
                            {
                                ((FIRFilterSignal)signal).HighCutoff = result;
                            }
                        }
                    }
                }
                else
                {
                    _errorProvider.SetError(_cutoffHighTextBox, Strings.FilterRangeInvalid);
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_cutoffHighTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Update the low cutoff when the high cut off is changed.
        /// </summary>
        /// <param name="highCutoff"></param>
        private void UpdateLowCutoff(double highCutoff)
        {
            double lowCutoff;

            // if the lowCutoff is at the same value, then adjust the lowCutoff
            // as it is invalid.

            if (Utilities.TryParseInvariant(_cutoffLowTextBox.Text, out lowCutoff) && lowCutoff >= highCutoff)
            {
                _cutoffLowTextBox.Text = (highCutoff * 0.8).ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Assigning Text does not validate the box, so validation is run again to store
                // the adjusted value. Example: a high cutoff of 40 with a low of 50 sets the low
                // cutoff to 32.
                ValidateChildren(ValidationConstraints.Selectable);
            }
        }

        /// <summary>
        /// Update the high cutoff when the low cut off is changed.
        /// </summary>
        /// <param name="lowCutoff"></param>
        private void UpdateHighCutoff(double lowCutoff)
        {
            // if the highCutoff is at the same value, then update the highCutoff
            double highCutoff;
            if (Utilities.TryParseInvariant(_cutoffHighTextBox.Text, out highCutoff) && highCutoff <= lowCutoff)
            {
                // The new value is capped at Nyquist. Example: a low cutoff of 450 at 1000 Hz
                // gives min(540, 500) = 500, which ValidateCutoff then rejects because the limit
                // is strict.
                _cutoffHighTextBox.Text = Math.Min(lowCutoff * 1.2, _samplingRate / 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                ValidateChildren(ValidationConstraints.Selectable);
            }
        }

        /// <summary>
        /// Handles the Taps textbox validate method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _tapsTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int result;
            if (int.TryParse(_tapsTextBox.Text, out result))
            {
                // At least 10 taps are required.
                if (result >= 10)
                {
                    _errorProvider.Clear();
                    if (_derivedSignals != null)
                    {
                        foreach (ISignal signal in _derivedSignals)
                        {
                            if (signal is FIRFilterSignal)
                            {
                                ((FIRFilterSignal)signal).FilterSize = result;
                            }
                        }
                    }
                }
                else
                {
                    _errorProvider.SetError(_tapsTextBox, Strings.FilterTapsInvalif);
                    e.Cancel = true;
                }
            }
            else
            {
                _errorProvider.SetError(_tapsTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Handles the signal window changed method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _signalWindowComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // get the index and update the filter
            if (_derivedSignals == null || _derivedSignals.Length <= 0)
                return;

            foreach (ISignal signal in _derivedSignals)
            {
                if (signal is FIRFilterSignal)
                {
                    ((FIRFilterSignal)signal).SignalWindow = (WindowType)_signalWindowComboBox.SelectedIndex;
                }
            }
        }

        /// <summary>
        /// Validates the cutoff
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool ValidateCutoff(double result)
        {
            if (_derivedSignals != null)
            {
                // Valid cutoffs lie strictly between 0 and Nyquist (half the sampling rate). Every
                // cutoff fails while no derived signals are set.
                return ((result > 0) && (result < _samplingRate / 2));
            }
            return false;
        }

        #endregion Private methods
    }
}
