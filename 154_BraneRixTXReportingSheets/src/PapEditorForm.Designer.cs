namespace BraneRix.TXReportingSheets
{
    partial class PapEditorForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PapEditorForm));
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._cancelButton = new System.Windows.Forms.Button();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._dataTabPage = new System.Windows.Forms.TabPage();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._parametersListView = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._optionsPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._summaryRButton = new System.Windows.Forms.RadioButton();
            this._sequenceRButton = new System.Windows.Forms.RadioButton();
            this._okButton = new System.Windows.Forms.Button();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._tabControl.SuspendLayout();
            this._dataTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).BeginInit();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this._optionsPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _cancelButton
            // 
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _tabControl
            // 
            resources.ApplyResources(this._tabControl, "_tabControl");
            this._tabControl.Controls.Add(this._dataTabPage);
            this._tabControl.Controls.Add(this._optionsPage);
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            // 
            // _dataTabPage
            // 
            this._dataTabPage.Controls.Add(this._splitContainer);
            resources.ApplyResources(this._dataTabPage, "_dataTabPage");
            this._dataTabPage.Name = "_dataTabPage";
            this._dataTabPage.UseVisualStyleBackColor = true;
            // 
            // _splitContainer
            // 
            resources.ApplyResources(this._splitContainer, "_splitContainer");
            this._splitContainer.Name = "_splitContainer";
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._parametersListView);
            // 
            // _parametersListView
            // 
            this._parametersListView.AllowDrop = true;
            this._parametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            resources.ApplyResources(this._parametersListView, "_parametersListView");
            this._parametersListView.FullRowSelect = true;
            this._parametersListView.GridLines = true;
            this._parametersListView.HideSelection = false;
            this._parametersListView.MultiSelect = false;
            this._parametersListView.Name = "_parametersListView";
            this._parametersListView.UseCompatibleStateImageBehavior = false;
            this._parametersListView.View = System.Windows.Forms.View.Details;
            this._parametersListView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedParametersIndexChanged);
            this._parametersListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnSelectedParameterDragDrop);
            this._parametersListView.DragOver += new System.Windows.Forms.DragEventHandler(this.OnSelectedParameterDragOver);
            this._parametersListView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSelectedParametersKeyDown);
            this._parametersListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnSelectedParametersMouseDown);
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // _optionsPage
            // 
            this._optionsPage.Controls.Add(this.groupBox1);
            resources.ApplyResources(this._optionsPage, "_optionsPage");
            this._optionsPage.Name = "_optionsPage";
            this._optionsPage.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._summaryRButton);
            this.groupBox1.Controls.Add(this._sequenceRButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _summaryRButton
            // 
            resources.ApplyResources(this._summaryRButton, "_summaryRButton");
            this._summaryRButton.Checked = true;
            this._summaryRButton.Name = "_summaryRButton";
            this._summaryRButton.TabStop = true;
            this._summaryRButton.UseVisualStyleBackColor = true;
            // 
            // _sequenceRButton
            // 
            resources.ApplyResources(this._sequenceRButton, "_sequenceRButton");
            this._sequenceRButton.Name = "_sequenceRButton";
            this._sequenceRButton.UseVisualStyleBackColor = true;
            this._sequenceRButton.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // _okButton
            // 
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.Name = "_okButton";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this._cancelButton);
            this.flowLayoutPanel1.Controls.Add(this._okButton);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // PapEditorForm
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PapEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._tabControl.ResumeLayout(false);
            this._dataTabPage.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this._optionsPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage _dataTabPage;
        private System.Windows.Forms.SplitContainer _splitContainer;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ListView _parametersListView;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.TabPage _optionsPage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _summaryRButton;
        private System.Windows.Forms.RadioButton _sequenceRButton;
    }
}
