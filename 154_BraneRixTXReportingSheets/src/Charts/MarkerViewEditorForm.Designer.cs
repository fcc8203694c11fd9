namespace BraneRix.TXReportingSheets.Charts
{
    partial class MarkerViewEditorForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerViewEditorForm));
            this._showLegendCheckBox = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this._axisHighLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._showAsDuration = new System.Windows.Forms.CheckBox();
            this._axisHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._axisHighUnitLabel = new System.Windows.Forms.Label();
            this._drawBorder = new System.Windows.Forms.CheckBox();
            this._showTimeGrid = new System.Windows.Forms.CheckBox();
            this._showTimeAxis = new System.Windows.Forms.CheckBox();
            this._showValueAxis = new System.Windows.Forms.CheckBox();
            this._showValueTitle = new System.Windows.Forms.CheckBox();
            this._showValueGrid = new System.Windows.Forms.CheckBox();
            this._groupTypesTogetherCheckBox = new System.Windows.Forms.CheckBox();
            this._unCheckAllLink = new System.Windows.Forms.LinkLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this._eventTreeView = new BraneRix.UI.Forms.TriStateTreeViewPlain();
            this._searchBox = new BraneRix.UI.Forms.SearchBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this._selectPeriodCombo = new BraneRix.UI.Forms.Controls.SelectPeriodCombo();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // _showLegendCheckBox
            // 
            resources.ApplyResources(this._showLegendCheckBox, "_showLegendCheckBox");
            this.flowLayoutPanel1.SetFlowBreak(this._showLegendCheckBox, true);
            this._showLegendCheckBox.Name = "_showLegendCheckBox";
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._cancelButton);
            this.flowLayoutPanel2.Controls.Add(this._okButton);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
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
            // _axisHighLabel
            // 
            resources.ApplyResources(this._axisHighLabel, "_axisHighLabel");
            this._axisHighLabel.Name = "_axisHighLabel";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._showAsDuration);
            this.flowLayoutPanel1.Controls.Add(this._axisHighLabel);
            this.flowLayoutPanel1.Controls.Add(this._axisHighTextBox);
            this.flowLayoutPanel1.Controls.Add(this._axisHighUnitLabel);
            this.flowLayoutPanel1.Controls.Add(this._drawBorder);
            this.flowLayoutPanel1.Controls.Add(this._showTimeGrid);
            this.flowLayoutPanel1.Controls.Add(this._showTimeAxis);
            this.flowLayoutPanel1.Controls.Add(this._showValueAxis);
            this.flowLayoutPanel1.Controls.Add(this._showValueTitle);
            this.flowLayoutPanel1.Controls.Add(this._showValueGrid);
            this.flowLayoutPanel1.Controls.Add(this._groupTypesTogetherCheckBox);
            this.flowLayoutPanel1.Controls.Add(this._showLegendCheckBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _showAsDuration
            // 
            resources.ApplyResources(this._showAsDuration, "_showAsDuration");
            this._showAsDuration.Name = "_showAsDuration";
            this._showAsDuration.UseVisualStyleBackColor = true;
            this._showAsDuration.CheckedChanged += new System.EventHandler(this._showAsDuration_CheckedChanged);
            // 
            // _axisHighTextBox
            // 
            resources.ApplyResources(this._axisHighTextBox, "_axisHighTextBox");
            this._axisHighTextBox.Name = "_axisHighTextBox";
            this._axisHighTextBox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            // 
            // _axisHighUnitLabel
            // 
            resources.ApplyResources(this._axisHighUnitLabel, "_axisHighUnitLabel");
            this.flowLayoutPanel1.SetFlowBreak(this._axisHighUnitLabel, true);
            this._axisHighUnitLabel.Name = "_axisHighUnitLabel";
            // 
            // _drawBorder
            // 
            resources.ApplyResources(this._drawBorder, "_drawBorder");
            this.flowLayoutPanel1.SetFlowBreak(this._drawBorder, true);
            this._drawBorder.Name = "_drawBorder";
            this._drawBorder.UseVisualStyleBackColor = true;
            // 
            // _showTimeGrid
            // 
            resources.ApplyResources(this._showTimeGrid, "_showTimeGrid");
            this.flowLayoutPanel1.SetFlowBreak(this._showTimeGrid, true);
            this._showTimeGrid.Name = "_showTimeGrid";
            this._showTimeGrid.UseVisualStyleBackColor = true;
            // 
            // _showTimeAxis
            // 
            resources.ApplyResources(this._showTimeAxis, "_showTimeAxis");
            this.flowLayoutPanel1.SetFlowBreak(this._showTimeAxis, true);
            this._showTimeAxis.Name = "_showTimeAxis";
            this._showTimeAxis.UseVisualStyleBackColor = true;
            // 
            // _showValueAxis
            // 
            resources.ApplyResources(this._showValueAxis, "_showValueAxis");
            this.flowLayoutPanel1.SetFlowBreak(this._showValueAxis, true);
            this._showValueAxis.Name = "_showValueAxis";
            this._showValueAxis.UseVisualStyleBackColor = true;
            this._showValueAxis.CheckedChanged += new System.EventHandler(this._showValueAxis_CheckedChanged);
            // 
            // _showValueTitle
            // 
            resources.ApplyResources(this._showValueTitle, "_showValueTitle");
            this.flowLayoutPanel1.SetFlowBreak(this._showValueTitle, true);
            this._showValueTitle.Name = "_showValueTitle";
            this._showValueTitle.UseVisualStyleBackColor = true;
            // 
            // _showValueGrid
            // 
            resources.ApplyResources(this._showValueGrid, "_showValueGrid");
            this.flowLayoutPanel1.SetFlowBreak(this._showValueGrid, true);
            this._showValueGrid.Name = "_showValueGrid";
            this._showValueGrid.UseVisualStyleBackColor = true;
            // 
            // _groupTypesTogetherCheckBox
            // 
            resources.ApplyResources(this._groupTypesTogetherCheckBox, "_groupTypesTogetherCheckBox");
            this.flowLayoutPanel1.SetFlowBreak(this._groupTypesTogetherCheckBox, true);
            this._groupTypesTogetherCheckBox.Name = "_groupTypesTogetherCheckBox";
            this._groupTypesTogetherCheckBox.UseVisualStyleBackColor = true;
            this._groupTypesTogetherCheckBox.CheckedChanged += new System.EventHandler(this._groupTypesTogetherCheckBox_CheckedChanged);
            // 
            // _unCheckAllLink
            // 
            resources.ApplyResources(this._unCheckAllLink, "_unCheckAllLink");
            this._unCheckAllLink.Name = "_unCheckAllLink";
            this._unCheckAllLink.TabStop = true;
            this._unCheckAllLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._unCheckAllLink_LinkClicked);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this._unCheckAllLink);
            this.tabPage1.Controls.Add(this._eventTreeView);
            this.tabPage1.Controls.Add(this._searchBox);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // _eventTreeView
            // 
            resources.ApplyResources(this._eventTreeView, "_eventTreeView");
            this._eventTreeView.Name = "_eventTreeView";
            // 
            // _searchBox
            // 
            this._searchBox.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this._searchBox, "_searchBox");
            this._searchBox.Name = "_searchBox";
            this._searchBox.SearchTerm = "";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this._selectPeriodCombo);
            this.tabPage2.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _selectPeriodCombo
            // 
            this._selectPeriodCombo.BackColor = System.Drawing.SystemColors.Control;
            this._selectPeriodCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._selectPeriodCombo.FormattingEnabled = true;
            resources.ApplyResources(this._selectPeriodCombo, "_selectPeriodCombo");
            this._selectPeriodCombo.Name = "_selectPeriodCombo";
            // 
            // MarkerViewEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.flowLayoutPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MarkerViewEditorForm";
            this.Load += new System.EventHandler(this.OnLoadStuff);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.CheckBox _showLegendCheckBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label _axisHighLabel;
        private UI.Forms.Controls.NumericTextBox _axisHighTextBox;
        private System.Windows.Forms.Label _axisHighUnitLabel;
        private System.Windows.Forms.CheckBox _drawBorder;
        private System.Windows.Forms.CheckBox _showValueTitle;
        private System.Windows.Forms.CheckBox _showValueGrid;
        private System.Windows.Forms.CheckBox _showTimeGrid;
        private System.Windows.Forms.CheckBox _showTimeAxis;
        private System.Windows.Forms.CheckBox _showValueAxis;
        private System.Windows.Forms.LinkLabel _unCheckAllLink;
        private System.Windows.Forms.CheckBox _groupTypesTogetherCheckBox;
        private System.Windows.Forms.CheckBox _showAsDuration;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private UI.Forms.TriStateTreeViewPlain _eventTreeView;
        private UI.Forms.SearchBox _searchBox;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label1;
        private UI.Forms.Controls.SelectPeriodCombo _selectPeriodCombo;
    }
}
