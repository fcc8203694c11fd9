namespace BraneRix.UI.Forms.Settings
{
    partial class DerivedSignalInputPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DerivedSignalInputPage));
            this._availableSignals = new BraneRix.UI.Forms.ListViewX();
            this._labalColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._channelNumberLabel = new System.Windows.Forms.Label();
            this._durationTextBox = new System.Windows.Forms.TextBox();
            this._startTimeTextBox = new System.Windows.Forms.TextBox();
            this._samplingRateTextBox = new System.Windows.Forms.TextBox();
            this._unitTextBox = new System.Windows.Forms.TextBox();
            this._signalTypeTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this._labelTextBox = new System.Windows.Forms.TextBox();
            this._channelNumberTextBox = new System.Windows.Forms.TextBox();
            this._searchTextBox = new BraneRix.UI.Forms.SearchBox();
            this._searchTimer = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _availableSignals
            // 
            resources.ApplyResources(this._availableSignals, "_availableSignals");
            this._availableSignals.AutoSizeLastColumn = true;
            this._availableSignals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._labalColumnHeader});
            this._availableSignals.FullRowSelect = true;
            this._availableSignals.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._availableSignals.HideSelection = false;
            this._availableSignals.Name = "_availableSignals";
            this._availableSignals.OwnerDraw = true;
            this._availableSignals.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this._availableSignals.UseCompatibleStateImageBehavior = false;
            this._availableSignals.View = System.Windows.Forms.View.Details;
            this._availableSignals.SelectedIndexChanged += new System.EventHandler(this._availableSignals_SelectedIndexChanged);
            // 
            // _labalColumnHeader
            // 
            resources.ApplyResources(this._labalColumnHeader, "_labalColumnHeader");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._channelNumberLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this._durationTextBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this._startTimeTextBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this._samplingRateTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._unitTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this._signalTypeTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this._labelTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._channelNumberTextBox, 1, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _channelNumberLabel
            // 
            resources.ApplyResources(this._channelNumberLabel, "_channelNumberLabel");
            this._channelNumberLabel.Name = "_channelNumberLabel";
            // 
            // _durationTextBox
            // 
            resources.ApplyResources(this._durationTextBox, "_durationTextBox");
            this._durationTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._durationTextBox.Name = "_durationTextBox";
            this._durationTextBox.ReadOnly = true;
            // 
            // _startTimeTextBox
            // 
            resources.ApplyResources(this._startTimeTextBox, "_startTimeTextBox");
            this._startTimeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._startTimeTextBox.Name = "_startTimeTextBox";
            this._startTimeTextBox.ReadOnly = true;
            // 
            // _samplingRateTextBox
            // 
            resources.ApplyResources(this._samplingRateTextBox, "_samplingRateTextBox");
            this._samplingRateTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._samplingRateTextBox.Name = "_samplingRateTextBox";
            this._samplingRateTextBox.ReadOnly = true;
            // 
            // _unitTextBox
            // 
            resources.ApplyResources(this._unitTextBox, "_unitTextBox");
            this._unitTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._unitTextBox.Name = "_unitTextBox";
            this._unitTextBox.ReadOnly = true;
            // 
            // _signalTypeTextBox
            // 
            resources.ApplyResources(this._signalTypeTextBox, "_signalTypeTextBox");
            this._signalTypeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._signalTypeTextBox.Name = "_signalTypeTextBox";
            this._signalTypeTextBox.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // _labelTextBox
            // 
            resources.ApplyResources(this._labelTextBox, "_labelTextBox");
            this._labelTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._labelTextBox.Name = "_labelTextBox";
            this._labelTextBox.ReadOnly = true;
            // 
            // _channelNumberTextBox
            // 
            resources.ApplyResources(this._channelNumberTextBox, "_channelNumberTextBox");
            this._channelNumberTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._channelNumberTextBox.Name = "_channelNumberTextBox";
            this._channelNumberTextBox.ReadOnly = true;
            // 
            // _searchTextBox
            // 
            resources.ApplyResources(this._searchTextBox, "_searchTextBox");
            this._searchTextBox.BackColor = System.Drawing.Color.Transparent;
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.SearchActive = false;
            this._searchTextBox.SearchTerm = "";
            this._searchTextBox.TextChanged += new System.EventHandler(this._searchTextBox_TextChanged);
            // 
            // _searchTimer
            // 
            this._searchTimer.Interval = 1000;
            this._searchTimer.Tick += new System.EventHandler(this._searchTimer_Tick);
            // 
            // DerivedSignalInputPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._searchTextBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._availableSignals);
            this.Name = "DerivedSignalInputPage";
            this.Load += new System.EventHandler(this.DerivedSignalInputPage_Load);
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private ListViewX _availableSignals;
        private System.Windows.Forms.ColumnHeader _labalColumnHeader;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox _durationTextBox;
        private System.Windows.Forms.TextBox _startTimeTextBox;
        private System.Windows.Forms.TextBox _samplingRateTextBox;
        private System.Windows.Forms.TextBox _unitTextBox;
        private System.Windows.Forms.TextBox _signalTypeTextBox;
        private System.Windows.Forms.TextBox _labelTextBox;
        private System.Windows.Forms.Label _channelNumberLabel;
        private System.Windows.Forms.TextBox _channelNumberTextBox;
        private SearchBox _searchTextBox;
        private System.Windows.Forms.Timer _searchTimer;
    }
}
