namespace BraneRix.VLINKInterface
{
    partial class VLinkAddFieldDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._removeFieldButton = new System.Windows.Forms.Button();
            this._addFieldButton = new System.Windows.Forms.Button();
            this._clearFieldsButton = new System.Windows.Forms.Button();
            this._fieldsListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(216, 243);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 0;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Location = new System.Drawing.Point(135, 243);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 0;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Fields:";
            // 
            // _removeFieldButton
            // 
            this._removeFieldButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._removeFieldButton.Enabled = false;
            this._removeFieldButton.Location = new System.Drawing.Point(135, 202);
            this._removeFieldButton.Name = "_removeFieldButton";
            this._removeFieldButton.Size = new System.Drawing.Size(75, 23);
            this._removeFieldButton.TabIndex = 3;
            this._removeFieldButton.Text = "Remove";
            this._removeFieldButton.UseVisualStyleBackColor = true;
            this._removeFieldButton.Click += new System.EventHandler(this._removeFieldButton_Click);
            // 
            // _addFieldButton
            // 
            this._addFieldButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._addFieldButton.Location = new System.Drawing.Point(54, 202);
            this._addFieldButton.Name = "_addFieldButton";
            this._addFieldButton.Size = new System.Drawing.Size(75, 23);
            this._addFieldButton.TabIndex = 3;
            this._addFieldButton.Text = "Add...";
            this._addFieldButton.UseVisualStyleBackColor = true;
            this._addFieldButton.Click += new System.EventHandler(this._addFieldButton_Click);
            // 
            // _clearFieldsButton
            // 
            this._clearFieldsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._clearFieldsButton.Location = new System.Drawing.Point(216, 202);
            this._clearFieldsButton.Name = "_clearFieldsButton";
            this._clearFieldsButton.Size = new System.Drawing.Size(75, 23);
            this._clearFieldsButton.TabIndex = 3;
            this._clearFieldsButton.Text = "Clear";
            this._clearFieldsButton.UseVisualStyleBackColor = true;
            this._clearFieldsButton.Click += new System.EventHandler(this._clearFieldsButton_Click);
            // 
            // _fieldsListView
            // 
            this._fieldsListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._fieldsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this._fieldsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._fieldsListView.HideSelection = false;
            this._fieldsListView.LabelEdit = true;
            this._fieldsListView.Location = new System.Drawing.Point(12, 25);
            this._fieldsListView.MultiSelect = false;
            this._fieldsListView.Name = "_fieldsListView";
            this._fieldsListView.ShowGroups = false;
            this._fieldsListView.Size = new System.Drawing.Size(279, 171);
            this._fieldsListView.TabIndex = 4;
            this._fieldsListView.UseCompatibleStateImageBehavior = false;
            this._fieldsListView.View = System.Windows.Forms.View.Details;
            this._fieldsListView.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this._fieldsListView_AfterLabelEdit);
            this._fieldsListView.SelectedIndexChanged += new System.EventHandler(this._fieldsListView_SelectedIndexChanged);
            this._fieldsListView.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this._fieldsListView_BeforeLabelEdit);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Field Name";
            this.columnHeader1.Width = 160;
            // 
            // VLinkAddFieldDialog
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(303, 278);
            this.Controls.Add(this._fieldsListView);
            this.Controls.Add(this._addFieldButton);
            this.Controls.Add(this._clearFieldsButton);
            this.Controls.Add(this._removeFieldButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VLinkAddFieldDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Fields";
            this.Load += new System.EventHandler(this.VLinkAddFieldDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _removeFieldButton;
        private System.Windows.Forms.Button _addFieldButton;
        private System.Windows.Forms.Button _clearFieldsButton;
        private System.Windows.Forms.ListView _fieldsListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
    }
}
