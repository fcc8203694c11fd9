/*
 * A WinForms user control that edits periodogram power band derived signals by writing each
 * validated field straight into the signals. The host hands in the signals, the fixed-epoch flag
 * and the epoch settings through the write-only interface setters. On load, Initialize fills the
 * controls from the power band list and from the first signal. After that, each Validating handler
 * parses its field. On bad input it marks the field with the ErrorProvider and cancels the focus
 * change; on good input it writes the value to every PeriodogramPowerbandSignal in _signals. Apply
 * does nothing, so changes take effect as they are entered.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using BraneRix.UI.Forms.Controls;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
	[DesignTimeVisible(false)]
    public partial class PeriodogramPowerBandEditor : UserControl, IDerivedSignalEditor
	{
		#region Private Variables

		/// <summary>
		/// Starts from the settings default in seconds and is replaced by the EpochDuration setter
		/// or by a validated entry in the combo box.
		/// </summary>
		private TimeSpan _epochDuration = TimeSpan.FromSeconds( BraneRix.ComponentModel.Constants.Settings.DefaultEpochDuration );
		private bool _synchronizeEpochs = true;
		
		private ISignal[] _signals;
		/// <summary>
		/// Set by the host before the control loads; when true, the epoch controls are disabled and
		/// Initialize keeps the text taken from _epochDuration rather than from the signal.
		/// </summary>
		private bool     _isFixedEpochDuration;
        private PowerbandDescription[] _powerbands;

		#endregion

		public PeriodogramPowerBandEditor(PowerbandDescription[] powerbands)
		{
			InitializeComponent();
            // The list is only stored here; the combo box items are built from it later in
            // Initialize.
            _powerbands = powerbands;
		}

		private void DFTPowerBandEditor_Load(object sender, EventArgs e)
{
	_epochDurationCombobox.Enabled = !_isFixedEpochDuration;
	_synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

    // Initialize reads _powerbands, so the workspace passed to the
    // constructor must not be null by the time the control loads.
    Initialize();
}

        /// <summary>
        /// Calcuates the FFT Size and label it.
        /// </summary>
        private void UpdateFFTOrderLabel(int order)
        {
            // The FFT size is two to the power of the order, so order 8 shows 256 and order 3, the
            // lowest accepted, shows 8.
            _fftSampleSizeLabel.Text = string.Format(Resources.Strings.FFTSize, Math.Pow(2.0, order));
        }

		/// <summary>
		/// Settings must be applied after validating the editor.
		/// </summary>
private void _epochDurationCombobox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
{
	if (!string.IsNullOrEmpty( _epochDurationCombobox.Text ))
	{
		// Zero is passed as the second argument, and any result that is not strictly positive is
		// rejected by the test below.
		_epochDuration = TimeSpanUtils.TextToTimeSpan( _epochDurationCombobox.Text, TimeSpan.FromSeconds( 0 ) );
		if (_epochDuration.TotalSeconds > 0 )
		{
			// ErrorProvider.Clear removes the error marks from every control, not only from this
			// one.
			_errorProvider.Clear();

			SetEpochDuration( _epochDuration );
		}
		else
		{
			_errorProvider.SetError( _epochDurationCombobox, Resources.Strings.InvalidEpochDuration );
			// Cancelling the event keeps focus on the combo box until the text is corrected.
			e.Cancel = true;
		}
	}
	else
	{
		_errorProvider.SetError( _epochDurationCombobox, Resources.Strings.EpochDurationEmpty );
		e.Cancel = true;
	}
}

		/// <summary>
		/// Only signals that implement IEpochSignal are updated, and others are skipped; a null
		/// _signals array does nothing.
		/// </summary>
		private void SetEpochDuration( TimeSpan epochDuration )
		{
			if (_signals != null)
			{
				foreach (ISignal signal in _signals)
				{
					IEpochSignal epochSignal = signal as IEpochSignal;
					if (epochSignal != null)
					{
						epochSignal.EpochDuration = epochDuration;
					}
				}
			}
		}

		#region IDerivedSignalEditor Members

        /// <summary>
        /// Nothing yet.
        /// </summary>
        public void Apply()
        { }

		/// <summary>
		/// The interface properties are write-only, so the host pushes state in but cannot read it
		/// back.
		/// </summary>
		public TimeSpan EpochDuration
		{
			set
			{
				_epochDuration = value;

				SetEpochDuration( _epochDuration );
			}
		}

		/// <summary>
		/// Sets a value indicating if to synchronize all the epoch generators.
		/// </summary>
		public bool SynchronizeEpochs
		{
			// The flag is stored for Initialize to show, and then the current duration is
			// reapplied to the epoch signals.
			set
			{
				_synchronizeEpochs = value;

				// Making the derived signal engine to redo it epoch generators
				SetEpochDuration( _epochDuration );
			}
		}

		/// <summary>
		/// The array is kept as given, and every handler below writes into these signal objects.
		/// </summary>
		public ISignal[] DerivedSignals
		{
			set
			{
				_signals = value;
			}
		}

		/// <summary>
		/// The value is ignored; this editor uses no input signals.
		/// </summary>
		public ISignal[] InputSignals
		{
			set
			{
			}
		}

		public bool IsFixedEpochDuration
		{
			set
			{
				_isFixedEpochDuration = value;
			}
		}
		#endregion

		/// <summary>
		/// Defaults are shown first, and then the first signal's values overwrite them when that
		/// signal is a PeriodogramPowerbandSignal.
		/// </summary>
		public void Initialize()
		{
			// Show the epoch duration in day (not in seconds)
			_epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText( _epochDuration, true );
			_synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;

            _bandNameComboBox.Items.Clear();
            // The descriptions are added as objects, so SelectedItem returns a
            // PowerbandDescription in the selection handler.
            foreach( PowerbandDescription dataDescription in _powerbands )
            {
                _bandNameComboBox.Items.Add( dataDescription );
            }

			// Assuming that all the signals have the same type
			if ((_signals != null) && (_signals.Length > 0) && (_signals[ 0 ] is PeriodogramPowerbandSignal))
			{
				PeriodogramPowerbandSignal signal = _signals[ 0 ] as PeriodogramPowerbandSignal;
				if (signal != null)
				{
					// Show the epoch duration in day (not in seconds)
					if (!_isFixedEpochDuration)
					{
                        _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText( signal.EpochDuration, true );
						_synchronizeEpochsCheckBox.Checked = signal.Synchronize;
					}

					_lowTextBox.Text         = signal.Low.ToString( CultureInfo.InvariantCulture );
					_highTextBox.Text        = signal.High.ToString( CultureInfo.InvariantCulture );
					// Setting Text does not raise SelectionChangeCommitted, so the bounds loaded
					// above are not overwritten by the matching description.
					_bandNameComboBox.Text   = signal.PowerbandName;
					_relativeCheckBox.Checked = signal.Relative;
                    // Overlap is stored as a fraction and shown as a percent, so 0.5 is shown as
                    // "50".
                    _overlapTextBox.Text = ( 100.0 * signal.Overlap ).ToString( CultureInfo.InvariantCulture );
                    _fftOrderTextBox.Text = signal.FFTOrder.ToString();
                    this.UpdateFFTOrderLabel( signal.FFTOrder );
				}
			}
		}

		private void _bandNameTextBox_Validating(object sender, CancelEventArgs e)
		{
			// An empty name is rejected; any other text is accepted even if it matches no
			// description.
			if (string.IsNullOrEmpty( _bandNameComboBox.Text ))
			{
				_errorProvider.SetError( _bandNameComboBox, Resources.Strings.BandNameError );
				e.Cancel = true;
			}
			else
			{
				_errorProvider.Clear();

				// Apply the value to the derived signals
				if ((_signals != null) && (_signals.Length > 0))
				{
					int index;
					string bandName;
					foreach (ISignal signal in _signals)
					{
						if (signal is PeriodogramPowerbandSignal)
						{
							index = _bandNameComboBox.Text.IndexOf("(");
							bandName = _bandNameComboBox.Text;
							if (index >= 0)
							{
								// The text is cut at the "(" and trailing spaces are trimmed,
								// so "Alpha (8-12)" becomes "Alpha".
								bandName = bandName.Substring(0, index).TrimEnd();
							}
							(signal as PeriodogramPowerbandSignal).PowerbandName = bandName;
						}
					}
				}
			}
		}

		private void _lowTextBox_Validating(object sender, CancelEventArgs e)
		{
			double low;
			// Each bound is checked against zero on its own, so zero is allowed for it.
			if (DoubleUtils.TryParseInvariant( _lowTextBox.Text, out low ))
			{
				if (low < 0)
				{
					_errorProvider.SetError( _lowTextBox, Resources.Strings.BandInvalid );
					e.Cancel = true;
				}
				else
				{
					_errorProvider.Clear();

					// Apply the value to the derived signals
					if ((_signals != null) && (_signals.Length > 0))
					{
						foreach (ISignal signal in _signals)
						{
							if (signal is PeriodogramPowerbandSignal)
							{
								(signal as PeriodogramPowerbandSignal).Low = low;
							}
						}
					}
				}
			}
			else
			{
				_errorProvider.SetError( _lowTextBox, Resources.Strings.InvalidNumber );
				e.Cancel = true;
			}
		}

		private void _highTextBox_Validating(object sender, CancelEventArgs e)
		{
			double high;
			// Parsing uses the invariant culture, which matches the way Initialize formats the
			// bound.
			if (DoubleUtils.TryParseInvariant( _highTextBox.Text, out high ))
			{
				if (high < 0)
				{
					_errorProvider.SetError( _highTextBox, Resources.Strings.BandInvalid );
					e.Cancel = true;
				}
				else
				{
					_errorProvider.Clear();

					// Apply the value to the derived signals
					if ((_signals != null) && (_signals.Length > 0))
					{
						foreach (ISignal signal in _signals)
						{
							if (signal is PeriodogramPowerbandSignal)
							{
								(signal as PeriodogramPowerbandSignal).High = high;
							}
						}
					}
				}
			}
			else
			{
				_errorProvider.SetError( _highTextBox, Resources.Strings.InvalidNumber );
				e.Cancel = true;
			}
		}

		private void _relativeCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Apply the value to the derived signals
			if ((_signals != null) && (_signals.Length > 0))
			{
				foreach (ISignal signal in _signals)
				{
					if (signal is PeriodogramPowerbandSignal)
					{
						(signal as PeriodogramPowerbandSignal).Relative = _relativeCheckBox.Checked;
					}
				}
			}
		}

		private void _fftOrderTextBox_Validating(object sender, CancelEventArgs e)
		{
			int fftOrder;
			if (int.TryParse( _fftOrderTextBox.Text, out fftOrder ))
			{
				// The order is checked against a lower limit only.
				if (fftOrder < 3)
				{
					_errorProvider.SetError( _fftOrderTextBox, Resources.Strings.InvalidFFTOrder );
					e.Cancel = true;
				}
				else
				{
					_errorProvider.Clear();
                    // The size label changes even when there are no signals to update.
                    UpdateFFTOrderLabel(fftOrder);

					// Apply the value to the derived signals
					if ((_signals != null) && (_signals.Length > 0))
					{
						foreach (ISignal signal in _signals)
						{
							if (signal is PeriodogramPowerbandSignal)
							{
								(signal as PeriodogramPowerbandSignal).FFTOrder = fftOrder;
							}
						}
					}
				}
			}
			else
			{
				_errorProvider.SetError( _fftOrderTextBox, Resources.Strings.InvalidNumber );
				e.Cancel = true;
			}
		}

		private void _overlapTextBox_Validating(object sender, CancelEventArgs e)
		{
			double overlap;
			if (DoubleUtils.TryParseInvariant( _overlapTextBox.Text, out overlap ))
			{
				// The range is 0 to 90 percent inclusive; 90 is stored as 0.9 after the division
				// below.
				if ((overlap < 0) || (overlap > 90))
				{
					_errorProvider.SetError( _overlapTextBox, Resources.Strings.BandInvalid );
					e.Cancel = true;
				}
				else
				{
					_errorProvider.Clear();

					// Apply the value to the derived signals
					if ((_signals != null) && (_signals.Length > 0))
					{
						foreach (ISignal signal in _signals)
						{
							if (signal is PeriodogramPowerbandSignal)
							{
								(signal as PeriodogramPowerbandSignal).Overlap = overlap / 100.0;
							}
						}
					}
				}
			}
			else
			{
				_errorProvider.SetError( _overlapTextBox, Resources.Strings.InvalidNumber );
				e.Cancel = true;
			}
		}

        /// <summary>
        /// The event fires only on a user selection, and it writes the description's bounds and
        /// name in one step.
        /// </summary>
        private void _bandNameComboBox_SelectionChangeCommitted( object sender, EventArgs e )
        {
            if (_bandNameComboBox.SelectedItem != null)
            {
                PowerbandDescription dataDescription = _bandNameComboBox.SelectedItem as PowerbandDescription;
                if( dataDescription != null )
                {
                    // The text boxes are refreshed so that their next validation rewrites the same
                    // values.
                    _lowTextBox.Text = dataDescription.LowerBounds.ToString( CultureInfo.InvariantCulture );
                    _highTextBox.Text = dataDescription.UpperBounds.ToString( CultureInfo.InvariantCulture );
                    // Unlike the other handlers, this loop does not check _signals for null.
                    foreach (ISignal signal in _signals)
                    {
                        if (signal is PeriodogramPowerbandSignal)
                        {
                            (signal as PeriodogramPowerbandSignal).Low = dataDescription.LowerBounds;
                            (signal as PeriodogramPowerbandSignal).High = dataDescription.UpperBounds;
                            (signal as PeriodogramPowerbandSignal).PowerbandName = dataDescription.Name;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// The checked state is written to each signal as soon as it changes, with no validation
		/// step.
		/// </summary>
		private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Apply the value to the derived signals
			if ((_signals != null) && (_signals.Length > 0))
			{
				foreach (ISignal signal in _signals)
				{
					if (signal is PeriodogramPowerbandSignal)
					{
						(signal as PeriodogramPowerbandSignal).Synchronize = _synchronizeEpochsCheckBox.Checked;
					}
				}
			}
		}
	}
}
