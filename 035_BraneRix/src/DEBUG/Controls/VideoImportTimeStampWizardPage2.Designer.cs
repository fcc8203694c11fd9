namespace BraneRix.DEBUG.Controls
{
    partial class VideoImportTimeStampWizardPage2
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoImportTimeStampWizardPage2));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this._offsetTextbox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._startDatePicker = new System.Windows.Forms.DateTimePicker();
            this._offsetRadioButton = new System.Windows.Forms.RadioButton();
            this._fixedTimeRadioButton = new System.Windows.Forms.RadioButton();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._videoFilesListView = new System.Windows.Forms.ListView();
            this._fileNameHeader = new System.Windows.Forms.ColumnHeader();
            this._durationHeader = new System.Windows.Forms.ColumnHeader();
            this._startTimeHeader = new System.Windows.Forms.ColumnHeader();
            this._channelNumberHeader = new System.Windows.Forms.ColumnHeader();
            this._partNumberHeader = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._moveDownLinkLabel = new System.Windows.Forms.LinkLabel();
            this._moveUpLinkLabel = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this._offsetTextbox);
            this.groupBox1.Controls.Add(this._startDatePicker);
            this.groupBox1.Controls.Add(this._offsetRadioButton);
            this.groupBox1.Controls.Add(this._fixedTimeRadioButton);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _offsetTextbox
            // 
            resources.ApplyResources(this._offsetTextbox, "_offsetTextbox");
            this._offsetTextbox.Name = "_offsetTextbox";
            this._offsetTextbox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._offsetTextbox.Validating += new System.ComponentModel.CancelEventHandler(this._offsetTextbox_Validating);
            // 
            // _startDatePicker
            // 
            resources.ApplyResources(this._startDatePicker, "_startDatePicker");
            this._startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._startDatePicker.Name = "_startDatePicker";
            this._startDatePicker.ShowUpDown = true;
            this._startDatePicker.Validating += new System.ComponentModel.CancelEventHandler(this._startDatePicker_Validating);
            // 
            // _offsetRadioButton
            // 
            resources.ApplyResources(this._offsetRadioButton, "_offsetRadioButton");
            this._offsetRadioButton.Name = "_offsetRadioButton";
            this._offsetRadioButton.TabStop = true;
            this._offsetRadioButton.UseVisualStyleBackColor = true;
            this._offsetRadioButton.CheckedChanged += new System.EventHandler(this._offsetRadioButton_CheckedChanged);
            // 
            // _fixedTimeRadioButton
            // 
            resources.ApplyResources(this._fixedTimeRadioButton, "_fixedTimeRadioButton");
            this._fixedTimeRadioButton.Name = "_fixedTimeRadioButton";
            this._fixedTimeRadioButton.TabStop = true;
            this._fixedTimeRadioButton.UseVisualStyleBackColor = true;
            this._fixedTimeRadioButton.CheckedChanged += new System.EventHandler(this._fixedTimeRadioButton_CheckedChanged);
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _videoFilesListView
            // 
            resources.ApplyResources(this._videoFilesListView, "_videoFilesListView");
            this._videoFilesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._fileNameHeader,
            this._durationHeader,
            this._startTimeHeader,
            this._channelNumberHeader,
            this._partNumberHeader});
            this._videoFilesListView.FullRowSelect = true;
            this._videoFilesListView.GridLines = true;
            this._videoFilesListView.HideSelection = false;
            this._videoFilesListView.MultiSelect = false;
            this._videoFilesListView.Name = "_videoFilesListView";
            this._videoFilesListView.ShowGroups = false;
            this._videoFilesListView.UseCompatibleStateImageBehavior = false;
            this._videoFilesListView.View = System.Windows.Forms.View.Details;
            this._videoFilesListView.SelectedIndexChanged += new System.EventHandler(this._videoFilesListView_SelectedIndexChanged);
            // 
            // _fileNameHeader
            // 
            resources.ApplyResources(this._fileNameHeader, "_fileNameHeader");
            // 
            // _durationHeader
            // 
            resources.ApplyResources(this._durationHeader, "_durationHeader");
            // 
            // _startTimeHeader
            // 
            resources.ApplyResources(this._startTimeHeader, "_startTimeHeader");
            // 
            // _channelNumberHeader
            // 
            resources.ApplyResources(this._channelNumberHeader, "_channelNumberHeader");
            // 
            // _partNumberHeader
            // 
            resources.ApplyResources(this._partNumberHeader, "_partNumberHeader");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._moveDownLinkLabel);
            this.flowLayoutPanel1.Controls.Add(this._moveUpLinkLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _moveDownLinkLabel
            // 
            resources.ApplyResources(this._moveDownLinkLabel, "_moveDownLinkLabel");
            this._moveDownLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._moveDownLinkLabel.LinkColor = System.Drawing.Color.SteelBlue;
            this._moveDownLinkLabel.Name = "_moveDownLinkLabel";
            this._moveDownLinkLabel.TabStop = true;
            this._moveDownLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._moveDownLinkLabel_LinkClicked);
            // 
            // _moveUpLinkLabel
            // 
            resources.ApplyResources(this._moveUpLinkLabel, "_moveUpLinkLabel");
            this._moveUpLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._moveUpLinkLabel.LinkColor = System.Drawing.Color.SteelBlue;
            this._moveUpLinkLabel.Name = "_moveUpLinkLabel";
            this._moveUpLinkLabel.TabStop = true;
            this._moveUpLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._moveUpLinkLabel_LinkClicked);
            // 
            // VideoImportTimeStampWizardPage2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this._videoFilesListView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "VideoImportTimeStampWizardPage2";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private BraneRix.UI.Forms.Controls.NumericTextBox _offsetTextbox;
        private System.Windows.Forms.DateTimePicker _startDatePicker;
        private System.Windows.Forms.RadioButton _offsetRadioButton;
        private System.Windows.Forms.RadioButton _fixedTimeRadioButton;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.ListView _videoFilesListView;
        private System.Windows.Forms.ColumnHeader _fileNameHeader;
        private System.Windows.Forms.ColumnHeader _durationHeader;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel _moveDownLinkLabel;
        private System.Windows.Forms.LinkLabel _moveUpLinkLabel;
        private System.Windows.Forms.ColumnHeader _startTimeHeader;
        private System.Windows.Forms.ColumnHeader _channelNumberHeader;
        private System.Windows.Forms.ColumnHeader _partNumberHeader;
    }
}
