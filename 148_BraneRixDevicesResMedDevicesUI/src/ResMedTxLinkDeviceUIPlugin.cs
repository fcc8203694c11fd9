/*
 * Describes the first TxLink device to the device manager as a network device, with fixed identity
 * strings, a localized name and three cached images. RegisterUIHandlers points both "AddNewDevice"
 * and "ManageDevice" for DeviceID at AddEditDevice. AddEditDevice builds a new single
 * DeviceConnectionPage around a ResMedTxLinkConnectionControl given false, even when managing an
 * existing device, whereas the TxLink 2 plugin passes true on its manage path. Firmware upgrades
 * are never offered, and UpgradeFirmware does nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls.DeviceManager;
using DeviceConnectionPage = BraneRix.UI.Forms.Controls.DeviceManager.DeviceConnectionPage;
using ResMedDevicesUI = BraneRix.Devices.ResMedDevicesUI;

namespace BraneRix.Devices.ResMedDevicesUI
{
    public class ResMedTxLinkDeviceUIPlugin : DeviceUIPlugin
    {
        public override string DeviceID
        {
            get { return "TelmeTec.ResMedTxLink"; }
        }

        /// <summary>
        /// Each image field starts null and is filled on the first read of its property. Later
        /// reads return that same Image instance instead of reading Resources again.
        /// </summary>
        private Image _logoImage;
        private Image _mediumLogoImage;
        private Image _smallLogoImage;
        public override Image LargerImage => _logoImage ?? (_logoImage = ResMedDevicesUI.Properties.Resources.txlink_large);

        public override Image LargeImage => _mediumLogoImage ?? (_mediumLogoImage = ResMedDevicesUI.Properties.Resources.txlink_medium);

        public override Image SmallImage => _smallLogoImage ?? (_smallLogoImage = ResMedDevicesUI.Properties.Resources.txlink_small);

        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            return false;
        }

        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

        public override string ID
        {
            get { return "TelmeTec.ResMedTxLinkUI"; }
        }

        public override string Name
        {
            get { return Strings.ResMedTxLinkName; }
        }

        public override DeviceUICaps Caps
        {
            get { return DeviceUICaps.CapNetworkDevice; }
        }


        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(AddEditDevice));

            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIWizard(AddEditDevice));
        }

        private UserControl[] AddEditDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            // The page description comes from deviceInfo.DeviceSummary, and the workspace argument
            // is not read.
            return new UserControl[]
            {
                new DeviceConnectionPage(new ResMedTxLinkConnectionControl(deviceInfo, false),
                    ResMedDevicesUI.Properties.Resources.txlink_large, deviceInfo.TypeName,
                    deviceInfo.DeviceSummary, string.Empty)
            };
        }
    }
}
