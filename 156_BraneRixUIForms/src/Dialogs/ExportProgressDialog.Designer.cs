namespace BraneRix.UI.Forms.Dialogs
{
  partial class ExportProgressDialog
  {
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportProgressDialog));
      this._progressBar = new System.Windows.Forms.ProgressBar();
      this._cancelButton = new System.Windows.Forms.Button();
      this._progressLabel = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // _progressBar
      // 
      resources.ApplyResources(this._progressBar, "_progressBar");
      this._progressBar.Name = "_progressBar";
      this._progressBar.Step = 1;
      // 
      // _cancelButton
      // 
      resources.ApplyResources(this._cancelButton, "_cancelButton");
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.UseVisualStyleBackColor = true;
      this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
      // 
      // _progressLabel
      // 
      resources.ApplyResources(this._progressLabel, "_progressLabel");
      this._progressLabel.Name = "_progressLabel";
      // 
      // ExportProgressDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._cancelButton;
      this.Controls.Add(this._progressLabel);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._progressBar);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ExportProgressDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.ExportProgressDialog_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportProgressDialog_FormClosing);
      this.ResumeLayout(false);
    }
    #endregion
    private System.Windows.Forms.ProgressBar _progressBar;
    private System.Windows.Forms.Button _cancelButton;
    private System.Windows.Forms.Label _progressLabel;
  }
}
