using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.SystemUI;
using BraneRix.UI.Forms.Controls;

namespace Lorvitor.DetectorUI.Snoring
{
    partial class AdvancedSnoringDetectorPropertyPage
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.epcError = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblLongestSnoreDurationUnit = new System.Windows.Forms.Label();
            this.lblLongestSnoreDuration = new System.Windows.Forms.Label();
            this.lblShortestSnoreDurationUnit = new System.Windows.Forms.Label();
            this.lblShortestSnoreDuration = new System.Windows.Forms.Label();
            this.grpSnore = new System.Windows.Forms.GroupBox();
            this.lblSnoreSettingsInfo = new System.Windows.Forms.Label();
            this.tlDetectionSettings = new System.Windows.Forms.TableLayoutPanel();
            this.rdRelativeThreshold = new System.Windows.Forms.RadioButton();
            this.rdAbsoluteThreshold = new System.Windows.Forms.RadioButton();
            this.tbShortestSnoreDuration = new NumericTextBox();
            this.tbxDynamicThreshold = new NumericTextBox();
            this.tbLongestSnoreDuration = new NumericTextBox();
            this.tbxAbsoluteThreshold = new NumericTextBox();
            this.lblAbsoluteThresholdUnit = new System.Windows.Forms.Label();
            this.flAbsoluteUnit = new System.Windows.Forms.FlowLayoutPanel();
            this.lblAbsolute = new System.Windows.Forms.Label();
            this.lblAbsoluteValueInDecibels = new System.Windows.Forms.Label();
            this.grpSnoreTrain = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.tbxMinimumNumberOfSnores = new NumericTextBox();
            this.tlSettings = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbSynchronizeWithInhalation = new System.Windows.Forms.CheckBox();
            this.cbTestCenterFrequency = new System.Windows.Forms.CheckBox();
            this.cbExcludeDuringMovement = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.epcError)).BeginInit();
            this.grpSnore.SuspendLayout();
            this.tlDetectionSettings.SuspendLayout();
            this.flAbsoluteUnit.SuspendLayout();
            this.grpSnoreTrain.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.tlSettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // epcError
            // 
            this.epcError.ContainerControl = this;
            // 
            // lblLongestSnoreDurationUnit
            // 
            this.lblLongestSnoreDurationUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLongestSnoreDurationUnit.AutoSize = true;
            this.lblLongestSnoreDurationUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLongestSnoreDurationUnit.Location = new System.Drawing.Point(193, 32);
            this.lblLongestSnoreDurationUnit.Name = "lblLongestSnoreDurationUnit";
            this.lblLongestSnoreDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.lblLongestSnoreDurationUnit.TabIndex = 5;
            this.lblLongestSnoreDurationUnit.Text = "Seconds";
            // 
            // lblLongestSnoreDuration
            // 
            this.lblLongestSnoreDuration.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLongestSnoreDuration.AutoSize = true;
            this.lblLongestSnoreDuration.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLongestSnoreDuration.Location = new System.Drawing.Point(4, 32);
            this.lblLongestSnoreDuration.Name = "lblLongestSnoreDuration";
            this.lblLongestSnoreDuration.Size = new System.Drawing.Size(122, 13);
            this.lblLongestSnoreDuration.TabIndex = 3;
            // 
            // lblShortestSnoreDurationUnit
            // 
            this.lblShortestSnoreDurationUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblShortestSnoreDurationUnit.AutoSize = true;
            this.lblShortestSnoreDurationUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblShortestSnoreDurationUnit.Location = new System.Drawing.Point(193, 6);
            this.lblShortestSnoreDurationUnit.Name = "lblShortestSnoreDurationUnit";
            this.lblShortestSnoreDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.lblShortestSnoreDurationUnit.TabIndex = 2;
            this.lblShortestSnoreDurationUnit.Text = "Seconds";
            // 
            // lblShortestSnoreDuration
            // 
            this.lblShortestSnoreDuration.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblShortestSnoreDuration.AutoSize = true;
            this.lblShortestSnoreDuration.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblShortestSnoreDuration.Location = new System.Drawing.Point(3, 6);
            this.lblShortestSnoreDuration.Name = "lblShortestSnoreDuration";
            this.lblShortestSnoreDuration.Size = new System.Drawing.Size(123, 13);
            this.lblShortestSnoreDuration.TabIndex = 0;
            this.lblShortestSnoreDuration.Text = "Shortest Snore Duration:";
            // 
            // grpSnore
            // 
            this.grpSnore.AutoSize = true;
            this.grpSnore.Controls.Add(this.lblSnoreSettingsInfo);
            this.grpSnore.Controls.Add(this.tlDetectionSettings);
            this.grpSnore.Location = new System.Drawing.Point(3, 3);
            this.grpSnore.Name = "grpSnore";
            this.tlSettings.SetRowSpan(this.grpSnore, 2);
            this.grpSnore.Size = new System.Drawing.Size(255, 156);
            this.grpSnore.TabIndex = 0;
            this.grpSnore.TabStop = false;
            this.grpSnore.Text = "Snore Detection";
            // 
            // lblSnoreSettingsInfo
            // 
            this.lblSnoreSettingsInfo.AutoSize = true;
            this.lblSnoreSettingsInfo.ForeColor = System.Drawing.Color.Gray;
            this.lblSnoreSettingsInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSnoreSettingsInfo.Location = new System.Drawing.Point(6, 127);
            this.lblSnoreSettingsInfo.Name = "lblSnoreSettingsInfo";
            this.lblSnoreSettingsInfo.Size = new System.Drawing.Size(198, 13);
            this.lblSnoreSettingsInfo.TabIndex = 1;
            this.lblSnoreSettingsInfo.Text = "Calculated Absolute Threshold in Decibels:";
            // 
            // tlDetectionSettings
            // 
            this.tlDetectionSettings.AutoSize = true;
            this.tlDetectionSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlDetectionSettings.ColumnCount = 3;
            this.tlDetectionSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlDetectionSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlDetectionSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlDetectionSettings.Controls.Add(this.rdRelativeThreshold, 0, 3);
            this.tlDetectionSettings.Controls.Add(this.rdAbsoluteThreshold, 0, 2);
            this.tlDetectionSettings.Controls.Add(this.lblLongestSnoreDurationUnit, 2, 1);
            this.tlDetectionSettings.Controls.Add(this.lblShortestSnoreDurationUnit, 2, 0);
            this.tlDetectionSettings.Controls.Add(this.tbShortestSnoreDuration, 1, 0);
            this.tlDetectionSettings.Controls.Add(this.tbxDynamicThreshold, 1, 3);
            this.tlDetectionSettings.Controls.Add(this.lblShortestSnoreDuration, 0, 0);
            this.tlDetectionSettings.Controls.Add(this.lblLongestSnoreDuration, 0, 1);
            this.tlDetectionSettings.Controls.Add(this.tbLongestSnoreDuration, 1, 1);
            this.tlDetectionSettings.Controls.Add(this.tbxAbsoluteThreshold, 1, 2);
            this.tlDetectionSettings.Controls.Add(this.lblAbsoluteThresholdUnit, 2, 2);
            this.tlDetectionSettings.Controls.Add(this.flAbsoluteUnit, 2, 3);
            this.tlDetectionSettings.Location = new System.Drawing.Point(6, 20);
            this.tlDetectionSettings.Name = "tlDetectionSettings";
            this.tlDetectionSettings.RowCount = 4;
            this.tlDetectionSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlDetectionSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlDetectionSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlDetectionSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlDetectionSettings.Size = new System.Drawing.Size(243, 104);
            this.tlDetectionSettings.TabIndex = 0;
            // 
            // rdRelativeThreshold
            // 
            this.rdRelativeThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdRelativeThreshold.AutoSize = true;
            this.rdRelativeThreshold.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdRelativeThreshold.Location = new System.Drawing.Point(3, 82);
            this.rdRelativeThreshold.Name = "rdRelativeThreshold";
            this.rdRelativeThreshold.Size = new System.Drawing.Size(117, 17);
            this.rdRelativeThreshold.TabIndex = 9;
            this.rdRelativeThreshold.TabStop = true;
            this.rdRelativeThreshold.Text = "Relative Threshold:";
            this.rdRelativeThreshold.UseVisualStyleBackColor = true;
            this.rdRelativeThreshold.CheckedChanged += new System.EventHandler(this.OnRelativeThresholdCheckedChanged);
            // 
            // rdAbsoluteThreshold
            // 
            this.rdAbsoluteThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rdAbsoluteThreshold.AutoSize = true;
            this.rdAbsoluteThreshold.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rdAbsoluteThreshold.Location = new System.Drawing.Point(3, 56);
            this.rdAbsoluteThreshold.Name = "rdAbsoluteThreshold";
            this.rdAbsoluteThreshold.Size = new System.Drawing.Size(119, 17);
            this.rdAbsoluteThreshold.TabIndex = 6;
            this.rdAbsoluteThreshold.TabStop = true;
            this.rdAbsoluteThreshold.Text = "Absolute Threshold:";
            this.rdAbsoluteThreshold.UseVisualStyleBackColor = true;
            this.rdAbsoluteThreshold.CheckedChanged += new System.EventHandler(this.OnAbsoluteThresholdCheckedChanged);
            // 
            // tbShortestSnoreDuration
            // 
            this.tbShortestSnoreDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbShortestSnoreDuration.Location = new System.Drawing.Point(132, 3);
            this.tbShortestSnoreDuration.Name = "tbShortestSnoreDuration";
            this.tbShortestSnoreDuration.Size = new System.Drawing.Size(55, 20);
            this.tbShortestSnoreDuration.TabIndex = 1;
            this.tbShortestSnoreDuration.Type = NumericType.Floating;
            this.tbShortestSnoreDuration.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // tbxDynamicThreshold
            // 
            this.tbxDynamicThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbxDynamicThreshold.Enabled = false;
            this.tbxDynamicThreshold.Location = new System.Drawing.Point(132, 81);
            this.tbxDynamicThreshold.Name = "tbxDynamicThreshold";
            this.tbxDynamicThreshold.Size = new System.Drawing.Size(55, 20);
            this.tbxDynamicThreshold.TabIndex = 10;
            this.tbxDynamicThreshold.Type = NumericType.Floating;
            this.tbxDynamicThreshold.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // tbLongestSnoreDuration
            // 
            this.tbLongestSnoreDuration.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbLongestSnoreDuration.Location = new System.Drawing.Point(132, 29);
            this.tbLongestSnoreDuration.Name = "tbLongestSnoreDuration";
            this.tbLongestSnoreDuration.Size = new System.Drawing.Size(55, 20);
            this.tbLongestSnoreDuration.TabIndex = 4;
            this.tbLongestSnoreDuration.Type = NumericType.Floating;
            this.tbLongestSnoreDuration.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // tbxAbsoluteThreshold
            // 
            this.tbxAbsoluteThreshold.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbxAbsoluteThreshold.Enabled = false;
            this.tbxAbsoluteThreshold.Location = new System.Drawing.Point(132, 55);
            this.tbxAbsoluteThreshold.Name = "tbxAbsoluteThreshold";
            this.tbxAbsoluteThreshold.Size = new System.Drawing.Size(55, 20);
            this.tbxAbsoluteThreshold.TabIndex = 7;
            this.tbxAbsoluteThreshold.Type = NumericType.Floating;
            this.tbxAbsoluteThreshold.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // lblAbsoluteThresholdUnit
            // 
            this.lblAbsoluteThresholdUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAbsoluteThresholdUnit.AutoSize = true;
            this.lblAbsoluteThresholdUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAbsoluteThresholdUnit.Location = new System.Drawing.Point(193, 58);
            this.lblAbsoluteThresholdUnit.Name = "lblAbsoluteThresholdUnit";
            this.lblAbsoluteThresholdUnit.Size = new System.Drawing.Size(20, 13);
            this.lblAbsoluteThresholdUnit.TabIndex = 8;
            this.lblAbsoluteThresholdUnit.Text = "dB";
            // 
            // flAbsoluteUnit
            // 
            this.flAbsoluteUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.flAbsoluteUnit.AutoSize = true;
            this.flAbsoluteUnit.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flAbsoluteUnit.Controls.Add(this.lblAbsolute);
            this.flAbsoluteUnit.Controls.Add(this.lblAbsoluteValueInDecibels);
            this.flAbsoluteUnit.Location = new System.Drawing.Point(190, 84);
            this.flAbsoluteUnit.Margin = new System.Windows.Forms.Padding(0);
            this.flAbsoluteUnit.Name = "flAbsoluteUnit";
            this.flAbsoluteUnit.Size = new System.Drawing.Size(53, 13);
            this.flAbsoluteUnit.TabIndex = 11;
            this.flAbsoluteUnit.WrapContents = false;
            // 
            // lblAbsolute
            // 
            this.lblAbsolute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAbsolute.AutoSize = true;
            this.lblAbsolute.Location = new System.Drawing.Point(3, 0);
            this.lblAbsolute.Name = "lblAbsolute";
            this.lblAbsolute.Size = new System.Drawing.Size(11, 13);
            this.lblAbsolute.TabIndex = 0;
            this.lblAbsolute.Text = "(";
            // 
            // lblAbsoluteValueInDecibels
            // 
            this.lblAbsoluteValueInDecibels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAbsoluteValueInDecibels.AutoSize = true;
            this.lblAbsoluteValueInDecibels.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblAbsoluteValueInDecibels.Location = new System.Drawing.Point(20, 0);
            this.lblAbsoluteValueInDecibels.Name = "lblAbsoluteValueInDecibels";
            this.lblAbsoluteValueInDecibels.Size = new System.Drawing.Size(10, 13);
            this.lblAbsoluteValueInDecibels.TabIndex = 1;
            this.lblAbsoluteValueInDecibels.Text = "-";
            // 
            // grpSnoreTrain
            // 
            this.grpSnoreTrain.AutoSize = true;
            this.grpSnoreTrain.Controls.Add(this.flowLayoutPanel3);
            this.grpSnoreTrain.Location = new System.Drawing.Point(264, 3);
            this.grpSnoreTrain.Name = "grpSnoreTrain";
            this.grpSnoreTrain.Size = new System.Drawing.Size(277, 67);
            this.grpSnoreTrain.TabIndex = 1;
            this.grpSnoreTrain.TabStop = false;
            this.grpSnoreTrain.Text = "Snore Train";
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.AutoSize = true;
            this.flowLayoutPanel3.Controls.Add(this.label9);
            this.flowLayoutPanel3.Controls.Add(this.tbxMinimumNumberOfSnores);
            this.flowLayoutPanel3.Location = new System.Drawing.Point(6, 20);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(265, 28);
            this.flowLayoutPanel3.TabIndex = 0;
            // 
            // label9
            // 
            this.label9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label9.Location = new System.Drawing.Point(3, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(139, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Minimum Number of Snores:";
            // 
            // tbxMinimumNumberOfSnores
            // 
            this.tbxMinimumNumberOfSnores.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbxMinimumNumberOfSnores.Location = new System.Drawing.Point(148, 3);
            this.tbxMinimumNumberOfSnores.Name = "tbxMinimumNumberOfSnores";
            this.tbxMinimumNumberOfSnores.Size = new System.Drawing.Size(85, 20);
            this.tbxMinimumNumberOfSnores.TabIndex = 1;
            this.tbxMinimumNumberOfSnores.Type = NumericType.Floating;
            this.tbxMinimumNumberOfSnores.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // tlSettings
            // 
            this.tlSettings.ColumnCount = 2;
            this.tlSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlSettings.Controls.Add(this.grpSnore, 0, 0);
            this.tlSettings.Controls.Add(this.grpSnoreTrain, 1, 0);
            this.tlSettings.Controls.Add(this.groupBox1, 1, 1);
            this.tlSettings.Location = new System.Drawing.Point(3, 3);
            this.tlSettings.Name = "tlSettings";
            this.tlSettings.RowCount = 2;
            this.tlSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlSettings.Size = new System.Drawing.Size(632, 209);
            this.tlSettings.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(264, 76);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(277, 109);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Validation";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.ColumnCount = 1;
            this.flowLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.flowLayoutPanel1.Controls.Add(this.cbSynchronizeWithInhalation, 0, 0);
            this.flowLayoutPanel1.Controls.Add(this.cbTestCenterFrequency, 0, 1);
            this.flowLayoutPanel1.Controls.Add(this.cbExcludeDuringMovement, 0, 2);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 19);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.RowCount = 3;
            this.flowLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanel1.Size = new System.Drawing.Size(259, 71);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // cbSynchronizeWithInhalation
            // 
            this.cbSynchronizeWithInhalation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.cbSynchronizeWithInhalation.AutoSize = true;
            this.cbSynchronizeWithInhalation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbSynchronizeWithInhalation.Location = new System.Drawing.Point(3, 3);
            this.cbSynchronizeWithInhalation.Name = "cbSynchronizeWithInhalation";
            this.cbSynchronizeWithInhalation.Size = new System.Drawing.Size(148, 17);
            this.cbSynchronizeWithInhalation.TabIndex = 0;
            this.cbSynchronizeWithInhalation.Text = "Test For Inhalation Overlap";
            this.cbSynchronizeWithInhalation.UseVisualStyleBackColor = true;
            this.cbSynchronizeWithInhalation.CheckedChanged += new System.EventHandler(this.cbCheckedChanged);
            // 
            // cbTestCenterFrequency
            // 
            this.cbTestCenterFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.cbTestCenterFrequency.AutoSize = true;
            this.cbTestCenterFrequency.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbTestCenterFrequency.Location = new System.Drawing.Point(3, 26);
            this.cbTestCenterFrequency.Name = "cbTestCenterFrequency";
            this.cbTestCenterFrequency.Size = new System.Drawing.Size(130, 17);
            this.cbTestCenterFrequency.TabIndex = 0;
            this.cbTestCenterFrequency.Text = "Test Center Frequency";
            this.cbTestCenterFrequency.UseVisualStyleBackColor = true;
            this.cbTestCenterFrequency.CheckedChanged += new System.EventHandler(this.cbCheckedChanged);
            // 
            // cbExcludeDuringMovement
            // 
            this.cbExcludeDuringMovement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.cbExcludeDuringMovement.AutoSize = true;
            this.cbExcludeDuringMovement.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cbExcludeDuringMovement.Location = new System.Drawing.Point(3, 50);
            this.cbExcludeDuringMovement.Name = "cbExcludeDuringMovement";
            this.cbExcludeDuringMovement.Size = new System.Drawing.Size(148, 17);
            this.cbExcludeDuringMovement.TabIndex = 0;
            this.cbExcludeDuringMovement.Text = "Exclude During Movement";
            this.cbExcludeDuringMovement.UseVisualStyleBackColor = true;
            this.cbExcludeDuringMovement.CheckedChanged += new System.EventHandler(this.cbCheckedChanged);
            // 
            // AdvancedSnoringDetectorPropertyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tlSettings);
            this.Name = "AdvancedSnoringDetectorPropertyPage";
            this.Size = new System.Drawing.Size(653, 222);
            ((System.ComponentModel.ISupportInitialize)(this.epcError)).EndInit();
            this.grpSnore.ResumeLayout(false);
            this.grpSnore.PerformLayout();
            this.tlDetectionSettings.ResumeLayout(false);
            this.tlDetectionSettings.PerformLayout();
            this.flAbsoluteUnit.ResumeLayout(false);
            this.flAbsoluteUnit.PerformLayout();
            this.grpSnoreTrain.ResumeLayout(false);
            this.grpSnoreTrain.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.tlSettings.ResumeLayout(false);
            this.tlSettings.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider epcError;
        private System.Windows.Forms.Label lblShortestSnoreDuration;
        private System.Windows.Forms.Label lblLongestSnoreDurationUnit;
        private System.Windows.Forms.Label lblShortestSnoreDurationUnit;
        private NumericTextBox tbShortestSnoreDuration;
        private System.Windows.Forms.Label lblLongestSnoreDuration;
        private NumericTextBox tbLongestSnoreDuration;
        private System.Windows.Forms.GroupBox grpSnore;
        private System.Windows.Forms.Label lblSnoreSettingsInfo;
        private NumericTextBox tbxAbsoluteThreshold;
        private System.Windows.Forms.GroupBox grpSnoreTrain;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label label9;
        private NumericTextBox tbxMinimumNumberOfSnores;
        private System.Windows.Forms.RadioButton rdRelativeThreshold;
        private System.Windows.Forms.RadioButton rdAbsoluteThreshold;
        private System.Windows.Forms.TableLayoutPanel tlSettings;
        private System.Windows.Forms.Label lblAbsoluteThresholdUnit;
        private NumericTextBox tbxDynamicThreshold;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox cbSynchronizeWithInhalation;
        private System.Windows.Forms.CheckBox cbExcludeDuringMovement;
        private System.Windows.Forms.TableLayoutPanel tlDetectionSettings;
        private System.Windows.Forms.FlowLayoutPanel flAbsoluteUnit;
        private System.Windows.Forms.Label lblAbsolute;
        private System.Windows.Forms.Label lblAbsoluteValueInDecibels;
        private System.Windows.Forms.CheckBox cbTestCenterFrequency;
    }
}
