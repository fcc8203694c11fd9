namespace BraneRix.Devices.AlsaVia
{
    partial class SubjectInfoWizardPage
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
            System.Windows.Forms.Label label2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubjectInfoWizardPage));
            this._heightTextBox = new System.Windows.Forms.TextBox();
            this._heightUnitLabel = new System.Windows.Forms.Label();
            this._weightTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._bmiLabelValue = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._femaleGender = new System.Windows.Forms.RadioButton();
            this._maleGender = new System.Windows.Forms.RadioButton();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._notes = new System.Windows.Forms.TextBox();
            this._notesGroupBox = new System.Windows.Forms.GroupBox();
            this._groupBox = new System.Windows.Forms.GroupBox();
            this._lastNameTextBox = new System.Windows.Forms.TextBox();
            this._firstNameTextBox = new System.Windows.Forms.TextBox();
            this._idTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._dateOfBirthGroupBox = new System.Windows.Forms.GroupBox();
            this._dateOfBirth = new System.Windows.Forms.DateTimePicker();
            this._dateOfBirthRadio = new System.Windows.Forms.RadioButton();
            this._dateBirthNA = new System.Windows.Forms.RadioButton();
            this._bodyMetrics = new System.Windows.Forms.GroupBox();
            this._weightUnitLabel = new System.Windows.Forms.Label();
            this._beforeFinishingLabel = new System.Windows.Forms.Label();
            this._editInfo = new System.Windows.Forms.LinkLabel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this._tagsTextBox = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._addFilesLinkLabel = new System.Windows.Forms.LinkLabel();
            this._changeDevicePinLinkLabel = new System.Windows.Forms.LinkLabel();
            label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label firstNameLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this._notesGroupBox.SuspendLayout();
            this._groupBox.SuspendLayout();
            this._dateOfBirthGroupBox.SuspendLayout();
            this._bodyMetrics.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // firstNameLabel
            // 
            resources.ApplyResources(firstNameLabel, "firstNameLabel");
            firstNameLabel.Name = "firstNameLabel";
            // 
            // _heightTextBox
            // 
            resources.ApplyResources(this._heightTextBox, "_heightTextBox");
            this._heightTextBox.Name = "_heightTextBox";
            this._heightTextBox.TextChanged += new System.EventHandler(this.OnHeightTextChanged);
            // 
            // _heightUnitLabel
            // 
            resources.ApplyResources(this._heightUnitLabel, "_heightUnitLabel");
            this._heightUnitLabel.Name = "_heightUnitLabel";
            // 
            // _weightTextBox
            // 
            resources.ApplyResources(this._weightTextBox, "_weightTextBox");
            this._weightTextBox.Name = "_weightTextBox";
            this._weightTextBox.TextChanged += new System.EventHandler(this.OnWeightTextChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // _bmiLabelValue
            // 
            resources.ApplyResources(this._bmiLabelValue, "_bmiLabelValue");
            this._bmiLabelValue.Name = "_bmiLabelValue";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._femaleGender);
            this.groupBox1.Controls.Add(this._maleGender);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _femaleGender
            // 
            resources.ApplyResources(this._femaleGender, "_femaleGender");
            this._femaleGender.Name = "_femaleGender";
            this._femaleGender.UseVisualStyleBackColor = true;
            // 
            // _maleGender
            // 
            resources.ApplyResources(this._maleGender, "_maleGender");
            this._maleGender.Checked = true;
            this._maleGender.Name = "_maleGender";
            this._maleGender.TabStop = true;
            this._maleGender.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // _notes
            // 
            this._notes.AcceptsReturn = true;
            this._notes.AcceptsTab = true;
            resources.ApplyResources(this._notes, "_notes");
            this._notes.Name = "_notes";
            // 
            // _notesGroupBox
            // 
            resources.ApplyResources(this._notesGroupBox, "_notesGroupBox");
            this._notesGroupBox.Controls.Add(this._notes);
            this._notesGroupBox.Name = "_notesGroupBox";
            this._notesGroupBox.TabStop = false;
            // 
            // _groupBox
            // 
            this._groupBox.Controls.Add(label4);
            this._groupBox.Controls.Add(firstNameLabel);
            this._groupBox.Controls.Add(this._lastNameTextBox);
            this._groupBox.Controls.Add(this._firstNameTextBox);
            this._groupBox.Controls.Add(this._idTextBox);
            this._groupBox.Controls.Add(label2);
            resources.ApplyResources(this._groupBox, "_groupBox");
            this._groupBox.Name = "_groupBox";
            this._groupBox.TabStop = false;
            // 
            // _lastNameTextBox
            // 
            resources.ApplyResources(this._lastNameTextBox, "_lastNameTextBox");
            this._lastNameTextBox.Name = "_lastNameTextBox";
            // 
            // _firstNameTextBox
            // 
            resources.ApplyResources(this._firstNameTextBox, "_firstNameTextBox");
            this._firstNameTextBox.Name = "_firstNameTextBox";
            this._firstNameTextBox.TextChanged += new System.EventHandler(this.OnFirstNameTextChnaged);
            // 
            // _idTextBox
            // 
            resources.ApplyResources(this._idTextBox, "_idTextBox");
            this._idTextBox.Name = "_idTextBox";
            this._idTextBox.TextChanged += new System.EventHandler(this.OnIDTextChanged);
            this._idTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._idTextBox_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _dateOfBirthGroupBox
            // 
            this._dateOfBirthGroupBox.Controls.Add(this._dateOfBirth);
            this._dateOfBirthGroupBox.Controls.Add(this._dateOfBirthRadio);
            this._dateOfBirthGroupBox.Controls.Add(this._dateBirthNA);
            resources.ApplyResources(this._dateOfBirthGroupBox, "_dateOfBirthGroupBox");
            this._dateOfBirthGroupBox.Name = "_dateOfBirthGroupBox";
            this._dateOfBirthGroupBox.TabStop = false;
            // 
            // _dateOfBirth
            // 
            resources.ApplyResources(this._dateOfBirth, "_dateOfBirth");
            this._dateOfBirth.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._dateOfBirth.Name = "_dateOfBirth";
            this._dateOfBirth.ValueChanged += new System.EventHandler(this._dateOfBirth_ValueChanged);
            // 
            // _dateOfBirthRadio
            // 
            resources.ApplyResources(this._dateOfBirthRadio, "_dateOfBirthRadio");
            this._dateOfBirthRadio.Name = "_dateOfBirthRadio";
            this._dateOfBirthRadio.UseVisualStyleBackColor = true;
            this._dateOfBirthRadio.CheckedChanged += new System.EventHandler(this._dateOfBirthRadio_CheckedChanged);
            // 
            // _dateBirthNA
            // 
            resources.ApplyResources(this._dateBirthNA, "_dateBirthNA");
            this._dateBirthNA.Checked = true;
            this._dateBirthNA.Name = "_dateBirthNA";
            this._dateBirthNA.TabStop = true;
            this._dateBirthNA.UseVisualStyleBackColor = true;
            this._dateBirthNA.CheckedChanged += new System.EventHandler(this._dateBirthNA_CheckedChanged);
            // 
            // _bodyMetrics
            // 
            this._bodyMetrics.Controls.Add(this.label1);
            this._bodyMetrics.Controls.Add(this._weightUnitLabel);
            this._bodyMetrics.Controls.Add(this._heightTextBox);
            this._bodyMetrics.Controls.Add(this._heightUnitLabel);
            this._bodyMetrics.Controls.Add(this._weightTextBox);
            this._bodyMetrics.Controls.Add(this.label8);
            this._bodyMetrics.Controls.Add(this.label9);
            this._bodyMetrics.Controls.Add(this._bmiLabelValue);
            resources.ApplyResources(this._bodyMetrics, "_bodyMetrics");
            this._bodyMetrics.Name = "_bodyMetrics";
            this._bodyMetrics.TabStop = false;
            // 
            // _weightUnitLabel
            // 
            resources.ApplyResources(this._weightUnitLabel, "_weightUnitLabel");
            this._weightUnitLabel.Name = "_weightUnitLabel";
            // 
            // _beforeFinishingLabel
            // 
            resources.ApplyResources(this._beforeFinishingLabel, "_beforeFinishingLabel");
            this._beforeFinishingLabel.BackColor = System.Drawing.SystemColors.Info;
            this._beforeFinishingLabel.ForeColor = System.Drawing.SystemColors.GrayText;
            this._beforeFinishingLabel.Name = "_beforeFinishingLabel";
            // 
            // _editInfo
            // 
            resources.ApplyResources(this._editInfo, "_editInfo");
            this._editInfo.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._editInfo.LinkColor = System.Drawing.Color.FromArgb(87, 171, 237);
            this._editInfo.Name = "_editInfo";
            this._editInfo.TabStop = true;
            this._editInfo.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnEditInfo);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this._tagsTextBox);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.label3.Name = "label3";
            // 
            // _tagsTextBox
            // 
            resources.ApplyResources(this._tagsTextBox, "_tagsTextBox");
            this._tagsTextBox.Name = "_tagsTextBox";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._editInfo);
            this.flowLayoutPanel1.Controls.Add(this._addFilesLinkLabel);
            this.flowLayoutPanel1.Controls.Add(this._changeDevicePinLinkLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _addFilesLinkLabel
            // 
            resources.ApplyResources(this._addFilesLinkLabel, "_addFilesLinkLabel");
            this._addFilesLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._addFilesLinkLabel.LinkColor = System.Drawing.Color.FromArgb(87, 171, 237);
            this._addFilesLinkLabel.Name = "_addFilesLinkLabel";
            this._addFilesLinkLabel.TabStop = true;
            this._addFilesLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._addFilesLinkLabel_LinkClicked);
            // 
            // _changeDevicePinLinkLabel
            // 
            resources.ApplyResources(this._changeDevicePinLinkLabel, "_changeDevicePinLinkLabel");
            this._changeDevicePinLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this._changeDevicePinLinkLabel.LinkColor = System.Drawing.Color.FromArgb(87, 171, 237);
            this._changeDevicePinLinkLabel.Name = "_changeDevicePinLinkLabel";
            this._changeDevicePinLinkLabel.TabStop = true;
            this._changeDevicePinLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._changeDevicePinLinkLabel_LinkClicked);
            // 
            // SubjectInfoWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this._beforeFinishingLabel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._notesGroupBox);
            this.Controls.Add(this._groupBox);
            this.Controls.Add(this._dateOfBirthGroupBox);
            this.Controls.Add(this._bodyMetrics);
            this.Name = "SubjectInfoWizardPage";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this._notesGroupBox.ResumeLayout(false);
            this._notesGroupBox.PerformLayout();
            this._groupBox.ResumeLayout(false);
            this._groupBox.PerformLayout();
            this._dateOfBirthGroupBox.ResumeLayout(false);
            this._dateOfBirthGroupBox.PerformLayout();
            this._bodyMetrics.ResumeLayout(false);
            this._bodyMetrics.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox _heightTextBox;
        private System.Windows.Forms.Label _heightUnitLabel;
        private System.Windows.Forms.TextBox _weightTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label _bmiLabelValue;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _maleGender;
        private System.Windows.Forms.RadioButton _femaleGender;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.GroupBox _notesGroupBox;
        private System.Windows.Forms.TextBox _notes;
        private System.Windows.Forms.GroupBox _groupBox;
        private System.Windows.Forms.TextBox _idTextBox;
        private System.Windows.Forms.GroupBox _dateOfBirthGroupBox;
        private System.Windows.Forms.RadioButton _dateBirthNA;
        private System.Windows.Forms.DateTimePicker _dateOfBirth;
        private System.Windows.Forms.RadioButton _dateOfBirthRadio;
        private System.Windows.Forms.GroupBox _bodyMetrics;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _weightUnitLabel;
        private System.Windows.Forms.Label _beforeFinishingLabel;
        private System.Windows.Forms.LinkLabel _editInfo;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _tagsTextBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.LinkLabel _addFilesLinkLabel;
        private System.Windows.Forms.TextBox _lastNameTextBox;
        private System.Windows.Forms.TextBox _firstNameTextBox;
        private System.Windows.Forms.LinkLabel _changeDevicePinLinkLabel;
    }
}
