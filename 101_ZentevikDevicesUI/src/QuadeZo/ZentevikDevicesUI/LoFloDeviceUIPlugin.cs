using System.Windows.Forms;
using Lorvitor.ApplicationModel;
using Lorvitor.ApplicationModel.Enumerations;
using Lorvitor.ApplicationModel.Properties;
using Lorvitor.ApplicationModel.WizardFramework;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.ClientLib;
using Lorvitor.CommonStrings;
using Lorvitor.Messaging.SystemMessages;
using Lorvitor.Messaging.SystemMessages.ComponentManager;
using Lorvitor.Messaging.SystemMessages.DA;
using BraneRix.UI.Forms;
using BraneRix.UI.Forms.Controls.DeviceManager;
using BraneRix.UI.Forms.WeifenLuo.WinFormsUI.Docking;

namespace QuadeZo.ZentevikDevicesUI
{
    /// <summary>
    /// The plugin class for the LoFlo device.
    /// </summary>
    public class LoFloDeviceUIPlugin : DeviceUIPlugin
    {
        /// <summary>
        /// A class constructor.
        /// </summary>
        public LoFloDeviceUIPlugin()
        {
        }

        /// <summary>
        /// Gets the plugin image.
        /// </summary>
        public override System.Drawing.Image LargerImage => ImageResources.GetImage();

        /// <summary>
        /// Gets the plugin image.
        /// </summary>
        public override System.Drawing.Image LargeImage => ImageResources.GetImage();

        /// <summary>
        /// Gets the plugin image.
        /// </summary>
        public override System.Drawing.Image SmallImage => ImageResources.GetImage();

        /// <summary>
        /// Gets the plugin device id.
        /// </summary>
        public override string DeviceID => "2CC50025-C270-471E-AA08-487A82649423";

        /// <summary>
        /// Gets a value indicating the limitation of the plugin.
        /// </summary>
        public override DeviceUICaps Caps => DeviceUICaps.AddNew;

        /// <summary>
        /// Gets the plugin ID.
        /// </summary>
        public override string ID => "49BD75E3-41D3-4AFD-9753-52D5B996F203";

        /// <summary>
        /// Gets the plugin name.
        /// </summary>
        public override string Name => "LoFlo Device";

        /// <summary>
        /// Checks if firmware upgrade is available.
        /// </summary>
        /// <param name="deviceInfo">Device Information.</param>
        /// <returns>The boolean value.</returns>
        public override bool FirmwareUpgradeAvailable(DeviceInformation deviceInfo)
        {
            // The plugin never offers a firmware upgrade, so UpgradeFirmware is left with an empty
            // body.
            return false;
        }

        /// <summary>
        /// Handles the firmware update.
        /// </summary>
        /// <param name="workspace">Workspace used to display display to user.</param>
        /// <param name="device">Device being updated.</param>
        public override void UpgradeFirmware(IWorkspace workspace, IDevice device)
        {
        }

        /// <summary>
        /// Registers the handlers.
        /// </summary>
        /// <param name="handler">Refering to device UI handler.</param>
        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            // Both callbacks are registered under DeviceID, so changing that identifier would
            // register them for a different device type.
            handler.RegisterCallbackHandler(DeviceID, BraneRix.UI.Forms.Controls.DeviceManager.DeviceControlCallbackConstants.WizardAddNew, new Lorvitor.ApplicationModel.DeviceUIWizard(WizardCallback));
            // The run wizard uses the same callback as the add-new wizard, so adding a device and
            // setting one up both show the same page.
            handler.RegisterCallbackHandler(DeviceID, BraneRix.UI.Forms.Controls.DeviceManager.DeviceControlCallbackConstants.WizardRun, new Lorvitor.ApplicationModel.DeviceUIWizard(WizardCallback));
        }

        /// <summary>
        /// A new control is built on every call, so each wizard run reads the device's current
        /// stored properties.
        /// </summary>
        private UserControl[] WizardCallback(IWorkspace workspace, DeviceInformation deviceInfo)
        {
            // The wizard has this one page only, with the device type name as its title and the
            // LoFlo description beneath it.
            return new UserControl[]
            {
                new DeviceConnectionPage(new LoFloDeviceControl(deviceInfo), LargeImage, deviceInfo.TypeName, Strings.LoFloDeviceDescription, string.Empty)
            };
        }
    }
}
