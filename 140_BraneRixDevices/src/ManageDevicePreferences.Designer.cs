namespace BraneRix.Devices
{
    partial class ManageDevicePreferences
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageDevicePreferences));
            this._recordingTemplatesListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._addLink = new System.Windows.Forms.LinkLabel();
            this._editLink = new System.Windows.Forms.LinkLabel();
            this._removeLink = new System.Windows.Forms.LinkLabel();
            this._commandPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this._headLabel = new System.Windows.Forms.Label();
            this.searchBox1 = new BraneRix.UI.Forms.SearchBox();
            this.flowLayoutPanel1.SuspendLayout();
            this._commandPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _recordingTemplatesListView
            // 
            resources.ApplyResources(this._recordingTemplatesListView, "_recordingTemplatesListView");
            this._recordingTemplatesListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._recordingTemplatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this._recordingTemplatesListView.FullRowSelect = true;
            this._recordingTemplatesListView.MultiSelect = false;
            this._recordingTemplatesListView.Name = "_recordingTemplatesListView";
            this._recordingTemplatesListView.UseCompatibleStateImageBehavior = false;
            this._recordingTemplatesListView.View = System.Windows.Forms.View.Details;
            this._recordingTemplatesListView.SelectedIndexChanged += new System.EventHandler(this.OnListViewSelectedIndexChange);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._addLink);
            this.flowLayoutPanel1.Controls.Add(this._editLink);
            this.flowLayoutPanel1.Controls.Add(this._removeLink);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _addLink
            // 
            resources.ApplyResources(this._addLink, "_addLink");
            this._addLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._addLink.LinkColor = System.Drawing.Color.RoyalBlue;
            this._addLink.Name = "_addLink";
            this._addLink.TabStop = true;
            this._addLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnAddLinkClick);
            // 
            // _editLink
            // 
            resources.ApplyResources(this._editLink, "_editLink");
            this._editLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._editLink.LinkColor = System.Drawing.Color.RoyalBlue;
            this._editLink.Name = "_editLink";
            this._editLink.TabStop = true;
            this._editLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnEditLinkClick);
            // 
            // _removeLink
            // 
            resources.ApplyResources(this._removeLink, "_removeLink");
            this._removeLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._removeLink.LinkColor = System.Drawing.Color.RoyalBlue;
            this._removeLink.Name = "_removeLink";
            this._removeLink.TabStop = true;
            this._removeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnRemoveLinkClick);
            // 
            // _commandPanel
            // 
            this._commandPanel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._commandPanel.Controls.Add(this._cancelButton);
            this._commandPanel.Controls.Add(this._okButton);
            this._commandPanel.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this._commandPanel, "_commandPanel");
            this._commandPanel.Name = "_commandPanel";
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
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
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 500;
            this._searchTimer.Tick += new System.EventHandler(this.OnSearchTimerTick);
            // 
            // _headLabel
            // 
            resources.ApplyResources(this._headLabel, "_headLabel");
            this._headLabel.Name = "_headLabel";
            // 
            // searchBox1
            // 
            resources.ApplyResources(this.searchBox1, "searchBox1");
            this.searchBox1.BackColor = System.Drawing.Color.Transparent;
            this.searchBox1.Name = "searchBox1";
            this.searchBox1.SearchActive = false;
            this.searchBox1.SearchTerm = "";
            this.searchBox1.TextChanged += new System.EventHandler(this.SearchBoxTextChanged);
            // 
            // ManageDevicePreferences
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._headLabel);
            this.Controls.Add(this.searchBox1);
            this.Controls.Add(this._commandPanel);
            this.Controls.Add(this._recordingTemplatesListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageDevicePreferences";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ManageRecordingTemplates_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ManageDevicePreferences_Paint);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this._commandPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView _recordingTemplatesListView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel _removeLink;
        private System.Windows.Forms.LinkLabel _editLink;
        private System.Windows.Forms.LinkLabel _addLink;
        private System.Windows.Forms.FlowLayoutPanel _commandPanel;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private BraneRix.UI.Forms.SearchBox searchBox1;
        private System.Windows.Forms.Timer _searchTimer;
        private System.Windows.Forms.Label _headLabel;
    }
}
