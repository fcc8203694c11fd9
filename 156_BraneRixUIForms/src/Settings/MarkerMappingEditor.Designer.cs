namespace BraneRix.UI.Forms.Settings
{
    partial class MarkerMappingEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerMappingEditor));
            this._markerListView = new System.Windows.Forms.ListView();
            this._oldTypeHeader = new System.Windows.Forms.ColumnHeader();
            this._newTypeHeader = new System.Windows.Forms.ColumnHeader();
            this._newLocationHeader = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._newLocationTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._newTypelTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._applyBestFitButton = new System.Windows.Forms.Button();
            this._removeAliasButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _markerListView
            // 
            resources.ApplyResources(this._markerListView, "_markerListView");
            this._markerListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._oldTypeHeader,
            this._newTypeHeader,
            this._newLocationHeader});
            this._markerListView.FullRowSelect = true;
            this._markerListView.GridLines = true;
            this._markerListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._markerListView.HideSelection = false;
            this._markerListView.Name = "_markerListView";
            this._markerListView.UseCompatibleStateImageBehavior = false;
            this._markerListView.View = System.Windows.Forms.View.Details;
            this._markerListView.SelectedIndexChanged += new System.EventHandler(this._markerListView_SelectedIndexChanged);
            // 
            // _oldTypeHeader
            // 
            resources.ApplyResources(this._oldTypeHeader, "_oldTypeHeader");
            // 
            // _newTypeHeader
            // 
            resources.ApplyResources(this._newTypeHeader, "_newTypeHeader");
            // 
            // _newLocationHeader
            // 
            resources.ApplyResources(this._newLocationHeader, "_newLocationHeader");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this._newLocationTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._newTypelTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _newLocationTextBox
            // 
            this._newLocationTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._newLocationTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this._newLocationTextBox, "_newLocationTextBox");
            this._newLocationTextBox.Name = "_newLocationTextBox";
            this._newLocationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._newLocationTextBox_Validating);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _newTypelTextBox
            // 
            this._newTypelTextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this._newTypelTextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            resources.ApplyResources(this._newTypelTextBox, "_newTypelTextBox");
            this._newTypelTextBox.Name = "_newTypelTextBox";
            this._newTypelTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._newTypelTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _applyBestFitButton
            // 
            resources.ApplyResources(this._applyBestFitButton, "_applyBestFitButton");
            this._applyBestFitButton.Name = "_applyBestFitButton";
            this._applyBestFitButton.UseVisualStyleBackColor = true;
            this._applyBestFitButton.Click += new System.EventHandler(this._applyBestFitButton_Click);
            // 
            // _removeAliasButton
            // 
            resources.ApplyResources(this._removeAliasButton, "_removeAliasButton");
            this._removeAliasButton.Name = "_removeAliasButton";
            this._removeAliasButton.UseVisualStyleBackColor = true;
            this._removeAliasButton.Click += new System.EventHandler(this._removeAliasButton_Click);
            // 
            // MarkerMappingEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._applyBestFitButton);
            this.Controls.Add(this._removeAliasButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._markerListView);
            this.DoubleBuffered = true;
            this.Name = "MarkerMappingEditor";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView _markerListView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox _newLocationTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox _newTypelTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader _oldTypeHeader;
        private System.Windows.Forms.ColumnHeader _newTypeHeader;
        private System.Windows.Forms.ColumnHeader _newLocationHeader;
        private System.Windows.Forms.Button _applyBestFitButton;
        private System.Windows.Forms.Button _removeAliasButton;
    }
}
