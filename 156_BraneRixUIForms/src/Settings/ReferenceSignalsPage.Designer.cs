namespace BraneRix.UI.Forms.Settings
{
    partial class ReferenceSignalsPage
    {
        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ReferenceSignalsPage ) );
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._baselineSignalButton = new System.Windows.Forms.RadioButton();
            this._referenceSignalButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this._useStricRules = new System.Windows.Forms.CheckBox();
            this._inputSignal4ComboBox = new System.Windows.Forms.ComboBox();
            this._inputSignal4Label = new System.Windows.Forms.Label();
            this._inputSignal3ComboBox = new System.Windows.Forms.ComboBox();
            this._inputSignal3Label = new System.Windows.Forms.Label();
            this._inputSignal2ComboBox = new System.Windows.Forms.ComboBox();
            this._inputSignal2Label = new System.Windows.Forms.Label();
            this._inputSignal1ComboBox = new System.Windows.Forms.ComboBox();
            this._inputSignal1Label = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add( this._baselineSignalButton );
            this.groupBox1.Controls.Add( this._referenceSignalButton );
            resources.ApplyResources( this.groupBox1, "groupBox1" );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _baselineSignalButton
            // 
            resources.ApplyResources( this._baselineSignalButton, "_baselineSignalButton" );
            this._baselineSignalButton.Name = "_baselineSignalButton";
            this._baselineSignalButton.TabStop = true;
            this._baselineSignalButton.UseVisualStyleBackColor = true;
            this._baselineSignalButton.CheckedChanged += new System.EventHandler( this._referenceSignalButton_CheckedChanged );
            // 
            // _referenceSignalButton
            // 
            resources.ApplyResources( this._referenceSignalButton, "_referenceSignalButton" );
            this._referenceSignalButton.Name = "_referenceSignalButton";
            this._referenceSignalButton.TabStop = true;
            this._referenceSignalButton.UseVisualStyleBackColor = true;
            this._referenceSignalButton.CheckedChanged += new System.EventHandler( this._referenceSignalButton_CheckedChanged );
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add( this._useStricRules );
            this.groupBox2.Controls.Add( this._inputSignal4ComboBox );
            this.groupBox2.Controls.Add( this._inputSignal4Label );
            this.groupBox2.Controls.Add( this._inputSignal3ComboBox );
            this.groupBox2.Controls.Add( this._inputSignal3Label );
            this.groupBox2.Controls.Add( this._inputSignal2ComboBox );
            this.groupBox2.Controls.Add( this._inputSignal2Label );
            this.groupBox2.Controls.Add( this._inputSignal1ComboBox );
            this.groupBox2.Controls.Add( this._inputSignal1Label );
            resources.ApplyResources( this.groupBox2, "groupBox2" );
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // _useStricRules
            // 
            resources.ApplyResources( this._useStricRules, "_useStricRules" );
            this._useStricRules.Name = "_useStricRules";
            this._useStricRules.UseVisualStyleBackColor = true;
            this._useStricRules.CheckedChanged += new System.EventHandler( this._useStricRules_CheckedChanged );
            // 
            // _inputSignal4ComboBox
            // 
            this._inputSignal4ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputSignal4ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this._inputSignal4ComboBox, "_inputSignal4ComboBox" );
            this._inputSignal4ComboBox.Name = "_inputSignal4ComboBox";
            this._inputSignal4ComboBox.Sorted = true;
            this._inputSignal4ComboBox.SelectedIndexChanged += new System.EventHandler( this._signal_UpdateValidity );
            // 
            // _inputSignal4Label
            // 
            resources.ApplyResources( this._inputSignal4Label, "_inputSignal4Label" );
            this._inputSignal4Label.Name = "_inputSignal4Label";
            // 
            // _inputSignal3ComboBox
            // 
            this._inputSignal3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputSignal3ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this._inputSignal3ComboBox, "_inputSignal3ComboBox" );
            this._inputSignal3ComboBox.Name = "_inputSignal3ComboBox";
            this._inputSignal3ComboBox.Sorted = true;
            this._inputSignal3ComboBox.SelectedIndexChanged += new System.EventHandler( this._signal_UpdateValidity );
            // 
            // _inputSignal3Label
            // 
            resources.ApplyResources( this._inputSignal3Label, "_inputSignal3Label" );
            this._inputSignal3Label.Name = "_inputSignal3Label";
            // 
            // _inputSignal2ComboBox
            // 
            this._inputSignal2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputSignal2ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this._inputSignal2ComboBox, "_inputSignal2ComboBox" );
            this._inputSignal2ComboBox.Name = "_inputSignal2ComboBox";
            this._inputSignal2ComboBox.Sorted = true;
            this._inputSignal2ComboBox.SelectedIndexChanged += new System.EventHandler( this._signal_UpdateValidity );
            // 
            // _inputSignal2Label
            // 
            resources.ApplyResources( this._inputSignal2Label, "_inputSignal2Label" );
            this._inputSignal2Label.Name = "_inputSignal2Label";
            // 
            // _inputSignal1ComboBox
            // 
            this._inputSignal1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputSignal1ComboBox.FormattingEnabled = true;
            resources.ApplyResources( this._inputSignal1ComboBox, "_inputSignal1ComboBox" );
            this._inputSignal1ComboBox.Name = "_inputSignal1ComboBox";
            this._inputSignal1ComboBox.Sorted = true;
            this._inputSignal1ComboBox.SelectedIndexChanged += new System.EventHandler( this._inputSignal1ComboBox_SelectedIndexChanged );
            // 
            // _inputSignal1Label
            // 
            resources.ApplyResources( this._inputSignal1Label, "_inputSignal1Label" );
            this._inputSignal1Label.Name = "_inputSignal1Label";
            // 
            // ReferenceSignalsPage
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.groupBox2 );
            this.Controls.Add( this.groupBox1 );
            this.Name = "ReferenceSignalsPage";
            this.Load += new System.EventHandler( this.ReferenceSignalsPage_Load );
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout( false );
            this.groupBox2.PerformLayout();
            this.ResumeLayout( false );
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _baselineSignalButton;
        private System.Windows.Forms.RadioButton _referenceSignalButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox _inputSignal1ComboBox;
        private System.Windows.Forms.Label _inputSignal1Label;
        private System.Windows.Forms.ComboBox _inputSignal2ComboBox;
        private System.Windows.Forms.Label _inputSignal2Label;
        private System.Windows.Forms.ComboBox _inputSignal4ComboBox;
        private System.Windows.Forms.Label _inputSignal4Label;
        private System.Windows.Forms.ComboBox _inputSignal3ComboBox;
        private System.Windows.Forms.Label _inputSignal3Label;
        private System.Windows.Forms.CheckBox _useStricRules;
    }
}
