/*
 * Device UI plugin for the SenTec SDM online device, supplying the host with its three images, its
 * ID, the DeviceID it serves and its display name.
 */
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using System.Drawing;
using BraneRix.Devices.SentecDevicesUI.Properties;

namespace BraneRix.Devices.SentecDevicesUI
{
    public sealed class SentecOnlineDevicesUIPlugin : DeviceUIPlugin
    {
        public override Image LargerImage { get { return Resources.Sentec_Large; } }
        public override Image LargeImage { get { return Resources.Sentec_Medium; } }
        public override Image SmallImage { get { return Resources.Sentec_Small; } }
        public override string DeviceID { get { return "TelmeTec.SenTecSDMOnline"; } }
        /// <summary>
        /// Returns false for every device.
        /// </summary>
        public override bool FirmwareUpgradeAvailable(IDevice device) { return false; }

        public override string ID { get { return "TelmeTec.SenTecSDMOnlineUI"; } }
        public override string Name { get { return Strings.SentecSDMOnlineName; } }
        /// <summary>
        /// With Default caps and an empty RegisterUIHandlers, this plugin registers no callbacks,
        /// unlike the manual variant, which offers the add-device wizard.
        /// </summary>
        public override DeviceUICaps Caps { get { return DeviceUICaps.Default; } }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
        }
    }
}
