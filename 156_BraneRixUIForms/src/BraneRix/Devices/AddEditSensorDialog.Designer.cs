namespace BraneRix.Devices
{
    partial class AddEditSensorDialog
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddEditSensorDialog));
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            this._patientSensorButton = new System.Windows.Forms.RadioButton();
            this._auxilarySensorButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this._sensorLocationComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this._nameTextBox = new System.Windows.Forms.TextBox();
            this._categoryTextBox = new System.Windows.Forms.TextBox();
            this._unitTextBox = new System.Windows.Forms.TextBox();
            this._functionTextBox = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._allowedSamplingRateLowComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this._allowedSamplingRateHighComboBox = new System.Windows.Forms.ComboBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._defaultSamplingRateComboBox = new System.Windows.Forms.ComboBox();
            this._requiresDCCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._signalTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this._descriptionTExtbox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this._labelTextBox = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this._powerSourceAmplitude = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this._isBipolarCheckBox = new System.Windows.Forms.CheckBox();
            this._isRespiratoryCheckBox = new System.Windows.Forms.CheckBox();
            this.label17 = new System.Windows.Forms.Label();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this._powerSourceTypeComboBox = new System.Windows.Forms.ComboBox();
            this._impedanceCheckCheckBox = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel7.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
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
            this._okButton.Click += new System.EventHandler(this._okButton_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel7, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._sensorLocationComboBox, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this._nameTextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this._categoryTextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this._unitTextBox, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this._functionTextBox, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this._requiresDCCheckBox, 1, 14);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label14, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this._descriptionTExtbox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label15, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this._labelTextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label16, 0, 16);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel5, 1, 16);
            this.tableLayoutPanel1.Controls.Add(this._isBipolarCheckBox, 1, 12);
            this.tableLayoutPanel1.Controls.Add(this._isRespiratoryCheckBox, 1, 13);
            this.tableLayoutPanel1.Controls.Add(this.label17, 0, 15);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel6, 1, 15);
            this.tableLayoutPanel1.Controls.Add(this._impedanceCheckCheckBox, 1, 11);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanel7
            // 
            resources.ApplyResources(this.flowLayoutPanel7, "flowLayoutPanel7");
            this.flowLayoutPanel7.Controls.Add(this._patientSensorButton);
            this.flowLayoutPanel7.Controls.Add(this._auxilarySensorButton);
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";
            // 
            // _patientSensorButton
            // 
            resources.ApplyResources(this._patientSensorButton, "_patientSensorButton");
            this._patientSensorButton.Checked = true;
            this._patientSensorButton.Name = "_patientSensorButton";
            this._patientSensorButton.TabStop = true;
            this._patientSensorButton.UseVisualStyleBackColor = true;
            this._patientSensorButton.CheckedChanged += new System.EventHandler(this._patientSensorButton_CheckedChanged);
            // 
            // _auxilarySensorButton
            // 
            resources.ApplyResources(this._auxilarySensorButton, "_auxilarySensorButton");
            this._auxilarySensorButton.Name = "_auxilarySensorButton";
            this._auxilarySensorButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _sensorLocationComboBox
            // 
            resources.ApplyResources(this._sensorLocationComboBox, "_sensorLocationComboBox");
            this._sensorLocationComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._sensorLocationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._sensorLocationComboBox.Name = "_sensorLocationComboBox";
            this._sensorLocationComboBox.SelectedIndexChanged += new System.EventHandler(this._sensorLocationComboBox_SelectedIndexChanged);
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
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // _nameTextBox
            // 
            resources.ApplyResources(this._nameTextBox, "_nameTextBox");
            this._nameTextBox.Name = "_nameTextBox";
            this._nameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // _categoryTextBox
            // 
            resources.ApplyResources(this._categoryTextBox, "_categoryTextBox");
            this._categoryTextBox.Name = "_categoryTextBox";
            // 
            // _unitTextBox
            // 
            resources.ApplyResources(this._unitTextBox, "_unitTextBox");
            this._unitTextBox.Name = "_unitTextBox";
            // 
            // _functionTextBox
            // 
            resources.ApplyResources(this._functionTextBox, "_functionTextBox");
            this._functionTextBox.Name = "_functionTextBox";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._allowedSamplingRateLowComboBox);
            this.flowLayoutPanel1.Controls.Add(this.label11);
            this.flowLayoutPanel1.Controls.Add(this._allowedSamplingRateHighComboBox);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _allowedSamplingRateLowComboBox
            // 
            resources.ApplyResources(this._allowedSamplingRateLowComboBox, "_allowedSamplingRateLowComboBox");
            this._allowedSamplingRateLowComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._allowedSamplingRateLowComboBox.FormattingEnabled = true;
            this._allowedSamplingRateLowComboBox.Name = "_allowedSamplingRateLowComboBox";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // _allowedSamplingRateHighComboBox
            // 
            resources.ApplyResources(this._allowedSamplingRateHighComboBox, "_allowedSamplingRateHighComboBox");
            this._allowedSamplingRateHighComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._allowedSamplingRateHighComboBox.FormattingEnabled = true;
            this._allowedSamplingRateHighComboBox.Name = "_allowedSamplingRateHighComboBox";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._defaultSamplingRateComboBox);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _defaultSamplingRateComboBox
            // 
            resources.ApplyResources(this._defaultSamplingRateComboBox, "_defaultSamplingRateComboBox");
            this._defaultSamplingRateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._defaultSamplingRateComboBox.FormattingEnabled = true;
            this._defaultSamplingRateComboBox.Name = "_defaultSamplingRateComboBox";
            // 
            // _requiresDCCheckBox
            // 
            resources.ApplyResources(this._requiresDCCheckBox, "_requiresDCCheckBox");
            this._requiresDCCheckBox.Name = "_requiresDCCheckBox";
            this._requiresDCCheckBox.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this._signalTypeComboBox, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _signalTypeComboBox
            // 
            resources.ApplyResources(this._signalTypeComboBox, "_signalTypeComboBox");
            this._signalTypeComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this._signalTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._signalTypeComboBox.Name = "_signalTypeComboBox";
            this._signalTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._signalTypeComboBox_SelectedIndexChanged);
            this._signalTypeComboBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // _descriptionTExtbox
            // 
            resources.ApplyResources(this._descriptionTExtbox, "_descriptionTExtbox");
            this._descriptionTExtbox.Name = "_descriptionTExtbox";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // _labelTextBox
            // 
            resources.ApplyResources(this._labelTextBox, "_labelTextBox");
            this._labelTextBox.Name = "_labelTextBox";
            this._labelTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // flowLayoutPanel5
            // 
            resources.ApplyResources(this.flowLayoutPanel5, "flowLayoutPanel5");
            this.flowLayoutPanel5.Controls.Add(this._powerSourceAmplitude);
            this.flowLayoutPanel5.Controls.Add(this.label18);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            // 
            // _powerSourceAmplitude
            // 
            resources.ApplyResources(this._powerSourceAmplitude, "_powerSourceAmplitude");
            this._powerSourceAmplitude.Name = "_powerSourceAmplitude";
            this._powerSourceAmplitude.Type = Lorvitor.ApplicationModel.ViewModels.NumericType.Floating;
            this._powerSourceAmplitude.Validating += new System.ComponentModel.CancelEventHandler(this._powerSourceAmplitude_Validating);
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // _isBipolarCheckBox
            // 
            resources.ApplyResources(this._isBipolarCheckBox, "_isBipolarCheckBox");
            this._isBipolarCheckBox.Name = "_isBipolarCheckBox";
            this._isBipolarCheckBox.UseVisualStyleBackColor = true;
            // 
            // _isRespiratoryCheckBox
            // 
            resources.ApplyResources(this._isRespiratoryCheckBox, "_isRespiratoryCheckBox");
            this._isRespiratoryCheckBox.Name = "_isRespiratoryCheckBox";
            this._isRespiratoryCheckBox.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // flowLayoutPanel6
            // 
            resources.ApplyResources(this.flowLayoutPanel6, "flowLayoutPanel6");
            this.flowLayoutPanel6.Controls.Add(this._powerSourceTypeComboBox);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            // 
            // _powerSourceTypeComboBox
            // 
            resources.ApplyResources(this._powerSourceTypeComboBox, "_powerSourceTypeComboBox");
            this._powerSourceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._powerSourceTypeComboBox.FormattingEnabled = true;
            this._powerSourceTypeComboBox.Name = "_powerSourceTypeComboBox";
            this._powerSourceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this._powerSourceTypeComboBox_SelectedIndexChanged);
            // 
            // _impedanceCheckCheckBox
            // 
            resources.ApplyResources(this._impedanceCheckCheckBox, "_impedanceCheckCheckBox");
            this._impedanceCheckCheckBox.Name = "_impedanceCheckCheckBox";
            this._impedanceCheckCheckBox.UseVisualStyleBackColor = true;
            // 
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // AddEditSensorDialog
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditSensorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddEditSensorDialog_FormClosing);
            this.Load += new System.EventHandler(this.AddEditSensorDialog_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel7.ResumeLayout(false);
            this.flowLayoutPanel7.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            this.flowLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox _isBipolarCheckBox;
        private System.Windows.Forms.CheckBox _requiresDCCheckBox;
        private System.Windows.Forms.TextBox _nameTextBox;
        private System.Windows.Forms.TextBox _categoryTextBox;
        private System.Windows.Forms.TextBox _unitTextBox;
        private System.Windows.Forms.TextBox _functionTextBox;
        private System.Windows.Forms.ComboBox _defaultSamplingRateComboBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.ComboBox _allowedSamplingRateLowComboBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox _allowedSamplingRateHighComboBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ComboBox _sensorLocationComboBox;
        private System.Windows.Forms.ComboBox _signalTypeComboBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox _descriptionTExtbox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox _labelTextBox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
        private BraneRix.UI.Forms.Controls.NumericTextBox _powerSourceAmplitude;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel6;
        private System.Windows.Forms.ComboBox _powerSourceTypeComboBox;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel7;
        private System.Windows.Forms.RadioButton _patientSensorButton;
        private System.Windows.Forms.RadioButton _auxilarySensorButton;
        private System.Windows.Forms.CheckBox _isRespiratoryCheckBox;
        private System.Windows.Forms.CheckBox _impedanceCheckCheckBox;
    }
}
