/*
 * Shows the end-user licence text, passed in as RTF, in a fixed dialog whose layout comes from
 * resources. The close button is its CancelButton, so Escape also closes it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Lorvitor.Dalbevik.Dialogs
{
    public class ViewEULADialog : Form
    {
        private IContainer components;
        private Button _closeButton;
        private RichTextBox _eulaTextBox;

        public ViewEULADialog(string eula)
        {
            InitializeComponent();
            _eulaTextBox.Rtf = eula;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ViewEULADialog));
            _closeButton = new Button();
            _eulaTextBox = new RichTextBox();
            SuspendLayout();

            resources.ApplyResources(_closeButton, "_closeButton");
            _closeButton.DialogResult = DialogResult.Cancel;
            _closeButton.Name = "_closeButton";
            _closeButton.UseVisualStyleBackColor = true;

            resources.ApplyResources(_eulaTextBox, "_eulaTextBox");
            _eulaTextBox.Name = "_eulaTextBox";

            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _closeButton;
            Controls.Add(_eulaTextBox);
            Controls.Add(_closeButton);
            DoubleBuffered = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ViewEULADialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
