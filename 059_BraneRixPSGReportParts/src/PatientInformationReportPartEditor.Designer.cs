namespace BraneRix.PSGReportParts
{
    partial class PatientInformationReportPartEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientInformationReportPartEditor));
            this._lastNameFirstCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _lastNameFirstCheckBox
            // 
            resources.ApplyResources(this._lastNameFirstCheckBox, "_lastNameFirstCheckBox");
            this._lastNameFirstCheckBox.Name = "_lastNameFirstCheckBox";
            this._lastNameFirstCheckBox.UseVisualStyleBackColor = true;
            this._lastNameFirstCheckBox.CheckedChanged += new System.EventHandler(this._lastNameFirstCheckBox_CheckedChanged);
            // 
            // PatientInformationReportPartEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lastNameFirstCheckBox);
            this.Name = "PatientInformationReportPartEditor";
            this.Load += new System.EventHandler(this.PlaceHolderEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox _lastNameFirstCheckBox;
    }
}
