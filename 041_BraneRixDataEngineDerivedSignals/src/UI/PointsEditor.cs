/*
 * A WinForms user control that edits a set of derived signals. It holds the signal array given by
 * the host and writes user choices straight into those objects: an epoch duration for every signal
 * implementing IEpochSignal, and a Relative flag for good, bad and total points signals. The
 * host's setters store state, then Load enables or disables the epoch controls and calls
 * Initialize, which fills the controls from the first signal in the array. After that, validating
 * the combo box or toggling the relative check box pushes the new value to every matching signal.
 */
using System;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals;
using BraneRix.DataEngine.DerivedSignals.Resources;

namespace BraneRix.DataEngine.DerivedSignals.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class PointsEditor : UserControl, IDerivedSignalEditor
    {
        private ISignal[] _signals;
        /// <summary>
        /// Starts at the settings default. Initialize shows it unless the first signal supplies its
        /// own duration.
        /// </summary>
        private TimeSpan _epochDuration = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
        private bool _synchronizeEpochs = true;

        /// <summary>
        /// When true, Load disables the combo box and the synchronize check box, and Initialize
        /// keeps showing _epochDuration instead of the first signal's value.
        /// </summary>
        private bool _isFixedEpochDuration;

        public PointsEditor()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The host's setters are read here, so IsFixedEpochDuration and DerivedSignals must be set
        /// before the control loads to affect the initial state.
        /// </summary>
        private void PointsEditor_Load(object sender, EventArgs e)
        {
            this._epochDurationCombobox.Enabled = !_isFixedEpochDuration;
            this._synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

            this.Initialize();
        }

        /// <summary>
        /// Text that cannot be parsed falls back to zero, so it fails the positive test the same
        /// way "0" does. Setting e.Cancel keeps focus in the combo box until the user enters a
        /// valid duration.
        /// </summary>
        private void _epochDurationCombobox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(this._epochDurationCombobox.Text))
            {
                this._epochDuration = TimeSpanUtils.TextToTimeSpan(this._epochDurationCombobox.Text, TimeSpan.FromSeconds(0));
                if (this._epochDuration.TotalSeconds > 0)
                {
                    this._errorProvider.Clear();

                    this.SetEpochDuration(this._epochDuration);
                }
                else
                {
                    this._errorProvider.SetError(this._epochDurationCombobox, Strings.InvalidEpochDuration);
                    e.Cancel = true;
                }
            }
            else
            {
                this._errorProvider.SetError(this._epochDurationCombobox, Strings.EpochDurationEmpty);
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Signals that do not implement IEpochSignal are skipped, and a null array does nothing.
        /// </summary>
        private void SetEpochDuration(TimeSpan epochDuration)
        {
            if (this._signals != null)
            {
                foreach (ISignal signal in this._signals)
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

        public void Apply()
        {
        }

        /// <summary>
        /// If no signals are set yet, the value is only stored; Initialize displays it later.
        /// </summary>
        public TimeSpan EpochDuration
        {
            set
            {
                this._epochDuration = value;

                this.SetEpochDuration(this._epochDuration);
            }
        }

        public bool SynchronizeEpochs
        {
            set
            {
                this._synchronizeEpochs = value;
                this.SetEpochDuration(this._epochDuration);
            }
        }

        /// <summary>
        /// Only the array reference is kept, so every later edit changes these signal objects
        /// directly.
        /// </summary>
        public ISignal[] DerivedSignals
        {
            set
            {
                this._signals = value;
            }
        }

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
                this._isFixedEpochDuration = value;
            }
        }

        /// <summary>
        /// The first signal stands for the whole set. The combo box text is taken from it, but
        /// _epochDuration itself is not changed here.
        /// </summary>
        public void Initialize()
        {
            this._epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(this._epochDuration, true);
            this._synchronizeEpochsCheckBox.Checked = this._synchronizeEpochs;

            if (this._signals != null && this._signals.Length > 0)
            {
                if (!this._isFixedEpochDuration && this._signals[0] is IEpochSignal)
                {
                    TimeSpan span = ((IEpochSignal)this._signals[0]).EpochDuration;
                    this._epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(span, true);
                }

                // Setting Checked raises CheckedChanged when the value differs, which writes this
                // Relative value back to every points signal. This aligns all of them with the
                // first one.
                if (this._signals[0] is GoodPointsSignal)
                {
                    this._relativeCheckBox.Checked = ((GoodPointsSignal)this._signals[0]).Relative;
                }
                else if (this._signals[0] is BadPointsSignal)
                {
                    this._relativeCheckBox.Checked = ((BadPointsSignal)this._signals[0]).Relative;
                }
                else if (this._signals[0] is TotalPointsSignal)
                {
                    this._relativeCheckBox.Checked = ((TotalPointsSignal)this._signals[0]).Relative;
                }
            }
        }
        #endregion

        /// <summary>
        /// Signals of any other type keep their state; each good, bad or total points signal gets
        /// the check box value.
        /// </summary>
        private void _relativeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this._signals != null)
            {
                foreach (ISignal signal in this._signals)
                {
                    if (signal is GoodPointsSignal)
                    {
                        ((GoodPointsSignal)signal).Relative = this._relativeCheckBox.Checked;
                    }
                    else if (signal is BadPointsSignal)
                    {
                        ((BadPointsSignal)signal).Relative = this._relativeCheckBox.Checked;
                    }
                    else if (signal is TotalPointsSignal)
                    {
                        ((TotalPointsSignal)signal).Relative = this._relativeCheckBox.Checked;
                    }
                }
            }
        }

        private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this._signals != null)
            {
                foreach (ISignal signal in this._signals)
                {
                }
            }
        }
    }
}
