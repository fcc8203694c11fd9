/*
 * Edits a set of DFT power band derived signals by writing each accepted UI change straight into
 * the signals, which is why Apply is empty. The host sets properties such as DerivedSignals and
 * IsFixedEpochDuration, and then the Load event fills the spectral window list, enables or locks
 * the epoch controls and calls Initialize. Initialize fills the band list from the constructor's
 * descriptions and copies the first signal's settings into the controls. The Validating handlers
 * reject bad input through the ErrorProvider and cancel the event, which keeps focus on the
 * control; accepted values go to every DFTPowerbandSignal in the array.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using BraneRix.SignalProcessing;
using BraneRix.SignalProcessing.Windowing;
using BraneRix.UI.Forms.Controls;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    /// <summary>
    /// Usercontrol used to provide editing of the DFT Powerband derived signals. It is typically added to the
    /// steoreotypical ApplyPanel and used by a plugin implementation.
    /// </summary>
    [DesignTimeVisible(false)]
#pragma warning disable CA1303 // Do not pass literals as localized parameters
    public class DFTPowerBandEditor : UserControl, IDerivedSignalEditor
    {
        #region Private Variables
        /// <summary>
        /// The signals every handler writes to; null until DerivedSignals is set, and each writer
        /// checks for that.
        /// </summary>
        private ISignal[] _signals;
        /// <summary>
        /// Read in the Load handler and in Initialize, so it must be set before the control loads
        /// to affect which controls are enabled.
        /// </summary>
        private bool _isFixedEpochDuration;
        /// <summary>
        /// Band descriptions listed in the band name combo; Initialize loops over them with no null
        /// check.
        /// </summary>
        private PowerbandDescription[] _powerbands;

        private IContainer components;
        private GroupBox groupBox1;
        private ComboBox _epochDurationCombobox;
        private Label label1;
        private GroupBox groupBox2;
        private ErrorProvider _errorProvider;
        private Label label2;
        private Label label3;
        private Label label5;
        private NumericTextBox _highTextBox;
        private Label label4;
        private NumericTextBox _lowTextBox;
        private GroupBox groupBox3;
        private Label label9;
        private ComboBox _spectralWindowComboBox;
        private CheckBox _relativeCheckBox;
        private ComboBox _bandNameComboBox;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel3;
        private CheckBox _synchronizeEpochsCheckBox;

        /// <summary>
        /// Duration shown and applied until the EpochDuration setter or a valid combo entry
        /// replaces it.
        /// </summary>
        private TimeSpan _epochDuration = TimeSpan.FromSeconds(Constants.Settings.DefaultEpochDuration);
        /// <summary>
        /// Used only as the initial state of the synchronize checkbox in Initialize; the checkbox
        /// handler does not update it.
        /// </summary>
        private bool _synchronizeEpochs = true;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DFTPowerBandEditor(PowerbandDescription[] powerbands)
        {
            InitializeComponent();
            // The array reference is kept, and it is read only when Initialize runs.
            _powerbands = powerbands;
        }


        private void DFTPowerBandEditor_Load(object sender, EventArgs e)
        {
            // The items are WindowType values, so the selection handler can cast SelectedItem
            // straight back to WindowType.
            _spectralWindowComboBox.Items.Add(WindowType.Blackman);
            _spectralWindowComboBox.Items.Add(WindowType.Hamming);
            _spectralWindowComboBox.Items.Add(WindowType.Hanning);
            _spectralWindowComboBox.Items.Add(WindowType.Rectangular);
            _spectralWindowComboBox.Items.Add(WindowType.Triangle);
            _spectralWindowComboBox.Items.Add(WindowType.Welch);

            // With a fixed epoch duration, the user cannot change the duration or the synchronize
            // option.
            _epochDurationCombobox.Enabled = !_isFixedEpochDuration;
            _synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

            // Runs after the window items exist, so that setting SelectedItem in Initialize can
            // find a match.
            Initialize();
        }


        /// <summary>
        /// An empty text or a duration that is not above zero seconds sets an error and cancels, so
        /// focus stays on the combo. A valid duration clears the errors and is pushed to the epoch
        /// signals.
        /// </summary>
        private void _epochDurationCombobox_Validating(object sender, CancelEventArgs e)
        {
            if (!String.IsNullOrEmpty(_epochDurationCombobox.Text))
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

        /// <summary>
        /// Applies to every signal that implements IEpochSignal, not only DFTPowerbandSignal; it
        /// does nothing when no signals are set.
        /// </summary>
        private void SetEpochDuration(TimeSpan epochDuration)
        {
            if (_signals != null)
            {
                foreach (ISignal s in _signals)
                {
                    IEpochSignal epochSignal = s as IEpochSignal;
                    if (epochSignal != null)
                    {
                        epochSignal.EpochDuration = epochDuration;
                    }
                }
            }
        }

        #region IDerivedSignalEditor Members
        /// <summary>
        /// Used to apply the changes to the derived signals. Changes are applied directly, so nothing is done here.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// Set epoch duration
        /// </summary>
        public TimeSpan EpochDuration
        {
            set
            {
                _epochDuration = value;
                SetEpochDuration(_epochDuration);
            }
        }

        /// <summary>
        /// Determines if epochs should be synchronized
        /// </summary>
        public bool SynchronizeEpochs
        {
            // Stores the flag for Initialize and pushes the current epoch duration again; it does
            // not set Synchronize on the signals.
            set
            {
                _synchronizeEpochs = value;
                SetEpochDuration(_epochDuration);
            }
        }

        /// <summary>
        /// Sets the derived signals edited by the control
        /// </summary>
        public ISignal[] DerivedSignals
        {
            set
            {
                _signals = value;
            }
        }

        /// <summary>
        /// Not used
        /// </summary>
        public ISignal[] InputSignals
        {
            set
            {
            }
        }

        /// <summary>
        /// Indicates if the epoch durations UI will be shown
        /// </summary>
        public bool IsFixedEpochDuration
        {
            set
            {
                _isFixedEpochDuration = value;
            }
        }

        /// <summary>
        /// Initializes the dialog
        /// </summary>
        public void Initialize()
        {
            // Shows the defaults first; these stay when there are no signals or the first one is
            // not a DFTPowerbandSignal.
            _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(_epochDuration, true);
            _synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;
            _bandNameComboBox.Items.Clear();
            foreach (PowerbandDescription p in _powerbands)
            {
                _bandNameComboBox.Items.Add(p);
            }

            if (_signals == null || _signals.Length == 0)
            {
                return;
            }

            if (!(_signals[0] is DFTPowerbandSignal))
            {
                return;
            }

            // The first signal stands for all edited signals when the controls are filled.
            if (!(_signals[0] is DFTPowerbandSignal first))
            {
                return;
            }
            // With a fixed duration, the host's value shown above is kept instead of the signal's
            // own.
            if (!_isFixedEpochDuration)
            {
                _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(first.EpochDuration, true);
                _synchronizeEpochsCheckBox.Checked = first.Synchronize;
            }

            // Invariant formatting matches TryParseInvariant in the Validating handlers, so 0.5
            // shows as "0.5" under any locale and parses back.
            _lowTextBox.Text = first.Low.ToString(CultureInfo.InvariantCulture);
            _highTextBox.Text = first.High.ToString(CultureInfo.InvariantCulture);
            _bandNameComboBox.Text = first.PowerbandName;
            // The items are WindowType values: the selection is the window itself, in any order.
            _spectralWindowComboBox.SelectedItem = first.SignalWindow;
            // Setting Checked raises CheckedChanged when the value changes, which copies the first
            // signal's Relative flag to all signals.
            _relativeCheckBox.Checked = first.Relative;
        }

        private void _spectralWindowComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_signals == null || _signals.Length == 0)
            {
                return;
            }

            foreach (ISignal s in _signals)
            {
                if (s is DFTPowerbandSignal powerbandSignal)
                {
                    powerbandSignal.SignalWindow = (WindowType)_spectralWindowComboBox.SelectedItem;
                }
            }
        }

        /// <summary>
        /// A text that does not parse, or a negative value, is rejected and focus stays. A value of
        /// zero or more is written as Low to every DFTPowerbandSignal.
        /// </summary>
        private void _lowTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (DoubleUtils.TryParseInvariant(_lowTextBox.Text, out double lower_))
            {
                if (lower_ < 0)
                {
                    _errorProvider.SetError(_lowTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                }
                else
                {
                    // ErrorProvider.Clear removes the errors on all controls, not only on this
                    // box.
                    _errorProvider.Clear();

                    if (_signals != null && _signals.Length > 0)
                    {
                        foreach (ISignal s in _signals)
                        {
                            if (s is DFTPowerbandSignal powerbandSignal)
                                powerbandSignal.Low = lower_;
                        }
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_lowTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        private void _highTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (DoubleUtils.TryParseInvariant(_highTextBox.Text, out double upper_))
            {
                if (upper_ < 0)
                {
                    _errorProvider.SetError(_highTextBox, Strings.BandInvalid);
                    e.Cancel = true;
                }
                else
                {
                    // Same as the low box: a valid value clears every error before High is
                    // written.
                    _errorProvider.Clear();

                    if (_signals != null && _signals.Length > 0)
                    {
                        foreach (ISignal s in _signals)
                        {
                            if (s is DFTPowerbandSignal powerbandSignal)
                                powerbandSignal.High = upper_;
                        }
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_highTextBox, Strings.InvalidNumber);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Fires on user clicks and also when Initialize sets Checked, and copies the checkbox
        /// state to each DFTPowerbandSignal.
        /// </summary>
        private void _relativeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_signals != null && _signals.Length > 0)
            {
                foreach (ISignal s in _signals)
                {
                    if (s is DFTPowerbandSignal powerbandSignal)
                        powerbandSignal.Relative = _relativeCheckBox.Checked;
                }
            }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only by a user's choice, not by code setting Text.
        /// The bound texts are filled here without raising their Validating handlers, so the bounds
        /// and the name are also written to the signals directly.
        /// </summary>
        private void _bandNameComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (_bandNameComboBox.SelectedIndex >= 0)
            {
                PowerbandDescription power = _bandNameComboBox.SelectedItem as PowerbandDescription;
                if (power != null)
                {
                    _lowTextBox.Text = power.LowerBounds.ToString(CultureInfo.InvariantCulture);
                    _highTextBox.Text = power.UpperBounds.ToString(CultureInfo.InvariantCulture);

                    if (_signals == null)
                    {
                        return;
                    }

                    foreach (ISignal s in _signals)
                    {
                        if (s is DFTPowerbandSignal powerbandSignal)
                        {
                            powerbandSignal.Low = power.LowerBounds;
                            powerbandSignal.High = power.UpperBounds;
                            powerbandSignal.PowerbandName = power.Name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty name is rejected. Otherwise the text typed or picked becomes the PowerbandName
        /// of each DFTPowerbandSignal.
        /// </summary>
        private void _bandNameComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (String.IsNullOrEmpty(_bandNameComboBox.Text))
            {
                _errorProvider.SetError(_bandNameComboBox, Strings.BandNameError);
                e.Cancel = true;
            }
            else
            {
                _errorProvider.Clear();

                if (_signals != null && _signals.Length > 0)
                {
                    foreach (ISignal s in _signals)
                    {
                        if (s is DFTPowerbandSignal powerbandSignal)
                        {
                            // Cuts the name just before the character ahead of the first "(": for
                            // "Alpha (8-12 Hz)", bracket is 6 and Substring(0, 5) gives "Alpha". A
                            // "(" at index 0 keeps the whole text.
                            int bracket = _bandNameComboBox.Text.IndexOf("(");
                            string powerbandName = _bandNameComboBox.Text;
                            if (bracket > 0)
                                powerbandName = powerbandName.Substring(0, bracket - 1);

                            powerbandSignal.PowerbandName = powerbandName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets Synchronize on DFTPowerbandSignal instances only; the epoch duration is not pushed
        /// again here.
        /// </summary>
        private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_signals != null)
            {
                foreach (ISignal s in _signals)
                {
                    if (s is DFTPowerbandSignal powerbandSignal)
                    {
                        powerbandSignal.Synchronize = _synchronizeEpochsCheckBox.Checked;
                    }
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider, so disposing it releases that provider along with
            // the control.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from resources and wires every event handler; the constructor calls it
        /// before storing the band descriptions, and no handler can run before it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DFTPowerBandEditor));
            groupBox1 = new GroupBox();
            _synchronizeEpochsCheckBox = new CheckBox();
            tableLayoutPanel1 = new TableLayoutPanel();
            _epochDurationCombobox = new ComboBox();
            label1 = new Label();
            groupBox2 = new GroupBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _lowTextBox = new NumericTextBox();
            label4 = new Label();
            _highTextBox = new NumericTextBox();
            label5 = new Label();
            _bandNameComboBox = new ComboBox();
            label2 = new Label();
            label3 = new Label();
            _errorProvider = new ErrorProvider(components);
            groupBox3 = new GroupBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            _spectralWindowComboBox = new ComboBox();
            _relativeCheckBox = new CheckBox();
            label9 = new Label();
            groupBox1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            groupBox2.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            flowLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)_errorProvider).BeginInit();
            groupBox3.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            SuspendLayout();
            //
            // groupBox1
            //
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(_synchronizeEpochsCheckBox);
            groupBox1.Controls.Add(tableLayoutPanel1);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            //
            // _synchronizeEpochsCheckBox
            //
            resources.ApplyResources(_synchronizeEpochsCheckBox, "_synchronizeEpochsCheckBox");
            _synchronizeEpochsCheckBox.Name = "_synchronizeEpochsCheckBox";
            _synchronizeEpochsCheckBox.UseVisualStyleBackColor = true;
            _synchronizeEpochsCheckBox.CheckedChanged += new EventHandler(_synchronizeEpochsCheckBox_CheckedChanged);
            //
            // tableLayoutPanel1
            //
            resources.ApplyResources(tableLayoutPanel1, "tableLayoutPanel1");
            tableLayoutPanel1.Controls.Add(_epochDurationCombobox, 1, 0);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            //
            // _epochDurationCombobox
            //
            resources.ApplyResources(_epochDurationCombobox, "_epochDurationCombobox");
            _epochDurationCombobox.FormattingEnabled = true;
            _epochDurationCombobox.Items.AddRange(new object[] {
                resources.GetString("_epochDurationCombobox.Items"),
                resources.GetString("_epochDurationCombobox.Items1"),
                resources.GetString("_epochDurationCombobox.Items2"),
                resources.GetString("_epochDurationCombobox.Items3"),
                resources.GetString("_epochDurationCombobox.Items4"),
                resources.GetString("_epochDurationCombobox.Items5"),
                resources.GetString("_epochDurationCombobox.Items6"),
                resources.GetString("_epochDurationCombobox.Items7"),
                resources.GetString("_epochDurationCombobox.Items8")});
            _epochDurationCombobox.Name = "_epochDurationCombobox";
            _epochDurationCombobox.Validating += new CancelEventHandler(_epochDurationCombobox_Validating);
            //
            // label1
            //
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            //
            // groupBox2
            //
            resources.ApplyResources(groupBox2, "groupBox2");
            groupBox2.Controls.Add(tableLayoutPanel2);
            groupBox2.Name = "groupBox2";
            groupBox2.TabStop = false;
            //
            // tableLayoutPanel2
            //
            resources.ApplyResources(tableLayoutPanel2, "tableLayoutPanel2");
            tableLayoutPanel2.Controls.Add(flowLayoutPanel1, 1, 1);
            tableLayoutPanel2.Controls.Add(_bandNameComboBox, 1, 0);
            tableLayoutPanel2.Controls.Add(label2, 0, 0);
            tableLayoutPanel2.Controls.Add(label3, 0, 1);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            //
            // flowLayoutPanel1
            //
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(_lowTextBox);
            flowLayoutPanel1.Controls.Add(label4);
            flowLayoutPanel1.Controls.Add(_highTextBox);
            flowLayoutPanel1.Controls.Add(label5);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            //
            // _lowTextBox
            //
            resources.ApplyResources(_lowTextBox, "_lowTextBox");
            _lowTextBox.MaximumSize = new System.Drawing.Size(33, 4);
            _lowTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            _lowTextBox.Name = "_lowTextBox";
            _lowTextBox.Validating += new CancelEventHandler(_lowTextBox_Validating);
            //
            // label4
            //
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            //
            // _highTextBox
            //
            resources.ApplyResources(_highTextBox, "_highTextBox");
            _highTextBox.MaximumSize = new System.Drawing.Size(33, 4);
            _highTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            _highTextBox.Name = "_highTextBox";
            _highTextBox.Validating += new CancelEventHandler(_highTextBox_Validating);
            //
            // label5
            //
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            //
            // _bandNameComboBox
            //
            resources.ApplyResources(_bandNameComboBox, "_bandNameComboBox");
            _bandNameComboBox.FormatString = "s";
            _bandNameComboBox.FormattingEnabled = true;
            _bandNameComboBox.Name = "_bandNameComboBox";
            _bandNameComboBox.Validating += new CancelEventHandler(_bandNameComboBox_Validating);
            _bandNameComboBox.SelectionChangeCommitted += new EventHandler(_bandNameComboBox_SelectionChangeCommitted);
            //
            // label2
            //
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            //
            // label3
            //
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            //
            // _errorProvider
            //
            _errorProvider.ContainerControl = this;
            //
            // groupBox3
            //
            resources.ApplyResources(groupBox3, "groupBox3");
            groupBox3.Controls.Add(tableLayoutPanel3);
            groupBox3.Name = "groupBox3";
            groupBox3.TabStop = false;
            //
            // tableLayoutPanel3
            //
            resources.ApplyResources(tableLayoutPanel3, "tableLayoutPanel3");
            tableLayoutPanel3.Controls.Add(_spectralWindowComboBox, 1, 0);
            tableLayoutPanel3.Controls.Add(_relativeCheckBox, 0, 1);
            tableLayoutPanel3.Controls.Add(label9, 0, 0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            //
            // _spectralWindowComboBox
            //
            resources.ApplyResources(_spectralWindowComboBox, "_spectralWindowComboBox");
            _spectralWindowComboBox.FormattingEnabled = true;
            _spectralWindowComboBox.Name = "_spectralWindowComboBox";
            _spectralWindowComboBox.SelectedIndexChanged += new EventHandler(_spectralWindowComboBox_SelectedIndexChanged);
            //
            // _relativeCheckBox
            //
            resources.ApplyResources(_relativeCheckBox, "_relativeCheckBox");
            tableLayoutPanel3.SetColumnSpan(_relativeCheckBox, 2);
            _relativeCheckBox.Name = "_relativeCheckBox";
            _relativeCheckBox.UseVisualStyleBackColor = true;
            _relativeCheckBox.CheckedChanged += new EventHandler(_relativeCheckBox_CheckedChanged);
            //
            // label9
            //
            resources.ApplyResources(label9, "label9");
            label9.Name = "label9";
            //
            // DFTPowerBandEditor
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox3);
            Controls.Add(groupBox2);
            Controls.Add(groupBox1);
            Name = "DFTPowerBandEditor";
            Load += new EventHandler(DFTPowerBandEditor_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            groupBox2.ResumeLayout(false);
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ((ISupportInitialize)_errorProvider).EndInit();
            groupBox3.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }

#pragma warning restore CA1303 // Do not pass literals as localized parameters

}
