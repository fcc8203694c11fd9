/*
 * A WinForms control that edits power-ratio derived signals: the numerator band and the
 * denominator band (each a name plus low and high bounds), the spectral window, the epoch duration
 * and epoch synchronization. The host passes band descriptions to the constructor and sets the
 * property setters before Load. Load then fills the window list, enables the epoch controls unless
 * the duration is fixed, and calls Initialize. Initialize fills the band lists and copies settings
 * from the first PowerRatioSignal into the controls. After that, each validating, selection or
 * check handler writes its value straight into every PowerRatioSignal in the edited array, so the
 * signals change as soon as a control accepts input.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
	/// <summary>
	/// DFT DerivedSignalEditor.
	/// </summary>
	[DesignTimeVisible(false)]
	public partial class PowerRatioEditor : UserControl, IDerivedSignalEditor
	{
		#region Members
		/// <summary>
		/// Editor-level epoch duration. It starts at the settings default and is shown by
		/// Initialize unless a PowerRatioSignal supplies its own value.
		/// </summary>
		private TimeSpan _epochDuration = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
		/// <summary>
		/// Signals being edited, set through DerivedSignals. Most handlers test for null or empty
		/// before writing into them.
		/// </summary>
		private ISignal[] _signals;
		private bool _synchronizeEpochs = true;
		/// <summary>
		/// Read only in the Load handler, so IsFixedEpochDuration must be set before the control
		/// loads to take effect.
		/// </summary>
		private bool _isFixedEpochDuration;
		/// <summary>
		/// Band choices for both name combo boxes. They are enumerated in Initialize, so this must
		/// be non-null by then.
		/// </summary>
		private PowerbandDescription[] _powerbands;
		#endregion

		#region Constructor
		/// <summary>
		/// Creates a new PowerRatioEditor instance.
		/// </summary>
		public PowerRatioEditor(PowerbandDescription[] powerbands)
		{
			InitializeComponent();
			_powerbands = powerbands;
		}
		#endregion

		#region Event handling and initializing

		/// <summary>
		/// The window types are added before Initialize runs, so Initialize's SelectedItem
		/// assignment can match one of them. That assignment raises SelectedIndexChanged, and the
		/// window of the first signal is then written to every signal.
		/// </summary>
		private void DFTPowerBandEditor_Load(object sender, EventArgs e)
		{
			_spectralWindowComboBox.Items.Add(BraneRix.SignalProcessing.Windowing.WindowType.Rectangular);
			_spectralWindowComboBox.Items.Add(BraneRix.SignalProcessing.Windowing.WindowType.Hanning);
			_spectralWindowComboBox.Items.Add(BraneRix.SignalProcessing.Windowing.WindowType.Hamming);
			_spectralWindowComboBox.Items.Add(BraneRix.SignalProcessing.Windowing.WindowType.Triangular);
			_spectralWindowComboBox.Items.Add(BraneRix.SignalProcessing.Windowing.WindowType.Blackman);
			_spectralWindowComboBox.Items.Add(BraneRix.SignalProcessing.Windowing.WindowType.FlatTop);
			_epochDurationCombobox.Enabled = !_isFixedEpochDuration;
			_synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

			Initialize();
		}

	    /// <summary>
	    /// Empty text and non-positive durations are rejected, and e.Cancel keeps focus on the box.
	    /// Text that TextToTimeSpan cannot read falls back to zero and is rejected the same way.
	    /// The field keeps the parsed value, zero on failure, until a valid entry replaces it.
	    /// </summary>
	    private void _epochDurationCombobox_Validating(object sender, CancelEventArgs e)
		{
            if (!string.IsNullOrEmpty(_epochDurationCombobox.Text))
            {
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

		#endregion

		#region Private methods

		/// <summary>
		/// Pushes the duration to every signal that implements IEpochSignal, not only
		/// PowerRatioSignal, and skips the rest. If no signals are set, it does nothing.
		/// </summary>
		private void SetEpochDuration(TimeSpan epochDuration)
		{
			if (_signals != null)
				foreach (ISignal s in _signals)
				{
					IEpochSignal es = s as IEpochSignal;
					if (es != null)
						es.EpochDuration = epochDuration;
				}
		}

		#endregion

		#region IEditor Members


		/// <summary>
		/// Applies any changes to the DerivedSignal.
		/// </summary>
		public void Apply()
		{ }

		/// <summary>
		/// Sets the duration of the epochs in the result signals.
		/// </summary>
		public TimeSpan EpochDuration
		{
			// If DerivedSignals is not set yet, the value is only stored and reaches the combo box
			// when Initialize runs.
			set
			{
				_epochDuration = value;
				SetEpochDuration(_epochDuration);
			}
		}

		/// <summary>
		/// Sets whether or not the epochs of the result signals are synchronized with the 
		/// epochs of the input signals.
		/// </summary>
		public bool SynchronizeEpochs
		{
			// Only the flag is stored here. It reaches the checkbox in Initialize, and it reaches
			// the signals only when that checkbox raises CheckedChanged.
			set
			{
				_synchronizeEpochs = value;
				SetEpochDuration(_epochDuration);
			}
		}

		/// <summary>
		/// Sets the derived signals to be edited.
		/// </summary>
		public ISignal[] DerivedSignals
		{
			set { _signals = value; }
		}

		/// <summary>
		/// Sets the input signals to the derived signals.
		/// </summary>
		public ISignal[] InputSignals
		{
			// Input signals are accepted and discarded; this editor does not use them.
			set { }
		}

        /// <summary>
        /// Sets whether or not the output epoch duration of the signals is editable.
        /// </summary>
        public bool IsFixedEpochDuration
        {
            set { _isFixedEpochDuration = value; }
        }
		#endregion

		#region IDerivedSignalEditor methods

		/// <summary>
		/// Called in order to have the <see cref="IDerivedSignalEditor"/>
		/// initialize its UI with settings from the <see cref="IDerivedSignal"/>
		/// objects being edited.
		/// </summary>
		public void Initialize()
		{
			// Editor defaults are shown first. The branch below overwrites them from the first
			// signal when that signal is a PowerRatioSignal.
			_epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(_epochDuration, true);
			_synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;

			// Only the numerator list is cleared before the band descriptions are added to both
			// lists.
			_numeratorComboBox.Items.Clear();
			foreach (PowerbandDescription info in _powerbands)
			{
				_numeratorComboBox.Items.Add(info);
				_denumeratorComboBox.Items.Add(info);
			}
			if (_signals != null && _signals.Length > 0 && _signals[0] is PowerRatioSignal)
			{
				PowerRatioSignal powerrSignal = _signals[0] as PowerRatioSignal;
				if (powerrSignal == null) return;
				// With a fixed duration, the epoch controls keep the editor's values instead of
				// the signal's.
				if (!_isFixedEpochDuration)
				{
					_epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(powerrSignal.EpochDuration, true);
					_synchronizeEpochsCheckBox.Checked = powerrSignal.Synchronize;
				}

				// Invariant formatting matches the invariant parsing in the validating handlers,
				// so the displayed bounds read back as the same numbers.
				_numeratorLowTextBox.Text = powerrSignal.NumeratorLow.ToString(CultureInfo.InvariantCulture);
				_numeratorHighTextBox.Text = powerrSignal.NumeratorHigh.ToString(CultureInfo.InvariantCulture);
				_numeratorComboBox.Text = powerrSignal.NumeratorName;

				_denumeratorLowTextBox.Text = powerrSignal.DenumeratorLow.ToString(CultureInfo.InvariantCulture);
				_denumeratorHighTextBox.Text = powerrSignal.DenumeratorHigh.ToString(CultureInfo.InvariantCulture);
				_denumeratorComboBox.Text = powerrSignal.DenumeratorName;

				// The window list (filled on Load) holds WindowType values: the selected item is the window.
				_spectralWindowComboBox.SelectedItem = powerrSignal.SignalWindow;

			}
		}
		#endregion

		#region Power ratio methods
		/// <summary>
		/// Every PowerRatioSignal gets the selected WindowType. The list holds enum values, so the
		/// cast unboxes the item directly.
		/// </summary>
		private void _spectralWindowComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_signals != null && _signals.Length > 0 )
				foreach (ISignal s in _signals)
					if (s is PowerRatioSignal)
						((PowerRatioSignal)s).SignalWindow = (BraneRix.SignalProcessing.Windowing.WindowType)_spectralWindowComboBox.SelectedItem;

		}

		/// <summary>
		/// Any non-negative number is accepted, including zero. No comparison is made with the high
		/// bound. ErrorProvider.Clear removes the error icons on all controls, not only this box.
		/// For example, "-1" shows BandInvalid and keeps focus, while "4.5" sets NumeratorLow to
		/// 4.5 on each PowerRatioSignal.
		/// </summary>
		private void _lowTextBox_Validating(object sender, CancelEventArgs e)
		{
            double d;
            if (DoubleUtils.TryParseInvariant(_numeratorLowTextBox.Text, out d))
            {
                if (d < 0)
                {
                    _errorProvider.SetError(_numeratorLowTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                }
                else
                {
                    _errorProvider.Clear();
                    if (_signals != null && _signals.Length > 0)
                    {
                        foreach (ISignal s in _signals)
                        {
                            if (s is PowerRatioSignal)
                            {
                                ((PowerRatioSignal)s).NumeratorLow = d;
                            }
                        }
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_numeratorLowTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }

		}

		/// <summary>
		/// Same rules as the numerator low box: a number that parses and is at least zero is
		/// written as NumeratorHigh.
		/// </summary>
		private void _highTextBox_Validating(object sender, CancelEventArgs e)
		{
            double d;
            if (DoubleUtils.TryParseInvariant(_numeratorHighTextBox.Text, out d))
            {

                if (d < 0)
                {
                    _errorProvider.SetError(_numeratorHighTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                }
                else
                {
                    _errorProvider.Clear();
                    if (_signals != null && _signals.Length > 0)
                    {
                        foreach (ISignal s in _signals)
                        {
                            if (s is PowerRatioSignal)
                            {
                                ((PowerRatioSignal)s).NumeratorHigh = d;
                            }
                        }
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_numeratorHighTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
		}

		/// <summary>
		/// SelectionChangeCommitted fires only when the user picks an item, not when code sets the
		/// selection. A pick fills both bound boxes and writes the bounds and name of that band to
		/// each PowerRatioSignal.
		/// </summary>
		private void _bandNameComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (_numeratorComboBox.SelectedIndex >= 0)
			{
				PowerbandDescription band = _numeratorComboBox.SelectedItem as PowerbandDescription;
                if (band != null)
                {
                    _numeratorLowTextBox.Text = band.LowerBounds.ToString(CultureInfo.InvariantCulture);
                    _numeratorHighTextBox.Text = band.UpperBounds.ToString(CultureInfo.InvariantCulture);

                    foreach (ISignal s in _signals)
                    {
                        if (s is PowerRatioSignal)
                        {
                            ((PowerRatioSignal) s).NumeratorLow = band.LowerBounds;
                            ((PowerRatioSignal) s).NumeratorHigh = band.UpperBounds;
                            ((PowerRatioSignal) s).NumeratorName = band.Name;
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Typed text is allowed. If it contains "(", the name is cut at the character before it.
		/// For example, in "Alpha (8-12)" the "(" is at index 6, and Substring(0, 5) gives "Alpha".
		/// </summary>
		private void _bandNameComboBox_Validating(object sender, CancelEventArgs e)
		{
			if (String.IsNullOrEmpty(_numeratorComboBox.Text))
			{
				_errorProvider.SetError(_numeratorComboBox, Strings.BandNameError);
				e.Cancel = true;
			}
			else
			{
				_errorProvider.Clear();
				if (_signals != null && _signals.Length > 0 )
				{
					int pos;
					string text;
					foreach (ISignal s in _signals)
					{
						if (s is PowerRatioSignal)
						{
							pos = _numeratorComboBox.Text.IndexOf("(");
							text = _numeratorComboBox.Text;
							if (pos >= 0)
								text = text.Substring(0, pos - 1);
							((PowerRatioSignal)s).NumeratorName = text; 
						}
					}
				}
			}
		}

		/// <summary>
		/// This runs on SelectedIndexChanged, so unlike the numerator handler it also fires when
		/// code changes the selection. Either way it copies the band's bounds and name into the
		/// boxes and the signals.
		/// </summary>
		private void _denumeratorComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_denumeratorComboBox.SelectedIndex >= 0)
			{
				PowerbandDescription band = _denumeratorComboBox.SelectedItem as PowerbandDescription;
                if (band != null)
                {
                    _denumeratorLowTextBox.Text = band.LowerBounds.ToString(CultureInfo.InvariantCulture);
                    _denumeratorHighTextBox.Text = band.UpperBounds.ToString(CultureInfo.InvariantCulture);

                    foreach (ISignal s in _signals)
                    {
                        if (s is PowerRatioSignal)
                        {
                            ((PowerRatioSignal) s).DenumeratorLow = band.LowerBounds;
                            ((PowerRatioSignal) s).DenumeratorHigh = band.UpperBounds;
                            ((PowerRatioSignal) s).DenumeratorName = band.Name;
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Same trimming as the numerator name: text before "(" minus the character just ahead of
		/// it becomes DenumeratorName.
		/// </summary>
		private void _denumeratorComboBox_Validating(object sender, CancelEventArgs e)
		{
			if (String.IsNullOrEmpty(_denumeratorComboBox.Text))
			{
				_errorProvider.SetError(_denumeratorComboBox, Strings.BandNameError);
				e.Cancel = true;
			}
			else
			{
				_errorProvider.Clear();
				if (_signals != null && _signals.Length > 0)
				{
					int pos;
					string text;
					foreach (ISignal s in _signals)
					{
						if (s is PowerRatioSignal)
						{
							pos = _denumeratorComboBox.Text.IndexOf("(");
							text = _denumeratorComboBox.Text;
							if (pos >= 0)
								text = text.Substring(0, pos - 1);
							((PowerRatioSignal)s).DenumeratorName = text;
						}
					}
				}
			}
		}

	    /// <summary>
	    /// A non-negative number that parses is written as DenumeratorLow. Other input shows an
	    /// error and keeps focus.
	    /// </summary>
	    private void _denumeratorLowTextBox_Validating(object sender, CancelEventArgs e)
		{
		    double d;
            if (DoubleUtils.TryParseInvariant(_denumeratorLowTextBox.Text, out d))
            {
                if (d < 0)
                {
                    _errorProvider.SetError(_denumeratorLowTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                }
                else
                {
                    _errorProvider.Clear();
                    if (_signals != null && _signals.Length > 0 )
                    {
                        foreach (ISignal s in _signals)
                        {
                            if (s is PowerRatioSignal)
                            {
                                ((PowerRatioSignal) s).DenumeratorLow = d;
                            }
                        }
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_denumeratorLowTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
		}

        /// <summary>
        /// Same checks as the other bound boxes. An accepted value becomes DenumeratorHigh on each
        /// PowerRatioSignal.
        /// </summary>
        private void _denumeratorHighTextBox_Validating(object sender, CancelEventArgs e)
		{
		    double d;
            if (DoubleUtils.TryParseInvariant(_denumeratorHighTextBox.Text, out d))
            {
                if (d < 0)
                {
                    _errorProvider.SetError(_denumeratorHighTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                }
                else
                {
                    _errorProvider.Clear();
                    if (_signals != null && _signals.Length > 0)
                    {
                        foreach (ISignal s in _signals)
                        {
                            if (s is PowerRatioSignal)
                            {
                                ((PowerRatioSignal) s).DenumeratorHigh = d;
                            }
                        }
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_denumeratorHighTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
		}
		#endregion

		/// <summary>
		/// The checkbox state goes straight to each PowerRatioSignal's Synchronize. The
		/// _synchronizeEpochs field is not updated here.
		/// </summary>
		private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (_signals != null && _signals.Length > 0)
				foreach (ISignal s in _signals)
					if (s is PowerRatioSignal)
						((PowerRatioSignal)s).Synchronize = _synchronizeEpochsCheckBox.Checked;
		}
	}
}
