/*
 * Edits the FIR filter settings of one or more derived signals: filter kind, low and high cutoffs,
 * tap count and signal window. Each edit is written straight into every
 * FIRFilterCustomDerivedSignal in the array as soon as its control validates or its selection
 * changes, so nothing is held back for Apply. The host assigns InputSignals and DerivedSignals
 * before Load. The Load handler then fills the window list, reads the sampling rate from the first
 * input signal and seeds default cutoffs, and Initialize copies the first derived signal's
 * settings into the controls. Cutoffs are kept inside (0, samplingRate/2), and a low cutoff at or
 * above the high one moves the other bound.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using BraneRix.SignalProcessing.Filter.Designer;
using BraneRix.UI.Forms;
using BraneRix.SignalProcessing.Windowing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
using Lorvitor.CommonImages;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    [DesignTimeVisible(false)]
    public partial class FIrFilterEditor : UserControl, IDerivedSignalEditor
    {
        /// <summary>
        /// Signals edited by this control; every handler writes the same value to each FIR filter
        /// signal in this array.
        /// </summary>
        private ISignal[] _derivedSignals;
        private ISignal[] _inputSignals;
        /// <summary>
        /// Starts at 1 and changes only when UpdateSamplingRate finds a session, so until then the
        /// Nyquist limit used by ValidateCutoff is 0.5.
        /// </summary>
        private double _samplingRate = 1;

        public FIrFilterEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wired to CheckedChanged of all four filter radio buttons. Low-pass and high-pass need a
        /// single cutoff, so the high cutoff box and its label are hidden; band-pass and band-stop
        /// show both boxes as a range.
        /// </summary>
        private void OnFilterChanged(object sender, EventArgs e)
        {
            if (_filterHPButton.Checked || _filterLPButton.Checked)
            {
                _cutoffHighTextBox.Visible = false;
                _secondLabel.Visible = false;
                _firstLabel.Text = Strings.Hz;
                _freqDescriptionLabel.Text = Strings.CutOffFrequency;
                if (_filterHPButton.Checked)
                {
                    _filterImage.Image = Images.Filter_HP;
                }
                else
                {
                    _filterImage.Image = Images.Filter_LP;
                }
            }
            else
            {
                _cutoffHighTextBox.Visible = true;
                _secondLabel.Visible = true;
                _firstLabel.Text = Strings.To;
                if (_filterBPButton.Checked)
                {
                    _freqDescriptionLabel.Text = Strings.BandPassFrequency;
                    _filterImage.Image = Images.Filter_BP;
                }
                else
                {
                    _freqDescriptionLabel.Text = Strings.CutOffFrequency;
                    _filterImage.Image = Images.Filter_BS;
                }
            }

            // Only the labels and image update while no signals are assigned yet.
            if (_derivedSignals == null)
                return;

            foreach (ISignal ds in _derivedSignals)
            {
                if (ds is FIRFilterCustomDerivedSignal)
                    ((FIRFilterCustomDerivedSignal) ds).FilterType = (FilterCutoffType) GetFilterType();
            }
        }

        /// <summary>
        /// Nothing to commit here, because the validation and selection handlers have already
        /// written each value into the signals.
        /// </summary>
        public void Apply()
        {
        }

        public ISignal[] DerivedSignals
        {
            set { _derivedSignals = value; }
        }

        public ISignal[] InputSignals
        {
            set { _inputSignals = value; }
        }

        /// <summary>
        /// These settings don't apply to this editor, so their setters discard the value.
        /// </summary>
        public TimeSpan EpochDuration
        {
            set { }
        }

        public bool IsFixedEpochDuration
        {
            set { }
        }

        /// <summary>
        /// Loads the controls from the first derived signal only, on the assumption that all
        /// signals share one setting. That signal is cast directly to FIRFilterCustomDerivedSignal,
        /// so it must be one. Setting Text here doesn't raise Validating, so the cutoffs aren't
        /// range-checked at this point.
        /// </summary>
        public void Initialize()
        {
            if (_inputSignals == null || _derivedSignals == null || _derivedSignals.Length == 0)
                return;

            _cutoffHighTextBox.Text = ((FIRFilterCustomDerivedSignal)_derivedSignals[0]).HighCutoff.ToString("G4", CultureInfo.InvariantCulture);
            _cutoffLowTextBox.Text = ((FIRFilterCustomDerivedSignal)_derivedSignals[0]).LowCutoff.ToString("G4", CultureInfo.InvariantCulture);
            _tapsTextBox.Text = ((FIRFilterCustomDerivedSignal)_derivedSignals[0]).FilterSize.ToString();
            _signalWindowComboBox.SelectedItem = ((FIRFilterCustomDerivedSignal)_derivedSignals[0]).SignalWindow;
            // Shows the allowed range from 0 up to Nyquist; for example, a sampling rate of 250
            // gives "0-125 Hz".
            _freqRangeLabel.Text = string.Format("{0:G5}-{1:G5} {2}", 0, _samplingRate / 2, Strings.Hz);
            // Runs last so that checking a radio button fires OnFilterChanged, which fixes label
            // visibility and writes the same filter type back to the signals.
            SetFilterType((int)((FIRFilterCustomDerivedSignal)_derivedSignals[0]).FilterType);
        }

        /// <summary>
        /// The window items must exist before Initialize sets SelectedItem, because a value that
        /// isn't in the list can't be selected. Selecting one raises SelectedIndexChanged, which
        /// writes the window back to the signals.
        /// </summary>
        private void FIrFilterEditor_Load(object sender, EventArgs e)
        {
            _signalWindowComboBox.Items.Add(WindowType.Hanning);
            _signalWindowComboBox.Items.Add(WindowType.Hamming);
            _signalWindowComboBox.Items.Add(WindowType.Blackman);
            _signalWindowComboBox.Items.Add(WindowType.Flattop);
            _signalWindowComboBox.Items.Add(WindowType.None);
            _signalWindowComboBox.Items.Add(WindowType.Gaussian);
             
            // UpdateSamplingRate reads _inputSignals[0], so at least one input signal must be set
            // whenever derived signals are present.
            if (_derivedSignals != null && _derivedSignals.Length > 0)
            {
                UpdateSamplingRate();

                foreach (ISignal ds in _derivedSignals)
                {
                    // Signals without loaded settings get defaults relative to the sampling rate;
                    // at 200 Hz that is a high cutoff of 20 and a low cutoff of 10.
                    if (!((FIRFilterCustomDerivedSignal)ds).IsLoaded)
                    {
                        ((FIRFilterCustomDerivedSignal)ds).HighCutoff = 0.1 * _samplingRate;
                        ((FIRFilterCustomDerivedSignal)ds).LowCutoff = 0.05 * _samplingRate;
                    }
                }       
            }

            Initialize();
        }

        /// <summary>
        /// Takes the rate of the first session of the first input signal. Double.MaxValue is a
        /// sentinel: if there are no sessions, it survives the Min and the previous rate is kept.
        /// </summary>
        private void UpdateSamplingRate()
        {
            double samplingRate = Double.MaxValue;
            if (_inputSignals[0].Sessions.Count > 0)
            {
                samplingRate = Math.Min(samplingRate, _inputSignals[0].Sessions[0].SamplingRate);
            }

            if (samplingRate != Double.MaxValue)
                _samplingRate = samplingRate;
        }

        /// <summary>
        /// Maps the checked button to 0 low-pass, 1 high-pass, 2 band-pass, 3 band-stop, and
        /// returns 0 when none is checked. The caller casts this int to FilterCutoffType, so these
        /// numbers must match that enum.
        /// </summary>
        private int GetFilterType()
        {
            int filterType = 0;
            if (_filterHPButton.Checked)
                filterType = 1;
            else if (_filterBPButton.Checked)
                filterType = 2;
            else if (_filterBSButton.Checked)
                filterType = 3;

            return filterType;
        }

        /// <summary>
        /// The inverse of GetFilterType; any value outside 0-3 leaves every button as it was.
        /// </summary>
        private void SetFilterType(int filterType)
        {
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
        /// A parse failure or an out-of-range value sets an error and cancels, which keeps focus in
        /// the box. A valid value first pushes the high cutoff above it if needed, then updates
        /// every signal.
        /// </summary>
        private void _cutoffLowTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double result;
            if (DoubleUtils.TryParseInvariant(_cutoffLowTextBox.Text, out result))
            {
                if (ValidateCutoff(result))
                {
                    _errorProvider.Clear();
                    // Runs before the low value is stored, so the high cutoff is corrected in the
                    // text box and revalidated first.
                    UpdateHighCutoff(result);
                    if (_derivedSignals != null)
                    {
                        foreach (ISignal ds in _derivedSignals)
                        {
                            if (ds is FIRFilterCustomDerivedSignal)
                                ((FIRFilterCustomDerivedSignal) ds).LowCutoff = result;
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

        private void _cutoffHighTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double result;
            if (DoubleUtils.TryParseInvariant(_cutoffHighTextBox.Text, out result))
            {
                if (ValidateCutoff(result))
                {
                    _errorProvider.Clear();
                    UpdateLowCutoff(result);
                    if (_derivedSignals != null)
                    {
                        foreach (ISignal ds in _derivedSignals)
                        {
                            if (ds is FIRFilterCustomDerivedSignal)
                                ((FIRFilterCustomDerivedSignal) ds).HighCutoff = result;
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
        /// Called after a new high cutoff is accepted. If the current low text is at or above it,
        /// the low is set to 80% of the high; for example, high 20 and low 25 give 16.
        /// </summary>
        private void UpdateLowCutoff(double highCutoff)
        {
            double lowCutoff;
            if (DoubleUtils.TryParseInvariant(_cutoffLowTextBox.Text, out lowCutoff))
            {
                if (lowCutoff >= highCutoff)
                {
                    _cutoffLowTextBox.Text = (highCutoff * 0.8).ToString(CultureInfo.InvariantCulture);
                    // Revalidates the children so the changed box passes through its own
                    // Validating handler and the new value reaches the signals. On that second
                    // pass the values are already ordered, so no further change follows.
                    ValidateChildren();
                }
            }
        }

        /// <summary>
        /// The second term is the midpoint between the low cutoff and Nyquist. Because the low is
        /// below Nyquist, the new high also stays below it.
        /// </summary>
        private void UpdateHighCutoff(double lowCutoff)
        {
            double highCutoff;
            if (DoubleUtils.TryParseInvariant(_cutoffHighTextBox.Text, out highCutoff))
            {
                if (highCutoff <= lowCutoff)
                {
                    // Low 30 with high 25 at 100 Hz sampling gives min(36, 40) = 36.
                    _cutoffHighTextBox.Text = Math.Min(lowCutoff * 1.2, (lowCutoff + _samplingRate / 2) / 2).ToString(CultureInfo.InvariantCulture);
                    ValidateChildren();
                }
            }
        }

        /// <summary>
        /// The tap count must parse as an integer and be at least 10; 9 or a non-number sets an
        /// error and cancels.
        /// </summary>
        private void _tapsTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int result;
            if (int.TryParse(_tapsTextBox.Text, out result))
            {
                if (result >= 10)
                {
                    _errorProvider.Clear();
                    if (_derivedSignals != null)
                    {
                        foreach (ISignal ds in _derivedSignals)
                        {
                            if (ds is FIRFilterCustomDerivedSignal)
                                ((FIRFilterCustomDerivedSignal) ds).FilterSize = result;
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
        /// All the items are WindowType values, so the cast holds whenever an item is selected.
        /// </summary>
        private void _signalWindowComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_derivedSignals == null || _derivedSignals.Length == 0)
                return;

            foreach (ISignal ds in _derivedSignals)
            {
                if (ds is FIRFilterCustomDerivedSignal)
                    ((FIRFilterCustomDerivedSignal) ds).SignalWindow = (WindowType)_signalWindowComboBox.SelectedItem;
            }
        }

        /// <summary>
        /// Accepts only 0 &lt; value &lt; samplingRate/2, with both ends excluded. It always
        /// rejects while no derived signals are assigned.
        /// </summary>
        private bool ValidateCutoff(double result)
        {
            if (_derivedSignals != null)
            {
                if (result <= 0 || result >= _samplingRate / 2)
                    return false;

                return true;
            }

            return false;
        }

        /// <summary>
        /// This editor ignores epoch synchronisation.
        /// </summary>
        public bool SynchronizeEpochs { set {} }
    }
}
