/*
 * Lets the user choose 50 or 60 for the powerline filter signals being edited. Initialize reads
 * the sampling rate of the first input signal's first session. It also loads the filter type of
 * the first derived PowerlineFilterSignal into the combo box. Validation writes the chosen index
 * back to every PowerlineFilterSignal. Load must add the two items before Initialize, so the
 * stored filter type maps to a valid index.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;

namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    [DesignTimeVisible(false)]
    public class PowerlineFilterEditor : UserControl, IDerivedSignalEditor
    {
        private ISignal[] _derivedSignals;
        private ISignal[] _inputSignals;
        /// <summary>
        /// Stays 1 unless an input session supplies a rate, so the combo box is disabled when no
        /// rate is known.
        /// </summary>
        private double _samplingRate = 1;

        public PowerlineFilterEditor()
        {
            InitializeComponent();
        }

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

        public TimeSpan EpochDuration
        {
            set{}
        }

        public bool IsFixedEpochDuration
        {
            set{}
        }

        public void Initialize()
        {
            if (_inputSignals != null)
            {
                UpdateSamplingRate();
            }

            if (_derivedSignals != null && _derivedSignals.Length > 0)
            {
                PowerlineFilterSignal filter = _derivedSignals[0] as PowerlineFilterSignal;
                if (filter != null)
                {
                    // The enum value is used as the item index, so the enum's order must match the
                    // 50-then-60 order of the items.
                    _powerlineComboBox.SelectedIndex = (int) filter.FilterType;
                }
            }

            // Below a sampling rate of 110 the choice is locked; nothing here enables it again.
            if (_samplingRate < 110)
            {   
                _powerlineComboBox.Enabled = false;
            }
        }

        private void PowerlineFilterEditor_Load(object sender, EventArgs e)
        {
            _powerlineComboBox.Items.Add("50");
            _powerlineComboBox.Items.Add("60");

            Initialize();
        }

        private void UpdateSamplingRate()
        {
            // double.MaxValue marks that no session was found, and in that case the previous rate
            // is kept.
            double samplingRate = double.MaxValue;
            if (_inputSignals.Length > 0 && _inputSignals[0].Sessions.Count > 0)
            {
                samplingRate = Math.Min(samplingRate, _inputSignals[0].Sessions[0].SamplingRate);
            }

            if (samplingRate != double.MaxValue)
            {
                _samplingRate = samplingRate;
            }
        }

        private void _powerlineComboBox_Validating(object sender, CancelEventArgs e)
        {
            if (_derivedSignals == null)
                return;

            foreach (ISignal signal in _derivedSignals)
            {
                PowerlineFilterSignal powerlineSignal = signal as PowerlineFilterSignal;
                if (powerlineSignal != null)
                {
                    // The selected index is cast back to the enum, the reverse of the mapping in
                    // Initialize.
                    powerlineSignal.FilterType = (PowerlineFilterSignal.PowerlineFilterType) _powerlineComboBox.SelectedIndex;
                }
            }
        }

        //Does nothing for Powerline filter
        public bool SynchronizeEpochs { set { } }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox _powerlineComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerlineFilterEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._powerlineComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this._powerlineComboBox);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _powerlineComboBox
            // 
            this._powerlineComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._powerlineComboBox.FormattingEnabled = true;
            resources.ApplyResources(this._powerlineComboBox, "_powerlineComboBox");
            this._powerlineComboBox.Name = "_powerlineComboBox";
            this._powerlineComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._powerlineComboBox_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // PowerlineFilterEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PowerlineFilterEditor";
            this.Load += new System.EventHandler(this.PowerlineFilterEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
