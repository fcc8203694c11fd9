namespace BraneRix.UI.Forms.Settings
{
    partial class ReferencePropertiesPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReferencePropertiesPage));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._signalLabelTextBox = new System.Windows.Forms.TextBox();
            this._signalLabelLabel = new System.Windows.Forms.Label();
            this._createSignalTypeButton = new System.Windows.Forms.Button();
            this._signalTypeTextBox = new System.Windows.Forms.TextBox();
            this._signalTypeLabel = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._signalLabelTextBox);
            this.groupBox1.Controls.Add(this._signalLabelLabel);
            this.groupBox1.Controls.Add(this._createSignalTypeButton);
            this.groupBox1.Controls.Add(this._signalTypeTextBox);
            this.groupBox1.Controls.Add(this._signalTypeLabel);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _signalLabelTextBox
            // 
            resources.ApplyResources(this._signalLabelTextBox, "_signalLabelTextBox");
            this._signalLabelTextBox.Name = "_signalLabelTextBox";
            this._signalLabelTextBox.TextChanged += new System.EventHandler(this._signalTypeTextBox_TextChanged);
            // 
            // _signalLabelLabel
            // 
            resources.ApplyResources(this._signalLabelLabel, "_signalLabelLabel");
            this._signalLabelLabel.Name = "_signalLabelLabel";
            // 
            // _createSignalTypeButton
            // 
            resources.ApplyResources(this._createSignalTypeButton, "_createSignalTypeButton");
            this._createSignalTypeButton.Name = "_createSignalTypeButton";
            this._createSignalTypeButton.UseVisualStyleBackColor = true;
            this._createSignalTypeButton.Click += new System.EventHandler(this._createSignalTypeButton_Click);
            // 
            // _signalTypeTextBox
            // 
            resources.ApplyResources(this._signalTypeTextBox, "_signalTypeTextBox");
            this._signalTypeTextBox.Name = "_signalTypeTextBox";
            this._signalTypeTextBox.TextChanged += new System.EventHandler(this._signalTypeTextBox_TextChanged);
            // 
            // _signalTypeLabel
            // 
            resources.ApplyResources(this._signalTypeLabel, "_signalTypeLabel");
            this._signalTypeLabel.Name = "_signalTypeLabel";
            // 
            // ReferencePropertiesPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "ReferencePropertiesPage";
            this.Load += new System.EventHandler(this.ReferencePropertiesPage_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label _signalTypeLabel;
        private System.Windows.Forms.TextBox _signalLabelTextBox;
        private System.Windows.Forms.Label _signalLabelLabel;
        private System.Windows.Forms.Button _createSignalTypeButton;
        private System.Windows.Forms.TextBox _signalTypeTextBox;
    }
}
