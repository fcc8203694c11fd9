using System.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
    partial class AnalysisPage
    {
        private IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalysisPage));
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._deleteButton = new System.Windows.Forms.Button();
            this._editButton = new System.Windows.Forms.Button();
            this._addButton = new System.Windows.Forms.Button();
            this._filterPreferencesListView = new System.Windows.Forms.ListView();
            this._nameColumnheader = new System.Windows.Forms.ColumnHeader();
            this._lowColumnHeader = new System.Windows.Forms.ColumnHeader();
            this._highColumnHeader = new System.Windows.Forms.ColumnHeader();
            this._filterPreferencesLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this._filterPreferencesDescriptionLabel = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._powerbandsLabel = new BraneRix.UI.Forms.Controls.LabelWithUnderline();
            this.label3 = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this._removeBandButton = new System.Windows.Forms.Button();
            this._editBandButton = new System.Windows.Forms.Button();
            this._addBandButton = new System.Windows.Forms.Button();
            this._restoreDefaultsButton = new System.Windows.Forms.Button();
            this._powerbands = new System.Windows.Forms.ListView();
            this._nameHeader = new System.Windows.Forms.ColumnHeader();
            this._rangeHeader = new System.Windows.Forms.ColumnHeader();
            this._colorHeader = new System.Windows.Forms.ColumnHeader();
            this.flowLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._deleteButton);
            this.flowLayoutPanel2.Controls.Add(this._editButton);
            this.flowLayoutPanel2.Controls.Add(this._addButton);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _deleteButton
            // 
            resources.ApplyResources(this._deleteButton, "_deleteButton");
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new System.EventHandler(this._deleteButton_Click);
            // 
            // _editButton
            // 
            resources.ApplyResources(this._editButton, "_editButton");
            this._editButton.Name = "_editButton";
            this._editButton.UseVisualStyleBackColor = true;
            this._editButton.Click += new System.EventHandler(this._editButton_Click);
            // 
            // _addButton
            // 
            resources.ApplyResources(this._addButton, "_addButton");
            this._addButton.Name = "_addButton";
            this._addButton.UseVisualStyleBackColor = true;
            this._addButton.Click += new System.EventHandler(this._addButton_Click);
            // 
            // _filterPreferencesListView
            // 
            resources.ApplyResources(this._filterPreferencesListView, "_filterPreferencesListView");
            this._filterPreferencesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameColumnheader,
            this._lowColumnHeader,
            this._highColumnHeader});
            this._filterPreferencesListView.FullRowSelect = true;
            this._filterPreferencesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._filterPreferencesListView.HideSelection = false;
            this._filterPreferencesListView.MultiSelect = false;
            this._filterPreferencesListView.Name = "_filterPreferencesListView";
            this._filterPreferencesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._filterPreferencesListView.UseCompatibleStateImageBehavior = false;
            this._filterPreferencesListView.View = System.Windows.Forms.View.Details;
            this._filterPreferencesListView.SelectedIndexChanged += new System.EventHandler(this._filterPreferencesListView_SelectedIndexChanged);
            // 
            // _nameColumnheader
            // 
            resources.ApplyResources(this._nameColumnheader, "_nameColumnheader");
            // 
            // _lowColumnHeader
            // 
            resources.ApplyResources(this._lowColumnHeader, "_lowColumnHeader");
            // 
            // _highColumnHeader
            // 
            resources.ApplyResources(this._highColumnHeader, "_highColumnHeader");
            // 
            // _filterPreferencesLabel
            // 
            resources.ApplyResources(this._filterPreferencesLabel, "_filterPreferencesLabel");
            this._filterPreferencesLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._filterPreferencesLabel.Name = "_filterPreferencesLabel";
            this._filterPreferencesLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // _filterPreferencesDescriptionLabel
            // 
            resources.ApplyResources(this._filterPreferencesDescriptionLabel, "_filterPreferencesDescriptionLabel");
            this._filterPreferencesDescriptionLabel.Name = "_filterPreferencesDescriptionLabel";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _powerbandsLabel
            // 
            resources.ApplyResources(this._powerbandsLabel, "_powerbandsLabel");
            this._powerbandsLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._powerbandsLabel.Name = "_powerbandsLabel";
            this._powerbandsLabel.UnderlineColor = System.Drawing.Color.LightGray;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // flowLayoutPanel3
            // 
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Controls.Add(this._removeBandButton);
            this.flowLayoutPanel3.Controls.Add(this._editBandButton);
            this.flowLayoutPanel3.Controls.Add(this._addBandButton);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            // 
            // _removeBandButton
            // 
            resources.ApplyResources(this._removeBandButton, "_removeBandButton");
            this._removeBandButton.Name = "_removeBandButton";
            this._removeBandButton.UseVisualStyleBackColor = true;
            this._removeBandButton.Click += new System.EventHandler(this._removeBandButton_Click);
            // 
            // _editBandButton
            // 
            resources.ApplyResources(this._editBandButton, "_editBandButton");
            this._editBandButton.Name = "_editBandButton";
            this._editBandButton.UseVisualStyleBackColor = true;
            this._editBandButton.Click += new System.EventHandler(this._editBandButton_Click);
            // 
            // _addBandButton
            // 
            resources.ApplyResources(this._addBandButton, "_addBandButton");
            this._addBandButton.Name = "_addBandButton";
            this._addBandButton.UseVisualStyleBackColor = true;
            this._addBandButton.Click += new System.EventHandler(this._addBandButton_Click);
            // 
            // _restoreDefaultsButton
            // 
            resources.ApplyResources(this._restoreDefaultsButton, "_restoreDefaultsButton");
            this._restoreDefaultsButton.Name = "_restoreDefaultsButton";
            this._restoreDefaultsButton.UseVisualStyleBackColor = true;
            this._restoreDefaultsButton.Click += new System.EventHandler(this._restoreDefaultsButton_Click);
            // 
            // _powerbands
            // 
            resources.ApplyResources(this._powerbands, "_powerbands");
            this._powerbands.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._nameHeader,
            this._rangeHeader,
            this._colorHeader});
            this._powerbands.FullRowSelect = true;
            this._powerbands.GridLines = true;
            this._powerbands.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._powerbands.MultiSelect = false;
            this._powerbands.Name = "_powerbands";
            this._powerbands.OwnerDraw = true;
            this._powerbands.UseCompatibleStateImageBehavior = false;
            this._powerbands.View = System.Windows.Forms.View.Details;
            this._powerbands.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this._powerbands_DrawColumnHeader);
            this._powerbands.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this._powerbands_DrawSubItem);
            this._powerbands.SelectedIndexChanged += new System.EventHandler(this._powerbands_SelectedIndexChanged);
            // 
            // _nameHeader
            // 
            resources.ApplyResources(this._nameHeader, "_nameHeader");
            // 
            // _rangeHeader
            // 
            resources.ApplyResources(this._rangeHeader, "_rangeHeader");
            // 
            // _colorHeader
            // 
            resources.ApplyResources(this._colorHeader, "_colorHeader");
            // 
            // AnalysisPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel3);
            this.Controls.Add(this._restoreDefaultsButton);
            this.Controls.Add(this._powerbands);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._powerbandsLabel);
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this._filterPreferencesListView);
            this.Controls.Add(this._filterPreferencesLabel);
            this.Controls.Add(this._filterPreferencesDescriptionLabel);
            this.Name = "AnalysisPage";
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button _deleteButton;
        private System.Windows.Forms.Button _editButton;
        private System.Windows.Forms.Button _addButton;
        private System.Windows.Forms.ListView _filterPreferencesListView;
        private System.Windows.Forms.ColumnHeader _nameColumnheader;
        private System.Windows.Forms.ColumnHeader _lowColumnHeader;
        private System.Windows.Forms.ColumnHeader _highColumnHeader;
        private System.Windows.Forms.Label _filterPreferencesDescriptionLabel;
        private Controls.LabelWithUnderline _filterPreferencesLabel;
        private Controls.LabelWithUnderline _powerbandsLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Button _removeBandButton;
        private System.Windows.Forms.Button _editBandButton;
        private System.Windows.Forms.Button _addBandButton;
        private System.Windows.Forms.Button _restoreDefaultsButton;
        private System.Windows.Forms.ListView _powerbands;
        private System.Windows.Forms.ColumnHeader _nameHeader;
        private System.Windows.Forms.ColumnHeader _rangeHeader;
        private System.Windows.Forms.ColumnHeader _colorHeader;
    }
}
