/*
 * Modal prompt asking for a password, with text that names the given platform. The OK and Cancel
 * buttons set DialogResult and are also bound to Enter and Escape. The caller reads Password, the
 * masked text box's contents, after the dialog closes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using BraneRix.CommonStrings;

namespace Lorvitor.CloudConnector.Drarovel
{
    public class DrarovelLoginRequiredDialog : Form
    {
        private IContainer components;
        private TextBox _passwordTextBox;
        private Label label3;
        private Button _cancelButton;
        private Button _okButton;
        private Label _InfoWithPlatformLabel;

        public DrarovelLoginRequiredDialog(string platformName)
        {
           
            InitializeComponent();

            _InfoWithPlatformLabel.Text = string.Format(Strings.DRAROVELAuthenticationRequired, platformName);
        }

        /// <summary>
        /// Reads the text box directly, so it is only valid while the form's controls still exist.
        /// </summary>
        public string Password
        {
            get { return _passwordTextBox.Text; }
        }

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
            var resources = new ComponentResourceManager(typeof(DrarovelLoginRequiredDialog));
            _passwordTextBox = new TextBox();
            label3 = new Label();
            _cancelButton = new Button();
            _okButton = new Button();
            _InfoWithPlatformLabel = new Label();
            SuspendLayout();
            // 
            // _passwordTextBox
            // 
            resources.ApplyResources(_passwordTextBox, "_passwordTextBox");
            _passwordTextBox.Name = "_passwordTextBox";
            _passwordTextBox.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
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
            // _InfoWithPlatformLabel
            // 
            resources.ApplyResources(_InfoWithPlatformLabel, "_InfoWithPlatformLabel");
            _InfoWithPlatformLabel.Name = "_InfoWithPlatformLabel";
            // 
            // DrarovelLoginRequiredDialog
            // 
            AcceptButton = _okButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            Controls.Add(_InfoWithPlatformLabel);
            Controls.Add(_passwordTextBox);
            Controls.Add(label3);
            Controls.Add(_cancelButton);
            Controls.Add(_okButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DrarovelLoginRequiredDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
