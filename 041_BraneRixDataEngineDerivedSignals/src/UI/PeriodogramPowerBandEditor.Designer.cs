namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
	partial class PeriodogramPowerBandEditor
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PeriodogramPowerBandEditor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._synchronizeEpochsCheckBox = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._epochDurationCombobox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this._bandNameComboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._lowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._highTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this._fftOrderTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this._fftSampleSizeLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
			this._overlapTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this._relativeCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._synchronizeEpochsCheckBox);
			this.groupBox1.Controls.Add(this.tableLayoutPanel1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _synchronizeEpochsCheckBox
			// 
			resources.ApplyResources(this._synchronizeEpochsCheckBox, "_synchronizeEpochsCheckBox");
			this._synchronizeEpochsCheckBox.Name = "_synchronizeEpochsCheckBox";
			this._synchronizeEpochsCheckBox.UseVisualStyleBackColor = true;
			this._synchronizeEpochsCheckBox.CheckedChanged += new System.EventHandler(this._synchronizeEpochsCheckBox_CheckedChanged);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this._epochDurationCombobox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// _epochDurationCombobox
			// 
			resources.ApplyResources(this._epochDurationCombobox, "_epochDurationCombobox");
			this._epochDurationCombobox.FormattingEnabled = true;
			this._epochDurationCombobox.Items.AddRange(new object[] {
            resources.GetString("_epochDurationCombobox.Items"),
            resources.GetString("_epochDurationCombobox.Items1"),
            resources.GetString("_epochDurationCombobox.Items2"),
            resources.GetString("_epochDurationCombobox.Items3"),
            resources.GetString("_epochDurationCombobox.Items4"),
            resources.GetString("_epochDurationCombobox.Items5"),
            resources.GetString("_epochDurationCombobox.Items6"),
            resources.GetString("_epochDurationCombobox.Items7"),
            resources.GetString("_epochDurationCombobox.Items8")});
			this._epochDurationCombobox.Name = "_epochDurationCombobox";
			this._epochDurationCombobox.Validating += new System.ComponentModel.CancelEventHandler(this._epochDurationCombobox_Validating);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.tableLayoutPanel2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this._bandNameComboBox, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label2, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 1, 1);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// _bandNameComboBox
			// 
			resources.ApplyResources(this._bandNameComboBox, "_bandNameComboBox");
			this._bandNameComboBox.FormatString = "s";
			this._bandNameComboBox.FormattingEnabled = true;
			this._bandNameComboBox.Name = "_bandNameComboBox";
			this._bandNameComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._bandNameTextBox_Validating);
			this._bandNameComboBox.SelectionChangeCommitted += new System.EventHandler(this._bandNameComboBox_SelectionChangeCommitted);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._lowTextBox);
			this.flowLayoutPanel1.Controls.Add(this.label4);
			this.flowLayoutPanel1.Controls.Add(this._highTextBox);
			this.flowLayoutPanel1.Controls.Add(this.label5);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _lowTextBox
			// 
			resources.ApplyResources(this._lowTextBox, "_lowTextBox");
			this._lowTextBox.MaximumSize = new System.Drawing.Size(33, 4);
			this._lowTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._lowTextBox.Name = "_lowTextBox";
			this._lowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._lowTextBox_Validating);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// _highTextBox
			// 
			resources.ApplyResources(this._highTextBox, "_highTextBox");
			this._highTextBox.MaximumSize = new System.Drawing.Size(33, 4);
			this._highTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._highTextBox.Name = "_highTextBox";
			this._highTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._highTextBox_Validating);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.tableLayoutPanel3);
			this.groupBox3.Controls.Add(this._relativeCheckBox);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.label6, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.label8, 0, 1);
			this.tableLayoutPanel3.Controls.Add(this.flowLayoutPanel2, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.flowLayoutPanel3, 1, 1);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// flowLayoutPanel2
			// 
			resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
			this.flowLayoutPanel2.Controls.Add(this._fftOrderTextBox);
			this.flowLayoutPanel2.Controls.Add(this._fftSampleSizeLabel);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			// 
			// _fftOrderTextBox
			// 
			resources.ApplyResources(this._fftOrderTextBox, "_fftOrderTextBox");
			this._fftOrderTextBox.MaximumSize = new System.Drawing.Size(48, 4);
			this._fftOrderTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._fftOrderTextBox.Name = "_fftOrderTextBox";
			this._fftOrderTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._fftOrderTextBox_Validating);
			// 
			// _fftSampleSizeLabel
			// 
			resources.ApplyResources(this._fftSampleSizeLabel, "_fftSampleSizeLabel");
			this._fftSampleSizeLabel.Name = "_fftSampleSizeLabel";
			// 
			// flowLayoutPanel3
			// 
			resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
			this.flowLayoutPanel3.Controls.Add(this._overlapTextBox);
			this.flowLayoutPanel3.Controls.Add(this.label7);
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			// 
			// _overlapTextBox
			// 
			resources.ApplyResources(this._overlapTextBox, "_overlapTextBox");
			this._overlapTextBox.MaximumSize = new System.Drawing.Size(48, 4);
			this._overlapTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._overlapTextBox.Name = "_overlapTextBox";
			this._overlapTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._overlapTextBox_Validating);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// _relativeCheckBox
			// 
			resources.ApplyResources(this._relativeCheckBox, "_relativeCheckBox");
			this._relativeCheckBox.Name = "_relativeCheckBox";
			this._relativeCheckBox.UseVisualStyleBackColor = true;
			this._relativeCheckBox.CheckedChanged += new System.EventHandler(this._relativeCheckBox_CheckedChanged);
			// 
			// PeriodogramPowerBandEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "PeriodogramPowerBandEditor";
			this.Load += new System.EventHandler(this.DFTPowerBandEditor_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.flowLayoutPanel3.ResumeLayout(false);
			this.flowLayoutPanel3.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox _epochDurationCombobox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label5;
		private BraneRix.UI.Forms.Controls.NumericTextBox _highTextBox;
		private System.Windows.Forms.Label label4;
		private BraneRix.UI.Forms.Controls.NumericTextBox _lowTextBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox _relativeCheckBox;
		private BraneRix.UI.Forms.Controls.NumericTextBox _fftOrderTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private BraneRix.UI.Forms.Controls.NumericTextBox _overlapTextBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label _fftSampleSizeLabel;
		private System.Windows.Forms.ComboBox _bandNameComboBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
		private System.Windows.Forms.CheckBox _synchronizeEpochsCheckBox;
	}
}
