using BraneRix.ComponentModel.ViewModels;
namespace BraneRix.DEBUG.Controls
{
    partial class VideoImportTimeStampWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoImportTimeStampWizardPage));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this._offsetTextbox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._startDatePicker = new System.Windows.Forms.DateTimePicker();
            this._offsetRadioButton = new System.Windows.Forms.RadioButton();
            this._fixedTimeRadioButton = new System.Windows.Forms.RadioButton();
            this._automaticRadioButton = new System.Windows.Forms.RadioButton();
            this._videoFilesGridView = new System.Windows.Forms.DataGridView();
            this.VideoFileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ChannelNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PartNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._videoFilesGridView)).BeginInit();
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
            this.groupBox1.Controls.Add(this._automaticRadioButton);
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
            this._offsetTextbox.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Integer;
            // 
            // _startDatePicker
            // 
            resources.ApplyResources(this._startDatePicker, "_startDatePicker");
            this._startDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this._startDatePicker.Name = "_startDatePicker";
            this._startDatePicker.ShowUpDown = true;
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
            // _automaticRadioButton
            // 
            resources.ApplyResources(this._automaticRadioButton, "_automaticRadioButton");
            this._automaticRadioButton.Name = "_automaticRadioButton";
            this._automaticRadioButton.TabStop = true;
            this._automaticRadioButton.UseVisualStyleBackColor = true;
            this._automaticRadioButton.CheckedChanged += new System.EventHandler(this._automaticRadioButton_CheckedChanged);
            // 
            // _videoFilesGridView
            // 
            this._videoFilesGridView.AllowUserToAddRows = false;
            this._videoFilesGridView.AllowUserToDeleteRows = false;
            this._videoFilesGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._videoFilesGridView, "_videoFilesGridView");
            this._videoFilesGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._videoFilesGridView.BackgroundColor = System.Drawing.Color.White;
            this._videoFilesGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._videoFilesGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.VideoFileName,
            this.ChannelNumber,
            this.PartNumber});
            this._videoFilesGridView.Name = "_videoFilesGridView";
            this._videoFilesGridView.RowHeadersVisible = false;
            this._videoFilesGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._videoFilesGridView.ShowEditingIcon = false;
            this._videoFilesGridView.ShowRowErrors = false;
            // 
            // VideoFileName
            // 
            this.VideoFileName.FillWeight = 200F;
            resources.ApplyResources(this.VideoFileName, "VideoFileName");
            this.VideoFileName.Name = "VideoFileName";
            this.VideoFileName.ReadOnly = true;
            // 
            // ChannelNumber
            // 
            resources.ApplyResources(this.ChannelNumber, "ChannelNumber");
            this.ChannelNumber.Name = "ChannelNumber";
            this.ChannelNumber.ReadOnly = true;
            // 
            // PartNumber
            // 
            resources.ApplyResources(this.PartNumber, "PartNumber");
            this.PartNumber.Name = "PartNumber";
            this.PartNumber.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // VideoImportTimeStampWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._videoFilesGridView);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "VideoImportTimeStampWizardPage";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._videoFilesGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _automaticRadioButton;
        private System.Windows.Forms.Label label2;
        private BraneRix.UI.Forms.Controls.NumericTextBox _offsetTextbox;
        private System.Windows.Forms.DateTimePicker _startDatePicker;
        private System.Windows.Forms.RadioButton _offsetRadioButton;
        private System.Windows.Forms.RadioButton _fixedTimeRadioButton;
        private System.Windows.Forms.DataGridView _videoFilesGridView;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn VideoFileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ChannelNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn PartNumber;
    }
}
