/*
 * Shows the given text in a read-only text box that takes no focus, inside a resizable tool
 * window. The close button is the cancel button, so both it and Esc close the dialog with
 * DialogResult.Cancel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BraneRix.UI.Forms.Controls
{
    public class InfoDialog : Form
    {
        private IContainer components;

        public InfoDialog(string infoText)
        {
            InitializeComponent();
            _informationTextBox.Text = infoText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private TextBox _informationTextBox;
        private Button _closeButton;

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(InfoDialog));
            _informationTextBox = new TextBox();
            _closeButton = new Button();
            SuspendLayout();
            // 
            // _informationTextBox
            // 
            resources.ApplyResources(_informationTextBox, "_informationTextBox");
            _informationTextBox.BackColor = SystemColors.Window;
            _informationTextBox.Name = "_informationTextBox";
            _informationTextBox.ReadOnly = true;
            _informationTextBox.ShortcutsEnabled = false;
            _informationTextBox.TabStop = false;
            // 
            // _closeButton
            // 
            resources.ApplyResources(_closeButton, "_closeButton");
            _closeButton.DialogResult = DialogResult.Cancel;
            _closeButton.Name = "_closeButton";
            _closeButton.UseVisualStyleBackColor = true;
            // 
            // InfoDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _closeButton;
            Controls.Add(_closeButton);
            Controls.Add(_informationTextBox);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "InfoDialog";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
