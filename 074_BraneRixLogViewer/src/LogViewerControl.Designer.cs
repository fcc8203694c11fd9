namespace BraneRix.LogViewer
{
	partial class LogViewerControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogViewerControl));
			this._printButton = new System.Windows.Forms.Button();
			this._pageSetupButton = new System.Windows.Forms.Button();
			this._helpLink = new System.Windows.Forms.LinkLabel();
			this._tabControl = new System.Windows.Forms.TabControl();
			this._dataTabPage = new System.Windows.Forms.TabPage();
			this._dataListView = new System.Windows.Forms.ListView();
			this._dataTime = new System.Windows.Forms.ColumnHeader();
			this._dataMemo = new System.Windows.Forms.ColumnHeader();
			this._dataLevel = new System.Windows.Forms.ColumnHeader();
			this._dataUser = new System.Windows.Forms.ColumnHeader();
			this._dataCategory = new System.Windows.Forms.ColumnHeader();
			this._dataClassName = new System.Windows.Forms.ColumnHeader();
			this._appTabPage = new System.Windows.Forms.TabPage();
			this._appListView = new System.Windows.Forms.ListView();
			this._applicationTime = new System.Windows.Forms.ColumnHeader();
			this._applicationMemo = new System.Windows.Forms.ColumnHeader();
			this._applicationLevel = new System.Windows.Forms.ColumnHeader();
			this._applicationUser = new System.Windows.Forms.ColumnHeader();
			this._applicationCategory = new System.Windows.Forms.ColumnHeader();
			this._applicationClassName = new System.Windows.Forms.ColumnHeader();
			this._textPrintDocument = new BraneRix.UI.Forms.MultipadPrintDocument();
			this._tabControl.SuspendLayout();
			this._dataTabPage.SuspendLayout();
			this._appTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// _printButton
			// 
			resources.ApplyResources(this._printButton, "_printButton");
			this._printButton.Name = "_printButton";
			this._printButton.UseVisualStyleBackColor = true;
			this._printButton.Click += new System.EventHandler(this._printButton_Click);
			// 
			// _pageSetupButton
			// 
			resources.ApplyResources(this._pageSetupButton, "_pageSetupButton");
			this._pageSetupButton.Name = "_pageSetupButton";
			this._pageSetupButton.UseVisualStyleBackColor = true;
			this._pageSetupButton.Click += new System.EventHandler(this._previewButton_Click);
			// 
			// _helpLink
			// 
			resources.ApplyResources(this._helpLink, "_helpLink");
			this._helpLink.Name = "_helpLink";
			this._helpLink.TabStop = true;
			this._helpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._helpLink_LinkClicked);
			// 
			// _tabControl
			// 
			resources.ApplyResources(this._tabControl, "_tabControl");
			this._tabControl.Controls.Add(this._dataTabPage);
			this._tabControl.Controls.Add(this._appTabPage);
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			// 
			// _dataTabPage
			// 
			this._dataTabPage.Controls.Add(this._dataListView);
			resources.ApplyResources(this._dataTabPage, "_dataTabPage");
			this._dataTabPage.Name = "_dataTabPage";
			this._dataTabPage.UseVisualStyleBackColor = true;
			// 
			// _dataListView
			// 
			this._dataListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._dataTime,
            this._dataMemo,
            this._dataLevel,
            this._dataUser,
            this._dataCategory,
            this._dataClassName});
			resources.ApplyResources(this._dataListView, "_dataListView");
			this._dataListView.FullRowSelect = true;
			this._dataListView.GridLines = true;
			this._dataListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._dataListView.MultiSelect = false;
			this._dataListView.Name = "_dataListView";
			this._dataListView.UseCompatibleStateImageBehavior = false;
			this._dataListView.View = System.Windows.Forms.View.Details;
			this._dataListView.DoubleClick += new System.EventHandler(this._dataListView_DoubleClick);
			// 
			// _dataTime
			// 
			resources.ApplyResources(this._dataTime, "_dataTime");
			// 
			// _dataMemo
			// 
			resources.ApplyResources(this._dataMemo, "_dataMemo");
			// 
			// _dataLevel
			// 
			resources.ApplyResources(this._dataLevel, "_dataLevel");
			// 
			// _dataUser
			// 
			resources.ApplyResources(this._dataUser, "_dataUser");
			// 
			// _dataCategory
			// 
			resources.ApplyResources(this._dataCategory, "_dataCategory");
			// 
			// _dataClassName
			// 
			resources.ApplyResources(this._dataClassName, "_dataClassName");
			// 
			// _appTabPage
			// 
			this._appTabPage.Controls.Add(this._appListView);
			resources.ApplyResources(this._appTabPage, "_appTabPage");
			this._appTabPage.Name = "_appTabPage";
			this._appTabPage.UseVisualStyleBackColor = true;
			// 
			// _appListView
			// 
			this._appListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._applicationTime,
            this._applicationMemo,
            this._applicationLevel,
            this._applicationUser,
            this._applicationCategory,
            this._applicationClassName});
			resources.ApplyResources(this._appListView, "_appListView");
			this._appListView.FullRowSelect = true;
			this._appListView.GridLines = true;
			this._appListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this._appListView.MultiSelect = false;
			this._appListView.Name = "_appListView";
			this._appListView.UseCompatibleStateImageBehavior = false;
			this._appListView.View = System.Windows.Forms.View.Details;
			this._appListView.DoubleClick += new System.EventHandler(this._appListView_DoubleClick);
			// 
			// _applicationTime
			// 
			resources.ApplyResources(this._applicationTime, "_applicationTime");
			// 
			// _applicationMemo
			// 
			resources.ApplyResources(this._applicationMemo, "_applicationMemo");
			// 
			// _applicationLevel
			// 
			resources.ApplyResources(this._applicationLevel, "_applicationLevel");
			// 
			// _applicationUser
			// 
			resources.ApplyResources(this._applicationUser, "_applicationUser");
			// 
			// _applicationCategory
			// 
			resources.ApplyResources(this._applicationCategory, "_applicationCategory");
			// 
			// _applicationClassName
			// 
			resources.ApplyResources(this._applicationClassName, "_applicationClassName");
			// 
			// _textPrintDocument
			// 
			this._textPrintDocument.Font = null;
			this._textPrintDocument.Text = "";
			// 
			// LogViewerControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._tabControl);
			this.Controls.Add(this._helpLink);
			this.Controls.Add(this._pageSetupButton);
			this.Controls.Add(this._printButton);
			this.Name = "LogViewerControl";
			this.Load += new System.EventHandler(this.LogViewerControl_Load);
			this._tabControl.ResumeLayout(false);
			this._dataTabPage.ResumeLayout(false);
			this._appTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button _printButton;
		private System.Windows.Forms.Button _pageSetupButton;
		private System.Windows.Forms.LinkLabel _helpLink;
		private BraneRix.UI.Forms.MultipadPrintDocument _textPrintDocument;
		private System.Windows.Forms.TabControl _tabControl;
		private System.Windows.Forms.TabPage _dataTabPage;
		private System.Windows.Forms.TabPage _appTabPage;
		private System.Windows.Forms.ListView _dataListView;
		private System.Windows.Forms.ColumnHeader _dataTime;
		private System.Windows.Forms.ColumnHeader _dataMemo;
		private System.Windows.Forms.ColumnHeader _dataLevel;
		private System.Windows.Forms.ColumnHeader _dataUser;
		private System.Windows.Forms.ColumnHeader _dataCategory;
		private System.Windows.Forms.ColumnHeader _dataClassName;
		private System.Windows.Forms.ListView _appListView;
		private System.Windows.Forms.ColumnHeader _applicationTime;
		private System.Windows.Forms.ColumnHeader _applicationMemo;
		private System.Windows.Forms.ColumnHeader _applicationLevel;
		private System.Windows.Forms.ColumnHeader _applicationUser;
		private System.Windows.Forms.ColumnHeader _applicationCategory;
		private System.Windows.Forms.ColumnHeader _applicationClassName;
	}
}
