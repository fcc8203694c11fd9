namespace BraneRix.MarkerGridSheet.Formats
{
    partial class MarkerTimeFormatUI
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkerTimeFormatUI));
            this._timeButton = new System.Windows.Forms.RadioButton();
            this._dateButton = new System.Windows.Forms.RadioButton();
            this._dateTimeButton = new System.Windows.Forms.RadioButton();
            this._secondsButton = new System.Windows.Forms.RadioButton();
            this._customButton = new System.Windows.Forms.RadioButton();
            this._customTimeFormatTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _timeButton
            // 
            resources.ApplyResources(this._timeButton, "_timeButton");
            this._timeButton.Name = "_timeButton";
            this._timeButton.TabStop = true;
            this._timeButton.UseVisualStyleBackColor = true;
            // 
            // _dateButton
            // 
            resources.ApplyResources(this._dateButton, "_dateButton");
            this._dateButton.Name = "_dateButton";
            this._dateButton.TabStop = true;
            this._dateButton.UseVisualStyleBackColor = true;
            // 
            // _dateTimeButton
            // 
            resources.ApplyResources(this._dateTimeButton, "_dateTimeButton");
            this._dateTimeButton.Name = "_dateTimeButton";
            this._dateTimeButton.TabStop = true;
            this._dateTimeButton.UseVisualStyleBackColor = true;
            // 
            // _secondsButton
            // 
            resources.ApplyResources(this._secondsButton, "_secondsButton");
            this._secondsButton.Name = "_secondsButton";
            this._secondsButton.TabStop = true;
            this._secondsButton.UseVisualStyleBackColor = true;
            // 
            // _customButton
            // 
            resources.ApplyResources(this._customButton, "_customButton");
            this._customButton.Name = "_customButton";
            this._customButton.TabStop = true;
            this._customButton.UseVisualStyleBackColor = true;
            this._customButton.CheckedChanged += new System.EventHandler(this._customButton_CheckedChanged);
            // 
            // _customTimeFormatTextBox
            // 
            resources.ApplyResources(this._customTimeFormatTextBox, "_customTimeFormatTextBox");
            this._customTimeFormatTextBox.Name = "_customTimeFormatTextBox";
            // 
            // MarkerTimeFormatUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._customTimeFormatTextBox);
            this.Controls.Add(this._customButton);
            this.Controls.Add(this._secondsButton);
            this.Controls.Add(this._dateTimeButton);
            this.Controls.Add(this._dateButton);
            this.Controls.Add(this._timeButton);
            this.Name = "MarkerTimeFormatUI";
            this.Load += new System.EventHandler(this.MarkerIdentityFormatUI_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton _timeButton;
        private System.Windows.Forms.RadioButton _dateButton;
        private System.Windows.Forms.RadioButton _dateTimeButton;
        private System.Windows.Forms.RadioButton _secondsButton;
        private System.Windows.Forms.RadioButton _customButton;
        private System.Windows.Forms.TextBox _customTimeFormatTextBox;
    }
}
