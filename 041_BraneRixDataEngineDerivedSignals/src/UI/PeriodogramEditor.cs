/*
 * Edits the settings of periodogram signals in a WinForms user control. The host fills in the
 * editor through the IDerivedSignalEditor setters, and the Load handler then populates the window
 * list and calls Initialize, which copies values from the first PeriodogramSignal into the
 * controls. After that, each control's Validating or changed handler writes its value straight
 * into every PeriodogramSignal in _signals (or every IEpochSignal, for the epoch duration).
 * Invalid input is flagged through _errorProvider and keeps focus on the control by cancelling
 * validation.
 */
using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.SignalProcessing.Windowing;

namespace BraneRix.DataEngine.DerivedSignals.UI
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class PeriodogramEditor : System.Windows.Forms.UserControl, IDerivedSignalEditor
	{
		/// <summary>
		/// Starting epoch length, shown in the combo box by Initialize when no periodogram signal
		/// supplies its own value.
		/// </summary>
		TimeSpan _epochDuration = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
		bool _synchronizeEpochs = true;

		/// <summary>
		/// Signals the editor writes to; null until the host sets DerivedSignals, and each handler
		/// then does nothing.
		/// </summary>
		ISignal[] _signals;
		bool _isFixedEpochDuration;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox _epochDurationCombobox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox _relativeCheckBox;
        private NumericTextBox _fftOrderTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private NumericTextBox _overlapTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label _fftSampleSizeLabel;
        private System.Windows.Forms.ComboBox _spectralWindowComboBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.CheckBox _synchronizeEpochsCheckBox;


		public PeriodogramEditor()
		{
			InitializeComponent();
		}

        private void DFTPowerBandEditor_Load(object sender, EventArgs e)
        {
            // The window handler casts SelectedIndex back to WindowType, so these items must stay
            // in the order of the enum's numeric values.
            _spectralWindowComboBox.Items.Add(WindowType.Rectangular);
            _spectralWindowComboBox.Items.Add(WindowType.TriangularI);
            _spectralWindowComboBox.Items.Add(WindowType.TriangularII);
            _spectralWindowComboBox.Items.Add(WindowType.Hanning);
            _spectralWindowComboBox.Items.Add(WindowType.Hamming);
            _spectralWindowComboBox.Items.Add(WindowType.Blackman);

            // With a fixed duration the host's value must stand, so both epoch controls are
            // locked.
            _epochDurationCombobox.Enabled = !_isFixedEpochDuration;
            _synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

            // Runs after the list is filled so that setting SelectedIndex in Initialize finds a
            // matching item.
            Initialize();
        }

        private void UpdateFFTOrderLabel(int order)
        {
            // The FFT length is two to the power of the order, so an order of 10 shows 1024.
            _fftSampleSizeLabel.Text = string.Format(Strings.FFTSize, Math.Pow(2, order));
        }

        private void _epochDurationCombobox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(_epochDurationCombobox.Text))
            {
                // Unparsable text falls back to zero, which the check below rejects along with
                // negative durations.
                _epochDuration = Utilities.TextToTimeSpan(_epochDurationCombobox.Text, TimeSpan.FromSeconds(0));

                if (_epochDuration.TotalSeconds > 0)
                {
                    _errorProvider.Clear();
                    SetEpochDuration(_epochDuration);
                }
                else
                {
                    _errorProvider.SetError(_epochDurationCombobox, Strings.InvalidEpochDuration);
                    // Cancelling keeps focus in the combo box until a positive duration is
                    // entered.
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
		/// Pushes one duration to every signal that supports epochs; any other signal is skipped,
		/// and a null list does nothing.
		/// </summary>
		void SetEpochDuration(TimeSpan epochDuration)
		{
            if (_signals != null)
            {
                foreach (ISignal o in _signals)
                {
                    IEpochSignal epochSignal = o as IEpochSignal;
                    if (epochSignal != null)
                        epochSignal.EpochDuration = epochDuration;
                }
            }
		}

		#region IDerivedSignalEditor Members
        /// <summary>
        /// Each control writes to the signals as soon as it validates or changes, so nothing is
        /// left for Apply to do.
        /// </summary>
        public void Apply() { }
   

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
				SetEpochDuration(_epochDuration);
			}
		}

		public ISignal[] DerivedSignals
		{
			set { _signals = value; }
		}

		public ISignal[] InputSignals
		{
			set {}
		}

		public bool IsFixedEpochDuration
		{
			set { _isFixedEpochDuration = value; }
		}

		public void Initialize()
		{
			// Defaults are shown first so the controls hold a value even when the early returns
			// below are taken.
			_epochDurationCombobox.Text = Utilities.TimespanToFormatText(_epochDuration, true);
			_synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;

            if (_signals == null || _signals.Length <= 0)
				return;

            // Only the first signal is read; it stands in for the whole set when filling the
            // controls.
            if (!(_signals[0] is PeriodogramSignal))
                return;

            var pS = _signals[0] as PeriodogramSignal;

			if (pS == null)
				return;

			// With a fixed duration the value from the EpochDuration setter is kept instead of the
			// signal's own.
			if (!_isFixedEpochDuration)
			{
				_epochDurationCombobox.Text = Utilities.TimespanToFormatText(pS.EpochDuration, true);
				_synchronizeEpochsCheckBox.Checked = pS.Synchronize;
			}

            // Overlap is held as a fraction and shown as a percent, so 0.5 appears as "50".
            _overlapTextBox.Text = (100 * pS.Overlap).ToString(System.Globalization.CultureInfo.InvariantCulture);

            _fftOrderTextBox.Text = pS.FFTOrder.ToString();
            _relativeCheckBox.Checked = pS.Normalized;
			// Setting the index raises SelectedIndexChanged, which writes the same window back to
			// every periodogram signal.
			_spectralWindowComboBox.SelectedIndex = (int)pS.SignalWindow;
            
            UpdateFFTOrderLabel(pS.FFTOrder);
		}
        #endregion

        /// <summary>
        /// A cleared selection gives an index of -1, which is cast to WindowType as it stands.
        /// </summary>
        private void _spectralWindowComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_signals == null || _signals.Length <= 0)
                return;
  
            foreach (ISignal i in _signals)
            {
                if (i is PeriodogramSignal)
                {
                    ((PeriodogramSignal)i).SignalWindow = (WindowType)_spectralWindowComboBox.SelectedIndex;
                }
            }
        }

        private void _fftOrderTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int order;

            if (int.TryParse(_fftOrderTextBox.Text, out order))
            {
                // Orders below 3 are rejected, so the smallest accepted FFT length is 8 samples.
                if (order < 3)
                {
                    _errorProvider.SetError(_fftOrderTextBox, Strings.InvalidFFTOrder);
                    e.Cancel = true;
                    return;
                }

                _errorProvider.Clear();

                // The label is refreshed before the signal check, so it updates even when no
                // signals are attached.
                UpdateFFTOrderLabel(order);

                if (_signals == null || _signals.Length <= 0)
                    return;

                foreach (ISignal i in _signals)
                {
                    if (i is PeriodogramSignal)
                    {
                        ((PeriodogramSignal)i).FFTOrder = order;
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_fftOrderTextBox, Strings.InvalidNumber);
                e.Cancel = true;
                return;
            }
        }

        private void _overlapTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double overlap;

            if (Utilities.TryParseInvariant(_overlapTextBox.Text, out overlap))
            {
                // The bounds are inclusive percentages: 0 and 90 pass, 90.5 is rejected.
                if (overlap < 0 || overlap > 90)
                {
                    _errorProvider.SetError(_overlapTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                    return;
                }

                _errorProvider.Clear();

                if (_signals == null || _signals.Length <= 0)
                    return;

                foreach (ISignal i in _signals)
                {
                    if (i is PeriodogramSignal)
                    {
                        ((PeriodogramSignal)i).Overlap = overlap / 100;
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_overlapTextBox, Strings.InvalidNumber);
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Also fires when Initialize sets Checked to a different value, pushing that value to
        /// every periodogram signal.
        /// </summary>
        private void _relativeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_signals == null || _signals.Length <= 0)
                return;

            foreach (ISignal i in _signals)
            {
                if (i is PeriodogramSignal)
                {
                    ((PeriodogramSignal)i).Normalized = _relativeCheckBox.Checked;
                }
            }
        }

        /// <summary>
        /// Writes the checkbox state to the Synchronize flag of every periodogram signal;
        /// non-periodogram signals keep theirs.
        /// </summary>
        private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_signals == null || _signals.Length <= 0)
                return;

            foreach (ISignal i in _signals)
            {
                if (i is PeriodogramSignal)
                {
                    ((PeriodogramSignal)i).Synchronize = _synchronizeEpochsCheckBox.Checked;
                }
            }
        }
	}
}
