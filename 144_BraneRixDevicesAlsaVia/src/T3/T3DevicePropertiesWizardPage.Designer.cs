namespace BraneRix.Devices.AlsaVia.T3
{
	partial class T3DevicePropertiesWizardPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(T3DevicePropertiesWizardPage));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._exg2Combo = new System.Windows.Forms.ComboBox();
			this._exg2 = new System.Windows.Forms.CheckBox();
			this._exg1Combo = new System.Windows.Forms.ComboBox();
			this._exg1 = new System.Windows.Forms.CheckBox();
			this._snoreSound = new System.Windows.Forms.CheckBox();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.simpleBracketControl3 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
			this.simpleBracketControl4 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
			this.simpleBracketControl1 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._notUsedRadioButton = new System.Windows.Forms.RadioButton();
			this._maskPressureRadioButton = new System.Windows.Forms.RadioButton();
			this._nasalFlowRadioButton = new System.Windows.Forms.RadioButton();
			this._nasalFlowAndMeskPressureRadioButton = new System.Windows.Forms.RadioButton();
			this._devicePropertiesControl = new BraneRix.Devices.AlsaVia.Common.SensorPlacementDiagram();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this._exg2Combo, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this._exg2, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._exg1Combo, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this._exg1, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// _exg2Combo
			// 
			resources.ApplyResources(this._exg2Combo, "_exg2Combo");
			this._exg2Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._exg2Combo.FormattingEnabled = true;
			this._exg2Combo.Name = "_exg2Combo";
			this._exg2Combo.SelectedIndexChanged += new System.EventHandler(this._exg2Combo_SelectedIndexChanged);
			// 
			// _exg2
			// 
			resources.ApplyResources(this._exg2, "_exg2");
			this._exg2.BackColor = System.Drawing.Color.Transparent;
			this._exg2.Name = "_exg2";
			this._exg2.UseVisualStyleBackColor = false;
			this._exg2.CheckedChanged += new System.EventHandler(this._exg2_CheckedChanged);
			// 
			// _exg1Combo
			// 
			resources.ApplyResources(this._exg1Combo, "_exg1Combo");
			this._exg1Combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._exg1Combo.FormattingEnabled = true;
			this._exg1Combo.Name = "_exg1Combo";
			this._exg1Combo.SelectedIndexChanged += new System.EventHandler(this._exg1Combo_SelectedIndexChanged);
			// 
			// _exg1
			// 
			resources.ApplyResources(this._exg1, "_exg1");
			this._exg1.BackColor = System.Drawing.Color.Transparent;
			this._exg1.Name = "_exg1";
			this._exg1.UseVisualStyleBackColor = false;
			this._exg1.CheckedChanged += new System.EventHandler(this._exg1_CheckedChanged);
			// 
			// _snoreSound
			// 
			resources.ApplyResources(this._snoreSound, "_snoreSound");
			this._snoreSound.BackColor = System.Drawing.Color.Transparent;
			this._snoreSound.Name = "_snoreSound";
			this._snoreSound.UseVisualStyleBackColor = false;
			this._snoreSound.CheckedChanged += new System.EventHandler(this._snoreSound_CheckedChanged);
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// simpleBracketControl3
			// 
			resources.ApplyResources(this.simpleBracketControl3, "simpleBracketControl3");
			this.simpleBracketControl3.Name = "simpleBracketControl3";
			// 
			// simpleBracketControl4
			// 
			resources.ApplyResources(this.simpleBracketControl4, "simpleBracketControl4");
			this.simpleBracketControl4.Name = "simpleBracketControl4";
			// 
			// simpleBracketControl1
			// 
			resources.ApplyResources(this.simpleBracketControl1, "simpleBracketControl1");
			this.simpleBracketControl1.Name = "simpleBracketControl1";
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
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// _notUsedRadioButton
			// 
			resources.ApplyResources(this._notUsedRadioButton, "_notUsedRadioButton");
			this._notUsedRadioButton.Name = "_notUsedRadioButton";
			this._notUsedRadioButton.TabStop = true;
			this._notUsedRadioButton.UseVisualStyleBackColor = true;
			this._notUsedRadioButton.CheckedChanged += new System.EventHandler(this._nasalFlowRadioButton_CheckedChanged);
			// 
			// _maskPressureRadioButton
			// 
			resources.ApplyResources(this._maskPressureRadioButton, "_maskPressureRadioButton");
			this._maskPressureRadioButton.Name = "_maskPressureRadioButton";
			this._maskPressureRadioButton.TabStop = true;
			this._maskPressureRadioButton.UseVisualStyleBackColor = true;
			this._maskPressureRadioButton.CheckedChanged += new System.EventHandler(this._nasalFlowRadioButton_CheckedChanged);
			// 
			// _nasalFlowRadioButton
			// 
			resources.ApplyResources(this._nasalFlowRadioButton, "_nasalFlowRadioButton");
			this._nasalFlowRadioButton.Name = "_nasalFlowRadioButton";
			this._nasalFlowRadioButton.TabStop = true;
			this._nasalFlowRadioButton.UseVisualStyleBackColor = true;
			this._nasalFlowRadioButton.CheckedChanged += new System.EventHandler(this._nasalFlowRadioButton_CheckedChanged);
			// 
			// _nasalFlowAndMeskPressureRadioButton
			// 
			resources.ApplyResources(this._nasalFlowAndMeskPressureRadioButton, "_nasalFlowAndMeskPressureRadioButton");
			this._nasalFlowAndMeskPressureRadioButton.Name = "_nasalFlowAndMeskPressureRadioButton";
			this._nasalFlowAndMeskPressureRadioButton.TabStop = true;
			this._nasalFlowAndMeskPressureRadioButton.UseVisualStyleBackColor = true;
			this._nasalFlowAndMeskPressureRadioButton.CheckedChanged += new System.EventHandler(this._nasalFlowAndMeskPressureRadioButton_CheckedChanged);
			// 
			// _devicePropertiesControl
			// 
			resources.ApplyResources(this._devicePropertiesControl, "_devicePropertiesControl");
			this._devicePropertiesControl.Name = "_devicePropertiesControl";
			// 
			// T3DevicePropertiesWizardPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this._nasalFlowAndMeskPressureRadioButton);
			this.Controls.Add(this._nasalFlowRadioButton);
			this.Controls.Add(this._maskPressureRadioButton);
			this.Controls.Add(this._notUsedRadioButton);
			this.Controls.Add(this._devicePropertiesControl);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.simpleBracketControl3);
			this.Controls.Add(this.simpleBracketControl4);
			this.Controls.Add(this.simpleBracketControl1);
			this.Controls.Add(this._snoreSound);
			this.Name = "T3DevicePropertiesWizardPage";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox _snoreSound;
		private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl1;
		private System.Windows.Forms.ComboBox _exg2Combo;
		private System.Windows.Forms.ComboBox _exg1Combo;
		private System.Windows.Forms.CheckBox _exg1;
		private System.Windows.Forms.CheckBox _exg2;
		private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl3;
		private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		private BraneRix.Devices.AlsaVia.Common.SensorPlacementDiagram _devicePropertiesControl;
		private System.Windows.Forms.RadioButton _nasalFlowRadioButton;
		private System.Windows.Forms.RadioButton _maskPressureRadioButton;
		private System.Windows.Forms.RadioButton _notUsedRadioButton;
		private System.Windows.Forms.RadioButton _nasalFlowAndMeskPressureRadioButton;
	}
}
