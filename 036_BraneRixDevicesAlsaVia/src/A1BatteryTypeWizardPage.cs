/*
 * Maps the recording template's "BatteryType" property to two radio buttons and back. OnSetActive
 * loads the value once, and OnApply writes only after that load, so a page never shown leaves the
 * property untouched.
 */
using System.Text;
using System.Windows.Forms;
using BraneRix.UI.Forms;
using BraneRix.DataEngine.DeviceSupport;
using BraneRix.ComponentModel;
using BraneRix.CommonStrings;

namespace BraneRix.Devices.AlsaVia
{
    public partial class A1BatteryTypeWizardPage : WizardPage
    {
        private DeviceUIContext _context;
        /// <summary>
        /// Set on first activation so that revisiting the page does not reload over the user's
        /// choice.
        /// </summary>
        private bool _dataSet;
        public A1BatteryTypeWizardPage(DeviceUIContext context)
        {
            _context = context;

            InitializeComponent();
        }

        public override void OnApply()
        {
            if (!_dataSet)
                return;

            // With neither button checked, the stored value is kept.
            if(_rechargeableBattery.Checked)
            {
                _context.RecordingTemplate.Properties["BatteryType"] = "NiMH";
            }

            if(_lithiumBattey.Checked)
            {
                _context.RecordingTemplate.Properties["BatteryType"] = "Lithium";
            }
        }

        public override void OnSetActive()
        {
            if(!_dataSet)
            {
                string batteryType = _context.RecordingTemplate.Properties.GetString("BatteryType", "Alkaline");
                // A missing property yields "Alkaline", which, like any other unmatched value,
                // leaves both buttons unchecked.
                switch(batteryType)
                {
                    case "NiMH":
                        _rechargeableBattery.Checked = true;
                        break;
                    case "Lithium":
                        _lithiumBattey.Checked = true;
                        break;
                }
            }

            _dataSet = true;
        }

        public override bool IsValid
        {
            get
            {
                return true;
            }
        }
    }
}
