namespace BraneRix.Workflow.Tasks
{
    partial class BoutTaskEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_YAddButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_CheckBoxIncludeDuration = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxCount = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxSD = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxMax = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxMin = new System.Windows.Forms.CheckBox();
            this.m_CheckBoxAvgHgt = new System.Windows.Forms.CheckBox();
            this.m_YEditButton = new System.Windows.Forms.Button();
            this.m_YDeleteButton = new System.Windows.Forms.Button();
            this.m_YGroupListView = new System.Windows.Forms.ListView();
            this.m_ColumnSensor = new System.Windows.Forms.ColumnHeader();
            this.m_ColumnHead = new System.Windows.Forms.ColumnHeader();
            this.m_CaptionsLabel = new System.Windows.Forms.Label();
            this.yButtonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.zOptionLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.m_ComboBoxExportType = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.m_LabelExportName = new System.Windows.Forms.Label();
            this.m_ExportNameTextBox = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.m_GroupLabel = new System.Windows.Forms.Label();
            this.m_GroupTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.yButtonsPanel.SuspendLayout();
            this.zOptionLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_YAddButton
            // 
            this.m_YAddButton.Location = new System.Drawing.Point(3, 3);
            this.m_YAddButton.Name = "m_YAddButton";
            this.m_YAddButton.Size = new System.Drawing.Size(91, 23);
            this.m_YAddButton.TabIndex = 18;
            this.m_YAddButton.Text = "&New Group…";
            this.m_YAddButton.UseVisualStyleBackColor = true;
            this.m_YAddButton.Click += new System.EventHandler(this.OnAddButtonClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_CheckBoxIncludeDuration);
            this.groupBox1.Controls.Add(this.m_CheckBoxCount);
            this.groupBox1.Controls.Add(this.m_CheckBoxSD);
            this.groupBox1.Controls.Add(this.m_CheckBoxMax);
            this.groupBox1.Controls.Add(this.m_CheckBoxMin);
            this.groupBox1.Controls.Add(this.m_CheckBoxAvgHgt);
            this.groupBox1.Location = new System.Drawing.Point(491, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(197, 232);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Statistics to export";
            // 
            // m_CheckBoxIncludeDuration
            // 
            this.m_CheckBoxIncludeDuration.AutoSize = true;
            this.m_CheckBoxIncludeDuration.Location = new System.Drawing.Point(18, 56);
            this.m_CheckBoxIncludeDuration.Name = "m_CheckBoxIncludeDuration";
            this.m_CheckBoxIncludeDuration.Size = new System.Drawing.Size(104, 17);
            this.m_CheckBoxIncludeDuration.TabIndex = 5;
            this.m_CheckBoxIncludeDuration.Text = "Median duration";
            this.m_CheckBoxIncludeDuration.UseVisualStyleBackColor = true;
            this.m_CheckBoxIncludeDuration.CheckedChanged += new System.EventHandler(this.OnMedianDurationCheckChanged);
            // 
            // m_CheckBoxCount
            // 
            this.m_CheckBoxCount.AutoSize = true;
            this.m_CheckBoxCount.Location = new System.Drawing.Point(18, 148);
            this.m_CheckBoxCount.Name = "m_CheckBoxCount";
            this.m_CheckBoxCount.Size = new System.Drawing.Size(54, 17);
            this.m_CheckBoxCount.TabIndex = 4;
            this.m_CheckBoxCount.Text = "Count";
            this.m_CheckBoxCount.UseVisualStyleBackColor = true;
            this.m_CheckBoxCount.CheckedChanged += new System.EventHandler(this.OnCountCheckChanged);
            // 
            // m_CheckBoxSD
            // 
            this.m_CheckBoxSD.AutoSize = true;
            this.m_CheckBoxSD.Location = new System.Drawing.Point(18, 125);
            this.m_CheckBoxSD.Name = "m_CheckBoxSD";
            this.m_CheckBoxSD.Size = new System.Drawing.Size(96, 17);
            this.m_CheckBoxSD.TabIndex = 3;
            this.m_CheckBoxSD.Text = "SD of duration";
            this.m_CheckBoxSD.UseVisualStyleBackColor = true;
            this.m_CheckBoxSD.CheckedChanged += new System.EventHandler(this.OnSDDurationCheckChanged);
            // 
            // m_CheckBoxMax
            // 
            this.m_CheckBoxMax.AutoSize = true;
            this.m_CheckBoxMax.Location = new System.Drawing.Point(18, 102);
            this.m_CheckBoxMax.Name = "m_CheckBoxMax";
            this.m_CheckBoxMax.Size = new System.Drawing.Size(113, 17);
            this.m_CheckBoxMax.TabIndex = 2;
            this.m_CheckBoxMax.Text = "Maximum duration";
            this.m_CheckBoxMax.UseVisualStyleBackColor = true;
            this.m_CheckBoxMax.CheckedChanged += new System.EventHandler(this.OnMaximumDurationCheckChanged);
            // 
            // m_CheckBoxMin
            // 
            this.m_CheckBoxMin.AutoSize = true;
            this.m_CheckBoxMin.Location = new System.Drawing.Point(18, 79);
            this.m_CheckBoxMin.Name = "m_CheckBoxMin";
            this.m_CheckBoxMin.Size = new System.Drawing.Size(110, 17);
            this.m_CheckBoxMin.TabIndex = 1;
            this.m_CheckBoxMin.Text = "Minimum duration";
            this.m_CheckBoxMin.UseVisualStyleBackColor = true;
            this.m_CheckBoxMin.CheckedChanged += new System.EventHandler(this.OnMinimumDurationCheckChanged);
            // 
            // m_CheckBoxAvgHgt
            // 
            this.m_CheckBoxAvgHgt.AutoSize = true;
            this.m_CheckBoxAvgHgt.Location = new System.Drawing.Point(18, 33);
            this.m_CheckBoxAvgHgt.Name = "m_CheckBoxAvgHgt";
            this.m_CheckBoxAvgHgt.Size = new System.Drawing.Size(109, 17);
            this.m_CheckBoxAvgHgt.TabIndex = 0;
            this.m_CheckBoxAvgHgt.Text = "Average duration";
            this.m_CheckBoxAvgHgt.UseVisualStyleBackColor = true;
            this.m_CheckBoxAvgHgt.CheckedChanged += new System.EventHandler(this.OnAverageDurationCheckChanged);
            // 
            // m_YEditButton
            // 
            this.m_YEditButton.Enabled = false;
            this.m_YEditButton.Location = new System.Drawing.Point(100, 3);
            this.m_YEditButton.Name = "m_YEditButton";
            this.m_YEditButton.Size = new System.Drawing.Size(91, 23);
            this.m_YEditButton.TabIndex = 20;
            this.m_YEditButton.Text = "&Edit Group…";
            this.m_YEditButton.UseVisualStyleBackColor = true;
            this.m_YEditButton.Click += new System.EventHandler(this.OnEditButtonClick);
            // 
            // m_YDeleteButton
            // 
            this.m_YDeleteButton.Enabled = false;
            this.m_YDeleteButton.Location = new System.Drawing.Point(197, 3);
            this.m_YDeleteButton.Name = "m_YDeleteButton";
            this.m_YDeleteButton.Size = new System.Drawing.Size(91, 23);
            this.m_YDeleteButton.TabIndex = 21;
            this.m_YDeleteButton.Text = "&Delete Group";
            this.m_YDeleteButton.UseVisualStyleBackColor = true;
            this.m_YDeleteButton.Click += new System.EventHandler(this.OnRemoveButtonClick);
            // 
            // m_YGroupListView
            // 
            this.m_YGroupListView.CheckBoxes = true;
            this.m_YGroupListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_ColumnSensor,
            this.m_ColumnHead});
            this.m_YGroupListView.FullRowSelect = true;
            this.m_YGroupListView.Location = new System.Drawing.Point(9, 65);
            this.m_YGroupListView.MultiSelect = false;
            this.m_YGroupListView.Name = "m_YGroupListView";
            this.m_YGroupListView.Size = new System.Drawing.Size(476, 232);
            this.m_YGroupListView.TabIndex = 22;
            this.m_YGroupListView.UseCompatibleStateImageBehavior = false;
            this.m_YGroupListView.View = System.Windows.Forms.View.Details;
            this.m_YGroupListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OnGroupClassCheckChanged);
            this.m_YGroupListView.SelectedIndexChanged += new System.EventHandler(this.OnYGroupListViewSelectedIndexChanged);
            // 
            // m_ColumnSensor
            // 
            this.m_ColumnSensor.Text = "Group Name";
            this.m_ColumnSensor.Width = 140;
            // 
            // m_ColumnHead
            // 
            this.m_ColumnHead.Text = "Class(es) Used";
            this.m_ColumnHead.Width = 190;
            // 
            // m_CaptionsLabel
            // 
            this.m_CaptionsLabel.AutoSize = true;
            this.m_CaptionsLabel.Location = new System.Drawing.Point(9, 46);
            this.m_CaptionsLabel.Name = "m_CaptionsLabel";
            this.m_CaptionsLabel.Size = new System.Drawing.Size(110, 13);
            this.m_CaptionsLabel.TabIndex = 23;
            this.m_CaptionsLabel.Text = "Classes To Include";
            // 
            // yButtonsPanel
            // 
            this.yButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.yButtonsPanel.Controls.Add(this.m_YAddButton);
            this.yButtonsPanel.Controls.Add(this.m_YEditButton);
            this.yButtonsPanel.Controls.Add(this.m_YDeleteButton);
            this.yButtonsPanel.Location = new System.Drawing.Point(9, 303);
            this.yButtonsPanel.Name = "yButtonsPanel";
            this.yButtonsPanel.Size = new System.Drawing.Size(732, 36);
            this.yButtonsPanel.TabIndex = 24;
            // 
            // zOptionLayoutPanel
            // 
            this.zOptionLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.zOptionLayoutPanel.ColumnCount = 3;
            this.zOptionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.zOptionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.zOptionLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.zOptionLayoutPanel.Controls.Add(this.panel1, 2, 0);
            this.zOptionLayoutPanel.Controls.Add(this.panel2, 0, 0);
            this.zOptionLayoutPanel.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.zOptionLayoutPanel.Location = new System.Drawing.Point(4, 4);
            this.zOptionLayoutPanel.Name = "zOptionLayoutPanel";
            this.zOptionLayoutPanel.RowCount = 1;
            this.zOptionLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.zOptionLayoutPanel.Size = new System.Drawing.Size(761, 30);
            this.zOptionLayoutPanel.TabIndex = 25;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.m_ComboBoxExportType);
            this.panel1.Location = new System.Drawing.Point(466, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(268, 24);
            this.panel1.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Export as type:";
            // 
            // m_ComboBoxExportType
            // 
            this.m_ComboBoxExportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ComboBoxExportType.FormattingEnabled = true;
            this.m_ComboBoxExportType.Location = new System.Drawing.Point(91, 3);
            this.m_ComboBoxExportType.Name = "m_ComboBoxExportType";
            this.m_ComboBoxExportType.Size = new System.Drawing.Size(174, 21);
            this.m_ComboBoxExportType.TabIndex = 1;
            this.m_ComboBoxExportType.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxExportTypeSelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.AutoSize = true;
            this.panel2.Controls.Add(this.m_LabelExportName);
            this.panel2.Controls.Add(this.m_ExportNameTextBox);
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(242, 24);
            this.panel2.TabIndex = 0;
            // 
            // m_LabelExportName
            // 
            this.m_LabelExportName.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_LabelExportName.AutoSize = true;
            this.m_LabelExportName.Location = new System.Drawing.Point(3, 6);
            this.m_LabelExportName.Name = "m_LabelExportName";
            this.m_LabelExportName.Size = new System.Drawing.Size(73, 13);
            this.m_LabelExportName.TabIndex = 0;
            this.m_LabelExportName.Text = "Export name:";
            // 
            // m_ExportNameTextBox
            // 
            this.m_ExportNameTextBox.Location = new System.Drawing.Point(82, 2);
            this.m_ExportNameTextBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_ExportNameTextBox.Name = "m_ExportNameTextBox";
            this.m_ExportNameTextBox.Size = new System.Drawing.Size(157, 21);
            this.m_ExportNameTextBox.TabIndex = 1;
            this.m_ExportNameTextBox.TextChanged += new System.EventHandler(this.OnExportNameChanged);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.m_GroupLabel);
            this.flowLayoutPanel1.Controls.Add(this.m_GroupTextBox);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(251, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(209, 24);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // m_GroupLabel
            // 
            this.m_GroupLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_GroupLabel.AutoSize = true;
            this.m_GroupLabel.Location = new System.Drawing.Point(3, 6);
            this.m_GroupLabel.Name = "m_GroupLabel";
            this.m_GroupLabel.Size = new System.Drawing.Size(40, 13);
            this.m_GroupLabel.TabIndex = 0;
            this.m_GroupLabel.Text = "Group:";
            // 
            // m_GroupTextBox
            // 
            this.m_GroupTextBox.Location = new System.Drawing.Point(49, 2);
            this.m_GroupTextBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_GroupTextBox.Name = "m_GroupTextBox";
            this.m_GroupTextBox.Size = new System.Drawing.Size(157, 21);
            this.m_GroupTextBox.TabIndex = 1;
            this.m_GroupTextBox.TextChanged += new System.EventHandler(this.OnGroupNameChanged);
            // 
            // BoutTaskEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zOptionLayoutPanel);
            this.Controls.Add(this.yButtonsPanel);
            this.Controls.Add(this.m_CaptionsLabel);
            this.Controls.Add(this.m_YGroupListView);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.Name = "BoutTaskEditor";
            this.Size = new System.Drawing.Size(765, 346);
            this.Load += new System.EventHandler(this.OnBoutTaskEditorLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.yButtonsPanel.ResumeLayout(false);
            this.zOptionLayoutPanel.ResumeLayout(false);
            this.zOptionLayoutPanel.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button m_YAddButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox m_CheckBoxCount;
        private System.Windows.Forms.CheckBox m_CheckBoxSD;
        private System.Windows.Forms.CheckBox m_CheckBoxMax;
        private System.Windows.Forms.CheckBox m_CheckBoxMin;
        private System.Windows.Forms.CheckBox m_CheckBoxAvgHgt;
        private System.Windows.Forms.Button m_YEditButton;
        private System.Windows.Forms.Button m_YDeleteButton;
        private System.Windows.Forms.ListView m_YGroupListView;
        private System.Windows.Forms.Label m_CaptionsLabel;
        private System.Windows.Forms.ColumnHeader m_ColumnSensor;
        private System.Windows.Forms.ColumnHeader m_ColumnHead;
        private System.Windows.Forms.FlowLayoutPanel yButtonsPanel;
        private System.Windows.Forms.CheckBox m_CheckBoxIncludeDuration;
        private System.Windows.Forms.TableLayoutPanel zOptionLayoutPanel;
        private System.Windows.Forms.FlowLayoutPanel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox m_ComboBoxExportType;
        private System.Windows.Forms.FlowLayoutPanel panel2;
        private System.Windows.Forms.Label m_LabelExportName;
        private System.Windows.Forms.TextBox m_ExportNameTextBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label m_GroupLabel;
        private System.Windows.Forms.TextBox m_GroupTextBox;
    }
}
