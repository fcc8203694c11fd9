namespace BraneRix.Devices
{
    partial class SensorsDialog
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorsDialog));
            this._cancelButton = new System.Windows.Forms.Button();
            this._sensorsList = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.searchBox1 = new BraneRix.UI.Forms.SearchBox();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this._newLink = new System.Windows.Forms.LinkLabel();
            this._newBasedOnLink = new System.Windows.Forms.LinkLabel();
            this._editLink = new System.Windows.Forms.LinkLabel();
            this._removeLink = new System.Windows.Forms.LinkLabel();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._cancelButton);
            this.panel1.Controls.Add(this.flowLayoutPanel3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.SetChildIndex(this.flowLayoutPanel3, 0);
            this.panel1.Controls.SetChildIndex(this._cancelButton, 0);
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _sensorsList
            // 
            resources.ApplyResources(this._sensorsList, "_sensorsList");
            this._sensorsList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._sensorsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader6,
            this.columnHeader5});
            this._sensorsList.FullRowSelect = true;
            this._sensorsList.HideSelection = false;
            this._sensorsList.MultiSelect = false;
            this._sensorsList.Name = "_sensorsList";
            this._sensorsList.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._sensorsList.UseCompatibleStateImageBehavior = false;
            this._sensorsList.View = System.Windows.Forms.View.Details;
            this._sensorsList.SelectedIndexChanged += new System.EventHandler(this._sensorsList_SelectedIndexChanged);
            this._sensorsList.DoubleClick += new System.EventHandler(this._sensorsList_DoubleClick);
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // searchBox1
            // 
            resources.ApplyResources(this.searchBox1, "searchBox1");
            this.searchBox1.BackColor = System.Drawing.Color.Transparent;
            this.searchBox1.Name = "searchBox1";
            this.searchBox1.SearchActive = false;
            this.searchBox1.SearchTerm = "";
            this.searchBox1.TextChanged += new System.EventHandler(this.searchBox1_TextChanged);
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 500;
            this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._newLink);
            this.flowLayoutPanel3.Controls.Add(this._newBasedOnLink);
            this.flowLayoutPanel3.Controls.Add(this._editLink);
            this.flowLayoutPanel3.Controls.Add(this._removeLink);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // _newLink
            // 
            resources.ApplyResources(this._newLink, "_newLink");
            this._newLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._newLink.LinkColor = System.Drawing.Color.RoyalBlue;
            this._newLink.Name = "_newLink";
            this._newLink.TabStop = true;
            this._newLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addButton_Click);
            // 
            // _newBasedOnLink
            // 
            resources.ApplyResources(this._newBasedOnLink, "_newBasedOnLink");
            this._newBasedOnLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._newBasedOnLink.LinkColor = System.Drawing.Color.RoyalBlue;
            this._newBasedOnLink.Name = "_newBasedOnLink";
            this._newBasedOnLink.TabStop = true;
            this._newBasedOnLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._newBasedOnButton_Click);
            // 
            // _editLink
            // 
            resources.ApplyResources(this._editLink, "_editLink");
            this._editLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._editLink.LinkColor = System.Drawing.Color.RoyalBlue;
            this._editLink.Name = "_editLink";
            this._editLink.TabStop = true;
            this._editLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._editButton_Click);
            // 
            // _removeLink
            // 
            resources.ApplyResources(this._removeLink, "_removeLink");
            this._removeLink.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this._removeLink.LinkColor = System.Drawing.Color.RoyalBlue;
            this._removeLink.Name = "_removeLink";
            this._removeLink.TabStop = true;
            this._removeLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._removeLink_LinkClicked);
            // 
            // SensorsDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._sensorsList);
            this.Controls.Add(this.searchBox1);
            this.Name = "SensorsDialog";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SensorsDialog_Load);
            this.Controls.SetChildIndex(this.searchBox1, 0);
            this.Controls.SetChildIndex(this._sensorsList, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button _cancelButton;
        private BraneRix.UI.Forms.SearchBox searchBox1;
        private System.Windows.Forms.ListView _sensorsList;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.Timer _searchTimer;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.LinkLabel _newLink;
        private System.Windows.Forms.LinkLabel _newBasedOnLink;
        private System.Windows.Forms.LinkLabel _editLink;
        private System.Windows.Forms.LinkLabel _removeLink;
    }
}
