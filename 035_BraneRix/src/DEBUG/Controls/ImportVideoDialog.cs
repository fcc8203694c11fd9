/*
 * Modal dialog that chooses the start time for imported video in one of three modes: automatic, a
 * fixed date-time, or an offset in seconds from the recording start. On load, the date picker is
 * seeded with the workspace recording's signal start time and automatic mode is selected. One
 * CheckedChanged handler, shared by all three radio buttons, enables only the input that matches
 * the checked mode. Clicking OK writes the chosen time to TimeStamp before the button's
 * DialogResult closes the form, so callers read TimeStamp after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.DEBUG.Controls
{
    public class ImportVideoDialog : Form
    {
        /// <summary>
        /// Supplies the recording whose signal start time seeds the picker and is the base for
        /// times computed from an offset.
        /// </summary>
        private IWorkspace _workspace;

        public ImportVideoDialog(IWorkspace workspace)
        {
            InitializeComponent();
            _workspace = workspace;
        }

        /// <summary>
        /// Result of the dialog; it holds its default value until OK is clicked.
        /// </summary>
        public DateTime TimeStamp
        {
            get;
            set;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void ImportVideoDialog_Load(object sender, EventArgs e)
        {
            _startDatePicker.Value = _workspace.Recording.Signals.StartTime;

            _offsetTextbox.Text = "0";

            // Selecting automatic mode here lets the shared CheckedChanged handler disable both
            // inputs.
            _automaticRadioButton.Checked = true;
        }

        private void _fixedTimeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the other buttons here raises this handler again; it then finds the same
            // button checked and reapplies the same settings.
            if (_automaticRadioButton.Checked)
            {
                _fixedTimeRadioButton.Checked = false;
                _offsetRadioButton.Checked = false;

                _startDatePicker.Enabled = false;
                _offsetTextbox.Enabled = false;
            }
            else if (_fixedTimeRadioButton.Checked)
            {
                _startDatePicker.Enabled = true;
                _offsetTextbox.Enabled = false;
                _offsetRadioButton.Checked = false;
                _automaticRadioButton.Checked = false;
            }
            else if (_offsetRadioButton.Checked)
            {
              
                _startDatePicker.Enabled = false;
                _offsetTextbox.Enabled = true;
                _fixedTimeRadioButton.Checked = false;
                _automaticRadioButton.Checked = false;
            }
        }

        private void _okButton_Click(object sender, EventArgs e)
        {
            if (_fixedTimeRadioButton.Checked)
            {
                TimeStamp = _startDatePicker.Value;
            }
            else
            {
                // Any mode other than fixed time adds the offset to the recording start. Text that
                // fails to parse leaves delta at 0: "90" gives start + 90 s, and "abc" gives the
                // start itself.
                double delta = 0d;
                double.TryParse(_offsetTextbox.Text, out delta);
                TimeStamp = _workspace.Recording.Signals.StartTime.AddSeconds(delta);
            }

            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportVideoDialog));
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._automaticRadioButton = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._offsetTextbox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._startDatePicker = new System.Windows.Forms.DateTimePicker();
            this._offsetRadioButton = new System.Windows.Forms.RadioButton();
            this._fixedTimeRadioButton = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._automaticRadioButton);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this._offsetTextbox);
            this.groupBox1.Controls.Add(this._startDatePicker);
            this.groupBox1.Controls.Add(this._offsetRadioButton);
            this.groupBox1.Controls.Add(this._fixedTimeRadioButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // _automaticRadioButton
            // 
            resources.ApplyResources(this._automaticRadioButton, "_automaticRadioButton");
            this._automaticRadioButton.Name = "_automaticRadioButton";
            this._automaticRadioButton.TabStop = true;
            this._automaticRadioButton.UseVisualStyleBackColor = true;
            this._automaticRadioButton.CheckedChanged += new System.EventHandler(this._fixedTimeRadioButton_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _offsetTextbox
            // 
            resources.ApplyResources(this._offsetTextbox, "_offsetTextbox");
            this._offsetTextbox.Name = "_offsetTextbox";
            this._offsetTextbox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            // 
            // _startDatePicker
            // 
            resources.ApplyResources(this._startDatePicker, "_startDatePicker");
            this._startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._startDatePicker.Name = "_startDatePicker";
            this._startDatePicker.ShowUpDown = true;
            // 
            // _offsetRadioButton
            // 
            resources.ApplyResources(this._offsetRadioButton, "_offsetRadioButton");
            this._offsetRadioButton.Name = "_offsetRadioButton";
            this._offsetRadioButton.TabStop = true;
            this._offsetRadioButton.UseVisualStyleBackColor = true;
            this._offsetRadioButton.CheckedChanged += new System.EventHandler(this._fixedTimeRadioButton_CheckedChanged);
            // 
            // _fixedTimeRadioButton
            // 
            resources.ApplyResources(this._fixedTimeRadioButton, "_fixedTimeRadioButton");
            this._fixedTimeRadioButton.Name = "_fixedTimeRadioButton";
            this._fixedTimeRadioButton.TabStop = true;
            this._fixedTimeRadioButton.UseVisualStyleBackColor = true;
            this._fixedTimeRadioButton.CheckedChanged += new System.EventHandler(this._fixedTimeRadioButton_CheckedChanged);
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // ImportVideoDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportVideoDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ImportVideoDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private BraneRix.UI.Forms.Controls.NumericTextBox _offsetTextbox;
        private System.Windows.Forms.DateTimePicker _startDatePicker;
        private System.Windows.Forms.RadioButton _offsetRadioButton;
        private System.Windows.Forms.RadioButton _fixedTimeRadioButton;
        private System.Windows.Forms.RadioButton _automaticRadioButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    }
}
