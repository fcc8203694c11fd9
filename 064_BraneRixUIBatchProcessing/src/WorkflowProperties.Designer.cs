namespace BraneRix.UI.BatchProcessing {
  partial class WorkflowProperties {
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkflowProperties));
      this._descriptionTextBox = new System.Windows.Forms.TextBox();
      this._nameTextBox = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label1 = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // _descriptionTextBox
      // 
      resources.ApplyResources(this._descriptionTextBox, "_descriptionTextBox");
      this._descriptionTextBox.Name = "_descriptionTextBox";
      this._descriptionTextBox.TextChanged += new System.EventHandler(this.OnDescriptionTextChanged);
      // 
      // _nameTextBox
      // 
      resources.ApplyResources(this._nameTextBox, "_nameTextBox");
      this._nameTextBox.Name = "_nameTextBox";
      this._nameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // WorkflowProperties
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._descriptionTextBox);
      this.Controls.Add(this._nameTextBox);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label1);
      this.Name = "WorkflowProperties";
      this.Load += new System.EventHandler(this.WorkflowProperties_Load);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.TextBox _descriptionTextBox;
    private System.Windows.Forms.TextBox _nameTextBox;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label1;
  }
}
