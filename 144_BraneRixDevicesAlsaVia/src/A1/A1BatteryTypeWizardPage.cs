/*
 * Lets the user pick one of three battery types for the recording template's "BatteryType"
 * property. OnSetActive loads the stored value into the radio buttons on the first activation
 * only, OnApply writes the checked choice back, and IsValid holds the page invalid until some
 * button is checked. Every radio change calls RaiseStatusChanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;

namespace BraneRix.Devices.AlsaVia.A1
{
	public partial class A1BatteryTypeWizardPage : WizardPage
	{
		DeviceUIContext _context;
		bool _dataSet;

		public A1BatteryTypeWizardPage(DeviceUIContext context)
		{
			_context = context;

			InitializeComponent();
		}

		public override void OnApply()
		{
			// Until OnSetActive has run, the buttons hold no loaded state, so applying is skipped
			// and the stored type is left unchanged.
			if (!_dataSet)
				return;

			if (_rechargeableBattery.Checked)
			{
				_context.RecordingTemplate.Properties["BatteryType"] = "NiMH";
			}
			else if (_lithiumBattery.Checked)
			{
				_context.RecordingTemplate.Properties["BatteryType"] = "Lithium";
			}
            else if (_alkalineBattery.Checked)
            {
                _context.RecordingTemplate.Properties["BatteryType"] = "Alkaline";
            }
        }

		public override void OnSetActive()
		{
			if (!_dataSet)
			{
				string batteryType = _context.RecordingTemplate.Properties.GetString("BatteryType", "");
                // An empty or unrecognized stored value checks no button, so IsValid stays false
                // until the user chooses.
                switch (batteryType)
                {
                    case "NiMH":
                        _rechargeableBattery.Checked = true;
                        break;
                    case "Lithium":
                        _lithiumBattery.Checked = true;
                        break;
                    case "Alkaline":
                        _alkalineBattery.Checked = true;
                        break;
                }
            }
		    _dataSet = true;
        }

		public override bool IsValid
		{
			get
			{
				// OfType skips the note label that shares the panel, so only the three battery
				// buttons count.
				return flowLayoutPanel1.Controls.OfType<RadioButton>().Any(cb => cb.Checked);
			}
		}

		private void _rechargeableBattery_CheckedChanged(object sender, EventArgs e)
		{
			RaiseStatusChanged();
		}
	} // End - Class A1BatteryTypeWizardPage
} // End - Namespace BraneRix.Devices.AlsaVia.A1
