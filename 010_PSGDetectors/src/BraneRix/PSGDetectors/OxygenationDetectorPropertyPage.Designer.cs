using System;
using System.Windows.Forms;
using BraneRix.ComponentModel;

namespace BraneRix.PSGDetectors
{
  public partial class OxygenationDetectorPropertyPage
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OxygenationDetectorPropertyPage));
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.oxygenationHysteresisTextBox = new System.Windows.Forms.TextBox();
      this.oxygenationThresholdTextBox = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.oxygenationSlopeDurationTextBox = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // errorProvider
      // 
      this.errorProvider.ContainerControl = this;
      // 
      // oxygenationHysteresisTextBox
      // 
      resources.ApplyResources(this.oxygenationHysteresisTextBox, "oxygenationHysteresisTextBox");
      this.oxygenationHysteresisTextBox.Name = "oxygenationHysteresisTextBox";
      this.oxygenationHysteresisTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
      // 
      // oxygenationThresholdTextBox
      // 
      resources.ApplyResources(this.oxygenationThresholdTextBox, "oxygenationThresholdTextBox");
      this.oxygenationThresholdTextBox.Name = "oxygenationThresholdTextBox";
      this.oxygenationThresholdTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // oxygenationSlopeDurationTextBox
      // 
      resources.ApplyResources(this.oxygenationSlopeDurationTextBox, "oxygenationSlopeDurationTextBox");
      this.oxygenationSlopeDurationTextBox.Name = "oxygenationSlopeDurationTextBox";
      this.oxygenationSlopeDurationTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.oxygenationSlopeDurationTextBox, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.oxygenationThresholdTextBox, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.oxygenationHysteresisTextBox, 1, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // OxygenationDetectorPropertyPage
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "OxygenationDetectorPropertyPage";
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ErrorProvider errorProvider;
    private System.Windows.Forms.TextBox oxygenationHysteresisTextBox;
    private System.Windows.Forms.TextBox oxygenationThresholdTextBox;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.TextBox oxygenationSlopeDurationTextBox;
    private System.Windows.Forms.Label label1;
    private TableLayoutPanel tableLayoutPanel1;
  }
}
