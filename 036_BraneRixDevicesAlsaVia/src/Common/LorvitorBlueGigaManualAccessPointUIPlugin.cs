/*
 * Gives access points a manual setup route. AddNewDevice returns a single configuration page for
 * the new-device wizard. ManageDevice opens the access point dialog and, on OK, builds a device
 * from the plugin found under a fixed ID, fills its properties from the chosen serial, address and
 * host IP, attaches it as the delegated device and saves the device list. Its device ID and plugin
 * ID differ from those of LorvitorBlueGigaAccessPointUIPlugin, but it shares that class's images
 * and name.
 */
using System.Net;
using System.Windows.Forms;
using BraneRix.CommonStrings;
using BraneRix.ComponentModel;
using BraneRix.DataEngine.DeviceSupport;

namespace BraneRix.Devices.AlsaVia.Common
{
    /// <summary>
    /// Provides for manual configuration of a Lorvitor BlueGiga access point
    /// </summary>
    public class LorvitorBlueGigaManualAccessPointUIPlugin : DeviceUIPlugin
    {
        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public override System.Drawing.Image LargerImage
        {
            get { return BraneRix.Devices.AlsaVia.Properties.Resources.BlueGiga_Large; }
        }

        public override System.Drawing.Image LargeImage
        {
            get { return BraneRix.Devices.AlsaVia.Properties.Resources.BlueGiga_Medium; }
        }

        public override System.Drawing.Image SmallImage
        {
            get { return BraneRix.Devices.AlsaVia.Properties.Resources.BlueGiga_Small; }
        }

        /// <summary>
        /// Gets the device type ID.
        /// </summary>
        /// <value>The device type ID.</value>
        public override string DeviceID
        {
            // Both handlers in RegisterUIHandlers are registered under this exact string, so it
            // must match them.
            get { return "TelmeTec.LorvitorBlueGigaAccessPointManual"; }
        }

        /// <summary>
        /// Gets the caps.
        /// </summary>
        /// <value>The caps.</value>
        public override DeviceUICaps Caps
        {
            get { return DeviceUICaps.ManageReportingPeriod; }
        }

        /// <summary>
        /// Firmwares the upgrade available.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        public override bool FirmwareUpgradeAvailable(IDevice device)
        {
            return false;
        }

        /// <summary>
        /// Registers the UI handlers.
        /// </summary>
        /// <param name="handler">The handler.</param>
        public override void RegisterUIHandlers(IDeviceUIHandler handler)
        {
            handler.RegisterCallbackHandler("TelmeTec.LorvitorBlueGigaAccessPointManual", "ManageDevice", new DeviceUIBasic(OnManageAccessPoint));
            // The wizard callback returns pages rather than opening a dialog, so adding a device
            // and managing one take different paths.
            handler.RegisterCallbackHandler("TelmeTec.LorvitorBlueGigaAccessPointManual", "AddNewDevice", new DeviceUIWizard(OnAddNewAccessPoint));
        }

        public override string ID
        {
            get { return "TelmeTec.TLorvitorBlueGigaAccessPointUIManual"; }
        }

        public override string Name
        {
            get { return Strings.Devices_BlueGigaAccesspoint; }
        }

        private UserControl[] OnAddNewAccessPoint(IWorkspace workspace, IDevice device)
        {
            // The page receives the device being added; the workspace is not passed on.
            return new UserControl[] { new LorvitorBlueGigaAccessPointConfigurationPage(device) };
        }

        private void OnManageAccessPoint(IWorkspace workspace, IDevice device)
        {
            // Devices that are not delegates are skipped, because the dialog reads the host IP and
            // the result is attached through IDelegateDevice.
            if (!(device is IDelegateDevice))
                return;

            var owner = workspace.GetService(typeof(IWin32Window)) as IWin32Window;

            using (var dialog = new LorvitorBlueGigaAccessPointManagementDialog(workspace, device))
            {
                if (dialog.ShowDialog(owner) == DialogResult.OK)
                {
                    // find A1 plugin
                    var devicePlugin = workspace.Application.Plugins.Find("TelmeTec.A1OnlineDevice") as IDevicePlugin;
                    // With no plugin found under that ID, the user's choice is discarded without a
                    // message.
                    if (devicePlugin != null)
                    {
                        var newDevice = devicePlugin.CreateDevice();
                        var pb = new PropertyBag();

                        var selected = dialog.GetSelectedEntry();
                        // Serial and BDA are each written only when present; for example, serial
                        // entry yields Serial and IPAddress keys but no BDA.
                        if (!string.IsNullOrEmpty(selected.SerialNumber))
                            pb["DelegateDevice.Serial"] = selected.SerialNumber;
                        if (selected.BDA != null)
                            pb["DelegateDevice"+
                                ".BDA"] = selected.BDA.ToString();
                        if (device is IDelegateDevice)
                            pb["DelegateDevice.IPAddress"] = ((IDelegateDevice)device).HostIPAddress;

                        // Replaces the new device's properties with this bag as a whole.
                        newDevice.Properties = pb;

                        ((IDelegateDevice)device).DelegatedDevice = newDevice;

                        // Writes the whole device collection to local data, so the new delegated
                        // device is stored along with the rest.
                        workspace.Application.DeviceManager.Devices.Save(workspace.Application.LocalData);
                    }
                }
            }
        }
    }
}
