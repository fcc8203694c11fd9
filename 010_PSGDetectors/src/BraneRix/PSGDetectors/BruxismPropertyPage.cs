/*
 * Edits a BruxismSettings object through numeric text boxes grouped into phasic and tonic
 * sections, plus a movement-exclusion check box. Setting DataSource stores the settings and fills
 * the boxes, and OnLoad fills them again once the control loads. Each edit to a box or the check
 * box raises DataSourceChanged through OnPropertyChanged. Apply then parses each box back into the
 * shared bruxismData, so a settings object must be set before Apply is called.
 */
using System;
using System.Windows.Forms;
using PS = BraneRix.ComponentModel;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel.UI;
using Lorvitor.Detectors.Bruxism;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls;
using CS = BraneRix.CommonStrings;

namespace BraneRix.PSGDetectors
{	
	/// <summary>
	/// Task-pane page whose only state is the settings object it edits and the workspace it is
	/// given.
	/// </summary>
	public class BruxismPropertyPage : UserControl, ITaskControl, ITaskPaneActions
	{
        #region private
        /// <summary>
        /// Builds both groups as three-column tables of caption, input box and unit label, and
        /// hooks every input's change event to OnPropertyChanged and Load to OnLoad; the
        /// design-time Text values are placeholders that the constructor overwrites.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxPhasic = new System.Windows.Forms.GroupBox();
            this.tableLayoutPhasic = new System.Windows.Forms.TableLayoutPanel();
            this.labelPhasicMinDuration = new System.Windows.Forms.Label();
            this.labelPhasicMaxDuration = new System.Windows.Forms.Label();
            this.labelPhasicMinDurationUnit = new System.Windows.Forms.Label();
            this.labelPhasicMaxDurationUnit = new System.Windows.Forms.Label();
            this.labelPhasicThreshold = new System.Windows.Forms.Label();
            this.labelPhasicMinInterval = new System.Windows.Forms.Label();
            this.labelPhasicMinIntervalUnit = new System.Windows.Forms.Label();
            this.labelPhasicMinEvents = new System.Windows.Forms.Label();
            this.labelPhasicMaxInterval = new System.Windows.Forms.Label();
            this.labelPhasicMaxIntervalUnit = new System.Windows.Forms.Label();
            this.groupBoxTonic = new System.Windows.Forms.GroupBox();
            this.tableLayoutTonic = new System.Windows.Forms.TableLayoutPanel();
            this.labelTonicMinDuration = new System.Windows.Forms.Label();
            this.labelTonicMaxDuration = new System.Windows.Forms.Label();
            this.labelTonicMinDurationUnit = new System.Windows.Forms.Label();
            this.labelTonicMaxDurationUnit = new System.Windows.Forms.Label();
            this.labelTonicThreshold = new System.Windows.Forms.Label();
            this.checkBoxExcludeMovement = new System.Windows.Forms.CheckBox();
            this.textTonicMinDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textTonicMaxDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textTonicThreshold = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textPhasicMinDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textPhasicMaxDuration = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textPhasicThreshold = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textPhasicMinInterval = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textPhasicMinEvents = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.textPhasicMaxInterval = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.groupBoxPhasic.SuspendLayout();
            this.tableLayoutPhasic.SuspendLayout();
            this.groupBoxTonic.SuspendLayout();
            this.tableLayoutTonic.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxPhasic
            // 
            this.groupBoxPhasic.Controls.Add(this.tableLayoutPhasic);
            this.groupBoxPhasic.Location = new System.Drawing.Point(4, 4);
            this.groupBoxPhasic.Name = "Minima";
            this.groupBoxPhasic.Size = new System.Drawing.Size(440, 181);
            this.groupBoxPhasic.TabIndex = 0;
            this.groupBoxPhasic.TabStop = false;
            this.groupBoxPhasic.Text = "Phasic analter";
            // 
            // tableLayoutPhasic
            // 
            this.tableLayoutPhasic.ColumnCount = 3;
            this.tableLayoutPhasic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPhasic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPhasic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMinDuration, 0, 0);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMaxDuration, 0, 1);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMinDurationUnit, 2, 0);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMaxDurationUnit, 2, 1);
            this.tableLayoutPhasic.Controls.Add(this.textPhasicMinDuration, 1, 0);
            this.tableLayoutPhasic.Controls.Add(this.textPhasicMaxDuration, 1, 1);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicThreshold, 0, 2);
            this.tableLayoutPhasic.Controls.Add(this.textPhasicThreshold, 1, 2);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMinInterval, 0, 3);
            this.tableLayoutPhasic.Controls.Add(this.textPhasicMinInterval, 1, 3);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMinIntervalUnit, 2, 3);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMinEvents, 0, 5);
            this.tableLayoutPhasic.Controls.Add(this.textPhasicMinEvents, 1, 5);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMaxInterval, 0, 4);
            this.tableLayoutPhasic.Controls.Add(this.textPhasicMaxInterval, 1, 4);
            this.tableLayoutPhasic.Controls.Add(this.labelPhasicMaxIntervalUnit, 2, 4);
            this.tableLayoutPhasic.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutPhasic.Name = "tableLayoutPanel1";
            this.tableLayoutPhasic.RowCount = 7;
            this.tableLayoutPhasic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPhasic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPhasic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPhasic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPhasic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPhasic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPhasic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPhasic.Size = new System.Drawing.Size(428, 156);
            this.tableLayoutPhasic.TabIndex = 0;
            // 
            // labelPhasicMinDuration
            // 
            this.labelPhasicMinDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelPhasicMinDuration.AutoSize = true;
            this.labelPhasicMinDuration.Location = new System.Drawing.Point(48, 5);
            this.labelPhasicMinDuration.Name = "label1";
            this.labelPhasicMinDuration.Size = new System.Drawing.Size(94, 13);
            this.labelPhasicMinDuration.TabIndex = 0;
            this.labelPhasicMinDuration.Text = "Minimum duration:";
            // 
            // labelPhasicMaxDuration
            // 
            this.labelPhasicMaxDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelPhasicMaxDuration.AutoSize = true;
            this.labelPhasicMaxDuration.Location = new System.Drawing.Point(45, 29);
            this.labelPhasicMaxDuration.Name = "label2";
            this.labelPhasicMaxDuration.Size = new System.Drawing.Size(97, 13);
            this.labelPhasicMaxDuration.TabIndex = 3;
            this.labelPhasicMaxDuration.Text = "Maximum duration:";
            // 
            // labelPhasicMinDurationUnit
            // 
            this.labelPhasicMinDurationUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.labelPhasicMinDurationUnit.AutoSize = true;
            this.labelPhasicMinDurationUnit.Location = new System.Drawing.Point(208, 5);
            this.labelPhasicMinDurationUnit.Name = "label3";
            this.labelPhasicMinDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.labelPhasicMinDurationUnit.TabIndex = 2;
            this.labelPhasicMinDurationUnit.Text = "seconds";
            // 
            // labelPhasicMaxDurationUnit
            // 
            this.labelPhasicMaxDurationUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.labelPhasicMaxDurationUnit.AutoSize = true;
            this.labelPhasicMaxDurationUnit.Location = new System.Drawing.Point(208, 29);
            this.labelPhasicMaxDurationUnit.Name = "label4";
            this.labelPhasicMaxDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.labelPhasicMaxDurationUnit.TabIndex = 5;
            this.labelPhasicMaxDurationUnit.Text = "seconds";
            // 
            // labelPhasicThreshold
            // 
            this.labelPhasicThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelPhasicThreshold.AutoSize = true;
            this.labelPhasicThreshold.Location = new System.Drawing.Point(36, 53);
            this.labelPhasicThreshold.Name = "label6";
            this.labelPhasicThreshold.Size = new System.Drawing.Size(106, 13);
            this.labelPhasicThreshold.TabIndex = 6;
            this.labelPhasicThreshold.Text = "Detection threshold:";
            // 
            // labelPhasicMinInterval
            // 
            this.labelPhasicMinInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelPhasicMinInterval.AutoSize = true;
            this.labelPhasicMinInterval.Location = new System.Drawing.Point(53, 77);
            this.labelPhasicMinInterval.Name = "label8";
            this.labelPhasicMinInterval.Size = new System.Drawing.Size(89, 13);
            this.labelPhasicMinInterval.TabIndex = 8;
            this.labelPhasicMinInterval.Text = "Minimum interval:";
            // 
            // labelPhasicMinIntervalUnit
            // 
            this.labelPhasicMinIntervalUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.labelPhasicMinIntervalUnit.AutoSize = true;
            this.labelPhasicMinIntervalUnit.Location = new System.Drawing.Point(208, 77);
            this.labelPhasicMinIntervalUnit.Name = "label9";
            this.labelPhasicMinIntervalUnit.Size = new System.Drawing.Size(47, 13);
            this.labelPhasicMinIntervalUnit.TabIndex = 10;
            this.labelPhasicMinIntervalUnit.Text = "seconds";
            // 
            // labelPhasicMinEvents
            // 
            this.labelPhasicMinEvents.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelPhasicMinEvents.AutoSize = true;
            this.labelPhasicMinEvents.Location = new System.Drawing.Point(3, 125);
            this.labelPhasicMinEvents.Name = "label11";
            this.labelPhasicMinEvents.Size = new System.Drawing.Size(139, 13);
            this.labelPhasicMinEvents.TabIndex = 14;
            this.labelPhasicMinEvents.Text = "Minimum number of events:";
            // 
            // labelPhasicMaxInterval
            // 
            this.labelPhasicMaxInterval.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelPhasicMaxInterval.AutoSize = true;
            this.labelPhasicMaxInterval.Location = new System.Drawing.Point(50, 101);
            this.labelPhasicMaxInterval.Name = "label13";
            this.labelPhasicMaxInterval.Size = new System.Drawing.Size(92, 13);
            this.labelPhasicMaxInterval.TabIndex = 11;
            this.labelPhasicMaxInterval.Text = "Maximum interval:";
            // 
            // labelPhasicMaxIntervalUnit
            // 
            this.labelPhasicMaxIntervalUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.labelPhasicMaxIntervalUnit.AutoSize = true;
            this.labelPhasicMaxIntervalUnit.Location = new System.Drawing.Point(208, 101);
            this.labelPhasicMaxIntervalUnit.Name = "label15";
            this.labelPhasicMaxIntervalUnit.Size = new System.Drawing.Size(47, 13);
            this.labelPhasicMaxIntervalUnit.TabIndex = 13;
            this.labelPhasicMaxIntervalUnit.Text = "seconds";
            // 
            // groupBoxTonic
            // 
            this.groupBoxTonic.Controls.Add(this.tableLayoutTonic);
            this.groupBoxTonic.Location = new System.Drawing.Point(3, 191);
            this.groupBoxTonic.Name = "Tonic analysis";
            this.groupBoxTonic.Size = new System.Drawing.Size(440, 104);
            this.groupBoxTonic.TabIndex = 1;
            this.groupBoxTonic.TabStop = false;
            this.groupBoxTonic.Text = "Tonic analysis";
            // 
            // tableLayoutTonic
            // 
            this.tableLayoutTonic.ColumnCount = 3;
            this.tableLayoutTonic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutTonic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutTonic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutTonic.Controls.Add(this.labelTonicMinDuration, 0, 0);
            this.tableLayoutTonic.Controls.Add(this.labelTonicMaxDuration, 0, 1);
            this.tableLayoutTonic.Controls.Add(this.labelTonicMinDurationUnit, 2, 0);
            this.tableLayoutTonic.Controls.Add(this.labelTonicMaxDurationUnit, 2, 1);
            this.tableLayoutTonic.Controls.Add(this.textTonicMinDuration, 1, 0);
            this.tableLayoutTonic.Controls.Add(this.textTonicMaxDuration, 1, 1);
            this.tableLayoutTonic.Controls.Add(this.labelTonicThreshold, 0, 2);
            this.tableLayoutTonic.Controls.Add(this.textTonicThreshold, 1, 2);
            this.tableLayoutTonic.Location = new System.Drawing.Point(6, 19);
            this.tableLayoutTonic.Name = "tableLayoutPanel2";
            this.tableLayoutTonic.RowCount = 5;
            this.tableLayoutTonic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutTonic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutTonic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutTonic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutTonic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutTonic.Size = new System.Drawing.Size(428, 79);
            this.tableLayoutTonic.TabIndex = 0;
            // 
            // labelTonicMinDuration
            // 
            this.labelTonicMinDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelTonicMinDuration.AutoSize = true;
            this.labelTonicMinDuration.Location = new System.Drawing.Point(15, 5);
            this.labelTonicMinDuration.Name = "label5";
            this.labelTonicMinDuration.Size = new System.Drawing.Size(94, 13);
            this.labelTonicMinDuration.TabIndex = 0;
            this.labelTonicMinDuration.Text = "Minimum duration:";
            // 
            // labelTonicMaxDuration
            // 
            this.labelTonicMaxDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelTonicMaxDuration.AutoSize = true;
            this.labelTonicMaxDuration.Location = new System.Drawing.Point(12, 29);
            this.labelTonicMaxDuration.Name = "label7";
            this.labelTonicMaxDuration.Size = new System.Drawing.Size(97, 13);
            this.labelTonicMaxDuration.TabIndex = 3;
            this.labelTonicMaxDuration.Text = "Maximum duration:";
            // 
            // labelTonicMinDurationUnit
            // 
            this.labelTonicMinDurationUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.labelTonicMinDurationUnit.AutoSize = true;
            this.labelTonicMinDurationUnit.Location = new System.Drawing.Point(175, 5);
            this.labelTonicMinDurationUnit.Name = "label10";
            this.labelTonicMinDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.labelTonicMinDurationUnit.TabIndex = 2;
            this.labelTonicMinDurationUnit.Text = "seconds";
            // 
            // labelTonicMaxDurationUnit
            // 
            this.labelTonicMaxDurationUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.labelTonicMaxDurationUnit.AutoSize = true;
            this.labelTonicMaxDurationUnit.Location = new System.Drawing.Point(175, 29);
            this.labelTonicMaxDurationUnit.Name = "label12";
            this.labelTonicMaxDurationUnit.Size = new System.Drawing.Size(47, 13);
            this.labelTonicMaxDurationUnit.TabIndex = 5;
            this.labelTonicMaxDurationUnit.Text = "seconds";
            // 
            // labelTonicThreshold
            // 
            this.labelTonicThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.labelTonicThreshold.AutoSize = true;
            this.labelTonicThreshold.Location = new System.Drawing.Point(3, 53);
            this.labelTonicThreshold.Name = "label14";
            this.labelTonicThreshold.Size = new System.Drawing.Size(106, 13);
            this.labelTonicThreshold.TabIndex = 6;
            this.labelTonicThreshold.Text = "Detection threshold:";
            // 
            // checkBoxExcludeMovement
            // 
            this.checkBoxExcludeMovement.AutoSize = true;
            this.checkBoxExcludeMovement.Location = new System.Drawing.Point(10, 302);
            this.checkBoxExcludeMovement.Name = "checkBox1";
            this.checkBoxExcludeMovement.Size = new System.Drawing.Size(188, 17);
            this.checkBoxExcludeMovement.TabIndex = 2;
            this.checkBoxExcludeMovement.Text = "Exclude markers during movement";
            this.checkBoxExcludeMovement.UseVisualStyleBackColor = true;
            this.checkBoxExcludeMovement.CheckedChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textTonicMinDuration
            // 
            this.textTonicMinDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textTonicMinDuration.Location = new System.Drawing.Point(115, 3);
            this.textTonicMinDuration.Name = "minDuration";
            this.textTonicMinDuration.Size = new System.Drawing.Size(54, 20);
            this.textTonicMinDuration.TabIndex = 1;
            this.textTonicMinDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textTonicMinDuration.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textTonicMaxDuration
            // 
            this.textTonicMaxDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textTonicMaxDuration.Location = new System.Drawing.Point(115, 27);
            this.textTonicMaxDuration.Name = "maxDuration";
            this.textTonicMaxDuration.Size = new System.Drawing.Size(54, 20);
            this.textTonicMaxDuration.TabIndex = 4;
            this.textTonicMaxDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textTonicMaxDuration.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textTonicThreshold
            // 
            this.textTonicThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textTonicThreshold.Location = new System.Drawing.Point(115, 51);
            this.textTonicThreshold.Name = "detectionThreshold";
            this.textTonicThreshold.Size = new System.Drawing.Size(54, 20);
            this.textTonicThreshold.TabIndex = 7;
            this.textTonicThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textTonicThreshold.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textPhasicMinDuration
            // 
            this.textPhasicMinDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textPhasicMinDuration.Location = new System.Drawing.Point(148, 3);
            this.textPhasicMinDuration.Name = "minDuration";
            this.textPhasicMinDuration.Size = new System.Drawing.Size(54, 20);
            this.textPhasicMinDuration.TabIndex = 1;
            this.textPhasicMinDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPhasicMinDuration.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textPhasicMaxDuration
            // 
            this.textPhasicMaxDuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textPhasicMaxDuration.Location = new System.Drawing.Point(148, 27);
            this.textPhasicMaxDuration.Name = "maxDuration";
            this.textPhasicMaxDuration.Size = new System.Drawing.Size(54, 20);
            this.textPhasicMaxDuration.TabIndex = 4;
            this.textPhasicMaxDuration.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPhasicMaxDuration.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textPhasicThreshold
            // 
            this.textPhasicThreshold.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textPhasicThreshold.Location = new System.Drawing.Point(148, 51);
            this.textPhasicThreshold.Name = "detectionThreshold";
            this.textPhasicThreshold.Size = new System.Drawing.Size(54, 20);
            this.textPhasicThreshold.TabIndex = 7;
            this.textPhasicThreshold.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPhasicThreshold.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textPhasicMinInterval
            // 
            this.textPhasicMinInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textPhasicMinInterval.Location = new System.Drawing.Point(148, 75);
            this.textPhasicMinInterval.Name = "minInterval";
            this.textPhasicMinInterval.Size = new System.Drawing.Size(54, 20);
            this.textPhasicMinInterval.TabIndex = 9;
            this.textPhasicMinInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPhasicMinInterval.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textPhasicMinEvents
            // 
            this.textPhasicMinEvents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textPhasicMinEvents.Location = new System.Drawing.Point(148, 123);
            this.textPhasicMinEvents.Name = "minEvents";
            this.textPhasicMinEvents.Size = new System.Drawing.Size(54, 20);
            this.textPhasicMinEvents.TabIndex = 15;
            this.textPhasicMinEvents.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPhasicMinEvents.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // textPhasicMaxInterval
            // 
            this.textPhasicMaxInterval.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textPhasicMaxInterval.Location = new System.Drawing.Point(148, 99);
            this.textPhasicMaxInterval.Name = "maxInterval";
            this.textPhasicMaxInterval.Size = new System.Drawing.Size(54, 20);
            this.textPhasicMaxInterval.TabIndex = 12;
            this.textPhasicMaxInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textPhasicMaxInterval.TextChanged += new System.EventHandler(this.OnPropertyChanged);
            // 
            // UserControl1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxExcludeMovement);
            this.Controls.Add(this.groupBoxTonic);
            this.Controls.Add(this.groupBoxPhasic);
            this.Name = "UserControl1";
            this.Size = new System.Drawing.Size(555, 331);
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBoxPhasic.ResumeLayout(false);
            this.tableLayoutPhasic.ResumeLayout(false);
            this.tableLayoutPhasic.PerformLayout();
            this.groupBoxTonic.ResumeLayout(false);
            this.tableLayoutTonic.ResumeLayout(false);
            this.tableLayoutTonic.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        
		public BruxismPropertyPage()
		{			
			// Must run first, because the label and group fields stay null until
			// InitializeComponent creates them.
			InitializeComponent();		
			groupBoxPhasic.Text = CS.Strings.Bruxism_PhasicAnalysis;		
			groupBoxTonic.Text = CS.Strings.Bruxism_TonicAnalysis;	
			labelPhasicMinDuration.Text = labelTonicMinDuration.Text = CS.Strings.Bruxism_MinimumDuration;		
			labelPhasicMaxDuration.Text = labelTonicMaxDuration.Text = CS.Strings.Bruxism_MaximumDuration;		
			labelPhasicThreshold.Text = labelTonicThreshold.Text = CS.Strings.Bruxism_DetectionThreshold;		
			labelPhasicMinInterval.Text = CS.Strings.Bruxism_MinimumInterval;		
			labelPhasicMaxInterval.Text = CS.Strings.Bruxism_MaximumInterval;		
			labelPhasicMinEvents.Text = CS.Strings.Bruxism_MinimumNumberOfEvents;		
			checkBoxExcludeMovement.Text = CS.Strings.Bruxism_ExcludeMarkersDuringMovement;		
			labelPhasicMinDurationUnit.Text = labelPhasicMaxDurationUnit.Text = labelPhasicMinIntervalUnit.Text = labelPhasicMaxIntervalUnit.Text = labelTonicMinDurationUnit.Text = labelTonicMaxDurationUnit.Text = CS.Strings.seconds;	
		}
		
		/// <summary>
		/// Shared by UpdateFormFromSettings, Apply and DataSource; stays null until a
		/// BruxismSettings value is assigned.
		/// </summary>
		private BruxismSettings bruxismData;
		private IWorkspace workspace;
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBoxPhasic;
		private GroupBox groupBoxTonic;
		private TableLayoutPanel tableLayoutPhasic;
		private Label labelPhasicMinDuration;
		private Label labelPhasicMaxDuration;
		private Label labelPhasicMinDurationUnit;
		private Label labelPhasicMaxDurationUnit;
		private NumericTextBox textPhasicMinDuration;
		private NumericTextBox textPhasicMaxDuration;
		private Label labelPhasicThreshold;
		private NumericTextBox textPhasicThreshold;
		private TableLayoutPanel tableLayoutTonic;
		private Label labelTonicMinDuration;
		private Label labelTonicMaxDuration;
		private Label labelTonicMinDurationUnit;
		private Label labelTonicMaxDurationUnit;
		private NumericTextBox textTonicMinDuration;
		private NumericTextBox textTonicMaxDuration;
		private Label labelTonicThreshold;
		private NumericTextBox textTonicThreshold;
		private Label labelPhasicMinInterval;
		private NumericTextBox textPhasicMinInterval;
		private Label labelPhasicMinIntervalUnit;
		private Label labelPhasicMinEvents;
		private NumericTextBox textPhasicMinEvents;
		private CheckBox checkBoxExcludeMovement;
		private Label labelPhasicMaxInterval;
		private NumericTextBox textPhasicMaxInterval;
		private Label labelPhasicMaxIntervalUnit;
		
		/// <summary>
		/// Refills the boxes from any settings set before the control loaded.
		/// </summary>
		void OnLoad(object sender, EventArgs e)
		{		
			UpdateFormFromSettings();		
		}
		
		/// <summary>
		/// Leaves the boxes untouched when no settings have been set. Assigning Text fires
		/// TextChanged on each box whose text changes, so filling the form also raises
		/// DataSourceChanged.
		/// </summary>
		private void UpdateFormFromSettings()
		{
			if ( bruxismData != null )
			{
				textPhasicMinDuration.Text = PS.Utilities.DoubleValueToString(bruxismData.PhasicMinimumDuration);				
				textPhasicMaxDuration.Text = PS.Utilities.DoubleValueToString(bruxismData.PhasicMaximumDuration);				
				textPhasicThreshold.Text = PS.Utilities.DoubleValueToString(bruxismData.PhasicDetectionThreshold);				
				textPhasicMinInterval.Text = PS.Utilities.DoubleValueToString(bruxismData.PhasicMinimumInterval);				
				textPhasicMaxInterval.Text = PS.Utilities.DoubleValueToString(bruxismData.PhasicMaximumInterval);				
				// The event count is an integer, so it uses plain ToString rather than the double
				// formatter.
				textPhasicMinEvents.Text = bruxismData.PhasicMinimumNumberOfEvents.ToString();				
				textTonicThreshold.Text = PS.Utilities.DoubleValueToString(bruxismData.TonicDetectionThreshold);				
				textTonicMinDuration.Text = PS.Utilities.DoubleValueToString(bruxismData.TonicMinimumDuration);				
				textTonicMaxDuration.Text = PS.Utilities.DoubleValueToString(bruxismData.TonicMaximumDuration);				
				checkBoxExcludeMovement.Checked = bruxismData.ExcludeMovement;
			}
		}
		
		/// <summary>
		/// The page never blocks closing; Closing likewise always returns true.
		/// </summary>
		public bool CanClose
		{	
			get
			{		
				return true;	
			}
		}
		
		public bool HasInfo
		{	
			get 
			{ 
				return true;	
			}
		}
		
		/// <summary>
		/// Zero is returned as the help identifier for this page.
		/// </summary>
		public int HelpID
		{	get { return 0; }	}
		
		public bool ShowNumber
		{	get { return true; }	}
		
		public bool CanCollapse
		{	get { return true; }	}

		#region DataSourceChanged
		private EventHandler DataSourceChangedEventHandler;

		/// <summary>
		/// Subscribers are combined into the private delegate so RaiseDataSourceChangedEvent can
		/// invoke them directly.
		/// </summary>
		public event EventHandler DataSourceChanged
		{
			add	{	DataSourceChangedEventHandler = (EventHandler)System.Delegate.Combine(DataSourceChangedEventHandler, value);	}
			remove	{	DataSourceChangedEventHandler = (EventHandler)System.Delegate.Remove(DataSourceChangedEventHandler, value);	}
		}
		#endregion
		
		public bool Closing()
		{
			return true;
		}
		
		public void Apply()
		{
			// Requires a BruxismSettings DataSource. A box whose text does not parse keeps its stored
			// value, and the other boxes are still written.
			double value;
			int count;
			if (PS.Utilities.TryParseInvariant(textPhasicMinDuration.Text, out value))
				bruxismData.PhasicMinimumDuration = value;
			if (PS.Utilities.TryParseInvariant(textPhasicMaxDuration.Text, out value))
				bruxismData.PhasicMaximumDuration = value;
			if (PS.Utilities.TryParseInvariant(textPhasicThreshold.Text, out value))
				bruxismData.PhasicDetectionThreshold = value;
			if (PS.Utilities.TryParseInvariant(textPhasicMinInterval.Text, out value))
				bruxismData.PhasicMinimumInterval = value;
			if (PS.Utilities.TryParseInvariant(textPhasicMaxInterval.Text, out value))
				bruxismData.PhasicMaximumInterval = value;
			// The text must hold a whole number in the current culture.
			if (int.TryParse(textPhasicMinEvents.Text, out count))
				bruxismData.PhasicMinimumNumberOfEvents = count;
			if (PS.Utilities.TryParseInvariant(textTonicThreshold.Text, out value))
				bruxismData.TonicDetectionThreshold = value;
			if (PS.Utilities.TryParseInvariant(textTonicMinDuration.Text, out value))
				bruxismData.TonicMinimumDuration = value;
			if (PS.Utilities.TryParseInvariant(textTonicMaxDuration.Text, out value))
				bruxismData.TonicMaximumDuration = value;
			// Written without any check, since a check box always has a valid state.
			bruxismData.ExcludeMovement = checkBoxExcludeMovement.Checked;		
		}
		
		public object DataSource
		{	
			get 
			{ 
				return bruxismData;	
			}
			
			set 
			{	
				// Any other value, null included, is ignored and the current settings are kept.
				if (value is BruxismSettings)
				{			
					bruxismData = (BruxismSettings)value;			
					UpdateFormFromSettings();		
				}	
			}
		}
		
		public IWorkspace Workspace
		{	
			get 
			{
				return workspace;	
			}
			
			set 
			{ 
				workspace = value;	
			}
		}
		
		public void RaiseDataSourceChangedEvent()
		{		
			// The delegate is null while no handler is subscribed, so it is checked before
			// invoking.
			if (DataSourceChangedEventHandler != null)		
			{			
				DataSourceChangedEventHandler(this, System.EventArgs.Empty);		
			}	
		}
		
		/// <summary>
		/// Shared handler for every text box and the check box, so any single edit raises one
		/// DataSourceChanged.
		/// </summary>
		private void OnPropertyChanged(object sender, EventArgs e)
		{		
			RaiseDataSourceChangedEvent();	
		}
		
		private void NumericControl_ValueChanged(object sender, EventArgs e)
		{		
			RaiseDataSourceChangedEvent();	
		}
		
		protected override void Dispose(bool disposing)
		{			
			// Releases the component container only when disposing is true and it exists; the base
			// call then releases the child controls.
			if (disposing && (components != null)) 
			{				
				components.Dispose();			
			}			
			
			base.Dispose(disposing);		
		}
	}
}
