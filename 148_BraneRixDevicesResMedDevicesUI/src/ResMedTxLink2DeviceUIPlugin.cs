/*
 * Describes the TxLink 2 device to the device manager as a network device, with fixed identity
 * strings, an unlocalized name and one image used for all three sizes. Unlike the other ResMed
 * plugins here, RegisterUIHandlers sends "AddNewDevice" and "ManageDevice" to different methods:
 * AddDevice builds the ResMedTxLinkConnectionControl with false and EditDevice with true. Both
 * wrap that control in a single DeviceConnectionPage whose description is the device's own
 * DeviceSummary rather than a string resource.
 */
using System.Drawing;
using System.Windows.Forms;
using log4net;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using BraneRix.UI.Forms.Controls.DeviceManager;
using DeviceConnectionPage = BraneRix.UI.Forms.Controls.DeviceManager.DeviceConnectionPage;
using ResMedDevicesUI = BraneRix.Devices.ResMedDevicesUI;

namespace BraneRix.Devices.ResMedDevicesUI
{
    public class ResMedTxLink2DeviceUIPlugin : DeviceUIPlugin
    {
        /// <summary>
        /// LargerImage, LargeImage and SmallImage all return txlink2_large, so the smaller sizes
        /// show the same image as the largest.
        /// </summary>
        public override Image LargerImage => ResMedDevicesUI.Properties.Resources.txlink2_large;

        public override Image LargeImage => ResMedDevicesUI.Properties.Resources.txlink2_large;

        public override Image SmallImage => ResMedDevicesUI.Properties.Resources.txlink2_large;

        public override string DeviceID
        {
            get { return "TelmeTec.ResMedTxLink2"; }
        }

        public override DeviceUICaps Caps
        {
            get { return DeviceUICaps.CapNetworkDevice; }
        }

        public override string ID
        {
            get { return "TelmeTec.ResMedTxLink2UI"; }
        }

        /// <summary>
        /// This is a literal, so it is not taken from the Strings resources as the TxLink plugin's
        /// name is.
        /// </summary>
        public override string Name => "ResMed TxLink 2";

        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            return false;
        }

        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(AddDevice));

            // The manage path is the only one in this plugin that passes true to the connection
            // control.
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIWizard(EditDevice));
        }

        private UserControl[] AddDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            return new UserControl[]
            {
                new DeviceConnectionPage(new ResMedTxLinkConnectionControl(deviceInfo, false),
                    ResMedDevicesUI.Properties.Resources.txlink2_large, deviceInfo.TypeName,
                    deviceInfo.DeviceSummary, string.Empty)
            };
        }

        /// <summary>
        /// Identical to AddDevice except for the true argument, so any other change to the page
        /// must be made in both methods.
        /// </summary>
        private UserControl[] EditDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            return new UserControl[]
            {
                new DeviceConnectionPage(new ResMedTxLinkConnectionControl(deviceInfo, true),
                    ResMedDevicesUI.Properties.Resources.txlink2_large, deviceInfo.TypeName,
                    deviceInfo.DeviceSummary, string.Empty)
            };
        }
    }
}
