/*
 * Modal dialog for editing one boolean setting with a pair of radio buttons. The OK and Cancel
 * buttons set the DialogResult, and the caller reads Value.
 */
namespace BraneRix.UI.Forms.Settings
{
    using Lorvitor.ComponentModel;
    using System.Windows.Forms;

    public class EditBooleanDialog : System.Windows.Forms.Form
    {
        readonly SettingsValue _settings;
        System.ComponentModel.IContainer components;
        Button _cancelButton;
        Button _okButton;
        FlowLayoutPanel flowLayoutPanel1;
        RadioButton _trueRatioButton;
        RadioButton _falseRadioButton;

        public EditBooleanDialog(SettingsValue value)
        {
            InitializeComponent();
            _settings = value;
            // A value that is not a bool leaves both buttons unchecked, so Value returns false
            // unless the user picks true.
            if (_settings.Value is bool state)
            {
                _trueRatioButton.Checked = state;
                _falseRadioButton.Checked = !state;
            }
        }

        /// <summary>
        /// The result is the checked state of the true button, boxed.
        /// </summary>
        public object Value => _trueRatioButton.Checked;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBooleanDialog));
            _cancelButton = new Button();
            _okButton = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            _trueRatioButton = new RadioButton();
            _falseRadioButton = new RadioButton();
            flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(_okButton, "_okButton");
            _okButton.DialogResult = DialogResult.OK;
            _okButton.Name = "_okButton";
            _okButton.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(_trueRatioButton);
            flowLayoutPanel1.Controls.Add(_falseRadioButton);
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _trueRatioButton
            // 
            resources.ApplyResources(_trueRatioButton, "_trueRatioButton");
            _trueRatioButton.Name = "_trueRatioButton";
            _trueRatioButton.TabStop = true;
            _trueRatioButton.UseVisualStyleBackColor = true;
            // 
            // _falseRadioButton
            // 
            resources.ApplyResources(_falseRadioButton, "_falseRadioButton");
            _falseRadioButton.Name = "_falseRadioButton";
            _falseRadioButton.TabStop = true;
            _falseRadioButton.UseVisualStyleBackColor = true;
            // 
            // EditBooleanDialog
            // 
            this.AcceptButton = _okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = _cancelButton;
            this.Controls.Add(flowLayoutPanel1);
            this.Controls.Add(_okButton);
            this.Controls.Add(_cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditBooleanDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
