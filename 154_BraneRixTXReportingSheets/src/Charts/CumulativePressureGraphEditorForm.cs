/*
 * Dialog that edits the settings of a cumulative pressure chart. The constructor copies a
 * CumulativePressureChartData into the controls through private properties, and Data builds a new
 * instance from their current state. Threshold text is re-validated on every change, and OK is
 * enabled only for an integer from 1 to 99. OK and Cancel set DialogResult and close the form.
 */
using System;
using SelectPeriod = BraneRix.ComponentModel.ViewModels.SelectPeriod;
using System.Windows.Forms;
using Lorvitor.ApplicationModel.ViewModels;
using Lorvitor.CommonStrings;

namespace BraneRix.TXReportingSheets.Charts
{
	public partial class CumulativePressureGraphEditorForm : Form
	{
		public CumulativePressureGraphEditorForm(CumulativePressureChartData data)
		{
			InitializeComponent();
			LoadData(data);
		}

		private void LoadData(CumulativePressureChartData data)
		{
			SelectedPeriod = new SelectPeriod(data.SelectedPeriod);
			ShowThreshold = data.ShowThreshold;
			ThresholdValue = data.ThresholdValue;
			ShowGrid = data.ShowGrid;
			DrawBorder = data.DrawBorder;
			ShowLegend = data.ShowLegend;
		}

		public CumulativePressureChartData Data 
		{
			get
			{
				// The period is stored as the active item's Named string, or as an empty string
				// when no period or active item is set.
				var selectedPeriod = (SelectedPeriod?.ActiveItem?.Named != null ? SelectedPeriod.ActiveItem.Named.ToString() : string.Empty);
				return new CumulativePressureChartData
				{
					SelectedPeriod = selectedPeriod,
					ShowThreshold = ShowThreshold,
					ThresholdValue = ThresholdValue,
					ShowGrid = ShowGrid,
					DrawBorder = DrawBorder,
					ShowLegend = ShowLegend
				};
			}
		}

		private SelectPeriod _selectedPeriod;
		private SelectPeriod SelectedPeriod
		{
			get { return _selectedPeriod; }
			set
			{
				_selectedPeriod = value;
				_periodDropdownList.Initialize(_selectedPeriod);
			}
		}
		private bool ShowThreshold
		{
			get
			{
				return _showThresholdCheckBox.Checked;
			}
			set
			{
				// The chained assignment keeps the value box enabled only while the threshold is
				// shown; the CheckedChanged handler keeps this rule for user clicks.
				_showThresholdCheckBox.Checked = _valueTextBox.Enabled = value;
			}
		}
		private int _thresholdValue;
		private int ThresholdValue
		{
			get
			{
				return _thresholdValue;
			}
			set
			{
				// Setting Text raises TextChanged, which validates the value and enables or
				// disables OK; the next line then stores the value even if it lies outside 1 to
				// 99.
				_valueTextBox.Text = value.ToString();
				_thresholdValue = value;
			}
		}
		private bool ShowGrid
		{
			get
			{
				return _showGridCheckBox.Checked;
			}
			set
			{
				_showGridCheckBox.Checked = value;
			}
		}
		private bool DrawBorder
		{
			get
			{
				return _drawBorderCheckBox.Checked;
			}
			set
			{
				_drawBorderCheckBox.Checked = value;
			}
		}

		private bool ShowLegend
		{
			get { return _showLegendCheckBox.Checked; }
			set { _showLegendCheckBox.Checked = value; }
		}

		private void _valueTextBox_TextChanged(object sender, EventArgs e)
		{
			_thresholdValueErrorProvider.Clear();
			// Empty text disables OK without showing an error.
			if (_valueTextBox.Text == string.Empty)
			{
				_okButton.Enabled = false;
			}
			else
			{
				int thresholdValue;
				if (!int.TryParse(_valueTextBox.Text, out thresholdValue))
				{
					_thresholdValueErrorProvider.SetError(_valueTextBox, Strings.ThresholdValueShouldBeAnInteger);
					_okButton.Enabled = false;
				}
				else
				{
					// Bounds are exclusive: 0 and 100 are rejected, while "42" stores 42 and
					// enables OK.
					if (thresholdValue <= 0)
					{
						_thresholdValueErrorProvider.SetError(_valueTextBox, Strings.ThresholdValueShouldBeHigherThan0);
						_okButton.Enabled = false;
					}
					else if (thresholdValue >= 100)
					{
						_thresholdValueErrorProvider.SetError(_valueTextBox, Strings.ThresholdValueShouldBeLowerThan100);
						_okButton.Enabled = false;
					}
					else
					{
						// Only valid input reaches here, so rejected text leaves Data returning
						// the previous threshold.
						_thresholdValue = thresholdValue;
						_okButton.Enabled = true;
					}
				}
			}
		}

		private void _okButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void _cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _showThresholdCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_valueTextBox.Enabled = _showThresholdCheckBox.Checked;
		}
	}
}
