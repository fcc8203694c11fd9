namespace BraneRix.TXReportingSheets
{
	partial class ParseFieldDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView _itemsListView;
		private System.Windows.Forms.ColumnHeader _fieldColumnHeader;
		private System.Windows.Forms.Button _resolveUnknownFieldsButton;
		private System.Windows.Forms.PictureBox _documentPictureBox;
		private System.Windows.Forms.LinkLabel _sourceDocumentLink;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParseFieldDialog));
            this._okButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._itemsListView = new System.Windows.Forms.ListView();
            this._fieldColumnHeader = new System.Windows.Forms.ColumnHeader();
            this._resolveUnknownFieldsButton = new System.Windows.Forms.Button();
            this._documentPictureBox = new System.Windows.Forms.PictureBox();
            this._sourceDocumentLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._documentPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OnOkButtonClick);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _itemsListView
            // 
            resources.ApplyResources(this._itemsListView, "_itemsListView");
            this._itemsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._fieldColumnHeader});
            this._itemsListView.Name = "_itemsListView";
            this._itemsListView.UseCompatibleStateImageBehavior = false;
            this._itemsListView.View = System.Windows.Forms.View.Details;
            // 
            // _fieldColumnHeader
            // 
            resources.ApplyResources(this._fieldColumnHeader, "_fieldColumnHeader");
            // 
            // _resolveUnknownFieldsButton
            // 
            resources.ApplyResources(this._resolveUnknownFieldsButton, "_resolveUnknownFieldsButton");
            this._resolveUnknownFieldsButton.Name = "_resolveUnknownFieldsButton";
            this._resolveUnknownFieldsButton.UseVisualStyleBackColor = true;
            this._resolveUnknownFieldsButton.Click += new System.EventHandler(this.ResolveFieldsButtonClick);
            // 
            // _documentPictureBox
            // 
            resources.ApplyResources(this._documentPictureBox, "_documentPictureBox");
            this._documentPictureBox.Name = "_documentPictureBox";
            this._documentPictureBox.TabStop = false;
            // 
            // _sourceDocumentLink
            // 
            resources.ApplyResources(this._sourceDocumentLink, "_sourceDocumentLink");
            this._sourceDocumentLink.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._sourceDocumentLink.Name = "_sourceDocumentLink";
            this._sourceDocumentLink.TabStop = true;
            this._sourceDocumentLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnSelectSourceDocumentClick);
            // 
            // ParseFieldDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._sourceDocumentLink);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._documentPictureBox);
            this.Controls.Add(this._resolveUnknownFieldsButton);
            this.Controls.Add(this._itemsListView);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParseFieldDialog";
            this.ShowIcon = false;
            ((System.ComponentModel.ISupportInitialize)(this._documentPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
