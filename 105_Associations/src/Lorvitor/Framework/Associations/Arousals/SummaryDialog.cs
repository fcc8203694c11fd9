/*
 * Modal tool window that shows a result text in a read-only box with a single button. Layout and
 * static texts come from the form's resources. The button sets an OK result and then closes the
 * window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.CommonStrings;

namespace Lorvitor.Framework.Associations.Arousals
{
    public class SummaryDialog : Form
    {
        private IContainer components = null;
        private Label summaryLabel;
        private TextBox resultBox;
        private Button okShutdownBtn;

        public SummaryDialog()
        {
            InitializeComponent();
        }

        public SummaryDialog(string resultText)
        {
            InitializeComponent();

            // The text box is read-only and has no tab stop, so the user can read and select the
            // text but not edit it.
            resultBox.Text = resultText;
            okShutdownBtn.Focus();
        }

        private void btnShutdown_Click(object sender, EventArgs e)
        {
            // The result is set before Close so that ShowDialog returns OK.
            DialogResult = DialogResult.OK;
            Close();
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SummaryDialog));
            summaryLabel = new Label();
            resultBox = new TextBox();
            okShutdownBtn = new Button();
            SuspendLayout();
            // 
            // summaryLabel
            // 
            resources.ApplyResources(summaryLabel, "summaryLabel");
            summaryLabel.Name = "summaryLabel";
            // 
            // resultBox
            // 
            resultBox.BackColor = SystemColors.Control;
            resources.ApplyResources(resultBox, "resultBox");
            resultBox.Name = "resultBox";
            resultBox.ReadOnly = true;
            resultBox.TabStop = false;
            // 
            // okShutdownBtn
            // 
            resources.ApplyResources(okShutdownBtn, "okShutdownBtn");
            okShutdownBtn.Name = "okShutdownBtn";
            okShutdownBtn.UseVisualStyleBackColor = true;
            okShutdownBtn.Click += new EventHandler(btnShutdown_Click);
            // 
            // SummaryDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(okShutdownBtn);
            Controls.Add(resultBox);
            Controls.Add(summaryLabel);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "SummaryDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
