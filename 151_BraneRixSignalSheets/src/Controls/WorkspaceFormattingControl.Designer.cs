namespace BraneRix.SignalSheets.Controls
{
    partial class WorkspaceFormattingControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _epochSizeTextBox;
        private System.Windows.Forms.Label _epochSizeLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspaceFormattingControl));
            _epochSizeTextBox = new System.Windows.Forms.TextBox();
            _epochSizeLabel = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            flowLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _epochSizeTextBox
            // 
            resources.ApplyResources(_epochSizeTextBox, "_epochSizeTextBox");
            _epochSizeTextBox.Name = "_epochSizeTextBox";
            _epochSizeTextBox.TextChanged += OnEpochSizeTextChanged;
            _epochSizeTextBox.KeyDown += OnEditKeyDown;
            _epochSizeTextBox.KeyPress += OnEditKeyPress;
            // 
            // _epochSizeLabel
            // 
            resources.ApplyResources(_epochSizeLabel, "_epochSizeLabel");
            _epochSizeLabel.Name = "_epochSizeLabel";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            flowLayoutPanel1.SetFlowBreak(label1, true);
            label1.MaximumSize = new System.Drawing.Size(361, 0);
            label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(flowLayoutPanel1, "flowLayoutPanel1");
            flowLayoutPanel1.Controls.Add(label1);
            flowLayoutPanel1.Controls.Add(_epochSizeLabel);
            flowLayoutPanel1.Controls.Add(_epochSizeTextBox);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // WorkspaceFormattingControl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(flowLayoutPanel1);
            Name = "WorkspaceFormattingControl";
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
