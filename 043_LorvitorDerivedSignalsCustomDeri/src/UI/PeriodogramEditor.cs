/*
 * Edits the settings of periodogram derived signals and writes each accepted change straight to
 * the signals. On Load the window list is filled, the epoch controls are disabled when the epoch
 * duration is fixed, and Initialize copies values into the controls. Validating handlers parse the
 * typed text. Bad input shows an error-provider message and cancels, which keeps focus on the
 * control. Good input is written to every PeriodogramSignal in the derived-signal array.
 * DerivedSignals and IsFixedEpochDuration must be set before Load for Initialize and the enabled
 * states to reflect them.
 */
using System;
using System.Windows.Forms;
using BraneRix.SignalProcessing.Windowing;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class PeriodogramEditor : UserControl, IDerivedSignalEditor
    {
        /// <summary>
        /// Shown by Initialize when there is no periodogram signal at index 0, or when the epoch
        /// duration is fixed; replaced by the epoch-duration combobox whenever it validates.
        /// </summary>
        private TimeSpan _epochDuration = TimeSpan.FromSeconds(Lorvitor.ComponentModel.Constants.Settings.DefaultEpochDuration);
        private bool _synchronizeEpochs = true;
        /// <summary>
        /// Stays null until DerivedSignals is set, so every handler checks for null or empty before
        /// looping.
        /// </summary>
        private ISignal[] _signals;
        /// <summary>
        /// Read in Load to disable the epoch controls, and in Initialize to keep the stored epoch
        /// values instead of the signal's own.
        /// </summary>
        private bool _isFixedEpochDuration;

        public PeriodogramEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The window items must be added before Initialize runs, because Initialize selects the
        /// signal's SignalWindow by value and could not match it in an empty list. Setting
        /// SelectedItem or a checkbox's Checked state there raises the change handlers, which write
        /// the same values back to every periodogram signal.
        /// </summary>
        private void DFTPowerBandEditor_Load(object sender, EventArgs e)
        {
            // The items are WindowType values: the selected item is the window, whatever their order.
            _spectralWindowComboBox.Items.Add(WindowType.Rectangle);
            _spectralWindowComboBox.Items.Add(WindowType.Hamming);
            _spectralWindowComboBox.Items.Add(WindowType.Hanning);
            _spectralWindowComboBox.Items.Add(WindowType.Welch);
            _spectralWindowComboBox.Items.Add(WindowType.Flattop);
            _spectralWindowComboBox.Items.Add(WindowType.Barlett);
            _epochDurationCombobox.Enabled = !_isFixedEpochDuration;
            _synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;
            Initialize();
        }

        private void UpdateFFTOrderLabel(int order)
        {
            // The order is a power-of-two exponent, so order 8 shows a size of 2^8 = 256 samples.
            _fftSampleSizeLabel.Text = string.Format(Strings.FFTSize, Math.Pow(2, order));
        }

        private void _epochDurationCombobox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(_epochDurationCombobox.Text))
            {
                // Unparseable text falls back to zero seconds, so it is rejected by the
                // positive-duration check below.
                _epochDuration = TimeSpanUtils.TextToTimeSpan(_epochDurationCombobox.Text, TimeSpan.FromSeconds(0));
                if (_epochDuration.TotalSeconds > 0)
                {
                    _errorProvider.Clear();
                    SetEpochDuration(_epochDuration);
                }
                else
                {
                    _errorProvider.SetError(_epochDurationCombobox, Strings.InvalidEpochDuration);
                    e.Cancel = true;
                }
            }
            else
            {
				_errorProvider.SetError(_epochDurationCombobox, Strings.EpochDurationEmpty);
                e.Cancel = true;
            }
		}

		/// <summary>
		/// Only signals that implement IEpochSignal take the duration; the others are skipped, and
		/// nothing happens while no signals are set.
		/// </summary>
		private void SetEpochDuration(System.TimeSpan epochDuration)
		{
			if (_signals != null)
			{
				foreach (ISignal signal in _signals)
				{
					IEpochSignal epochSignal = signal as IEpochSignal;
					if (epochSignal != null)
						epochSignal.EpochDuration = epochDuration;
				}
			}
		}

		#region IDerivedSignalEditor Members

		/// <summary>
		/// Nothing is left to apply, because each control's handler has already written its value
		/// to the signals.
		/// </summary>
		public void Apply()
        {}

        public TimeSpan EpochDuration
        {
            set
            {
                _epochDuration = value;
                SetEpochDuration(_epochDuration);
            }
        }

        public bool SynchronizeEpochs
        {
            set
            {
                _synchronizeEpochs = value;
                // Only the stored epoch duration is pushed to the signals here; the flag itself
                // reaches the signals only through the checkbox handler.
                SetEpochDuration(_epochDuration);
            }
        }

        public ISignal[] DerivedSignals
        {
            set
            {
                _signals = value;
            }
        }

        public ISignal[] InputSignals
        {
            // Input signals are ignored by this editor.
            set {}
        }

        public bool IsFixedEpochDuration
        {
            set
            {
                _isFixedEpochDuration = value;
            }
        }

        public void Initialize()
        {
			// Stored values are shown first, so the controls have content even when the checks
			// below return early.
			_epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(_epochDuration, true);
			_synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;
			if ((_signals == null)||(_signals.Length==0))
				return;
            if (!(_signals[0] is Lorvitor.DerivedSignals.CustomDerivedSignals.PeriodogramSignal))
                return;
            PeriodogramSignal periodogramDerivedSignal = _signals[0] as PeriodogramSignal;
            if (periodogramDerivedSignal == null)
                return;

            // With a fixed epoch duration, the stored duration and sync flag stay on screen.
            if (!_isFixedEpochDuration)
            {
                _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText( periodogramDerivedSignal.EpochDuration, true);
                _synchronizeEpochsCheckBox.Checked = periodogramDerivedSignal.Synchronize;
            }

            // Overlap is stored as a fraction and shown as a percent, for example 0.5 becomes
            // "50"; invariant culture matches the invariant parse in the overlap validator.
            _overlapTextBox.Text = (100 * periodogramDerivedSignal.Overlap).ToString(System.Globalization.CultureInfo.InvariantCulture);
            _relativeCheckBox.Checked = periodogramDerivedSignal.Normalized;
            _fftOrderTextBox.Text = periodogramDerivedSignal.FFTOrder.ToString();
            _spectralWindowComboBox.SelectedItem = periodogramDerivedSignal.SignalWindow;
            UpdateFFTOrderLabel(periodogramDerivedSignal.FFTOrder);
        }
        #endregion

        private void _spectralWindowComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
			if ((_signals == null) || (_signals.Length == 0))
				return;
			foreach (ISignal signal in _signals)
			{
				if (signal is PeriodogramSignal)
				{
					PeriodogramSignal periodogramSignal = signal as PeriodogramSignal;
					periodogramSignal.SignalWindow = (WindowType)_spectralWindowComboBox.SelectedItem;
				}
			}
        }

        /// <summary>
        /// Accepts any integer of 3 or more, so the smallest FFT is 2^3 = 8 samples; the size label
        /// updates even when no signals are set.
        /// </summary>
        private void _fftOrderTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int order;
            if (int.TryParse(_fftOrderTextBox.Text, out order))
            {
                if (order < 3)
                {
                    _errorProvider.SetError(_fftOrderTextBox, Strings.InvalidFFTOrder);
                    e.Cancel = true;
                }
                else
                {
                    _errorProvider.Clear();
                    UpdateFFTOrderLabel(order);
				    if ((_signals == null) || (_signals.Length == 0))
					    return;
				    foreach ( ISignal signal in _signals )
				    {
					    if ( signal is PeriodogramSignal )
					    {
						    var periodogramSignal = signal as PeriodogramSignal;
						    periodogramSignal.FFTOrder = order;
					    }
				    }			}
            }
            else
            {
                _errorProvider.SetError(_fftOrderTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        private void _overlapTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double overlap;
            if (DoubleUtils.TryParseInvariant(_overlapTextBox.Text, out overlap))
            {
                // Accepts 0 to 90 percent inclusive, for example 25 is stored as an overlap of
                // 0.25.
                if ((overlap < 0)||(overlap>90))
                {
                    _errorProvider.SetError(_overlapTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                }
                else
                {
                    _errorProvider.Clear();
				    if ((_signals == null) || (_signals.Length == 0))
					    return;
				    foreach ( ISignal signal in _signals )
				    {
					    if ( signal is PeriodogramSignal )
					    {
						    var periodogramSignal = signal as PeriodogramSignal;
						    periodogramSignal.Overlap = overlap/100;
					    }
				    }
                }
            }
            else
            {
                _errorProvider.SetError(_overlapTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The checked state is written as the Normalized flag of each periodogram signal.
        /// </summary>
        private void _relativeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
			if (_signals == null || _signals.Length == 0)
				return;
			foreach (ISignal signal in _signals)
			{
				if (signal is PeriodogramSignal)
				{
					PeriodogramSignal periodogramSignal = signal as PeriodogramSignal;
					periodogramSignal.Normalized = _relativeCheckBox.Checked;
				}
			}
        }

        /// <summary>
        /// The checked state is written as the Synchronize flag of each periodogram signal.
        /// </summary>
        private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
			if ((_signals == null) || (_signals.Length == 0))
				return;
			foreach ( ISignal signal in _signals )
			{
				if ( signal is PeriodogramSignal )
				{
					PeriodogramSignal dftPowerDerivedSignal = signal as PeriodogramSignal;
					dftPowerDerivedSignal.Synchronize = _synchronizeEpochsCheckBox.Checked;
				}
			}
        }

        protected override void Dispose( bool disposing )
        {
            // The components container holds the error provider created in InitializeComponent.
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
