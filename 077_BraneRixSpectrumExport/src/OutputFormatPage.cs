/*
 * Wizard page for the number format and column options of a spectrum export, held in an
 * ExportParameters object. The Load handler fills the scale list and copies each parameter into
 * its control, and OnApply copies the controls back, so nothing reaches the parameters until
 * OnApply runs. Validating handlers on the three text boxes mark bad entries with the error
 * provider and cancel the event. CheckedChanged handlers enable the frequency boxes and the NRR
 * box only while their parent check boxes are on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using BraneRix.ComponentModel;
using BraneRix.UI.Forms;

namespace BraneRix.SpectrumExport
{
	public class OutputFormatPage : WizardPage
	{
		/// <summary>
		/// Supplied by the constructor; read on Load and written only in OnApply.
		/// </summary>
		private ExportParameters _parameters;
		private IContainer components;
		private Label decimalsLabel;
		private TextBox decimalsTextBox;
		private Label magnitudeLabel;
		private ComboBox magnitudeComboBox;
		private GroupBox formatGroupBox;
		private GroupBox optionsGroupBox;
		private Label hzLabel;
		private TextBox maxFrequencyTextBox;
		private Label toLabel;
		private TextBox minFrequencyTextBox;
		private Label fromLabel;
		private CheckBox frequencyRangeCheckBox;
		private CheckBox sleepStageCheckBox;
		private CheckBox timeStampCheckBox;
		private ErrorProvider errorProvider;
		private CheckBox withNrrCheckBox;

		public OutputFormatPage(ExportParameters parameters)
		{
			InitializeComponent();
			_parameters = parameters;
			_title = Resources.OutputFormat_Title;
			_description = Resources.OutputFormat_Message;
		}

		public override bool IsValid
		{
			get
			{
				return base.IsValid;
			}
		}

		public override Image Picture
		{
			get
			{
				return Resources.PageOne;
			}
		}

		private void OnPageLoad(object sender, EventArgs e)
		{
			// Only these three scales are listed; if OutputScale is not among them, the
			// SelectedItem assignment selects nothing.
			this.magnitudeComboBox.Items.Add(SIUnit.Scale.none);
			this.magnitudeComboBox.Items.Add(SIUnit.Scale.milli);
			this.magnitudeComboBox.Items.Add(SIUnit.Scale.micro);
			this.magnitudeComboBox.SelectedItem = _parameters.OutputScale;
			this.decimalsTextBox.Text = _parameters.NumberOfDecimals.ToString();
			this.frequencyRangeCheckBox.Checked = _parameters.ExportSubFrequency;
			this.sleepStageCheckBox.Checked = _parameters.ShowSleepStage;
			// withNrrCheckBox starts disabled and becomes enabled through
			// OnSleepStageCheckedChanged when sleepStageCheckBox is turned on just before.
			this.withNrrCheckBox.Checked = _parameters.ShowSleepStageWNRR;
			this.timeStampCheckBox.Checked = _parameters.ShowTimeStamp;
			// Invariant formatting gives a period separator, e.g. "0.5", whatever the user's
			// locale.
			this.minFrequencyTextBox.Text = _parameters.MinimumFrequency.ToString(CultureInfo.InvariantCulture);
			this.maxFrequencyTextBox.Text = _parameters.MaximumFrequency.ToString(CultureInfo.InvariantCulture);
		}

		public override void OnApply()
		{
			// With no listed item selected the previous scale is kept.
			if (magnitudeComboBox.SelectedItem is SIUnit.Scale)
			{
				_parameters.OutputScale = (SIUnit.Scale)magnitudeComboBox.SelectedItem;
			}

			// Text that does not parse keeps the previous value, e.g. "2.5" leaves
			// NumberOfDecimals unchanged; the 0 to 10 range is checked only by
			// OnDecimalsValidating.
			int decimals;
			if (int.TryParse(this.decimalsTextBox.Text, out decimals))
			{
				_parameters.NumberOfDecimals = decimals;
			}
			// Both bounds are stored even while the range check box is off, and a bound that fails
			// to parse keeps its old value.
			double f = 0;
			if (Utilities.TryParseInvariant(this.minFrequencyTextBox.Text, out f))
			{
				_parameters.MinimumFrequency = f;
			}
			if (Utilities.TryParseInvariant(this.maxFrequencyTextBox.Text, out f))
			{
				_parameters.MaximumFrequency = f;
			}
			_parameters.ExportSubFrequency = frequencyRangeCheckBox.Checked;
			_parameters.ShowSleepStage = sleepStageCheckBox.Checked;
			_parameters.ShowTimeStamp = timeStampCheckBox.Checked;
			_parameters.ShowSleepStageWNRR = this.withNrrCheckBox.Checked;
		}

		/// <summary>
		/// Accepts whole numbers 0 through 10: "3" passes, "11" gets the range error, "abc" or an
		/// empty box the invalid error. errorProvider.Clear removes the marks on every control, not
		/// only this one.
		/// </summary>
		private void OnDecimalsValidating(object sender, CancelEventArgs e)
		{
			int decimals;
			if (int.TryParse(this.decimalsTextBox.Text, out decimals))
			{
				if (decimals >= 0 && decimals <= 10)
				{
					errorProvider.Clear();
					return;
				}
				errorProvider.SetError(decimalsTextBox, Resources.OutputFormat_Decimal_Range_Error);
				e.Cancel = true;
				return;
			}
			else
			{
				errorProvider.SetError(decimalsTextBox, Resources.OutputFormat_Decimal_Invalid_Error);
				e.Cancel = true;
				return;
			}
		}

		private void OnMinFrequencyValidating(object sender, CancelEventArgs e)
		{
			double frequency = 0;
			if (Utilities.TryParseInvariant(this.minFrequencyTextBox.Text, out frequency))
			{
				if (frequency >= 0.0)
				{
					errorProvider.Clear();
					return;
				}
				errorProvider.SetError(minFrequencyTextBox, Resources.OutputFormat_Max_Min_Error);
				e.Cancel = true;
				return;
			}
			else
			{
				errorProvider.SetError(minFrequencyTextBox, Resources.OutputFormat_Decimal_Invalid_Error);
				e.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// Same rule as the minimum: a negative value gets the range message, unparsable text the
		/// invalid one.
		/// </summary>
		private void OnMaxFrequencyValidating(object sender, CancelEventArgs e)
		{
			double frequency = 0;
			if (Utilities.TryParseInvariant(this.maxFrequencyTextBox.Text, out frequency))
			{
				if (frequency >= 0.0)
				{
					errorProvider.Clear();
					return;
				}
				errorProvider.SetError(maxFrequencyTextBox, Resources.OutputFormat_Max_Min_Error);
				e.Cancel = true;
				return;
			}
			else
			{
				errorProvider.SetError(maxFrequencyTextBox, Resources.OutputFormat_Decimal_Invalid_Error);
				e.Cancel = true;
				return;
			}
		}

		/// <summary>
		/// The frequency boxes are editable only while the range check box is on.
		/// </summary>
		private void OnFrequencyRangeCheckedChanged(object sender, EventArgs e)
		{
			minFrequencyTextBox.Enabled = frequencyRangeCheckBox.Checked;
			maxFrequencyTextBox.Enabled = frequencyRangeCheckBox.Checked;
		}

		private void OnSleepStageCheckedChanged(object sender, EventArgs e)
		{
			withNrrCheckBox.Enabled = sleepStageCheckBox.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the Format and Options group boxes and wires the Validating, CheckedChanged and
		/// Load handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.decimalsLabel = new System.Windows.Forms.Label();
			this.decimalsTextBox = new System.Windows.Forms.TextBox();
			this.magnitudeLabel = new System.Windows.Forms.Label();
			this.magnitudeComboBox = new System.Windows.Forms.ComboBox();
			this.formatGroupBox = new System.Windows.Forms.GroupBox();
			this.optionsGroupBox = new System.Windows.Forms.GroupBox();
			this.withNrrCheckBox = new System.Windows.Forms.CheckBox();
			this.hzLabel = new System.Windows.Forms.Label();
			this.maxFrequencyTextBox = new System.Windows.Forms.TextBox();
			this.toLabel = new System.Windows.Forms.Label();
			this.minFrequencyTextBox = new System.Windows.Forms.TextBox();
			this.fromLabel = new System.Windows.Forms.Label();
			this.frequencyRangeCheckBox = new System.Windows.Forms.CheckBox();
			this.sleepStageCheckBox = new System.Windows.Forms.CheckBox();
			this.timeStampCheckBox = new System.Windows.Forms.CheckBox();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.formatGroupBox.SuspendLayout();
			this.optionsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.decimalsLabel.AutoSize = true;
			this.decimalsLabel.Location = new System.Drawing.Point(19, 22);
			this.decimalsLabel.Name = "label1";
			this.decimalsLabel.Size = new System.Drawing.Size(83, 13);
			this.decimalsLabel.TabIndex = 0;
			this.decimalsLabel.Text = "Decimal Places:";
			// 
			// textBox1
			// 
			this.decimalsTextBox.Location = new System.Drawing.Point(108, 19);
			this.decimalsTextBox.Name = "textBox1";
			this.decimalsTextBox.Size = new System.Drawing.Size(89, 20);
			this.decimalsTextBox.TabIndex = 1;
			this.decimalsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnDecimalsValidating);
			// 
			// label2
			// 
			this.magnitudeLabel.AutoSize = true;
			this.magnitudeLabel.Location = new System.Drawing.Point(38, 48);
			this.magnitudeLabel.Name = "label2";
			this.magnitudeLabel.Size = new System.Drawing.Size(64, 13);
			this.magnitudeLabel.TabIndex = 2;
			this.magnitudeLabel.Text = "Magnitude:";
			// 
			// comboBox1
			// 
			this.magnitudeComboBox.FormattingEnabled = true;
			this.magnitudeComboBox.Location = new System.Drawing.Point(108, 45);
			this.magnitudeComboBox.Name = "comboBox1";
			this.magnitudeComboBox.Size = new System.Drawing.Size(89, 21);
			this.magnitudeComboBox.TabIndex = 3;
			// 
			// groupBox2
			// 
			this.formatGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.formatGroupBox.Controls.Add(this.decimalsTextBox);
			this.formatGroupBox.Controls.Add(this.decimalsLabel);
			this.formatGroupBox.Controls.Add(this.magnitudeLabel);
			this.formatGroupBox.Controls.Add(this.magnitudeComboBox);
			this.formatGroupBox.Location = new System.Drawing.Point(14, 15);
			this.formatGroupBox.Name = "groupBox2";
			this.formatGroupBox.Size = new System.Drawing.Size(400, 81);
			this.formatGroupBox.TabIndex = 6;
			this.formatGroupBox.TabStop = false;
			this.formatGroupBox.Text = "Format";
			// 
			// groupBox1
			// 
			this.optionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.optionsGroupBox.Controls.Add(this.withNrrCheckBox);
			this.optionsGroupBox.Controls.Add(this.hzLabel);
			this.optionsGroupBox.Controls.Add(this.maxFrequencyTextBox);
			this.optionsGroupBox.Controls.Add(this.toLabel);
			this.optionsGroupBox.Controls.Add(this.minFrequencyTextBox);
			this.optionsGroupBox.Controls.Add(this.fromLabel);
			this.optionsGroupBox.Controls.Add(this.frequencyRangeCheckBox);
			this.optionsGroupBox.Controls.Add(this.sleepStageCheckBox);
			this.optionsGroupBox.Controls.Add(this.timeStampCheckBox);
			this.optionsGroupBox.Location = new System.Drawing.Point(14, 103);
			this.optionsGroupBox.Name = "groupBox1";
			this.optionsGroupBox.Size = new System.Drawing.Size(400, 140);
			this.optionsGroupBox.TabIndex = 7;
			this.optionsGroupBox.TabStop = false;
			this.optionsGroupBox.Text = "Options";
			// 
			// withNRR
			// 
			this.withNrrCheckBox.AutoSize = true;
			this.withNrrCheckBox.Enabled = false;
			this.withNrrCheckBox.Location = new System.Drawing.Point(22, 65);
			this.withNrrCheckBox.Name = "withNRR";
			this.withNrrCheckBox.Size = new System.Drawing.Size(204, 17);
			this.withNrrCheckBox.TabIndex = 14;
			this.withNrrCheckBox.Text = "Show With NRR for Sleep Stages";
			this.withNrrCheckBox.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.hzLabel.AutoSize = true;
			this.hzLabel.Location = new System.Drawing.Point(235, 114);
			this.hzLabel.Name = "label5";
			this.hzLabel.Size = new System.Drawing.Size(20, 13);
			this.hzLabel.TabIndex = 13;
			this.hzLabel.Text = "Hz";
			// 
			// textBox3
			// 
			this.maxFrequencyTextBox.Location = new System.Drawing.Point(165, 111);
			this.maxFrequencyTextBox.Name = "textBox3";
			this.maxFrequencyTextBox.Size = new System.Drawing.Size(64, 20);
			this.maxFrequencyTextBox.TabIndex = 12;
			this.maxFrequencyTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnMaxFrequencyValidating);
			// 
			// label4
			// 
			this.toLabel.AutoSize = true;
			this.toLabel.Location = new System.Drawing.Point(143, 114);
			this.toLabel.Name = "label4";
			this.toLabel.Size = new System.Drawing.Size(16, 13);
			this.toLabel.TabIndex = 11;
			this.toLabel.Text = "to";
			// 
			// textBox2
			// 
			this.minFrequencyTextBox.Location = new System.Drawing.Point(73, 111);
			this.minFrequencyTextBox.Name = "textBox2";
			this.minFrequencyTextBox.Size = new System.Drawing.Size(64, 20);
			this.minFrequencyTextBox.TabIndex = 10;
			this.minFrequencyTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OnMinFrequencyValidating);
			// 
			// label3
			// 
			this.fromLabel.AutoSize = true;
			this.fromLabel.Location = new System.Drawing.Point(40, 114);
			this.fromLabel.Name = "label3";
			this.fromLabel.Size = new System.Drawing.Size(27, 13);
			this.fromLabel.TabIndex = 9;
			this.fromLabel.Text = "from";
			// 
			// checkBox3
			// 
			this.frequencyRangeCheckBox.AutoSize = true;
			this.frequencyRangeCheckBox.Location = new System.Drawing.Point(22, 88);
			this.frequencyRangeCheckBox.Name = "checkBox3";
			this.frequencyRangeCheckBox.Size = new System.Drawing.Size(168, 17);
			this.frequencyRangeCheckBox.TabIndex = 8;
			this.frequencyRangeCheckBox.Text = "Export Only Frequency Range";
			this.frequencyRangeCheckBox.UseVisualStyleBackColor = true;
			this.frequencyRangeCheckBox.CheckedChanged += new System.EventHandler(this.OnFrequencyRangeCheckedChanged);
			// 
			// checkBox2
			// 
			this.sleepStageCheckBox.AutoSize = true;
			this.sleepStageCheckBox.Location = new System.Drawing.Point(22, 42);
			this.sleepStageCheckBox.Name = "checkBox2";
			this.sleepStageCheckBox.Size = new System.Drawing.Size(122, 17);
			this.sleepStageCheckBox.TabIndex = 7;
			this.sleepStageCheckBox.Text = "Show Sleep Stage";
			this.sleepStageCheckBox.UseVisualStyleBackColor = true;
			this.sleepStageCheckBox.CheckedChanged += new System.EventHandler(this.OnSleepStageCheckedChanged);
			// 
			// checkBox1
			// 
			this.timeStampCheckBox.AutoSize = true;
			this.timeStampCheckBox.Location = new System.Drawing.Point(22, 19);
			this.timeStampCheckBox.Name = "checkBox1";
			this.timeStampCheckBox.Size = new System.Drawing.Size(115, 17);
			this.timeStampCheckBox.TabIndex = 6;
			this.timeStampCheckBox.Text = "Show Time Stamp";
			this.timeStampCheckBox.UseVisualStyleBackColor = true;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// OutputFormatPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.optionsGroupBox);
			this.Controls.Add(this.formatGroupBox);
			this.Name = "OutputFormatPage";
			this.Size = new System.Drawing.Size(428, 253);
			this.Load += new System.EventHandler(this.OnPageLoad);
			this.formatGroupBox.ResumeLayout(false);
			this.formatGroupBox.PerformLayout();
			this.optionsGroupBox.ResumeLayout(false);
			this.optionsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
