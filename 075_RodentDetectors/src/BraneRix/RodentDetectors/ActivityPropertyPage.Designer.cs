namespace BraneRix.RodentDetectors
{
    partial class ActivityPropertyPage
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
            this.componentsGroupBox = new System.Windows.Forms.GroupBox();
            this.activityAmplitude = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.activityAmplitudeLabel = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.minimumDurationLabel = new System.Windows.Forms.Label();
            this.joinIntervalLabel = new System.Windows.Forms.Label();
            this.joinInterval = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.minimumDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.componentsGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // componentsGroupBox
            // 
            this.componentsGroupBox.Controls.Add(this.activityAmplitude);
            this.componentsGroupBox.Controls.Add(this.activityAmplitudeLabel);
            this.componentsGroupBox.Location = new System.Drawing.Point(14, 14);
            this.componentsGroupBox.Name = "componentsGroupBox";
            this.componentsGroupBox.Size = new System.Drawing.Size(247, 74);
            this.componentsGroupBox.TabIndex = 1;
            this.componentsGroupBox.TabStop = false;
            this.componentsGroupBox.Text = "Settings";
            // 
            // activityAmplitude
            // 
            this.activityAmplitude.Location = new System.Drawing.Point(120, 17);
            this.activityAmplitude.Name = "activityAmplitude";
            this.activityAmplitude.Size = new System.Drawing.Size(67, 20);
            this.activityAmplitude.TabIndex = 1;
            this.activityAmplitude.Validating += new System.ComponentModel.CancelEventHandler(this.componentsDistance_Validating);
            this.activityAmplitude.TextChanged += new System.EventHandler(this.componentsDistance_TextChanged);
            // 
            // activityAmplitudeLabel
            // 
            this.activityAmplitudeLabel.AutoSize = true;
            this.activityAmplitudeLabel.Location = new System.Drawing.Point(13, 20);
            this.activityAmplitudeLabel.Name = "activityAmplitudeLabel";
            this.activityAmplitudeLabel.Size = new System.Drawing.Size(101, 13);
            this.activityAmplitudeLabel.TabIndex = 0;
            this.activityAmplitudeLabel.Text = "Amplitude Threshold";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.minimumDurationLabel);
            this.groupBox1.Controls.Add(this.joinInterval);
            this.groupBox1.Controls.Add(this.joinIntervalLabel);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.minimumDuration);
            this.groupBox1.Location = new System.Drawing.Point(287, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(247, 74);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Advanced Settings";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(185, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "seconds";
            // 
            // minimumDurationLabel
            // 
            this.minimumDurationLabel.AutoSize = true;
            this.minimumDurationLabel.Location = new System.Drawing.Point(39, 20);
            this.minimumDurationLabel.Name = "minimumDurationLabel";
            this.minimumDurationLabel.Size = new System.Drawing.Size(67, 13);
            this.minimumDurationLabel.TabIndex = 5;
            this.minimumDurationLabel.Text = "Min Duration";
            // 
            // joinIntervalLabel
            // 
            this.joinIntervalLabel.AutoSize = true;
            this.joinIntervalLabel.Location = new System.Drawing.Point(185, 20);
            this.joinIntervalLabel.Name = "joinIntervalLabel";
            this.joinIntervalLabel.Size = new System.Drawing.Size(47, 13);
            this.joinIntervalLabel.TabIndex = 4;
            this.joinIntervalLabel.Text = "seconds";
            // 
            // joinInterval
            // 
            this.joinInterval.Location = new System.Drawing.Point(112, 43);
            this.joinInterval.Name = "joinInterval";
            this.joinInterval.Size = new System.Drawing.Size(67, 20);
            this.joinInterval.TabIndex = 6;
            this.joinInterval.Validating += new System.ComponentModel.CancelEventHandler(this.componentsDistance_Validating);
            this.joinInterval.TextChanged += new System.EventHandler(this.componentsDistance_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(94, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Join Pause Interval";
            // 
            // minimumDuration
            // 
            this.minimumDuration.Location = new System.Drawing.Point(112, 17);
            this.minimumDuration.Name = "minimumDuration";
            this.minimumDuration.Size = new System.Drawing.Size(67, 20);
            this.minimumDuration.TabIndex = 3;
            this.minimumDuration.Validating += new System.ComponentModel.CancelEventHandler(this.componentsDistance_Validating);
            this.minimumDuration.TextChanged += new System.EventHandler(this.componentsDistance_TextChanged);
            // 
            // ActivityPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.componentsGroupBox);
            this.Name = "ActivityPropertyPage";
            this.Size = new System.Drawing.Size(554, 98);
            this.componentsGroupBox.ResumeLayout(false);
            this.componentsGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox componentsGroupBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox activityAmplitude;
        private System.Windows.Forms.Label activityAmplitudeLabel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label minimumDurationLabel;
        private System.Windows.Forms.Label joinIntervalLabel;
        private BraneRix.UI.Forms.Controls.NumericTextBox joinInterval;
        private System.Windows.Forms.Label label8;
        private BraneRix.UI.Forms.Controls.NumericTextBox minimumDuration;
    }
}
