namespace Lorvitor.DerivedSignals.CustomDerivedSignals.UI
{
	partial class PeriodogramPowerBandsEditor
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PeriodogramPowerBandsEditor));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._synchronizeEpochsCheckBox = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._epochDurationCombobox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._powerbands = new System.Windows.Forms.ListView();
			this._nameHeader = new System.Windows.Forms.ColumnHeader();
			this._rangeHeader = new System.Windows.Forms.ColumnHeader();
			this._colorHeader = new System.Windows.Forms.ColumnHeader();
			this._addBandButton = new System.Windows.Forms.Button();
			this._editBandButton = new System.Windows.Forms.Button();
			this._removeBandButton = new System.Windows.Forms.Button();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.label6 = new System.Windows.Forms.Label();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._fftOrderTextBox = new BraneRix.UI.Forms.Controls.NumericTextBox();
			this._fftSampleSizeLabel = new System.Windows.Forms.Label();
			this._relativeCheckBox = new System.Windows.Forms.CheckBox();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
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
			this.groupBox2.Controls.Add(this._powerbands);
			this.groupBox2.Controls.Add(this._addBandButton);
			this.groupBox2.Controls.Add(this._editBandButton);
			this.groupBox2.Controls.Add(this._removeBandButton);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// _powerbands
			// 
			resources.ApplyResources(this._powerbands, "_powerbands");
			this._powerbands.CheckBoxes = true;
			this._powerbands.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this._nameHeader,
			this._rangeHeader,
			this._colorHeader});
			this._powerbands.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this._powerbands.MultiSelect = false;
			this._powerbands.Name = "_powerbands";
			this._powerbands.OwnerDraw = true;
			this._powerbands.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._powerbands.UseCompatibleStateImageBehavior = false;
			this._powerbands.View = System.Windows.Forms.View.Details;
			this._powerbands.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this._powerbands_DrawColumnHeader);
			this._powerbands.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this._powerbands_ItemChecked);
			this._powerbands.SelectedIndexChanged += new System.EventHandler(this._powerbands_SelectedIndexChanged);
			this._powerbands.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this._powerbands_DrawSubItem);
			// 
			// _nameHeader
			// 
			resources.ApplyResources(this._nameHeader, "_nameHeader");
			// 
			// _rangeHeader
			// 
			resources.ApplyResources(this._rangeHeader, "_rangeHeader");
			// 
			// _colorHeader
			// 
			resources.ApplyResources(this._colorHeader, "_colorHeader");
			// 
			// _addBandButton
			// 
			resources.ApplyResources(this._addBandButton, "_addBandButton");
			this._addBandButton.Image = global::Lorvitor.CommonImages.Images.Green_Plus;
			this._addBandButton.Name = "_addBandButton";
			this._addBandButton.UseVisualStyleBackColor = true;
			this._addBandButton.Click += new System.EventHandler(this._addBandButton_Click);
			// 
			// _editBandButton
			// 
			resources.ApplyResources(this._editBandButton, "_editBandButton");
			this._editBandButton.Image = global::Lorvitor.CommonImages.Images.Edit_16;
			this._editBandButton.Name = "_editBandButton";
			this._editBandButton.UseVisualStyleBackColor = true;
			this._editBandButton.Click += new System.EventHandler(this._editBandButton_Click);
			// 
			// _removeBandButton
			// 
			resources.ApplyResources(this._removeBandButton, "_removeBandButton");
			this._removeBandButton.Image = global::Lorvitor.CommonImages.Images.Red_Delete_16;
			this._removeBandButton.Name = "_removeBandButton";
			this._removeBandButton.UseVisualStyleBackColor = true;
			this._removeBandButton.Click += new System.EventHandler(this._removeBandButton_Click);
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
			this.tableLayoutPanel2.Controls.Add(this.label6, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.flowLayoutPanel1, 1, 0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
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
			this._fftOrderTextBox.Name = "_fftOrderTextBox";
			this._fftOrderTextBox.Validating += new System.ComponentModel.CancelEventHandler(this._fftOrderTextBox_Validating);
			// 
			// _fftSampleSizeLabel
			// 
			resources.ApplyResources(this._fftSampleSizeLabel, "_fftSampleSizeLabel");
			this._fftSampleSizeLabel.Name = "_fftSampleSizeLabel";
			// 
			// _relativeCheckBox
			// 
			resources.ApplyResources(this._relativeCheckBox, "_relativeCheckBox");
			this._relativeCheckBox.Name = "_relativeCheckBox";
			this._relativeCheckBox.UseVisualStyleBackColor = true;
			this._relativeCheckBox.CheckedChanged += new System.EventHandler(this._relativeCheckBox_CheckedChanged);
			// 
			// PeriodogramPowerBandsEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "PeriodogramPowerBandsEditor";
			this.Load += new System.EventHandler(this.DFTPowerBandEditor_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox _epochDurationCombobox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ErrorProvider _errorProvider;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.CheckBox _relativeCheckBox;
		private BraneRix.UI.Forms.Controls.NumericTextBox _fftOrderTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label _fftSampleSizeLabel;
		private System.Windows.Forms.Button _addBandButton;
		private System.Windows.Forms.Button _editBandButton;
		private System.Windows.Forms.Button _removeBandButton;
		private System.Windows.Forms.ListView _powerbands;
		private System.Windows.Forms.ColumnHeader _nameHeader;
		private System.Windows.Forms.ColumnHeader _rangeHeader;
		private System.Windows.Forms.ColumnHeader _colorHeader;
		private System.Windows.Forms.ToolTip _toolTip;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.CheckBox _synchronizeEpochsCheckBox;
	}
}
