namespace BraneRix.UI.Forms.Dialogs
{
    partial class RecordingTagsEditorDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordingTagsEditorDialog));
            this._tagSelectionPanel = new System.Windows.Forms.Panel();
            this._existingTagsGroupBox = new System.Windows.Forms.GroupBox();
            this._spinnerBox = new BraneRix.UI.Forms.Controls.TransparentPictureBox();
            this._removeTagButton = new System.Windows.Forms.Button();
            this._tagListView = new System.Windows.Forms.ListView();
            this._addTagsGroupBox = new System.Windows.Forms.GroupBox();
            this._tagTextBox = new System.Windows.Forms.TextBox();
            this._addTagButton = new System.Windows.Forms.Button();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._buttonFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._tagSelectionPanel.SuspendLayout();
            this._existingTagsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._spinnerBox)).BeginInit();
            this._addTagsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._buttonFlowLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tagSelectionPanel
            // 
            this._tagSelectionPanel.Controls.Add(this._existingTagsGroupBox);
            this._tagSelectionPanel.Controls.Add(this._addTagsGroupBox);
            resources.ApplyResources(this._tagSelectionPanel, "_tagSelectionPanel");
            this._tagSelectionPanel.Name = "_tagSelectionPanel";
            // 
            // _existingTagsGroupBox
            // 
            this._existingTagsGroupBox.Controls.Add(this._spinnerBox);
            this._existingTagsGroupBox.Controls.Add(this._removeTagButton);
            this._existingTagsGroupBox.Controls.Add(this._tagListView);
            resources.ApplyResources(this._existingTagsGroupBox, "_existingTagsGroupBox");
            this._existingTagsGroupBox.Name = "_existingTagsGroupBox";
            this._existingTagsGroupBox.TabStop = false;
            // 
            // _spinnerBox
            // 
            this._spinnerBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._spinnerBox, "_spinnerBox");
            this._spinnerBox.Name = "_spinnerBox";
            this._spinnerBox.TabStop = false;
            // 
            // _removeTagButton
            // 
            resources.ApplyResources(this._removeTagButton, "_removeTagButton");
            this._removeTagButton.Name = "_removeTagButton";
            this._removeTagButton.UseVisualStyleBackColor = true;
            // 
            // _tagListView
            // 
            resources.ApplyResources(this._tagListView, "_tagListView");
            this._tagListView.FullRowSelect = true;
            this._tagListView.HideSelection = false;
            this._tagListView.Name = "_tagListView";
            this._tagListView.UseCompatibleStateImageBehavior = false;
            this._tagListView.View = System.Windows.Forms.View.List;
            // 
            // _addTagsGroupBox
            // 
            this._addTagsGroupBox.Controls.Add(this._tagTextBox);
            this._addTagsGroupBox.Controls.Add(this._addTagButton);
            resources.ApplyResources(this._addTagsGroupBox, "_addTagsGroupBox");
            this._addTagsGroupBox.Name = "_addTagsGroupBox";
            this._addTagsGroupBox.TabStop = false;
            // 
            // _tagTextBox
            // 
            this._tagTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._tagTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this._tagTextBox, "_tagTextBox");
            this._tagTextBox.Name = "_tagTextBox";
            // 
            // _addTagButton
            // 
            resources.ApplyResources(this._addTagButton, "_addTagButton");
            this._addTagButton.Name = "_addTagButton";
            this._addTagButton.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _buttonFlowLayoutPanel
            // 
            this._buttonFlowLayoutPanel.Controls.Add(this._cancelButton);
            this._buttonFlowLayoutPanel.Controls.Add(this._okButton);
            resources.ApplyResources(this._buttonFlowLayoutPanel, "_buttonFlowLayoutPanel");
            this._buttonFlowLayoutPanel.Name = "_buttonFlowLayoutPanel";
            // 
            // RecordingTagsEditorDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._tagSelectionPanel);
            this.Controls.Add(this._buttonFlowLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RecordingTagsEditorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this._tagSelectionPanel.ResumeLayout(false);
            this._existingTagsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._spinnerBox)).EndInit();
            this._addTagsGroupBox.ResumeLayout(false);
            this._addTagsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._buttonFlowLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel _tagSelectionPanel;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.FlowLayoutPanel _buttonFlowLayoutPanel;
        private System.Windows.Forms.ListView _tagListView;
        private System.Windows.Forms.GroupBox _existingTagsGroupBox;
        private System.Windows.Forms.Button _removeTagButton;
        private System.Windows.Forms.GroupBox _addTagsGroupBox;
        private System.Windows.Forms.Button _addTagButton;
        private BraneRix.UI.Forms.Controls.TransparentPictureBox _spinnerBox;
        private System.Windows.Forms.TextBox _tagTextBox;
    }
}
