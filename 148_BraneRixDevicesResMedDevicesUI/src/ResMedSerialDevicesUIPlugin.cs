/*
 * Describes the S9 serial adapter to the device manager with fixed identity strings, three S9
 * images, a localized name and the Manage capability. Once RegisterUIHandlers is called, both
 * "AddNewDevice" and "ManageDevice" for DeviceID run AddEditDevice, so adding and managing show
 * the same single DeviceConnectionPage. That page wraps a ResMedSerialAdapterConnectionControl
 * given 9600. This value is the one thing that sets the page apart from the S10 plugin's, which
 * passes 57600 and otherwise builds the page the same way.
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
    /// This class handles UI for the ResMed S9 Serial Adapter
    /// </summary>
    public sealed class ResMedSerialDevicesUIPlugin: DeviceUIPlugin
    {
        public override Image LargerImage => Properties.Resources.s9_Large;

        public override Image LargeImage => Properties.Resources.s9_Medium;

        public override Image SmallImage => Properties.Resources.s9_Small;

        public override string DeviceID
        {
            get { return "TelmeTec.ResMedSerialAdapter"; }
        }

        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            // No upgrade is offered for any deviceInfo, and UpgradeFirmware below has an empty
            // body.
            return false;
        }

        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

        public override string ID
        {
            get { return "TelmeTec.ResMedSerialAdapterUI"; }
        }

        public override string Name
        {
            get { return Strings.ResMedSetrialAdapter; }
        }

        public override DeviceUICaps Caps
        {
            get { return DeviceUICaps.Manage; }
        }

        private UserControl[] AddEditDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            // A new control and page are built on every callback, and the workspace argument is
            // not read.
            return new UserControl[] { new DeviceConnectionPage(new ResMedSerialAdapterConnectionControl(deviceInfo, 9600), Properties.Resources.s9_Large, deviceInfo.TypeName, Strings.ResMedSerialAdapterDetailedDescription, string.Empty) };
        }

        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(AddEditDevice));
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIWizard(AddEditDevice));
        }
    }
}
