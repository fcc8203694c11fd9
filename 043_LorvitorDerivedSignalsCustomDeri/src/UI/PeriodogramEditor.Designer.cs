using System.ComponentModel;
using System.Windows.Forms;
using Lorvitor.DerivedSignals.CustomDerivedSignals.Resources;
namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
    partial class PeriodogramEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
		private GroupBox groupBox1;
		private ComboBox _epochDurationCombobox;
		private Label label1;
		private ErrorProvider _errorProvider;
		private GroupBox groupBox3;
        private CheckBox _relativeCheckBox;
        private BraneRix.UI.Forms.Controls.NumericTextBox _fftOrderTextBox;
        private Label label6;
        private Label label7;
        private BraneRix.UI.Forms.Controls.NumericTextBox _overlapTextBox;
        private Label label8;
        private Label _fftSampleSizeLabel;
        private ComboBox _spectralWindowComboBox;
        private Label label9;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
		private CheckBox _synchronizeEpochsCheckBox;

		#region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Lorvitor.DerivedSignals.CustomDerivedSignals.UI.PeriodogramEditor));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._synchronizeEpochsCheckBox = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._epochDurationCombobox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._spectralWindowComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this._fftOrderTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this._fftSampleSizeLabel = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this._overlapTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this._relativeCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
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
            // _errorProvider
            // 
            this._errorProvider.ContainerControl = this;
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.tableLayoutPanel2);
            this.groupBox3.Controls.Add(this._relativeCheckBox);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this._spectralWindowComboBox, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.label9, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel2, 1, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _spectralWindowComboBox
            // 
            resources.ApplyResources(this._spectralWindowComboBox, "_spectralWindowComboBox");
            this._spectralWindowComboBox.FormattingEnabled = true;
            this._spectralWindowComboBox.Name = "_spectralWindowComboBox";
            this._spectralWindowComboBox.SelectedIndexChanged += new System.EventHandler(this._spectralWindowComboBox_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this._fftOrderTextBox);
            this.flowLayoutPanel1.Controls.Add(this._fftSampleSizeLabel);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // _fftOrderTextBox
            // 
            resources.ApplyResources(this._fftOrderTextBox, "_fftOrderTextBox");
            this._fftOrderTextBox.MaximumSize = new System.Drawing.Size(30, 4);
            this._fftOrderTextBox.MinimumSize = new System.Drawing.Size(4, 20);
            this._fftOrderTextBox.Name = "_fftOrderTextBox";
            this._fftOrderTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._fftOrderTextBox_Validating);
            // 
            // _fftSampleSizeLabel
            // 
            resources.ApplyResources(this._fftSampleSizeLabel, "_fftSampleSizeLabel");
            this._fftSampleSizeLabel.Name = "_fftSampleSizeLabel";
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this._overlapTextBox);
            this.flowLayoutPanel2.Controls.Add(this.label7);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // _overlapTextBox
            // 
            resources.ApplyResources(this._overlapTextBox, "_overlapTextBox");
            this._overlapTextBox.MaximumSize = new System.Drawing.Size(30, 4);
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
            // PeriodogramEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "PeriodogramEditor";
            this.Load += new System.EventHandler(this.DFTPowerBandEditor_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
