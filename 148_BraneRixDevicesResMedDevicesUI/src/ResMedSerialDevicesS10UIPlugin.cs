/*
 * Describes the S10 serial adapter to the device manager with fixed identity strings, three sizes
 * of image, a localized name and the Manage capability. RegisterUIHandlers keys both the
 * "AddNewDevice" and "ManageDevice" callbacks on DeviceID and points both at AddEditDevice, so
 * adding and managing show the same page. Each call to AddEditDevice builds a new one-page array
 * whose DeviceConnectionPage wraps a ResMedSerialAdapterConnectionControl given 57600. No firmware
 * upgrade is ever offered, and UpgradeFirmware has an empty body.
 */
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls.DeviceManager;
using DeviceConnectionPage = BraneRix.UI.Forms.Controls.DeviceManager.DeviceConnectionPage;


namespace BraneRix.Devices.ResMedDevicesUI
{
    /// <summary>
    /// This class handles UI for the ResMed S10 Serial Adapter
    /// </summary>
    public sealed class ResMedSerialDevicesS10UIPlugin: DeviceUIPlugin
    {
        public override Image LargerImage => Properties.Resources.ResmedS10_Large;

        public override Image LargeImage => Properties.Resources.ResmedS10_Medium;

        public override Image SmallImage => Properties.Resources.ResmedS10_Small;

        /// <summary>
        /// RegisterUIHandlers uses this value as the registration key, while ID below is a separate
        /// value naming the plugin itself.
        /// </summary>
        public override string DeviceID
        {
            get { return "TelmeTec.ResMedS10"; }
        }

        public override string ID
        {
            get { return "TelmeTec.ResMedSerialAdapterS10UI"; }
        }

        public override string Name
        {
            get { return Strings.ResMedSerialS10Adapter; }
        }

        public override DeviceUICaps Caps
        {
            get { return DeviceUICaps.Manage; }
        }

        private UserControl[] AddEditDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            // The workspace argument is not read, and the last page argument is an empty string.
            return new UserControl[] { new DeviceConnectionPage(new ResMedSerialAdapterConnectionControl(deviceInfo, 57600), Properties.Resources.ResmedS10_Large, deviceInfo.TypeName, Strings.ResMedSerialAdapterDetailedDescription, string.Empty) };
        }

        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(AddEditDevice));
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIWizard(AddEditDevice));
        }

        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            // There are no firmware upgrades
            return false;
        }
    }
}
