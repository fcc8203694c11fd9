namespace BraneRix.ReportingSheets
{
    partial class MarkerValueSubReportEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerValueSubReportEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._searchTextBox = new BraneRix.UI.Forms.SearchBox();
            this._markersListView = new System.Windows.Forms.ListView();
            this._labelHeader = new System.Windows.Forms.ColumnHeader();
            this._typeHeader = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._showLegendCheckBox = new System.Windows.Forms.CheckBox();
            this._valueAxisHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._graphHeightTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this._valueAxisLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._searchTextBox);
            this.groupBox1.Controls.Add(this._markersListView);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _searchTextBox
            // 
            resources.ApplyResources(this._searchTextBox, "_searchTextBox");
            this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.SearchTerm = "";
            this._searchTextBox.TextChanged += new System.EventHandler(this._searchTextBox_TextChanged);
            // 
            // _markersListView
            // 
            resources.ApplyResources(this._markersListView, "_markersListView");
            this._markersListView.CheckBoxes = true;
            this._markersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labelHeader,
            this._typeHeader});
            this._markersListView.Name = "_markersListView";
            this._markersListView.UseCompatibleStateImageBehavior = false;
            this._markersListView.View = System.Windows.Forms.View.Details;
            this._markersListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._markersListView_ItemChecked);
            // 
            // _labelHeader
            // 
            resources.ApplyResources(this._labelHeader, "_labelHeader");
            // 
            // _typeHeader
            // 
            resources.ApplyResources(this._typeHeader, "_typeHeader");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._showLegendCheckBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this._valueAxisHighTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._graphHeightTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._valueAxisLowTextBox, 1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _showLegendCheckBox
            // 
            resources.ApplyResources(this._showLegendCheckBox, "_showLegendCheckBox");
            this.tableLayoutPanel1.SetColumnSpan(this._showLegendCheckBox, 2);
            this._showLegendCheckBox.Name = "_showLegendCheckBox";
            this._showLegendCheckBox.UseVisualStyleBackColor = true;
            this._showLegendCheckBox.CheckedChanged += new System.EventHandler(this._showLegendCheckBox_CheckedChanged);
            // 
            // _valueAxisHighTextBox
            // 
            resources.ApplyResources(this._valueAxisHighTextBox, "_valueAxisHighTextBox");
            this._valueAxisHighTextBox.Name = "_valueAxisHighTextBox";
            this._valueAxisHighTextBox.TextChanged += new System.EventHandler(this._valueAxisHighTextBox_TextChanged);
            this._valueAxisHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._valueAxisHighTextBox_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _graphHeightTextBox
            // 
            resources.ApplyResources(this._graphHeightTextBox, "_graphHeightTextBox");
            this._graphHeightTextBox.Name = "_graphHeightTextBox";
            this._graphHeightTextBox.TextChanged += new System.EventHandler(this._graphHeightTextBox_TextChanged);
            this._graphHeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._graphHeightTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _valueAxisLowTextBox
            // 
            resources.ApplyResources(this._valueAxisLowTextBox, "_valueAxisLowTextBox");
            this._valueAxisLowTextBox.Name = "_valueAxisLowTextBox";
            this._valueAxisLowTextBox.TextChanged += new System.EventHandler(this._valueAxisLowTextBox_TextChanged);
            this._valueAxisLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._valueAxisLowTextBox_Validating);
            // 
            // MarkerValueSubReportEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "MarkerValueSubReportEditor";
            this.Load += new System.EventHandler(this.SignalOverviewSubReportEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private BraneRix.UI.Forms.Controls.NumericTextBox _graphHeightTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private BraneRix.UI.Forms.Controls.NumericTextBox _valueAxisHighTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox _showLegendCheckBox;
        private BraneRix.UI.Forms.SearchBox _searchTextBox;
        private System.Windows.Forms.ListView _markersListView;
        private System.Windows.Forms.ColumnHeader _labelHeader;
        private System.Windows.Forms.ColumnHeader _typeHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label3;
        private BraneRix.UI.Forms.Controls.NumericTextBox _valueAxisLowTextBox;
    }
}
