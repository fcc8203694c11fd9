using BraneRix.UI.BatchProcessing.Properties;

namespace BraneRix.UI.BatchProcessing {
  partial class WorkflowRunnerControl {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this._headingPanel = new System.Windows.Forms.Panel();
      this._runnerStatusLabel = new BraneRix.UI.BatchProcessing.MyLabel();
      this._nextActionButton = new System.Windows.Forms.Button();
      this._headingLabel = new BraneRix.UI.BatchProcessing.MyLabel();
      this._headingIcon = new System.Windows.Forms.PictureBox();
      this._batchPanel = new System.Windows.Forms.Panel();
      this._headingPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._headingIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // _headingPanel
      // 
      this._headingPanel.BackColor = System.Drawing.Color.LightGray;
      this._headingPanel.Controls.Add(this._runnerStatusLabel);
      this._headingPanel.Controls.Add(this._nextActionButton);
      this._headingPanel.Controls.Add(this._headingLabel);
      this._headingPanel.Controls.Add(this._headingIcon);
      this._headingPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this._headingPanel.Location = new System.Drawing.Point(0, 0);
      this._headingPanel.Name = "_headingPanel";
      this._headingPanel.Size = new System.Drawing.Size(1061, 73);
      this._headingPanel.TabIndex = 3;
      this._headingPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnHeadingPanelPaint);
      // 
      // _runnerStatusLabel
      // 
      this._runnerStatusLabel.AutoSize = true;
      this._runnerStatusLabel.DrawUnderLine = false;
      this._runnerStatusLabel.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._runnerStatusLabel.ForeColor = System.Drawing.Color.White;
      this._runnerStatusLabel.Label = "Select Recordings";
      this._runnerStatusLabel.Location = new System.Drawing.Point(62, 30);
      this._runnerStatusLabel.Margin = new System.Windows.Forms.Padding(9, 8, 9, 8);
      this._runnerStatusLabel.Name = "_runnerStatusLabel";
      this._runnerStatusLabel.Size = new System.Drawing.Size(236, 32);
      this._runnerStatusLabel.TabIndex = 7;
      // 
      // _nextActionButton
      // 
      this._nextActionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this._nextActionButton.BackColor = System.Drawing.Color.Silver;
      this._nextActionButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
      this._nextActionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._nextActionButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._nextActionButton.Location = new System.Drawing.Point(849, 18);
      this._nextActionButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this._nextActionButton.Name = "_nextActionButton";
      this._nextActionButton.Size = new System.Drawing.Size(201, 37);
      this._nextActionButton.TabIndex = 10;
      this._nextActionButton.Text = "Choose Recordings...";
      this._nextActionButton.UseVisualStyleBackColor = false;
      this._nextActionButton.Click += new System.EventHandler(this._nextActionButton_Click);
      // 
      // _headingLabel
      // 
      this._headingLabel.AutoSize = true;
      this._headingLabel.DrawUnderLine = false;
      this._headingLabel.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._headingLabel.ForeColor = System.Drawing.Color.White;
      this._headingLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._headingLabel.Label = "Workflow Batch Runner";
      this._headingLabel.Location = new System.Drawing.Point(65, 5);
      this._headingLabel.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
      this._headingLabel.Name = "_headingLabel";
      this._headingLabel.Size = new System.Drawing.Size(208, 22);
      this._headingLabel.TabIndex = 6;
      // 
      // _headingIcon
      // 
      this._headingIcon.Image = global::BraneRix.UI.BatchProcessing.Properties.Resources.BatchServer;
      this._headingIcon.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this._headingIcon.Location = new System.Drawing.Point(13, 16);
      this._headingIcon.Name = "_headingIcon";
      this._headingIcon.Size = new System.Drawing.Size(43, 36);
      this._headingIcon.TabIndex = 5;
      this._headingIcon.TabStop = false;
      // 
      // _batchPanel
      // 
      this._batchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this._batchPanel.Location = new System.Drawing.Point(0, 79);
      this._batchPanel.Name = "_batchPanel";
      this._batchPanel.Size = new System.Drawing.Size(1061, 511);
      this._batchPanel.TabIndex = 11;
      // 
      // WorkflowRunnerControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.WhiteSmoke;
      this.Controls.Add(this._batchPanel);
      this.Controls.Add(this._headingPanel);
      this.Name = "WorkflowRunnerControl";
      this.Size = new System.Drawing.Size(1061, 591);
      this._headingPanel.ResumeLayout(false);
      this._headingPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._headingIcon)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel _headingPanel;
    private MyLabel _runnerStatusLabel;
    private MyLabel _headingLabel;
    private System.Windows.Forms.PictureBox _headingIcon;
    private System.Windows.Forms.Panel _batchPanel;
    private System.Windows.Forms.Button _nextActionButton;
  }
}
