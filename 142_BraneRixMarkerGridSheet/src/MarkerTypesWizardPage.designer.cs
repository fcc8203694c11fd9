namespace BraneRix.MarkerGridSheet
{
    partial class MarkerTypesWizardPage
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerTypesWizardPage));
            this._markerListView = new System.Windows.Forms.ListView();
            this._labelColumnHeader = new System.Windows.Forms.ColumnHeader();
            this._typeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.group = new System.Windows.Forms.GroupBox();
            this._touchesChenckBox = new System.Windows.Forms.RadioButton();
            this._lieswithingCheckbox = new System.Windows.Forms.RadioButton();
            this._endsinCheckBox = new System.Windows.Forms.RadioButton();
            this._overlapsCheckbox = new System.Windows.Forms.RadioButton();
            this._startsinCheckBox = new System.Windows.Forms.RadioButton();
            this.markerFilterDescriptionUI1 = new BraneRix.UI.Forms.Controls.MarkerFilterDescriptionUI();
            this._showAllMarkersCheckBox = new System.Windows.Forms.CheckBox();
            this.group.SuspendLayout();
            this.SuspendLayout();
            // 
            // _markerListView
            // 
            resources.ApplyResources(this._markerListView, "_markerListView");
            this._markerListView.CheckBoxes = true;
            this._markerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelColumnHeader,
            this._typeColumnHeader});
            this._markerListView.FullRowSelect = true;
            this._markerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._markerListView.Name = "_markerListView";
            this._markerListView.UseCompatibleStateImageBehavior = false;
            this._markerListView.View = System.Windows.Forms.View.Details;
            this._markerListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._markerListView_ItemChecked);
            // 
            // _labelColumnHeader
            // 
            resources.ApplyResources(this._labelColumnHeader, "_labelColumnHeader");
            // 
            // _typeColumnHeader
            // 
            resources.ApplyResources(this._typeColumnHeader, "_typeColumnHeader");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // group
            // 
            resources.ApplyResources(this.group, "group");
            this.group.Controls.Add(this._touchesChenckBox);
            this.group.Controls.Add(this._lieswithingCheckbox);
            this.group.Controls.Add(this._endsinCheckBox);
            this.group.Controls.Add(this._overlapsCheckbox);
            this.group.Controls.Add(this._startsinCheckBox);
            this.group.Name = "group";
            this.group.TabStop = false;
            // 
            // _touchesChenckBox
            // 
            resources.ApplyResources(this._touchesChenckBox, "_touchesChenckBox");
            this._touchesChenckBox.Name = "_touchesChenckBox";
            this._touchesChenckBox.UseVisualStyleBackColor = true;
            this._touchesChenckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _lieswithingCheckbox
            // 
            resources.ApplyResources(this._lieswithingCheckbox, "_lieswithingCheckbox");
            this._lieswithingCheckbox.Name = "_lieswithingCheckbox";
            this._lieswithingCheckbox.UseVisualStyleBackColor = true;
            this._lieswithingCheckbox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _endsinCheckBox
            // 
            resources.ApplyResources(this._endsinCheckBox, "_endsinCheckBox");
            this._endsinCheckBox.Name = "_endsinCheckBox";
            this._endsinCheckBox.UseVisualStyleBackColor = true;
            this._endsinCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _overlapsCheckbox
            // 
            resources.ApplyResources(this._overlapsCheckbox, "_overlapsCheckbox");
            this._overlapsCheckbox.Checked = true;
            this._overlapsCheckbox.Name = "_overlapsCheckbox";
            this._overlapsCheckbox.TabStop = true;
            this._overlapsCheckbox.UseVisualStyleBackColor = true;
            this._overlapsCheckbox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // _startsinCheckBox
            // 
            resources.ApplyResources(this._startsinCheckBox, "_startsinCheckBox");
            this._startsinCheckBox.Name = "_startsinCheckBox";
            this._startsinCheckBox.UseVisualStyleBackColor = true;
            this._startsinCheckBox.CheckedChanged += new System.EventHandler(this.OnCheckChanged);
            // 
            // markerFilterDescriptionUI1
            // 
            resources.ApplyResources(this.markerFilterDescriptionUI1, "markerFilterDescriptionUI1");
            this.markerFilterDescriptionUI1.Label = "Events:";
            this.markerFilterDescriptionUI1.Name = "markerFilterDescriptionUI1";
            this.markerFilterDescriptionUI1.Relation = Lorvitor.ComponentModel.Period.Relation.Overlaps;
            // 
            // _showAllMarkersCheckBox
            // 
            resources.ApplyResources(this._showAllMarkersCheckBox, "_showAllMarkersCheckBox");
            this._showAllMarkersCheckBox.Name = "_showAllMarkersCheckBox";
            this._showAllMarkersCheckBox.UseVisualStyleBackColor = true;
            this._showAllMarkersCheckBox.CheckedChanged += new System.EventHandler(this._showAllMarkersCheckBox_CheckedChanged);
            // 
            // MarkerTypesWizardPage
            // 
            this.Controls.Add(this._showAllMarkersCheckBox);
            this.Controls.Add(this.markerFilterDescriptionUI1);
            this.Controls.Add(this.group);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._markerListView);
            this.Name = "MarkerTypesWizardPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.MarkerTypesWizardPage_Load);
            this.group.ResumeLayout(false);
            this.group.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView _markerListView;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox group;
        private System.Windows.Forms.RadioButton _endsinCheckBox;
        private System.Windows.Forms.RadioButton _overlapsCheckbox;
        private System.Windows.Forms.RadioButton _startsinCheckBox;
        private System.Windows.Forms.RadioButton _lieswithingCheckbox;
        private System.Windows.Forms.ColumnHeader _labelColumnHeader;
        private System.Windows.Forms.ColumnHeader _typeColumnHeader;
        private System.Windows.Forms.RadioButton _touchesChenckBox;
        private BraneRix.UI.Forms.Controls.MarkerFilterDescriptionUI markerFilterDescriptionUI1;
        private System.Windows.Forms.CheckBox _showAllMarkersCheckBox;
    }
}
