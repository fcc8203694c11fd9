using System.Windows.Forms;
namespace BraneRix.UI.Forms.Settings
{
	partial class SubjectInfoPage1
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private BorderedTextBox _idTextBox;
		private BorderedTextBox _firstNameTextBox;
		private System.Windows.Forms.Panel _genderPanelx;
		private System.Windows.Forms.Panel _idPanelx;
		private System.Windows.Forms.Panel _namePanelx;
		private System.Windows.Forms.DateTimePicker _dateOfBirthDateTimePicker;
		private System.Windows.Forms.RadioButton _maleGender;
		private System.Windows.Forms.RadioButton _femaleGender;
		private System.Windows.Forms.RadioButton _birthNARadio;
		private System.Windows.Forms.RadioButton _dateOfBirthRadio;
		private System.Windows.Forms.Label _weightLabel;
		private System.Windows.Forms.Label _heightLabel;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label _bmiLabel;
		private System.Windows.Forms.Label label2;
		private BorderedTextBox _weightTextBox;
		private BorderedTextBox _heightTextBox;
		private System.Windows.Forms.Label _bmiLabelValue;
		private System.Windows.Forms.RadioButton _unknownGender;
		private System.Windows.Forms.GroupBox _bodyMetricsGroupBox;
		private System.Windows.Forms.GroupBox _dateOfBirthGroupBox1;
		private System.Windows.Forms.GroupBox _nameGroupBoxx;
		private System.Windows.Forms.GroupBox _genderGroupBox;
		private System.Windows.Forms.GroupBox _idGroupBoxx;
		private System.Windows.Forms.GroupBox _socialNumberGroupBox;
		private BorderedTextBox _socialSecurityNumberTextBox;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private BorderedTextBox _lastNameTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label1;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubjectInfoPage1));
			this._idTextBox = new BorderedTextBox();
			this._firstNameTextBox = new BorderedTextBox();
			this._genderPanelx = new System.Windows.Forms.Panel();
			this._genderGroupBox = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this._maleGender = new System.Windows.Forms.RadioButton();
			this._femaleGender = new System.Windows.Forms.RadioButton();
			this._unknownGender = new System.Windows.Forms.RadioButton();
			this._idPanelx = new System.Windows.Forms.Panel();
			this._idGroupBoxx = new System.Windows.Forms.GroupBox();
			this._namePanelx = new System.Windows.Forms.Panel();
			this._socialNumberGroupBox = new System.Windows.Forms.GroupBox();
			this._socialSecurityNumberTextBox = new BorderedTextBox();
			this._nameGroupBoxx = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this._lastNameTextBox = new BorderedTextBox();
			this._dateOfBirthGroupBox1 = new System.Windows.Forms.GroupBox();
			this._birthNARadio = new System.Windows.Forms.RadioButton();
			this._dateOfBirthDateTimePicker = new System.Windows.Forms.DateTimePicker();
			this._dateOfBirthRadio = new System.Windows.Forms.RadioButton();
			this._bodyMetricsGroupBox = new System.Windows.Forms.GroupBox();
			this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
			this._bmiLabel = new System.Windows.Forms.Label();
			this._bmiLabelValue = new System.Windows.Forms.Label();
			this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
			this.label3 = new System.Windows.Forms.Label();
			this._weightTextBox = new BorderedTextBox();
			this._weightLabel = new System.Windows.Forms.Label();
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.label2 = new System.Windows.Forms.Label();
			this._heightTextBox = new BorderedTextBox();
			this._heightLabel = new System.Windows.Forms.Label();
			this._genderPanelx.SuspendLayout();
			this._genderGroupBox.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this._idPanelx.SuspendLayout();
			this._idGroupBoxx.SuspendLayout();
			this._namePanelx.SuspendLayout();
			this._socialNumberGroupBox.SuspendLayout();
			this._nameGroupBoxx.SuspendLayout();
			this._dateOfBirthGroupBox1.SuspendLayout();
			this._bodyMetricsGroupBox.SuspendLayout();
			this.flowLayoutPanel4.SuspendLayout();
			this.flowLayoutPanel3.SuspendLayout();
			this.flowLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _idTextBox
			// 
			this._idTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this._idTextBox, "_idTextBox");
			this._idTextBox.Name = "_idTextBox";
			this._idTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// _firstNameTextBox
			// 
			this._firstNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this._firstNameTextBox, "_firstNameTextBox");
			this._firstNameTextBox.Name = "_firstNameTextBox";
			this._firstNameTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// _genderPanelx
			// 
			this._genderPanelx.Controls.Add(this._genderGroupBox);
			resources.ApplyResources(this._genderPanelx, "_genderPanelx");
			this._genderPanelx.Name = "_genderPanelx";
			// 
			// _genderGroupBox
			// 
			resources.ApplyResources(this._genderGroupBox, "_genderGroupBox");
			this._genderGroupBox.Controls.Add(this.flowLayoutPanel1);
			this._genderGroupBox.Name = "_genderGroupBox";
			this._genderGroupBox.TabStop = false;
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this._maleGender);
			this.flowLayoutPanel1.Controls.Add(this._femaleGender);
			this.flowLayoutPanel1.Controls.Add(this._unknownGender);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// _maleGender
			// 
			resources.ApplyResources(this._maleGender, "_maleGender");
			this._maleGender.Name = "_maleGender";
			this._maleGender.TabStop = true;
			this._maleGender.UseVisualStyleBackColor = true;
			this._maleGender.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// _femaleGender
			// 
			resources.ApplyResources(this._femaleGender, "_femaleGender");
			this._femaleGender.Name = "_femaleGender";
			this._femaleGender.TabStop = true;
			this._femaleGender.UseVisualStyleBackColor = true;
			this._femaleGender.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// _unknownGender
			// 
			resources.ApplyResources(this._unknownGender, "_unknownGender");
			this._unknownGender.Name = "_unknownGender";
			this._unknownGender.TabStop = true;
			this._unknownGender.UseVisualStyleBackColor = true;
			this._unknownGender.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// _idPanelx
			// 
			this._idPanelx.Controls.Add(this._idGroupBoxx);
			resources.ApplyResources(this._idPanelx, "_idPanelx");
			this._idPanelx.Name = "_idPanelx";
			// 
			// _idGroupBoxx
			// 
			resources.ApplyResources(this._idGroupBoxx, "_idGroupBoxx");
			this._idGroupBoxx.Controls.Add(this._idTextBox);
			this._idGroupBoxx.Name = "_idGroupBoxx";
			this._idGroupBoxx.TabStop = false;
			// 
			// _namePanelx
			// 
			this._namePanelx.Controls.Add(this._socialNumberGroupBox);
			this._namePanelx.Controls.Add(this._nameGroupBoxx);
			this._namePanelx.Controls.Add(this._dateOfBirthGroupBox1);
            this._namePanelx.Controls.Add(this._bodyMetricsGroupBox);
			resources.ApplyResources(this._namePanelx, "_namePanelx");
			this._namePanelx.Name = "_namePanelx";
			// 
			// _socialNumberGroupBox
			// 
			resources.ApplyResources(this._socialNumberGroupBox, "_socialNumberGroupBox");
			this._socialNumberGroupBox.Controls.Add(this._socialSecurityNumberTextBox);
			this._socialNumberGroupBox.Name = "_socialNumberGroupBox";
			this._socialNumberGroupBox.TabStop = false;
			// 
			// _socialSecurityNumberTextBox
			// 
			this._socialSecurityNumberTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this._socialSecurityNumberTextBox, "_socialSecurityNumberTextBox");
			this._socialSecurityNumberTextBox.Name = "_socialSecurityNumberTextBox";
			this._socialSecurityNumberTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// _nameGroupBoxx
			// 
			resources.ApplyResources(this._nameGroupBoxx, "_nameGroupBoxx");
			this._nameGroupBoxx.Controls.Add(this.label5);
			this._nameGroupBoxx.Controls.Add(this.label1);
			this._nameGroupBoxx.Controls.Add(this._lastNameTextBox);
			this._nameGroupBoxx.Controls.Add(this._firstNameTextBox);
			this._nameGroupBoxx.Name = "_nameGroupBoxx";
			this._nameGroupBoxx.TabStop = false;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _lastNameTextBox
			// 
			this._lastNameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this._lastNameTextBox, "_lastNameTextBox");
			this._lastNameTextBox.Name = "_lastNameTextBox";
			this._lastNameTextBox.TextChanged += new System.EventHandler(this.TextBox_TextChanged);
			// 
			// _dateOfBirthGroupBox1
			// 
			this._dateOfBirthGroupBox1.Controls.Add(this._birthNARadio);
			this._dateOfBirthGroupBox1.Controls.Add(this._dateOfBirthDateTimePicker);
			this._dateOfBirthGroupBox1.Controls.Add(this._dateOfBirthRadio);
			resources.ApplyResources(this._dateOfBirthGroupBox1, "_dateOfBirthGroupBox1");
			this._dateOfBirthGroupBox1.Name = "_dateOfBirthGroupBox1";
			this._dateOfBirthGroupBox1.TabStop = false;
			// 
			// _birthNARadio
			// 
			resources.ApplyResources(this._birthNARadio, "_birthNARadio");
			this._birthNARadio.Name = "_birthNARadio";
			this._birthNARadio.TabStop = true;
			this._birthNARadio.UseVisualStyleBackColor = true;
			this._birthNARadio.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// _dateOfBirthDateTimePicker
			// 
			resources.ApplyResources(this._dateOfBirthDateTimePicker, "_dateOfBirthDateTimePicker");
			this._dateOfBirthDateTimePicker.Name = "_dateOfBirthDateTimePicker";
			this._dateOfBirthDateTimePicker.ValueChanged += new System.EventHandler(this.OnDateOfBirthValueChanged);
			// 
			// _dateOfBirthRadio
			// 
			resources.ApplyResources(this._dateOfBirthRadio, "_dateOfBirthRadio");
			this._dateOfBirthRadio.Name = "_dateOfBirthRadio";
			this._dateOfBirthRadio.TabStop = true;
			this._dateOfBirthRadio.UseVisualStyleBackColor = true;
			this._dateOfBirthRadio.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// _bodyMetricsGroupBox
			// 
			this._bodyMetricsGroupBox.Controls.Add(this.flowLayoutPanel4);
			this._bodyMetricsGroupBox.Controls.Add(this.flowLayoutPanel3);
			this._bodyMetricsGroupBox.Controls.Add(this.flowLayoutPanel2);
			resources.ApplyResources(this._bodyMetricsGroupBox, "_bodyMetricsGroupBox");
			this._bodyMetricsGroupBox.Name = "_bodyMetricsGroupBox";
			this._bodyMetricsGroupBox.TabStop = false;
			// 
			// flowLayoutPanel4
			// 
			this.flowLayoutPanel4.Controls.Add(this._bmiLabel);
			this.flowLayoutPanel4.Controls.Add(this._bmiLabelValue);
			resources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
			this.flowLayoutPanel4.Name = "flowLayoutPanel4";
			// 
			// _bmiLabel
			// 
			resources.ApplyResources(this._bmiLabel, "_bmiLabel");
			this.flowLayoutPanel4.SetFlowBreak(this._bmiLabel, true);
			this._bmiLabel.Name = "_bmiLabel";
			// 
			// _bmiLabelValue
			// 
			resources.ApplyResources(this._bmiLabelValue, "_bmiLabelValue");
			this._bmiLabelValue.Name = "_bmiLabelValue";
			// 
			// flowLayoutPanel3
			// 
			this.flowLayoutPanel3.Controls.Add(this.label3);
			this.flowLayoutPanel3.Controls.Add(this._weightTextBox);
			this.flowLayoutPanel3.Controls.Add(this._weightLabel);
			resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
			this.flowLayoutPanel3.Name = "flowLayoutPanel3";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.flowLayoutPanel3.SetFlowBreak(this.label3, true);
			this.label3.Name = "label3";
			// 
			// _weightTextBox
			// 
			this._weightTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this._weightTextBox, "_weightTextBox");
			this._weightTextBox.Name = "_weightTextBox";
			this._weightTextBox.TextChanged += new System.EventHandler(this._weightTextBox_TextChanged);
			// 
			// _weightLabel
			// 
			resources.ApplyResources(this._weightLabel, "_weightLabel");
			this._weightLabel.Name = "_weightLabel";
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.Controls.Add(this.label2);
			this.flowLayoutPanel2.Controls.Add(this._heightTextBox);
			this.flowLayoutPanel2.Controls.Add(this._heightLabel);
			resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.flowLayoutPanel2.SetFlowBreak(this.label2, true);
			this.label2.Name = "label2";
			// 
			// _heightTextBox
			// 
			this._heightTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this._heightTextBox, "_heightTextBox");
			this._heightTextBox.Name = "_heightTextBox";
			this._heightTextBox.TextChanged += new System.EventHandler(this._heightTextBox_TextChanged);
			// 
			// _heightLabel
			// 
			resources.ApplyResources(this._heightLabel, "_heightLabel");
			this._heightLabel.Name = "_heightLabel";
			// 
			// SubjectInfoPage1
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._genderPanelx);
			this.Controls.Add(this._namePanelx);
			this.Controls.Add(this._idPanelx);
			this.Name = "SubjectInfoPage1";
			this._genderPanelx.ResumeLayout(false);
			this._genderPanelx.PerformLayout();
			this._genderGroupBox.ResumeLayout(false);
			this._genderGroupBox.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			this._idPanelx.ResumeLayout(false);
			this._idGroupBoxx.ResumeLayout(false);
			this._idGroupBoxx.PerformLayout();
			this._namePanelx.ResumeLayout(false);
			this._socialNumberGroupBox.ResumeLayout(false);
			this._socialNumberGroupBox.PerformLayout();
			this._nameGroupBoxx.ResumeLayout(false);
			this._nameGroupBoxx.PerformLayout();
			this._dateOfBirthGroupBox1.ResumeLayout(false);
			this._dateOfBirthGroupBox1.PerformLayout();
			this._bodyMetricsGroupBox.ResumeLayout(false);
			this.flowLayoutPanel4.ResumeLayout(false);
			this.flowLayoutPanel4.PerformLayout();
			this.flowLayoutPanel3.ResumeLayout(false);
			this.flowLayoutPanel3.PerformLayout();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
