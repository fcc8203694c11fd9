using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.ComponentModel.ViewModels;

namespace BraneRix.PSGDetectors
{
  /// <summary>
  /// Describes the user control for a paradoxical breathing detector.
  /// </summary>
  partial class ParadoxicalBreathingDetectorPage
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
      this.detectorGroup = new System.Windows.Forms.GroupBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.thresholdLabel = new System.Windows.Forms.Label();
      this.thresholdTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.minDurationLabel = new System.Windows.Forms.Label();
      this.durationTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.joinIntervalLabel = new System.Windows.Forms.Label();
      this.seconds_label1 = new System.Windows.Forms.Label();
      this.joinIntervalTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
      this.seconds_label0 = new System.Windows.Forms.Label();
      this.seconds_label2 = new System.Windows.Forms.Label();
      this.detectorGroup.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // detectorGroup
      // 
      this.detectorGroup.Controls.Add(this.tableLayoutPanel1);
      this.detectorGroup.Location = new System.Drawing.Point(12, 13);
      this.detectorGroup.Name = "detectorGroup";
      this.detectorGroup.Size = new System.Drawing.Size(388, 103);
      this.detectorGroup.TabIndex = 0;
      this.detectorGroup.TabStop = false;
      this.detectorGroup.Text = "Paradoxical Breathing Detector";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.tableLayoutPanel1.ColumnCount = 3;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel1.Controls.Add(this.thresholdLabel, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.thresholdTextBox, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.minDurationLabel, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.durationTextBox, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.joinIntervalLabel, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.seconds_label1, 2, 0);
      this.tableLayoutPanel1.Controls.Add(this.joinIntervalTextBox, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.seconds_label0, 2, 2);
      this.tableLayoutPanel1.Controls.Add(this.seconds_label2, 2, 1);
      this.tableLayoutPanel1.Location = new System.Drawing.Point(15, 19);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(357, 78);
      this.tableLayoutPanel1.TabIndex = 1;
      // 
      // thresholdLabel
      // 
      this.thresholdLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.thresholdLabel.AutoSize = true;
      this.thresholdLabel.Location = new System.Drawing.Point(40, 6);
      this.thresholdLabel.Name = "label1";
      this.thresholdLabel.Size = new System.Drawing.Size(57, 13);
      this.thresholdLabel.TabIndex = 0;
      this.thresholdLabel.Text = "Threshold:";
      // 
      // thresholdTextBox
      // 
      this.thresholdTextBox.Location = new System.Drawing.Point(103, 3);
      this.thresholdTextBox.Name = "thresholdTextBox";
      this.thresholdTextBox.Size = new System.Drawing.Size(67, 20);
      this.thresholdTextBox.TabIndex = 1;
      this.thresholdTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
      this.thresholdTextBox.TextChanged += new System.EventHandler(this.ThresholdChanged);
      this.thresholdTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ThresholdChanged);
      // 
      // minDurationLabel
      // 
      this.minDurationLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.minDurationLabel.AutoSize = true;
      this.minDurationLabel.Location = new System.Drawing.Point(3, 32);
      this.minDurationLabel.Name = "label3";
      this.minDurationLabel.Size = new System.Drawing.Size(94, 13);
      this.minDurationLabel.TabIndex = 0;
      this.minDurationLabel.Text = "Minimum Duration:";
      // 
      // durationTextBox
      // 
      this.durationTextBox.Location = new System.Drawing.Point(103, 29);
      this.durationTextBox.Name = "durationTextBox";
      this.durationTextBox.Size = new System.Drawing.Size(67, 20);
      this.durationTextBox.TabIndex = 1;
      this.durationTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
      this.durationTextBox.TextChanged += new System.EventHandler(this.ThresholdChanged);
      this.durationTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ThresholdChanged);
      // 
      // joinIntervalLabel
      // 
      this.joinIntervalLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.joinIntervalLabel.AutoSize = true;
      this.joinIntervalLabel.Location = new System.Drawing.Point(30, 58);
      this.joinIntervalLabel.Name = "joinIntervalLabel";
      this.joinIntervalLabel.Size = new System.Drawing.Size(67, 13);
      this.joinIntervalLabel.TabIndex = 6;
      this.joinIntervalLabel.Text = "Join Interval:";
      // 
      // seconds_label1
      // 
      this.seconds_label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.seconds_label1.AutoSize = true;
      this.seconds_label1.Location = new System.Drawing.Point(176, 6);
      this.seconds_label1.Name = "seconds_label1";
      this.seconds_label1.Size = new System.Drawing.Size(11, 13);
      this.seconds_label1.TabIndex = 9;
      this.seconds_label1.Text = "%";
      // 
      // joinIntervalTextBox
      // 
      this.joinIntervalTextBox.Location = new System.Drawing.Point(103, 55);
      this.joinIntervalTextBox.Name = "joinIntervalTextBox";
      this.joinIntervalTextBox.Size = new System.Drawing.Size(67, 20);
      this.joinIntervalTextBox.TabIndex = 7;
      this.joinIntervalTextBox.Type = BraneRix.ComponentModel.ViewModels.NumericType.Double;
      this.joinIntervalTextBox.TextChanged += new System.EventHandler(this.ThresholdChanged);
      this.joinIntervalTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ThresholdChanged);
      // 
      // seconds_label0
      // 
      this.seconds_label0.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.seconds_label0.AutoSize = true;
      this.seconds_label0.Location = new System.Drawing.Point(176, 58);
      this.seconds_label0.Name = "seconds_label0";
      this.seconds_label0.Size = new System.Drawing.Size(47, 13);
      this.seconds_label0.TabIndex = 8;
      this.seconds_label0.Text = "seconds";
      // 
      // seconds_label2
      // 
      this.seconds_label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.seconds_label2.AutoSize = true;
      this.seconds_label2.Location = new System.Drawing.Point(176, 32);
      this.seconds_label2.Name = "label2";
      this.seconds_label2.Size = new System.Drawing.Size(47, 13);
      this.seconds_label2.TabIndex = 2;
      this.seconds_label2.Text = "seconds";
      // 
      // ParadoxicalBreathingDetectorPage
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.detectorGroup);
      this.Name = "ParadoxicalBreathingDetectorPage";
      this.Size = new System.Drawing.Size(581, 128);
      this.Load += new System.EventHandler(this.ParadoxicalBreathingDetectorPage_Load);
      this.detectorGroup.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// The detector settings group box.
    /// </summary>
    private System.Windows.Forms.GroupBox detectorGroup;

    private System.Windows.Forms.Label thresholdLabel;
    private System.Windows.Forms.Label minDurationLabel;
    private System.Windows.Forms.Label joinIntervalLabel;
    private System.Windows.Forms.Label seconds_label1;
    private System.Windows.Forms.Label seconds_label0;
    private System.Windows.Forms.Label seconds_label2;
    private BraneRix.UI.Forms.Controls.NumericTextBox thresholdTextBox;
    private BraneRix.UI.Forms.Controls.NumericTextBox durationTextBox;
    private BraneRix.UI.Forms.Controls.NumericTextBox joinIntervalTextBox;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
  }
}
