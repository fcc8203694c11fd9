/*
 * Supplies the generic video device's images, identifiers and UI capabilities to the host, and
 * hands the host wizard callbacks keyed by DeviceID. RegisterUIHandlers wires the add, manage and
 * configure actions to methods that build page lists, so the host reaches them by action name.
 */
using System.Collections.Generic;
using System.Linq;
using Lorvitor.ApplicationModel;
using System.Windows.Forms;
using Lorvitor.ComponentModel;
using Lorvitor.CommonStrings;

namespace BraneRix.Devices.VideoDevicesUI.Generic
{
    public sealed class GenericVideoDeviceUIPlugin : DeviceUIPlugin
    {
        public override System.Drawing.Image LargerImage => Properties.Resources.GenericVideo_Large;

        public override System.Drawing.Image LargeImage => Properties.Resources.GenericVideo_Medium;

        public override System.Drawing.Image SmallImage => Properties.Resources.GenericVideo_Small;

        /// <summary>
        /// DeviceID keys every callback registered below, so changing it changes which device these
        /// handlers answer for.
        /// </summary>
        public override string DeviceID => "TelmeTec.GenericVideo";

        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            return false;
        }

        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

        public override string ID => "TelmeTec.GenericVideoUI";

        public override string Name => Strings.VideoDevice;

        public override DeviceUICaps Caps => DeviceUICaps.Manage | DeviceUICaps.Add;

        public UserControl[] ManageDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            List<UserControl> controls = new List<UserControl>();
            // Managing an existing device shows only the properties page.
            controls.Add(new GenericVideoPropetiesPage(deviceInfo));
            return controls.ToArray();
        }

        public void ConfigureDevice(IWorkspace workspace, IDevice device)
        {
        }

        public UserControl[] AddNewDevice(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            List<UserControl> controls = new List<UserControl>();
            // Adding a device shows source selection first, then the same properties page, both
            // built from the same deviceInfo.
            controls.Add(new GenericVideoSourceSelectionPage(deviceInfo));
            controls.Add(new GenericVideoPropetiesPage(deviceInfo));

            return controls.ToArray();
        }


        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            handler.RegisterCallbackHandler(DeviceID, "ManageDevice", new DeviceUIWizard(ManageDevice));
            handler.RegisterCallbackHandler(DeviceID, "AddNewDevice", new DeviceUIWizard(AddNewDevice));
            // ConfigureDevice goes through the basic delegate because it builds no pages and takes
            // the live device rather than its information.
            handler.RegisterCallbackHandler(DeviceID, "ConfigureDevice", new DeviceUIBasic(ConfigureDevice));
        }
    }
}
