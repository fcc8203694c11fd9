/*
 * Edits the settings of peak-counting derived signals in a WinForms user control: epoch duration,
 * epoch synchronization, threshold, comparison operator and display mode. The host passes in the
 * signal arrays and epoch settings through write-only properties. On Load, the control fills the
 * operator and display lists, then Initialize copies the first PeaksSignal's values into the
 * controls. Each control's Validating or CheckedChanged handler writes the edited value straight
 * into the matching signals, so a change takes effect when the user leaves the field. Epoch
 * duration goes to every IEpochSignal, and the other settings go only to PeaksSignal instances.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.SystemUtilities;
using Lorvitor.DerivedSignals.CustomDerivedSignals;
using BraneRix.DataEngine.DerivedSignals.Resources;
using BraneRix.DetectorLibrary.Components;
using BraneRix.UI.Forms.Controls;

namespace BraneRix.DataEngine.DerivedSignals.UI
{
    [DesignTimeVisible(false)]
    public class PeaksEditor : UserControl, IDerivedSignalEditor
    {
        /// <summary>
        /// Signals being edited: every handler writes into all of them, while only the first
        /// element seeds the controls.
        /// </summary>
        private ISignal[] _signals;
        /// <summary>
        /// Only the first input signal is read, to show its unit beside the threshold.
        /// </summary>
        private ISignal[] _inputSignals;
        /// <summary>
        /// Ten seconds is used until the host or the epoch combo box supplies another value.
        /// </summary>
        private TimeSpan _epochDuration = TimeSpan.FromSeconds(10);
        private bool _synchronizeEpochs = true;
        /// <summary>
        /// When set, the epoch controls are disabled and Initialize keeps the host's duration
        /// instead of the signal's own.
        /// </summary>
        private bool _isFixedEpochDuration;

        private IContainer components;
        private GroupBox groupBox1;
        private ComboBox _epochDurationCombobox;
        private Label label1;
        private ErrorProvider _errorProvider;
        private GroupBox groupBox2;
        private NumericTextBox _thresholdTextBox;
        private Label label2;
        private Label label3;
        private ComboBox _operatorComboBox;
        private ComboBox _displayAsComboBox;
        private Label label4;
        private Label _unitLabel;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private CheckBox _synchronizeEpochsCheckBox;

        public PeaksEditor()
        {
            InitializeComponent();
            // Set after InitializeComponent so it overrides any anchor applied from resources,
            // centring the unit label in its flow row next to the threshold box.
            _unitLabel.Anchor = AnchorStyles.None;
        }

        #region IDerivedSignalEditor implementation

        public void Apply()
        {
        }  

        public ISignal[] DerivedSignals
        {
            set { _signals = value; }
        }

        public ISignal[] InputSignals
        {
            set { _inputSignals = value; }
        }

        public TimeSpan EpochDuration
        {
            set
            {
                // The field is stored before pushing, so a later SynchronizeEpochs set or
                // Initialize call sees the same duration the signals received.
                _epochDuration = value;
                SetEpochDuration(_epochDuration);
            }
        }

        public bool SynchronizeEpochs
        {
            set
            {
                // Only the stored duration is reapplied here; the synchronize flag reaches the
                // signals through the checkbox handler.
                _synchronizeEpochs = value;
                SetEpochDuration(_epochDuration);
            }
        }

        public bool IsFixedEpochDuration
        {
            set { _isFixedEpochDuration = value; }
        }

        /// <summary>
        /// Copies state into the controls and reads nothing back. Host-supplied epoch values are
        /// written first, so they remain shown when there is no PeaksSignal or the duration is
        /// fixed.
        /// </summary>
        public void Initialize()
        {
            _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(_epochDuration, true);
            _synchronizeEpochsCheckBox.Checked = _synchronizeEpochs;

            if (_signals != null && _signals.Length > 0 && _signals[0] is PeaksSignal)
            {
                if (!_isFixedEpochDuration)
                {
                    TimeSpan ed = ((PeaksSignal)_signals[0]).EpochDuration;
                    _epochDurationCombobox.Text = TimeSpanUtils.TimespanToFormatText(ed, true);
                    _synchronizeEpochsCheckBox.Checked = ((PeaksSignal)_signals[0]).Synchronize;
                }
                _operatorComboBox.SelectedItem = ((PeaksSignal)_signals[0]).Operator;
                // The index is taken from the enum's numeric value, so the display list must stay
                // in the same order as those values.
                _displayAsComboBox.SelectedIndex = (int)((PeaksSignal)_signals[0]).DisplayAs;
                // Formatting uses the invariant culture to match the invariant parse in the
                // threshold handler, so for example 2.5 round-trips as "2.5" under any locale.
                _thresholdTextBox.Text = ((PeaksSignal)_signals[0]).Threshold.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }

            if (_inputSignals != null && _inputSignals.Length > 0)
            {
                _unitLabel.Text = _inputSignals[0].Info.Unit;
            }
        }
        #endregion IDerivedSignalEditor implementation
            
        #region EventHandler

        /// <summary>
        /// The lists must be filled before Initialize runs, because a ComboBox rejects a
        /// SelectedIndex beyond its item count.
        /// </summary>
        private void PeaksEditor_Load(object sender, EventArgs e)
        {
            _epochDurationCombobox.Enabled = !_isFixedEpochDuration;
            _synchronizeEpochsCheckBox.Enabled = !_isFixedEpochDuration;

            // The items are ThresholdOperator values: the selected item is the operator.
            _operatorComboBox.Items.Add(ThresholdOperator.GreaterThanOrEqual);
            _operatorComboBox.Items.Add(ThresholdOperator.GreaterThan); 
            _operatorComboBox.Items.Add(ThresholdOperator.LessThanOrEqual);
            _operatorComboBox.Items.Add(ThresholdOperator.LessThan);

            _displayAsComboBox.Items.Add(PeaksSignal.DisplayOption.Number);
            _displayAsComboBox.Items.Add(PeaksSignal.DisplayOption.Duration);
            _displayAsComboBox.Items.Add(PeaksSignal.DisplayOption.Relative);

            Initialize();
        }

        private void _epochDurationCombobox_Validating(object sender, CancelEventArgs e)
        {
            if (!string.IsNullOrEmpty(_epochDurationCombobox.Text))
            {
                // With a zero fallback, any text that yields no positive duration falls into the
                // error branch below.
                _epochDuration = TimeSpanUtils.TextToTimeSpan(_epochDurationCombobox.Text, TimeSpan.FromSeconds(0));
                if (_epochDuration.TotalSeconds > 0)
                {
                    _errorProvider.Clear();
                    SetEpochDuration(_epochDuration);
                }
                else
                {
                    // invalid epoch duration
                    _errorProvider.SetError(_epochDurationCombobox, Strings.InvalidEpochDuration);
                    // Cancelling keeps the focus in the combo box until the user enters a valid
                    // duration.
                    e.Cancel = true;
                }
            }
            else
            {
                // epoch duration is empty
                _errorProvider.SetError(_epochDurationCombobox, Strings.EpochDurationEmpty);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies to every IEpochSignal, not just PeaksSignal. Nothing happens before
        /// DerivedSignals is set.
        /// </summary>
        private void SetEpochDuration(TimeSpan epochDuration)
        {
            if (_signals != null)
            {
                foreach (ISignal s in _signals)
                {                    
                    IEpochSignal es = s as IEpochSignal;
                    if (es != null)
                    {
                        es.EpochDuration = epochDuration;
                    }
                }
            }
        }

        private void _thresholdTextBox_Validating(object sender, CancelEventArgs e)
        {
            double threshold;
            var text = _thresholdTextBox.Text;
            // Parsing is culture-invariant, so "1.5" is accepted and "1,5" is not, whatever the
            // user's locale.
            bool ok = DoubleUtils.TryParseInvariant(text, out threshold);
            if (ok)
            {
                if (_signals != null)
                {
                    foreach (ISignal s in _signals)
                    {
                        if (s is PeaksSignal)
                        {
                            var ss = (PeaksSignal)s;
                            ss.Threshold = threshold;    
                        }
                    }
                }
            }
            else
            {
                _errorProvider.SetError(_thresholdTextBox, Strings.InvalidNumber);
            }
        }

        private void _operatorComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (_signals != null)
            {
                foreach (ISignal s in _signals)
                {
                    if (s is PeaksSignal)
                    {
                        var ss = (PeaksSignal)s;
                        // SelectedItem holds the ThresholdOperator value itself, as added in the
                        // Load handler.
                        ss.Operator = (ThresholdOperator)_operatorComboBox.SelectedItem;          
                    }
                }
            }
        }

        private void _displayAsComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (_signals != null)
            {
                foreach (ISignal s in _signals)
                {
                    if (s is PeaksSignal)
                    {
                        var ss = (PeaksSignal)s;
                        // The index is cast back to the enum, the reverse of the mapping in
                        // Initialize.
                        ss.DisplayAs = (PeaksSignal.DisplayOption)_displayAsComboBox.SelectedIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the other fields, this one is applied as soon as the box is toggled, not on
        /// validation.
        /// </summary>
        private void _synchronizeEpochsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (_signals != null)
            {
                foreach (ISignal s in _signals)
                {
                    if (s is PeaksSignal)
                    {
                        var ss = (PeaksSignal)s;
                        ss.Synchronize = _synchronizeEpochsCheckBox.Checked;
                    }
                }
            }
        }
        #endregion EventHandler

        /// <summary>
        /// The components container owns the ErrorProvider, so disposing it releases the provider
        /// as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Wires the Validating and CheckedChanged handlers that push edits into the signals.
        /// Layout is suspended while resources and child controls are applied, then resumed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PeaksEditor));
            this.groupBox1 = new GroupBox();
            this._synchronizeEpochsCheckBox = new CheckBox();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this._epochDurationCombobox = new ComboBox();
            this.label1 = new Label();
            this._errorProvider = new ErrorProvider(this.components);
            this.groupBox2 = new GroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label2 = new Label();
            this._displayAsComboBox = new ComboBox();
            this.label3 = new Label();
            this._operatorComboBox = new ComboBox();
            this.label4 = new Label();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this._thresholdTextBox = new NumericTextBox();
            this._unitLabel = new Label();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this._errorProvider)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._synchronizeEpochsCheckBox);
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _synchronizeEpochsCheckBox
            // 
            resources.ApplyResources(this._synchronizeEpochsCheckBox, "_synchronizeEpochsCheckBox");
            this._synchronizeEpochsCheckBox.Name = "_synchronizeEpochsCheckBox";
            this._synchronizeEpochsCheckBox.UseVisualStyleBackColor = true;
            this._synchronizeEpochsCheckBox.CheckedChanged += new EventHandler(this._synchronizeEpochsCheckBox_CheckedChanged);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._epochDurationCombobox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _epochDurationCombobox
            // 
            resources.ApplyResources(this._epochDurationCombobox, "_epochDurationCombobox");
            this._epochDurationCombobox.FormattingEnabled = true;
            this._epochDurationCombobox.Items.AddRange(new object[] {
                resources.GetString("_epochDurationCombobox.Items"),
                resources.GetString("_epochDurationCombobox.Items1"),
                resources.GetString("_epochDurationCombobox.Items2"),
                resources.GetString("_epochDurationCombobox.Items3"),
                resources.GetString("_epochDurationCombobox.Items4"),
                resources.GetString("_epochDurationCombobox.Items5"),
                resources.GetString("_epochDurationCombobox.Items6"),
                resources.GetString("_epochDurationCombobox.Items7"),
                resources.GetString("_epochDurationCombobox.Items8")});
            this._epochDurationCombobox.Name = "_epochDurationCombobox";
            this._epochDurationCombobox.Validating += new CancelEventHandler(this._epochDurationCombobox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.tableLayoutPanel2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._displayAsComboBox, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this._operatorComboBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _displayAsComboBox
            // 
            resources.ApplyResources(this._displayAsComboBox, "_displayAsComboBox");
            this._displayAsComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._displayAsComboBox.FormattingEnabled = true;
            this._displayAsComboBox.Name = "_displayAsComboBox";
            this._displayAsComboBox.Validating += new CancelEventHandler(this._displayAsComboBox_Validating);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _operatorComboBox
            // 
            resources.ApplyResources(this._operatorComboBox, "_operatorComboBox");
            this._operatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this._operatorComboBox.FormattingEnabled = true;
            this._operatorComboBox.Name = "_operatorComboBox";
            this._operatorComboBox.Validating += new CancelEventHandler(this._operatorComboBox_Validating);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._thresholdTextBox);
            this.flowLayoutPanel1.Controls.Add(this._unitLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _thresholdTextBox
            // 
            resources.ApplyResources(this._thresholdTextBox, "_thresholdTextBox");
            this._thresholdTextBox.MaximumSize = new System.Drawing.Size(63, 4);
            this._thresholdTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this._thresholdTextBox.Name = "_thresholdTextBox";
            this._thresholdTextBox.Validating += new CancelEventHandler(this._thresholdTextBox_Validating);
            // 
            // _unitLabel
            // 
            resources.ApplyResources(this._unitLabel, "_unitLabel");
            this._unitLabel.Name = "_unitLabel";
            // 
            // PeaksEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "PeaksEditor";
            this.Load += new EventHandler(this.PeaksEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this._errorProvider)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
