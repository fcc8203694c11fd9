namespace BraneRix.MarkerGridSheet
{
    partial class MarkerValuesWizardPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerValuesWizardPage));
            this.label1 = new System.Windows.Forms.Label();
            this._markerCountButton = new System.Windows.Forms.RadioButton();
            this._markerIndexButton = new System.Windows.Forms.RadioButton();
            this._markerDurationButton = new System.Windows.Forms.RadioButton();
            this._markerCoverageButton = new System.Windows.Forms.RadioButton();
            this._sdDurationButton = new System.Windows.Forms.RadioButton();
            this._maximumDurationButton = new System.Windows.Forms.RadioButton();
            this._minimumDurationButton = new System.Windows.Forms.RadioButton();
            this._averageDurationButton = new System.Windows.Forms.RadioButton();
            this._trimCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _markerCountButton
            // 
            resources.ApplyResources(this._markerCountButton, "_markerCountButton");
            this._markerCountButton.Checked = true;
            this._markerCountButton.Name = "_markerCountButton";
            this._markerCountButton.TabStop = true;
            this._markerCountButton.UseVisualStyleBackColor = true;
            // 
            // _markerIndexButton
            // 
            resources.ApplyResources(this._markerIndexButton, "_markerIndexButton");
            this._markerIndexButton.Name = "_markerIndexButton";
            this._markerIndexButton.UseVisualStyleBackColor = true;
            // 
            // _markerDurationButton
            // 
            resources.ApplyResources(this._markerDurationButton, "_markerDurationButton");
            this._markerDurationButton.Name = "_markerDurationButton";
            this._markerDurationButton.UseVisualStyleBackColor = true;
            // 
            // _markerCoverageButton
            // 
            resources.ApplyResources(this._markerCoverageButton, "_markerCoverageButton");
            this._markerCoverageButton.Name = "_markerCoverageButton";
            this._markerCoverageButton.UseVisualStyleBackColor = true;
            // 
            // _sdDurationButton
            // 
            resources.ApplyResources(this._sdDurationButton, "_sdDurationButton");
            this._sdDurationButton.Name = "_sdDurationButton";
            this._sdDurationButton.UseVisualStyleBackColor = true;
            // 
            // _maximumDurationButton
            // 
            resources.ApplyResources(this._maximumDurationButton, "_maximumDurationButton");
            this._maximumDurationButton.Name = "_maximumDurationButton";
            this._maximumDurationButton.UseVisualStyleBackColor = true;
            // 
            // _minimumDurationButton
            // 
            resources.ApplyResources(this._minimumDurationButton, "_minimumDurationButton");
            this._minimumDurationButton.Name = "_minimumDurationButton";
            this._minimumDurationButton.UseVisualStyleBackColor = true;
            // 
            // _averageDurationButton
            // 
            resources.ApplyResources(this._averageDurationButton, "_averageDurationButton");
            this._averageDurationButton.Name = "_averageDurationButton";
            this._averageDurationButton.UseVisualStyleBackColor = true;
            // 
            // _trimCheckBox
            // 
            resources.ApplyResources(this._trimCheckBox, "_trimCheckBox");
            this._trimCheckBox.Name = "_trimCheckBox";
            this._trimCheckBox.UseVisualStyleBackColor = true;
            // 
            // MarkerValuesWizardPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._trimCheckBox);
            this.Controls.Add(this._sdDurationButton);
            this.Controls.Add(this._maximumDurationButton);
            this.Controls.Add(this._minimumDurationButton);
            this.Controls.Add(this._averageDurationButton);
            this.Controls.Add(this._markerCoverageButton);
            this.Controls.Add(this._markerDurationButton);
            this.Controls.Add(this._markerIndexButton);
            this.Controls.Add(this._markerCountButton);
            this.Controls.Add(this.label1);
            this.Name = "MarkerValuesWizardPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton _markerCountButton;
        private System.Windows.Forms.RadioButton _markerIndexButton;
        private System.Windows.Forms.RadioButton _markerDurationButton;
        private System.Windows.Forms.RadioButton _markerCoverageButton;
        private System.Windows.Forms.RadioButton _sdDurationButton;
        private System.Windows.Forms.RadioButton _maximumDurationButton;
        private System.Windows.Forms.RadioButton _minimumDurationButton;
        private System.Windows.Forms.RadioButton _averageDurationButton;
        private System.Windows.Forms.CheckBox _trimCheckBox;
    }
}
