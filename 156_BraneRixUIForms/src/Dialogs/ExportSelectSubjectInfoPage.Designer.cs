namespace BraneRix.UI.Forms.Dialogs
{
  partial class ExportSelectSubjectInfoPage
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportSelectSubjectInfoPage));
      this._useExistingSubjectInfoButton = new System.Windows.Forms.RadioButton();
      this._createNewSubjectInfoButton = new System.Windows.Forms.RadioButton();
      this._noSubjectInfoButton = new System.Windows.Forms.RadioButton();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this._nameTextBox = new System.Windows.Forms.TextBox();
      this._idTextBox = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // _useExistingSubjectInfoButton
      // 
      resources.ApplyResources(this._useExistingSubjectInfoButton, "_useExistingSubjectInfoButton");
      this._useExistingSubjectInfoButton.Checked = true;
      this._useExistingSubjectInfoButton.Name = "_useExistingSubjectInfoButton";
      this._useExistingSubjectInfoButton.TabStop = true;
      this._useExistingSubjectInfoButton.UseVisualStyleBackColor = true;
      this._useExistingSubjectInfoButton.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
      // 
      // _createNewSubjectInfoButton
      // 
      resources.ApplyResources(this._createNewSubjectInfoButton, "_createNewSubjectInfoButton");
      this._createNewSubjectInfoButton.Name = "_createNewSubjectInfoButton";
      this._createNewSubjectInfoButton.TabStop = true;
      this._createNewSubjectInfoButton.UseVisualStyleBackColor = true;
      this._createNewSubjectInfoButton.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
      // 
      // _noSubjectInfoButton
      // 
      resources.ApplyResources(this._noSubjectInfoButton, "_noSubjectInfoButton");
      this._noSubjectInfoButton.Name = "_noSubjectInfoButton";
      this._noSubjectInfoButton.TabStop = true;
      this._noSubjectInfoButton.UseVisualStyleBackColor = true;
      this._noSubjectInfoButton.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // _nameTextBox
      // 
      resources.ApplyResources(this._nameTextBox, "_nameTextBox");
      this._nameTextBox.Name = "_nameTextBox";
      // 
      // _idTextBox
      // 
      resources.ApplyResources(this._idTextBox, "_idTextBox");
      this._idTextBox.Name = "_idTextBox";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // ExportSelectSubjectInfoPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._idTextBox);
      this.Controls.Add(this._nameTextBox);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this._noSubjectInfoButton);
      this.Controls.Add(this._createNewSubjectInfoButton);
      this.Controls.Add(this._useExistingSubjectInfoButton);
      this.Controls.Add(this.label3);
      this.Name = "ExportSelectSubjectInfoPage";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    private System.Windows.Forms.RadioButton _useExistingSubjectInfoButton;
    private System.Windows.Forms.RadioButton _createNewSubjectInfoButton;
    private System.Windows.Forms.RadioButton _noSubjectInfoButton;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox _nameTextBox;
    private System.Windows.Forms.TextBox _idTextBox;
    private System.Windows.Forms.Label label3;
  }
}
