namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
	partial class PowerRatioEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerRatioEditor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._synchronizeEpochsCheckBox = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._epochDurationCombobox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label11 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this._denumeratorComboBox = new System.Windows.Forms.ComboBox();
			this._numeratorComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._numeratorLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._numeratorHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this._denumeratorLowTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this._denumeratorHighTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this.label6 = new System.Windows.Forms.Label();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this._spectralWindowComboBox = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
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
			this.tableLayoutPanel2.Controls.Add(this.label11, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.label2, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this._denumeratorComboBox, 1, 3);
			this.tableLayoutPanel2.Controls.Add(this._numeratorComboBox, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.label3, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.label10, 0, 3);
			this.tableLayoutPanel2.Controls.Add(this.label8, 0, 4);
			this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 1, 4);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label11.Name = "label11";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// _denumeratorComboBox
			// 
			resources.ApplyResources(this._denumeratorComboBox, "_denumeratorComboBox");
			this._denumeratorComboBox.FormatString = "s";
			this._denumeratorComboBox.FormattingEnabled = true;
			this._denumeratorComboBox.Name = "_denumeratorComboBox";
			this._denumeratorComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._denumeratorComboBox_Validating);
			this._denumeratorComboBox.SelectedIndexChanged += new System.EventHandler(this._denumeratorComboBox_SelectedIndexChanged);
			// 
			// _numeratorComboBox
			// 
			resources.ApplyResources(this._numeratorComboBox, "_numeratorComboBox");
			this._numeratorComboBox.FormatString = "s";
			this._numeratorComboBox.FormattingEnabled = true;
			this._numeratorComboBox.Name = "_numeratorComboBox";
			this._numeratorComboBox.Validating += new System.ComponentModel.CancelEventHandler(this._bandNameComboBox_Validating);
			this._numeratorComboBox.SelectionChangeCommitted += new System.EventHandler(this._bandNameComboBox_SelectionChangeCommitted);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label10
			// 
			resources.ApplyResources(this.label10, "label10");
			this.label10.Name = "label10";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._numeratorLowTextBox);
			this.flowLayoutPanel1.Controls.Add(this.label4);
			this.flowLayoutPanel1.Controls.Add(this._numeratorHighTextBox);
			this.flowLayoutPanel1.Controls.Add(this.label5);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _numeratorLowTextBox
			// 
			resources.ApplyResources(this._numeratorLowTextBox, "_numeratorLowTextBox");
			this._numeratorLowTextBox.MaximumSize = new System.Drawing.Size(40, 4);
			this._numeratorLowTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._numeratorLowTextBox.Name = "_numeratorLowTextBox";
			this._numeratorLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._lowTextBox_Validating);
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// _numeratorHighTextBox
			// 
			resources.ApplyResources(this._numeratorHighTextBox, "_numeratorHighTextBox");
			this._numeratorHighTextBox.MaximumSize = new System.Drawing.Size(40, 4);
			this._numeratorHighTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._numeratorHighTextBox.Name = "_numeratorHighTextBox";
			this._numeratorHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._highTextBox_Validating);
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// flowLayoutPanel2
			// 
			resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
			this.flowLayoutPanel2.Controls.Add(this._denumeratorLowTextBox);
			this.flowLayoutPanel2.Controls.Add(this.label7);
			this.flowLayoutPanel2.Controls.Add(this._denumeratorHighTextBox);
			this.flowLayoutPanel2.Controls.Add(this.label6);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			// 
			// _denumeratorLowTextBox
			// 
			resources.ApplyResources(this._denumeratorLowTextBox, "_denumeratorLowTextBox");
			this._denumeratorLowTextBox.MaximumSize = new System.Drawing.Size(40, 4);
			this._denumeratorLowTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._denumeratorLowTextBox.Name = "_denumeratorLowTextBox";
			this._denumeratorLowTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._denumeratorLowTextBox_Validating);
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// _denumeratorHighTextBox
			// 
			resources.ApplyResources(this._denumeratorHighTextBox, "_denumeratorHighTextBox");
			this._denumeratorHighTextBox.MaximumSize = new System.Drawing.Size(40, 4);
			this._denumeratorHighTextBox.MinimumSize = new System.Drawing.Size(4, 20);
			this._denumeratorHighTextBox.Name = "_denumeratorHighTextBox";
			this._denumeratorHighTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._denumeratorHighTextBox_Validating);
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this.tableLayoutPanel3);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this._spectralWindowComboBox, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.label9, 0, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// _spectralWindowComboBox
			// 
			resources.ApplyResources(this._spectralWindowComboBox, "_spectralWindowComboBox");
			this._spectralWindowComboBox.FormattingEnabled = true;
			this._spectralWindowComboBox.Name = "_spectralWindowComboBox";
			this._spectralWindowComboBox.SelectedIndexChanged += new System.EventHandler(this._spectralWindowComboBox_SelectedIndexChanged);
			// 
			// label9
			// 
			resources.ApplyResources(this.label9, "label9");
			this.label9.Name = "label9";
			// 
			// PowerRatioEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "PowerRatioEditor";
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
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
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
		private BraneRix.UI.Forms.Controls.NumericTextBox _numeratorHighTextBox;
		private System.Windows.Forms.Label label4;
		private BraneRix.UI.Forms.Controls.NumericTextBox _numeratorLowTextBox;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox _spectralWindowComboBox;
		private System.Windows.Forms.ComboBox _numeratorComboBox;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.ComboBox _denumeratorComboBox;
		private System.Windows.Forms.Label label6;
		private BraneRix.UI.Forms.Controls.NumericTextBox _denumeratorHighTextBox;
		private System.Windows.Forms.Label label7;
		private BraneRix.UI.Forms.Controls.NumericTextBox _denumeratorLowTextBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.CheckBox _synchronizeEpochsCheckBox;
	}
}
