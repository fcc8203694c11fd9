namespace BraneRix.LargeAnimals.Analysis {
    partial class AdvancedSettingsDialog {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxDetection = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.labelVideoPismaltronMaxBehaviorHoldtime = new System.Windows.Forms.Label();
			this.labelVideoPismaltronMinSleepTime = new System.Windows.Forms.Label();
			this.labelVideoPismaltronMaxTwitchOff = new System.Windows.Forms.Label();
			this.numericTextBoxPismaltronMaxBehaviorHoldTime = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.numericTextBoxPismaltronMinSleepTime = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.numericTextBoxPismaltronTwitchOff = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.groupBoxPisms = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.labelPadsCageEquilibrium = new System.Windows.Forms.Label();
			this.labelPadsRecompute = new System.Windows.Forms.Label();
			this.labelPadsPismFreq = new System.Windows.Forms.Label();
			this.numericTextBoxCageEquilibrium = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.numericTextBoxRecompute = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.numericTextBoxPismFreq = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.labelRemThreshold = new System.Windows.Forms.Label();
			this.numericTextBoxRemThreshold = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.groupBoxPadsBreathing = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.labelPadsBreath = new System.Windows.Forms.Label();
			this.labelPadsBreathFreq = new System.Windows.Forms.Label();
			this.numericTextBoxPadsBreath = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.numericTextBoxPadsBreathFreq = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.labelPismaltronIterations = new System.Windows.Forms.Label();
			this.labelPismaltronMotionLevel = new System.Windows.Forms.Label();
			this.labelPismaltronIterationTime = new System.Windows.Forms.Label();
			this.numericTextBoxPismaltronIterations = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.numericTextBoxPismaltronMotionLevel = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.numericTextBoxPismaltronIterationTime = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.groupBoxDetection.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.groupBoxPisms.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.groupBoxPadsBreathing.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(283, 261);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(202, 261);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.SaveSettings);
			// 
			// groupBoxDetection
			// 
			this.groupBoxDetection.Controls.Add(this.tableLayoutPanel5);
			this.groupBoxDetection.Location = new System.Drawing.Point(12, 12);
			this.groupBoxDetection.Name = "groupBoxDetection";
			this.groupBoxDetection.Size = new System.Drawing.Size(171, 128);
			this.groupBoxDetection.TabIndex = 0;
			this.groupBoxDetection.TabStop = false;
			this.groupBoxDetection.Text = "Pismaltron Behavior Detectors";
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.55346F));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.44654F));
			this.tableLayoutPanel5.Controls.Add(this.labelVideoPismaltronMaxBehaviorHoldtime, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.labelVideoPismaltronMinSleepTime, 0, 1);
			this.tableLayoutPanel5.Controls.Add(this.labelVideoPismaltronMaxTwitchOff, 0, 2);
			this.tableLayoutPanel5.Controls.Add(this.numericTextBoxPismaltronMaxBehaviorHoldTime, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.numericTextBoxPismaltronMinSleepTime, 1, 1);
			this.tableLayoutPanel5.Controls.Add(this.numericTextBoxPismaltronTwitchOff, 1, 2);
			this.tableLayoutPanel5.Location = new System.Drawing.Point(6, 19);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 3;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(159, 81);
			this.tableLayoutPanel5.TabIndex = 0;
			// 
			// labelVideoPismaltronMaxBehaviorHoldtime
			// 
			this.labelVideoPismaltronMaxBehaviorHoldtime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelVideoPismaltronMaxBehaviorHoldtime.AutoSize = true;
			this.labelVideoPismaltronMaxBehaviorHoldtime.Location = new System.Drawing.Point(3, 6);
			this.labelVideoPismaltronMaxBehaviorHoldtime.Name = "labelVideoPismaltronMaxBehaviorHoldtime";
			this.labelVideoPismaltronMaxBehaviorHoldtime.Size = new System.Drawing.Size(63, 13);
			this.labelVideoPismaltronMaxBehaviorHoldtime.TabIndex = 0;
			this.labelVideoPismaltronMaxBehaviorHoldtime.Text = "Hold Time";
			// 
			// labelVideoPismaltronMinSleepTime
			// 
			this.labelVideoPismaltronMinSleepTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelVideoPismaltronMinSleepTime.AutoSize = true;
			this.labelVideoPismaltronMinSleepTime.Location = new System.Drawing.Point(3, 32);
			this.labelVideoPismaltronMinSleepTime.Name = "labelVideoPismaltronMinSleepTime";
			this.labelVideoPismaltronMinSleepTime.Size = new System.Drawing.Size(91, 13);
			this.labelVideoPismaltronMinSleepTime.TabIndex = 2;
			this.labelVideoPismaltronMinSleepTime.Text = "Min Sleep Time";
			// 
			// labelVideoPismaltronMaxTwitchOff
			// 
			this.labelVideoPismaltronMaxTwitchOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelVideoPismaltronMaxTwitchOff.AutoSize = true;
			this.labelVideoPismaltronMaxTwitchOff.Location = new System.Drawing.Point(3, 60);
			this.labelVideoPismaltronMaxTwitchOff.Name = "labelVideoPismaltronMaxTwitchOff";
			this.labelVideoPismaltronMaxTwitchOff.Size = new System.Drawing.Size(68, 13);
			this.labelVideoPismaltronMaxTwitchOff.TabIndex = 4;
			this.labelVideoPismaltronMaxTwitchOff.Text = "Twitch Gap";
			// 
			// numericTextBoxPismaltronMaxBehaviorHoldTime
			// 
			this.numericTextBoxPismaltronMaxBehaviorHoldTime.Location = new System.Drawing.Point(112, 3);
			this.numericTextBoxPismaltronMaxBehaviorHoldTime.Name = "numericTextBoxPismaltronMaxBehaviorHoldTime";
			this.numericTextBoxPismaltronMaxBehaviorHoldTime.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPismaltronMaxBehaviorHoldTime.TabIndex = 1;
			// 
			// numericTextBoxPismaltronMinSleepTime
			// 
			this.numericTextBoxPismaltronMinSleepTime.Location = new System.Drawing.Point(112, 29);
			this.numericTextBoxPismaltronMinSleepTime.Name = "numericTextBoxPismaltronMinSleepTime";
			this.numericTextBoxPismaltronMinSleepTime.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPismaltronMinSleepTime.TabIndex = 3;
			// 
			// numericTextBoxPismaltronTwitchOff
			// 
			this.numericTextBoxPismaltronTwitchOff.Location = new System.Drawing.Point(112, 55);
			this.numericTextBoxPismaltronTwitchOff.Name = "numericTextBoxPismaltronTwitchOff";
			this.numericTextBoxPismaltronTwitchOff.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPismaltronTwitchOff.TabIndex = 5;
			// 
			// groupBoxPisms
			// 
			this.groupBoxPisms.Controls.Add(this.tableLayoutPanel2);
			this.groupBoxPisms.Location = new System.Drawing.Point(189, 12);
			this.groupBoxPisms.Name = "groupBoxPisms";
			this.groupBoxPisms.Size = new System.Drawing.Size(171, 128);
			this.groupBoxPisms.TabIndex = 1;
			this.groupBoxPisms.TabStop = false;
			this.groupBoxPisms.Text = "Timing";
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.94595F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.05405F));
			this.tableLayoutPanel2.Controls.Add(this.labelPadsCageEquilibrium, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.labelPadsRecompute, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.labelPadsPismFreq, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.numericTextBoxCageEquilibrium, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.numericTextBoxRecompute, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.numericTextBoxPismFreq, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.labelRemThreshold, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.numericTextBoxRemThreshold, 1, 3);
			this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 19);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 4;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(159, 103);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// labelPadsCageEquilibrium
			// 
			this.labelPadsCageEquilibrium.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPadsCageEquilibrium.AutoSize = true;
			this.labelPadsCageEquilibrium.Location = new System.Drawing.Point(3, 6);
			this.labelPadsCageEquilibrium.Name = "labelPadsCageEquilibrium";
			this.labelPadsCageEquilibrium.Size = new System.Drawing.Size(97, 13);
			this.labelPadsCageEquilibrium.TabIndex = 0;
			this.labelPadsCageEquilibrium.Text = "Cage Equilibrium";
			// 
			// labelPadsRecompute
			// 
			this.labelPadsRecompute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPadsRecompute.AutoSize = true;
			this.labelPadsRecompute.Location = new System.Drawing.Point(3, 32);
			this.labelPadsRecompute.Name = "labelPadsRecompute";
			this.labelPadsRecompute.Size = new System.Drawing.Size(53, 13);
			this.labelPadsRecompute.TabIndex = 2;
			this.labelPadsRecompute.Text = "Recompute Min";
			// 
			// labelPadsPismFreq
			// 
			this.labelPadsPismFreq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPadsPismFreq.AutoSize = true;
			this.labelPadsPismFreq.Location = new System.Drawing.Point(3, 58);
			this.labelPadsPismFreq.Name = "labelPadsPismFreq";
			this.labelPadsPismFreq.Size = new System.Drawing.Size(53, 13);
			this.labelPadsPismFreq.TabIndex = 4;
			this.labelPadsPismFreq.Text = "PISM Freq";
			// 
			// numericTextBoxCageEquilibrium
			// 
			this.numericTextBoxCageEquilibrium.Location = new System.Drawing.Point(107, 3);
			this.numericTextBoxCageEquilibrium.Name = "numericTextBoxCageEquilibrium";
			this.numericTextBoxCageEquilibrium.Size = new System.Drawing.Size(49, 20);
			this.numericTextBoxCageEquilibrium.TabIndex = 1;
			// 
			// numericTextBoxRecompute
			// 
			this.numericTextBoxRecompute.Location = new System.Drawing.Point(107, 29);
			this.numericTextBoxRecompute.Name = "numericTextBoxRecompute";
			this.numericTextBoxRecompute.Size = new System.Drawing.Size(49, 20);
			this.numericTextBoxRecompute.TabIndex = 3;
			// 
			// numericTextBoxPismFreq
			// 
			this.numericTextBoxPismFreq.Location = new System.Drawing.Point(107, 55);
			this.numericTextBoxPismFreq.Name = "numericTextBoxPismFreq";
			this.numericTextBoxPismFreq.Size = new System.Drawing.Size(49, 20);
			this.numericTextBoxPismFreq.TabIndex = 5;
			// 
			// labelRemThreshold
			// 
			this.labelRemThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelRemThreshold.AutoSize = true;
			this.labelRemThreshold.Location = new System.Drawing.Point(3, 84);
			this.labelRemThreshold.Name = "labelRemThreshold";
			this.labelRemThreshold.Size = new System.Drawing.Size(53, 13);
			this.labelRemThreshold.TabIndex = 6;
			this.labelRemThreshold.Text = "REM Level";
			// 
			// numericTextBoxRemThreshold
			// 
			this.numericTextBoxRemThreshold.Location = new System.Drawing.Point(107, 81);
			this.numericTextBoxRemThreshold.Name = "numericTextBoxRemThreshold";
			this.numericTextBoxRemThreshold.Size = new System.Drawing.Size(49, 20);
			this.numericTextBoxRemThreshold.TabIndex = 7;
			// 
			// groupBoxPadsBreathing
			// 
			this.groupBoxPadsBreathing.Controls.Add(this.tableLayoutPanel3);
			this.groupBoxPadsBreathing.Location = new System.Drawing.Point(12, 146);
			this.groupBoxPadsBreathing.Name = "groupBoxPadsBreathing";
			this.groupBoxPadsBreathing.Size = new System.Drawing.Size(171, 106);
			this.groupBoxPadsBreathing.TabIndex = 2;
			this.groupBoxPadsBreathing.TabStop = false;
			this.groupBoxPadsBreathing.Text = "Breathing";
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.18239F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.81761F));
			this.tableLayoutPanel3.Controls.Add(this.labelPadsBreath, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.labelPadsBreathFreq, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.numericTextBoxPadsBreath, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.numericTextBoxPadsBreathFreq, 1, 1);
			this.tableLayoutPanel3.Location = new System.Drawing.Point(6, 19);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 2;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(159, 53);
			this.tableLayoutPanel3.TabIndex = 0;
			// 
			// labelPadsBreath
			// 
			this.labelPadsBreath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPadsBreath.AutoSize = true;
			this.labelPadsBreath.Location = new System.Drawing.Point(3, 6);
			this.labelPadsBreath.Name = "labelPadsBreath";
			this.labelPadsBreath.Size = new System.Drawing.Size(97, 13);
			this.labelPadsBreath.TabIndex = 0;
			this.labelPadsBreath.Text = "Cage Equilibrium";
			// 
			// labelPadsBreathFreq
			// 
			this.labelPadsBreathFreq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPadsBreathFreq.AutoSize = true;
			this.labelPadsBreathFreq.Location = new System.Drawing.Point(3, 33);
			this.labelPadsBreathFreq.Name = "labelPadsBreathFreq";
			this.labelPadsBreathFreq.Size = new System.Drawing.Size(91, 13);
			this.labelPadsBreathFreq.TabIndex = 2;
			this.labelPadsBreathFreq.Text = "Min Sleep Time";
			// 
			// numericTextBoxPadsBreath
			// 
			this.numericTextBoxPadsBreath.Location = new System.Drawing.Point(112, 3);
			this.numericTextBoxPadsBreath.Name = "numericTextBoxPadsBreath";
			this.numericTextBoxPadsBreath.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPadsBreath.TabIndex = 1;
			// 
			// numericTextBoxPadsBreathFreq
			// 
			this.numericTextBoxPadsBreathFreq.Location = new System.Drawing.Point(112, 29);
			this.numericTextBoxPadsBreathFreq.Name = "numericTextBoxPadsBreathFreq";
			this.numericTextBoxPadsBreathFreq.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPadsBreathFreq.TabIndex = 3;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.tableLayoutPanel4);
			this.groupBox2.Location = new System.Drawing.Point(189, 146);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(171, 106);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Large Animal";
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel4.ColumnCount = 2;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 68.55346F));
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.44654F));
			this.tableLayoutPanel4.Controls.Add(this.labelPismaltronIterations, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.labelPismaltronMotionLevel, 0, 1);
			this.tableLayoutPanel4.Controls.Add(this.labelPismaltronIterationTime, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.numericTextBoxPismaltronIterations, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.numericTextBoxPismaltronMotionLevel, 1, 1);
			this.tableLayoutPanel4.Controls.Add(this.numericTextBoxPismaltronIterationTime, 1, 2);
			this.tableLayoutPanel4.Location = new System.Drawing.Point(6, 19);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 3;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(159, 81);
			this.tableLayoutPanel4.TabIndex = 0;
			// 
			// labelPismaltronIterations
			// 
			this.labelPismaltronIterations.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPismaltronIterations.AutoSize = true;
			this.labelPismaltronIterations.Location = new System.Drawing.Point(3, 6);
			this.labelPismaltronIterations.Name = "labelPismaltronIterations";
			this.labelPismaltronIterations.Size = new System.Drawing.Size(71, 13);
			this.labelPismaltronIterations.TabIndex = 0;
			this.labelPismaltronIterations.Text = "Noise Level";
			// 
			// labelPismaltronMotionLevel
			// 
			this.labelPismaltronMotionLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPismaltronMotionLevel.AutoSize = true;
			this.labelPismaltronMotionLevel.Location = new System.Drawing.Point(3, 32);
			this.labelPismaltronMotionLevel.Name = "labelPismaltronMotionLevel";
			this.labelPismaltronMotionLevel.Size = new System.Drawing.Size(69, 13);
			this.labelPismaltronMotionLevel.TabIndex = 2;
			this.labelPismaltronMotionLevel.Text = "Motion Level";
			// 
			// labelPismaltronIterationTime
			// 
			this.labelPismaltronIterationTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this.labelPismaltronIterationTime.AutoSize = true;
			this.labelPismaltronIterationTime.Location = new System.Drawing.Point(3, 60);
			this.labelPismaltronIterationTime.Name = "labelPismaltronIterationTime";
			this.labelPismaltronIterationTime.Size = new System.Drawing.Size(70, 13);
			this.labelPismaltronIterationTime.TabIndex = 4;
			this.labelPismaltronIterationTime.Text = "Noise Timing";
			// 
			// numericTextBoxPismaltronIterations
			// 
			this.numericTextBoxPismaltronIterations.Location = new System.Drawing.Point(112, 3);
			this.numericTextBoxPismaltronIterations.Name = "numericTextBoxPismaltronIterations";
			this.numericTextBoxPismaltronIterations.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPismaltronIterations.TabIndex = 1;
			// 
			// numericTextBoxPismaltronMotionLevel
			// 
			this.numericTextBoxPismaltronMotionLevel.Location = new System.Drawing.Point(112, 29);
			this.numericTextBoxPismaltronMotionLevel.Name = "numericTextBoxPismaltronMotionLevel";
			this.numericTextBoxPismaltronMotionLevel.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPismaltronMotionLevel.TabIndex = 3;
			// 
			// numericTextBoxPismaltronIterationTime
			// 
			this.numericTextBoxPismaltronIterationTime.Location = new System.Drawing.Point(112, 55);
			this.numericTextBoxPismaltronIterationTime.Name = "numericTextBoxPismaltronIterationTime";
			this.numericTextBoxPismaltronIterationTime.Size = new System.Drawing.Size(44, 20);
			this.numericTextBoxPismaltronIterationTime.TabIndex = 5;
			// 
			// AdvancedSettingsDialog
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(370, 296);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBoxPadsBreathing);
			this.Controls.Add(this.groupBoxPisms);
			this.Controls.Add(this.groupBoxDetection);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "AdvancedSettingsDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Large Animal Behavior Detector Settings";
			this.Load += new System.EventHandler(this.LoadFromSettings);
			this.groupBoxDetection.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.groupBoxPisms.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.groupBoxPadsBreathing.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel4.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBoxDetection;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Label labelVideoPismaltronMaxBehaviorHoldtime;
        private System.Windows.Forms.Label labelVideoPismaltronMinSleepTime;
        private System.Windows.Forms.Label labelVideoPismaltronMaxTwitchOff;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPismaltronMaxBehaviorHoldTime;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPismaltronMinSleepTime;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPismaltronTwitchOff;
        private System.Windows.Forms.GroupBox groupBoxPisms;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label labelPadsCageEquilibrium;
        private System.Windows.Forms.Label labelPadsRecompute;
        private System.Windows.Forms.Label labelPadsPismFreq;
        private UI.Forms.Controls.NumericTextBox numericTextBoxCageEquilibrium;
        private UI.Forms.Controls.NumericTextBox numericTextBoxRecompute;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPismFreq;
        private System.Windows.Forms.Label labelRemThreshold;
        private UI.Forms.Controls.NumericTextBox numericTextBoxRemThreshold;
        private System.Windows.Forms.GroupBox groupBoxPadsBreathing;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label labelPadsBreath;
        private System.Windows.Forms.Label labelPadsBreathFreq;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPadsBreath;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPadsBreathFreq;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label labelPismaltronIterations;
        private System.Windows.Forms.Label labelPismaltronMotionLevel;
        private System.Windows.Forms.Label labelPismaltronIterationTime;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPismaltronIterations;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPismaltronMotionLevel;
        private UI.Forms.Controls.NumericTextBox numericTextBoxPismaltronIterationTime;
	}
}
