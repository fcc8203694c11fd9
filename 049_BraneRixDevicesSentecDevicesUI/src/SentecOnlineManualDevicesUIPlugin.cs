/*
 * Device UI plugin for the manually added SenTec SDM online device. RegisterUIHandlers binds the
 * "AddNewDevice" callback for this DeviceID to OnAddNewDevice. That method returns a single
 * SentecManagementPage built around the device being added.
 */
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using System.Drawing;
using BraneRix.Devices.SentecDevicesUI.Properties;

namespace BraneRix.Devices.SentecDevicesUI
{
    public sealed class SentecOnlineManualDevicesUIPlugin : DeviceUIPlugin
    {
        public override Image LargerImage { get { return Resources.Sentec_Large; } }
        public override Image LargeImage { get { return Resources.Sentec_Medium; } }
        public override Image SmallImage { get { return Resources.Sentec_Small; } }
        public override string DeviceID { get { return "TelmeTec.SenTecSDMOnlineManual"; } }
        public override bool FirmwareUpgradeAvailable(IDevice device) { return false; }

        public override string ID { get { return "TelmeTec.SenTecSDMOnlineUIManual"; } }
        /// <summary>
        /// Same display name as the non-manual plugin, so only ID and DeviceID tell the two apart.
        /// </summary>
        public override string Name { get { return Strings.SentecSDMOnlineName; } }
        /// <summary>
        /// The AddNewDeviceWizard capability pairs with the callback registered in
        /// RegisterUIHandlers.
        /// </summary>
        public override DeviceUICaps Caps { get { return DeviceUICaps.AddNewDeviceWizard; } }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(OnAddNewDevice));
        }

        /// <summary>
        /// Matches the DeviceUIWizard delegate; the wizard shows one page, which gets the device
        /// passed in.
        /// </summary>
        private UserControl[] OnAddNewDevice(IWorkspace workspace, IDevice device)
        {
            return new UserControl[] { new SentecManagementPage(device) };
        }

        private void OnManageDevice(IWorkspace workspace, IDevice device)
        {
        }
    }
}
