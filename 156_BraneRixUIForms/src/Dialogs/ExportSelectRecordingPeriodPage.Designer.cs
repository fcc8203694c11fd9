namespace BraneRix.UI.Forms.Dialogs
{
  partial class ExportSelectRecordingPeriodPage
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSelectRecordingPeriodPage));
      this._exportActivePeriodButton = new System.Windows.Forms.RadioButton();
      this._wholeRecordingExportButton = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this._exportCapacityLabel = new System.Windows.Forms.Label();
      this._diskSpaceLabel = new System.Windows.Forms.Label();
      this._driveLetterLabel = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this._activePeriodLabel = new System.Windows.Forms.Label();
      this._wholeRecordingPeriodLabel = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // _exportActivePeriodButton
      // 
      resources.ApplyResources(this._exportActivePeriodButton, "_exportActivePeriodButton");
      this._exportActivePeriodButton.Checked = true;
      this._exportActivePeriodButton.Name = "_exportActivePeriodButton";
      this._exportActivePeriodButton.TabStop = true;
      this._exportActivePeriodButton.UseVisualStyleBackColor = true;
      this._exportActivePeriodButton.CheckedChanged += new System.EventHandler(this._exportActivePeriodButton_CheckedChanged);
      // 
      // _wholeRecordingExportButton
      // 
      resources.ApplyResources(this._wholeRecordingExportButton, "_wholeRecordingExportButton");
      this._wholeRecordingExportButton.Name = "_wholeRecordingExportButton";
      this._wholeRecordingExportButton.UseVisualStyleBackColor = true;
      this._wholeRecordingExportButton.CheckedChanged += new System.EventHandler(this._wholeRecordingExportButton_CheckedChanged);
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this._exportCapacityLabel);
      this.groupBox1.Controls.Add(this._diskSpaceLabel);
      this.groupBox1.Controls.Add(this._driveLetterLabel);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.label1);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // _exportCapacityLabel
      // 
      resources.ApplyResources(this._exportCapacityLabel, "_exportCapacityLabel");
      this._exportCapacityLabel.Name = "_exportCapacityLabel";
      // 
      // _diskSpaceLabel
      // 
      resources.ApplyResources(this._diskSpaceLabel, "_diskSpaceLabel");
      this._diskSpaceLabel.Name = "_diskSpaceLabel";
      // 
      // _driveLetterLabel
      // 
      resources.ApplyResources(this._driveLetterLabel, "_driveLetterLabel");
      this._driveLetterLabel.Name = "_driveLetterLabel";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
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
      // _errorProvider
      // 
      this._errorProvider.ContainerControl = this;
      // 
      // _activePeriodLabel
      // 
      resources.ApplyResources(this._activePeriodLabel, "_activePeriodLabel");
      this._activePeriodLabel.Name = "_activePeriodLabel";
      // 
      // _wholeRecordingPeriodLabel
      // 
      resources.ApplyResources(this._wholeRecordingPeriodLabel, "_wholeRecordingPeriodLabel");
      this._wholeRecordingPeriodLabel.Name = "_wholeRecordingPeriodLabel";
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // ExportSelectRecordingPeriodPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._wholeRecordingPeriodLabel);
      this.Controls.Add(this._activePeriodLabel);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this._wholeRecordingExportButton);
      this.Controls.Add(this._exportActivePeriodButton);
      this.Controls.Add(this.label4);
      this.Name = "ExportSelectRecordingPeriodPage";
      this.Load += new System.EventHandler(this.ExportSelectRecordingPeriodPage_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    private System.Windows.Forms.RadioButton _exportActivePeriodButton;
    private System.Windows.Forms.RadioButton _wholeRecordingExportButton;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Label _driveLetterLabel;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label _exportCapacityLabel;
    private System.Windows.Forms.Label _diskSpaceLabel;
    private System.Windows.Forms.ErrorProvider _errorProvider;
    private System.Windows.Forms.Label _activePeriodLabel;
    private System.Windows.Forms.Label _wholeRecordingPeriodLabel;
    private System.Windows.Forms.Label label4;
  }
}
