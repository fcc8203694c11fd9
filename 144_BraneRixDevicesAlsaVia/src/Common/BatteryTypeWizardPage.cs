/*
 * A wizard page for choosing the battery type of a recording template. The constructor shows only
 * the radio buttons whose flag is set in the batteryTypes mask. OnSetActive loads the stored
 * "BatteryType" property into the buttons the first time the page is shown, and OnApply writes the
 * checked button's name back, but only after that first showing. Every radio button's
 * CheckedChanged raises a status change, so the wizard re-reads IsValid whenever the choice
 * changes.
 */
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.DataManagementFW;
using BraneRix.UI.Forms;
using System;
using System.Linq;
using System.Windows.Forms;

namespace BraneRix.Devices.AlsaVia.Common
{
	public partial class BatteryTypeWizardPage : WizardPage
	{
		private DeviceUIContext _context;
		/// <summary>
		/// Stays false until OnSetActive has run, so OnApply on a page that was never shown leaves
		/// the stored value alone.
		/// </summary>
		private bool _dataSet = false;

		public BatteryTypeWizardPage(DeviceUIContext context, BatteryType batteryTypes)
		{
			_context = context;
			InitializeComponent();
			_alkalineBattery.Visible = (batteryTypes & BatteryType.Alkaline) == BatteryType.Alkaline;
			_alkalineBatteryNoteLabel.Visible = _alkalineBattery.Visible && context.DeviceID.Equals("TelmeTec.A1SASVirtualDevice");
			_rechargeableBattery.Visible = (batteryTypes & BatteryType.NiMH) == BatteryType.NiMH;
			_lithiumBattery.Visible = (batteryTypes & BatteryType.Lithium) == BatteryType.Lithium;

		}

		public override void OnApply()
		{
			if (!_dataSet)
				return;

			if (_alkalineBattery.Checked)
				_context.RecordingTemplate.Properties["BatteryType"] = BatteryType.Alkaline.ToString();
			if (_rechargeableBattery.Checked)
				_context.RecordingTemplate.Properties["BatteryType"] = BatteryType.NiMH.ToString();
			if (_lithiumBattery.Checked)
				_context.RecordingTemplate.Properties["BatteryType"] = BatteryType.Lithium.ToString();
		}

		public override void OnSetActive()
		{
			if (!_dataSet)
			{
				// A missing property reads as "" and matches no case, as does any unknown name, so
				// nothing is checked and IsValid stays false.
				switch (_context.RecordingTemplate.Properties.GetString("BatteryType", ""))
				{
					case "Alkaline":
						_alkalineBattery.Checked = true;
						break;
					case "NiMH":
						_rechargeableBattery.Checked = true;
						break;
					case "Lithium":
						_lithiumBattery.Checked = true;
						break;
				}
			}
			_dataSet = true;
		}

		public override bool IsValid {
			// OfType skips the note label that shares the panel.
			get { return _batteryTypeFlowLayoutPanel.Controls.OfType<RadioButton>().Any(cb => cb.Checked); }
		}

		private void _rechargeableBattery_CheckedChanged(object sender, EventArgs e)
		{
			RaiseStatusChanged();
		}

		private void _batteryTypeFlowLayoutPanel_SizeChanged(object sender, EventArgs e)
		{
			// Keeps the bracket 8 pixels taller than the panel, so a 72-pixel panel gives an
			// 80-pixel bracket.
			_batteryTypeSimpleBracketControl.Height = (_batteryTypeFlowLayoutPanel.Height + 8);
		}
	}
}
