namespace BraneRix.UI.Forms.Settings
{
    partial class AddEditMarkerMapping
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditMarkerMapping));
            this.label1 = new System.Windows.Forms.Label();
            this._originalTypeTextBox = new System.Windows.Forms.TextBox();
            this._newTypeTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _originalTypeTextBox
            // 
            resources.ApplyResources(this._originalTypeTextBox, "_originalTypeTextBox");
            this._originalTypeTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._originalTypeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._originalTypeTextBox.Name = "_originalTypeTextBox";
            this._originalTypeTextBox.TextChanged += new System.EventHandler(this._originalTypeTextBox_TextChanged);
            // 
            // _newTypeTextBox
            // 
            resources.ApplyResources(this._newTypeTextBox, "_newTypeTextBox");
            this._newTypeTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._newTypeTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._newTypeTextBox.Name = "_newTypeTextBox";
            this._newTypeTextBox.TextChanged += new System.EventHandler(this._newTypeTextBox_TextChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // AddEditMarkerMapping
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._newTypeTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._originalTypeTextBox);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditMarkerMapping";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.AddEditMapping_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox _originalTypeTextBox;
        private System.Windows.Forms.TextBox _newTypeTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
    }
}
