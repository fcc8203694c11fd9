namespace BraneRix.Devices.AlsaVia.T3
{
    partial class A1SASDevicePropertiesWizardPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(A1SASDevicePropertiesWizardPage));
            this._snoreSound = new System.Windows.Forms.CheckBox();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.simpleBracketControl3 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            this.simpleBracketControl1 = new BraneRix.UI.Forms.Controls.SimpleBracketControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._notUsedRadioButton = new System.Windows.Forms.RadioButton();
            this._maskPressureRadioButton = new System.Windows.Forms.RadioButton();
            this._nasalFlowRadioButton = new System.Windows.Forms.RadioButton();
            this._nasalFlowAndMaskPressureRadioButton = new System.Windows.Forms.RadioButton();
            this._devicePropertiesControl = new BraneRix.Devices.AlsaVia.Common.SensorPlacementDiagram();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.SuspendLayout();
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
            // _nasalFlowAndMaskPressureRadioButton
            // 
            resources.ApplyResources(this._nasalFlowAndMaskPressureRadioButton, "_nasalFlowAndMaskPressureRadioButton");
            this._nasalFlowAndMaskPressureRadioButton.Name = "_nasalFlowAndMaskPressureRadioButton";
            this._nasalFlowAndMaskPressureRadioButton.TabStop = true;
            this._nasalFlowAndMaskPressureRadioButton.UseVisualStyleBackColor = true;
            this._nasalFlowAndMaskPressureRadioButton.CheckedChanged += new System.EventHandler(this._nasalFlowAndMaskPressureRadioButton_CheckedChanged);
            // 
            // _devicePropertiesControl
            // 
            resources.ApplyResources(this._devicePropertiesControl, "_devicePropertiesControl");
            this._devicePropertiesControl.Name = "_devicePropertiesControl";
            // 
            // A1SASDevicePropertiesWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this._nasalFlowAndMaskPressureRadioButton);
            this.Controls.Add(this._nasalFlowRadioButton);
            this.Controls.Add(this._maskPressureRadioButton);
            this.Controls.Add(this._notUsedRadioButton);
            this.Controls.Add(this._devicePropertiesControl);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.simpleBracketControl3);
            this.Controls.Add(this.simpleBracketControl1);
            this.Controls.Add(this._snoreSound);
            this.Name = "A1SASDevicePropertiesWizardPage";
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.CheckBox _snoreSound;
        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl1;
        private BraneRix.UI.Forms.Controls.SimpleBracketControl simpleBracketControl3;
        private System.Windows.Forms.ErrorProvider _errorProvider;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private BraneRix.Devices.AlsaVia.Common.SensorPlacementDiagram _devicePropertiesControl;
        private System.Windows.Forms.RadioButton _nasalFlowRadioButton;
        private System.Windows.Forms.RadioButton _maskPressureRadioButton;
        private System.Windows.Forms.RadioButton _notUsedRadioButton;
        private System.Windows.Forms.RadioButton _nasalFlowAndMaskPressureRadioButton;
    }
}
